using System.Windows;
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 팝업 메뉴 테두리. 열릴 때(IsDefaultMeasured) 사용자가 바꾼 크기를 버리고 내용 크기로 돌아가며,
    /// HeightWithScroll/SubmenuScroll이면 화면 높이를 넘지 않게 한다.
    /// </summary>
    public class PopupBorder : Border
    {
        private bool isDefaultMeasured = false;

        public ResizeType ResizeType { get; set; }

        /// <summary>
        /// 기본 크기를 잰 크기 (IsDefaultMeasured가 켜질 때 기록)
        /// </summary>
        public Size DefaultSize { get; private set; }

        public bool IsDefaultMeasured
        {
            get { return this.isDefaultMeasured; }
            set
            {
                this.isDefaultMeasured = value;
                if (!value)
                    return;
                this.Width = double.NaN;
                this.Height = double.NaN;
                if (this.ResizeType == ResizeType.HeightWithScroll || this.ResizeType == ResizeType.SubmenuScroll)
                    this.MaxHeight = SystemParameters.WorkArea.Height;
                this.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                this.DefaultSize = this.DesiredSize;
            }
        }

        /// <summary>
        /// Drops a set height and measures the height again at the current width, for content
        /// that is about to shrink or grow.
        /// </summary>
        public void ResetHeightMeasure()
        {
            this.Height = double.NaN;
            this.Measure(new Size(this.ActualWidth > 0 ? this.ActualWidth : double.PositiveInfinity, double.PositiveInfinity));
            this.DefaultSize = new Size(this.DefaultSize.Width, this.DesiredSize.Height);
        }
    }
}
