using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// SpinCombo 위젯의 구현 (값 입력 칸, 위/아래 단추, 목록을 담는다)
    /// </summary>
    public class SpinComboImpl : DockPanel
    {
        /// <summary>
        /// The value before the last committed change, for putting a refused change back.
        /// </summary>
        public double OldValue { get; set; }
    }
}
