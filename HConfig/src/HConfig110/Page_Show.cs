/*
 * Registers one application's executable and resets its per-user registry key. Initialize takes
 * the helper from Utils.Instance() and clears the form flags. If the command helper can be built,
 * it passes the executable to it with a code chosen by the system locale. DoJobs needs that setup:
 * it returns false when the application is not installed, and otherwise deletes the HKCU key when
 * the app reset is chosen or the default is selected.
 */
using System.Windows.Forms;
using Microsoft.Win32;


namespace HConfig110
{
    // 한쇼
    class Page_Show : Page_Classes
    {
        private Utils utils = null;
        internal bool isAppDefaultChecked = false;
        internal bool isUserdataDefaultChecked = false;

        private readonly string regHKCUHShow = "Software\\TALRETEC\\MelvaNor\\11.0";
        internal readonly string fileMelvaNor = "MelvaNor.exe";

        public Page_Show(string tag)
        {
            class_Tag = tag;
        }

        public override bool Initialize()
        {
            bool section_result = true;

            // Utils
            utils = Utils.Instance();

            // form data 저장 변수 초기화
            isAppDefaultChecked = false;
            isUserdataDefaultChecked = false;

            bool result = true;
            string pathConfigBin = "";
            utils.GetBinPath(ref pathConfigBin);

            // If the helper cannot be built, the registration is skipped but Initialize still
            // returns true.
            if (utils.MakeCmdRegRGS() == false)
            {
                result = false;
            }

            if (result == true)
            {
                // A Korean locale passes 117 and any other locale 118, with the same quoted
                // executable path.
                if (utils.IskoKrSystemLocale() == true)
                {
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "117 \"" + pathConfigBin + fileMelvaNor + "\"");
                }
                else
                {
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "118 \"" + pathConfigBin + fileMelvaNor + "\"");
                }
            }

            return section_result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool section_result = true;

            // Nothing changes when the installed flag is off.
            if (utils.installed_MelvaNor110 == false)
            {
                return false;
            }

            if (is_Seleced_Default == true)
            {
                isAppDefaultChecked = true;
                isUserdataDefaultChecked = true;
            }

            //
            // app_data 삭제
            //
            if (isAppDefaultChecked == true)
            {
                // 110_HKCU 영역 완전 삭제
                utils.RegDeleteKey(Registry.CurrentUser, regHKCUHShow);
            }

            return section_result;
        }
    }
}
