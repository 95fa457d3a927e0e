/*
 * Rebuilds a window list from scratch on each update: it clears the list, adds the active frame's
 * document first as the selected entry, then appends each other frame's document in index order.
 * Frames whose view has no document proxy are left out, so the list can hold fewer entries than
 * there are frames.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hword.Updater.View
{
    class WindowListUpdater : HwordUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            WindowList windowList = widget as WindowList;
            if (windowList == null)
                return;

            windowList.Clear();

            AddTab(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView, windowList, true);
            int count = HwordApp.FrameManager.GetCount();
            HwordFrame frame = null;
            for (int i=0; i<count; ++i)
            {
                frame = HwordBaseFrameManager<HwordViewerFrame>.Instance.GetAt(i);
                // Skipping the active frame keeps it from appearing twice.
                if (frame != null && frame != HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame)
                {
                    AddTab(frame.FrameView, windowList);
                }
            }
        }

        protected override void ForcedUpdate(Widget widge)
        {
            // Forced updates rebuild the list the same way as a normal update.
            this.OnUpdate(widge, 0);
        }

        public void AddTab(HwordFrameView tab, WindowList windowList, bool isSelected = false)
        {
            if (tab.DocProxy != null)
            {
                windowList.SetWindowList(tab.DocProxy.GetFilePath(), tab.DocProxy.GetTitle(), isSelected);
            }
        }        
    }
}
