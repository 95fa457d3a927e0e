using System.Windows;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 캡션을 끌어 창을 옮길 때의 처리기
    /// </summary>
    public delegate void WindowMoveEventHandler(object sender, Point lastMousePoint, MouseEventArgs e);
}
