/*
 * Program entry point. It routes unhandled exceptions to a handler and turns on visual styles. It
 * then either relaunches itself with elevation and exits, or runs MainForm with the command-line
 * arguments.
 */
using System;
using System.Windows.Forms;

namespace HConfig
{
    static partial class Program
    {
        static Utils utils = Utils.Instance();

        /// <summary>
        /// Returns true only when the process is not admin and elevation was requested. In that
        /// case it first starts the entry assembly through ExecuteAsAdmin, and the caller then
        /// exits.
        /// </summary>
        static bool RunForAdmin(bool isAdmin, bool isElevation)
        {
            if (isAdmin)
                return false;
            else
            {
                if (isElevation)
                {
                    bool bResult = utils.ExecuteAsAdmin(System.Reflection.Assembly.GetEntryAssembly().CodeBase);
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // ThrowException mode lets UI-thread exceptions reach the AppDomain handler registered
            // next.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // RunForAdmin must run before Application.Run, so an elevated relaunch never opens a
            // second form here.
            if (RunForAdmin(utils.IsAdmin(), utils.isElevationFromParam()))
                return;
            Application.Run(new MainForm(args));
        }
    }
}
