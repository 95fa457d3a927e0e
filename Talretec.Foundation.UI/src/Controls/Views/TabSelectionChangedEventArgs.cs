using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 문서 탭의 선택이 바뀜. SelectedTabItem은 새로 선택된 탭(없으면 null).
    /// </summary>
    public class TabSelectionChangedEventArgs : EventArgs
    {
        public TabSelectionChangedEventArgs(DocumentTabItem selectedTabItem, DocumentTabItem unselectedTabItem)
        {
            this.SelectedTabItem = selectedTabItem;
            this.UnselectedTabItem = unselectedTabItem;
        }

        public DocumentTabItem SelectedTabItem { get; private set; }

        public DocumentTabItem UnselectedTabItem { get; private set; }
    }
}
