namespace Hwp.Dlg
{
    /// <summary>
    /// The commands of the horizontal ruler's menu, handed to the ruler (HwpRulerCli.OnCommand):
    /// the tab kinds to insert, removing all tabs, the tab dialog and the paragraph settings.
    /// </summary>
    public enum HwpCommandId : uint
    {
        IDM_WINPAR_LEFT = 1,
        IDM_WINPAR_CENTER,
        IDM_WINPAR_RIGHT,
        IDM_WINPAR_DECIMAL,
        IDM_WINPAR_REMOVEALL,
        IDM_WINPAR_DLG,
        IDM_WINPAR_PARAMETER
    }
}
