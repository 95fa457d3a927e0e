using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Check 위젯 안의 실제 확인란. 제목은 PartCaption에 그려진다.
    /// </summary>
    public class CheckButtonImpl : CheckBox
    {
        private readonly TextBlock partCaption = new TextBlock();

        public CheckButtonImpl()
        {
            this.partCaption.VerticalAlignment = VerticalAlignment.Center;
            this.Content = this.partCaption;
        }

        /// <summary>
        /// 제목을 그리는 요소
        /// </summary>
        public FrameworkElement PartCaption
        {
            get { return this.partCaption; }
        }
    }
}
