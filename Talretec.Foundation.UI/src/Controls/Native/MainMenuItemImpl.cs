namespace Talretec.Controls.Native
{
    /// <summary>
    /// 메뉴 표시줄의 메뉴 탭 항목
    /// </summary>
    public class MainMenuItemImpl : MenuItemBaseImpl
    {
    }
}
