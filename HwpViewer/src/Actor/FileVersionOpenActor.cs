/*
 * Creates a new viewer frame and, when item 16385 holds a file name, opens that file in it with
 * flags 4096 + 64 and records it as the frame's diff temp path. Returns true either way.
 */
using Talretec.Controls;

namespace Hwp.Actor
{
    class FileVersionOpenActor : HwpActionImplFrameActor
    {

        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            HwpFrame newFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.CreateFrame();


            if (set.ItemExist(16385))
            {
                string oldFileName = set.GetString(16385);

                newFrame.GetActiveDocument().OpenDocument(oldFileName, 4096 + 64);
                newFrame.SetDiffTempFilePath(oldFileName);
            }

            return true;
        }
    }
}
