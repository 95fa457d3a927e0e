using System.Windows;
using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 접근성(AA)에 노출되는 토글 버튼과 그 하위 패널
    /// </summary>
    public interface ITalretecAAToggleButton
    {
        ToggleButton ToggleButton { get; }
        FrameworkElement SubPanel { get; }
        int SubCount { get; }
    }
}
