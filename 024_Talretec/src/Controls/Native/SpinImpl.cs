using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Spin 위젯의 구현 (입력 칸과 위/아래 단추를 담는다)
    /// </summary>
    public class SpinImpl : DockPanel
    {
    }
}
