namespace Talretec.Controls.Native
{
    /// <summary>
    /// 위젯을 머리글로 담는 메뉴 항목
    /// </summary>
    public class WidgetMenuItemImpl : MenuItemBaseImpl
    {
    }
}
