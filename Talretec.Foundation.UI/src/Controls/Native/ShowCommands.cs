/*
 * Win32 show-window command numbers. Aliases share values (SW_NORMAL = SW_SHOWNORMAL = 1,
 * SW_MAXIMIZE = SW_SHOWMAXIMIZED = 3), so turning a value back into a name yields only one of
 * them.
 */
namespace Talretec.Controls.Native
{
    /// <summary>
    /// ShowWindow/ShellExecute의 표시 명령
    /// </summary>
    public enum ShowCommands : int
    {
        SW_HIDE = 0,
        SW_SHOWNORMAL = 1,
        SW_NORMAL = 1,
        SW_SHOWMINIMIZED = 2,
        SW_SHOWMAXIMIZED = 3,
        SW_MAXIMIZE = 3,
        SW_SHOWNOACTIVATE = 4,
        SW_SHOW = 5,
        SW_MINIMIZE = 6,
        SW_SHOWMINNOACTIVE = 7,
        SW_SHOWNA = 8,
        SW_RESTORE = 9,
        SW_SHOWDEFAULT = 10,
        SW_FORCEMINIMIZE = 11
    }
}
