/*
 * Opens a fixed bug-report page through the Windows shell, so the system's default handler for the
 * address shows it, and then reports success.
 */
using System;
using System.Reflection;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace HanPhoto.Actor
{
    class BugBoardActor : IActor
    {
        #region IActor 멤버

        /// <summary>
        /// 버그 게시판 URL
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public bool Run(RunEventArgs args)
        {
            string url = "http://bugboard.example/bbs/list/write/bbsWrite.php?win=1&mode=0&info_no=54054";
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Version Ver = myAssembly.GetName().Version;
            url = url.Replace("%BUILD_NUMBER%", Ver.ToString());

            DoBugBoard(HanPhotoApp.Instance.FrameEngine.ControlEngine, url);

            return true;
        }

        private static void DoBugBoard(Engine engine, string url)
        {
            // ShellExecute with the "open" verb and no owner window passes the address to whatever
            // the system associates with it.
            NativeMethods.ShellExecute(IntPtr.Zero, "open", url, null, null, ShowCommands.SW_SHOW);
        }
        #endregion

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
