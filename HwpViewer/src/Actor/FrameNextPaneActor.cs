/*
 * Moves to the next pane of the active tab in the current frame's document tab. When there is no
 * document tab it does nothing and still returns true.
 */
using BriraTor;

namespace Hwp.Actor
{
    class FrameNextPaneActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            HwpDocumentTab docTab = frame.LayoutManager.DocTab;

            if (docTab != null )
            {
                docTab.ActiveTabItem.SetActiveNextPane();                
            }

            return true;
        }
    }
}
