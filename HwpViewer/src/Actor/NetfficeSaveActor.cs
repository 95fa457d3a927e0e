/*
 * Saves the current frame's document: with a parameter set it runs the set-driven save, otherwise
 * a plain save of the active document.
 */
using HwpDialogModule;

namespace Hwp.Actor
{
    class NetfficeSaveActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            bool bExec = false;

            if (set != null)
                bExec = frame.SaveExecute(ref set);
            else
                bExec = frame.SaveActiveDocument(null, null);

            return bExec;
        }
    }
}
