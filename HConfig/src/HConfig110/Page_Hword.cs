/*
 * Initialize prepares the command at utils.pathCmdRegRgs and runs it twice on the Hword executable
 * in the bin folder, first with an argument chosen by the system locale, then with a fixed one.
 * DoJobs, only when Hword is installed, deletes the user's Hword registry key when
 * isAppDefaultChecked is set or Set To Default is chosen. Initialize must run first, since it
 * assigns utils.
 */
using Microsoft.Win32;

namespace HConfig110 {
    class Page_Hword : Page_Classes {
        // utils
        private Utils utils;

        #region 1) public member
        //연결
        internal bool isAppDefaultChecked;
        internal bool isUserdataDefaultChecked;
        #endregion
        #region 2) private member
        private readonly string regHKCUHword = "Software\\TALRETEC\\Hword\\11.0";

        internal readonly string fileHword = "Hword.exe";
        #endregion

        public Page_Hword(string tag) {
            base.class_Tag = tag;
        }

        #region Override
        public override bool Initialize() {

            bool completed = true;
            utils = Utils.Instance();
            isAppDefaultChecked = false; isUserdataDefaultChecked = false;
            string binPath = "";

            bool commandCompleted = true;

            //bin경로 추출
            utils.GetBinPath(ref binPath);

            // If the command cannot be made, nothing is run, yet Initialize still reports success.
            if (!utils.MakeCmdRegRGS()) { commandCompleted = false; }

            if (commandCompleted) {
                if (utils.IskoKrSystemLocale()) {
                    // binPath is joined to the file name with no separator added, and the whole
                    // path is quoted so spaces stay within one argument.
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "120 \"" + binPath + fileHword + "\"");
                } else {
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "121 \"" + binPath + fileHword + "\"");
                }
                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "119 \"" + binPath + fileHword + "\"");
            }

            return completed;
        }
        public override bool DoJobs(bool is_Seleced_Default) {
            bool completed = true;
            // Without Hword installed the page fails before any registry change.
            if (!utils.installed_Hword110) { return false; }

            if (is_Seleced_Default) {
                // 메인폼 'Set To Default' - ① 하위폼 체크 박스 '모두 체크'
                isAppDefaultChecked = true; isUserdataDefaultChecked = true;
            }

            // 연결
            if (isAppDefaultChecked) { //hword 연결 삭제
                utils.RegDeleteKey(Registry.CurrentUser, regHKCUHword);
            }

            return completed;
        }
        #endregion
    }
}
