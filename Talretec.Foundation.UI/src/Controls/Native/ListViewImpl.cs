using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ListView 위젯의 구현. 항목은 DataTable의 행이다.
    /// </summary>
    public class ListViewImpl : ListView
    {
        private DataTable dataTable;
        private readonly System.Collections.Generic.List<ListViewHeaderData> header = new System.Collections.Generic.List<ListViewHeaderData>();

        /// <summary>
        /// 열 머리글 정보
        /// </summary>
        public System.Collections.Generic.List<ListViewHeaderData> Header
        {
            get { return this.header; }
        }

        /// <summary>
        /// The columns of the grid view, or null while the list has no GridView.
        /// </summary>
        public GridViewColumnCollection ColumnCollection
        {
            get
            {
                GridView gridView = this.View as GridView;
                return (gridView != null) ? gridView.Columns : null;
            }
        }

        /// <summary>
        /// 목록 데이터. 설정하면 그 행들이 항목이 된다.
        /// </summary>
        public DataTable DataTable
        {
            get { return this.dataTable; }
            set
            {
                this.dataTable = value;
                this.ItemsSource = (value != null) ? value.DefaultView : null;
            }
        }

        /// <summary>
        /// 선택된 항목이 보이도록 스크롤한다.
        /// </summary>
        public void ScrollToSelectedItem()
        {
            if (this.SelectedItem != null)
                this.ScrollIntoView(this.SelectedItem);
        }

        /// <summary>
        /// 선택된 항목(없으면 첫 항목)에 포커스를 준다.
        /// </summary>
        public void SetItemFocus()
        {
            int index = (this.SelectedIndex >= 0) ? this.SelectedIndex : 0;
            if (index >= this.Items.Count)
                return;
            ListViewItem container = this.ItemContainerGenerator.ContainerFromIndex(index) as ListViewItem;
            if (container != null)
                container.Focus();
            else
                this.Focus();
        }
    }
}
