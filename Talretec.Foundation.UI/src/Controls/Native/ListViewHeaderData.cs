using System.Windows;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ListView 열 머리글 한 개: 제목, 묶을 데이터 열 이름, 모양, 기본 너비, 글자 정렬
    /// </summary>
    public class ListViewHeaderData
    {
        public ListViewHeaderData(string caption, string bindingName, ListViewItemStyle itemStyle, double defaultWidth, TextAlignment textAlignment)
        {
            this.Caption = caption;
            this.BindingName = bindingName;
            this.ItemStyle = itemStyle;
            this.DefaultWidth = defaultWidth;
            this.TextAlignment = textAlignment;
        }

        public ListViewHeaderData(string caption, string bindingName, ListViewItemStyle itemStyle)
            : this(caption, bindingName, itemStyle, double.NaN, TextAlignment.Left)
        {
        }

        public ListViewHeaderData(string caption, string bindingName)
            : this(caption, bindingName, default(ListViewItemStyle), double.NaN, TextAlignment.Left)
        {
        }

        public string Caption { get; private set; }

        public string BindingName { get; private set; }

        public ListViewItemStyle ItemStyle { get; private set; }

        public double DefaultWidth { get; private set; }

        public TextAlignment TextAlignment { get; set; }
    }
}
