using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// GroupBox 위젯의 구현. 머리글 제목은 PartCaption에 그려진다.
    /// </summary>
    public class GroupBoxImpl : GroupBox
    {
        private readonly TextBlock partCaption = new TextBlock();

        public GroupBoxImpl()
        {
            this.Header = this.partCaption;
        }

        /// <summary>
        /// 머리글 제목 요소 (도움말 풍선이 여기에 붙는다)
        /// </summary>
        public FrameworkElement PartCaption
        {
            get { return this.partCaption; }
        }

        public string Caption
        {
            get { return this.partCaption.Text; }
            set { this.partCaption.Text = value; }
        }
    }
}
