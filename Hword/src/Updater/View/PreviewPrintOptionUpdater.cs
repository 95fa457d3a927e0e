/*
 * Drives a check widget from the active document's print-option bit mask: subclasses set option to
 * one or more flag bits, and the check is cleared when all of those bits are set.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class PreviewPrintOptionUpdater : HwordUpdater
    {
        protected int option
        {
            get;
            set;
        }

        public enum Option
        {
            INVISIBLE_SHAPE			                = 1,
            INVISIBLE_PICTURE		                = 2,
            INVISIBLE_COMMENT		                = 4,		// 메모
            INVISIBLE_BALLOON_HELP	                = 8,		// 풍선도움말
            INVISIBLE_HIGHILIGHT                    = 16,       // 하이라이팅
            INVISIBLE_PAGE_OUTLINE                  = 32,       // 페이지 윤곽선

            /// <summary>
            /// Not a separate bit: 12 is 4 | 8, so it matches only when both the comment and
            /// balloon-help bits are set.
            /// </summary>
            INVISIBLE_MEMO			                = 12,		// 메모
        };

        public PreviewPrintOptionUpdater()
            :base()
        {
            // With option 0 the mask test always passes, so the check stays cleared.
            option = 0;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            Check check = widget as Check;
            if (check == null)
                return;

            HwordAppModule.HwordMarkerProxy marker = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker;
            if (marker == null)
                return;

            int iOption = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetPrintOption();
            // For example, option 12 against print option 4 gives 4, not 12, so the box is
            // checked.
            check.IsChecked = ((iOption & option) == option) ? false : true;
        }
    }
}
