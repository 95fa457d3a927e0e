/*
 * Creates a new viewer frame, then sets its active document's compatible target program by storing
 * 1 in item 16384 of a new 588 set.
 */
using Talretec.Controls;
using Talretec.Util;

namespace Hwp.Actor
{
    class CompatibleDoc07 : HwpActionImplFrameActor
    {
        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            HwpFrame curFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.CreateFrame();
            BriraTor.TalretecParameterSet hps = new BriraTor.TalretecParameterSet(588);
            hps.SetUInt(16384, 6, 1);

            curFrame.GetActiveDocument().SetCompatibleDocumentTargetProgram(hps);
            return true;
        }
    }
}
