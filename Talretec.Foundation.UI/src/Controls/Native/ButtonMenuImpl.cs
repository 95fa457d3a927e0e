using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 단추 하나를 메뉴로 감싼 구현 (도구 모음 안에서 하위 메뉴를 여는 단추)
    /// </summary>
    public class ButtonMenuImpl : Menu
    {
    }
}
