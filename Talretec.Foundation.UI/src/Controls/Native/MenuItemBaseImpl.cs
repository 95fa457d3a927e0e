using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 메뉴 항목 구현의 기반 (메뉴 탭, 단추, 위젯 메뉴 항목). 메뉴 표시줄과 팝업 메뉴는
    /// 이 형식의 항목만 메뉴 항목으로 다룬다.
    /// </summary>
    public class MenuItemBaseImpl : MenuItem
    {
    }
}
