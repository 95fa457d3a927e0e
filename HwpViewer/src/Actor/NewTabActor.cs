
/*
 * Adds a tab to the current frame's document tab strip and refreshes the frame's layout and
 * windows.
 */
using Talretec.Controls;

using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.Actor
{
    class NewTabActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            HwpDocumentTab tab = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.LayoutManager.DocTab;
            bool bResult = false;
            if (tab != null)
            {
                bResult = tab.AddTabItem(true);
                tab.frame.FrameWindow.UpdateLayout();
                tab.frame.FrameProxy.UpdateAllWindows();
            }
            // False when the frame has no tab strip; otherwise AddTabItem's result, with the
            // refresh done either way.
            return bResult;
        }
    }
}
