/*
 * Registers the document application's component files and resets its per-user settings.
 * Initialize takes the helper from Utils.Instance() and clears the form flags. It registers the
 * components directly with RunRegServer and again through the command helper, then fills workPath
 * through a three-step registry fallback. DoJobs depends on that setup and returns false when the
 * application is not installed. Otherwise it writes workPath back, can delete the whole HKCU key
 * and rewrite a set of correction values, and can delete the user's default template file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;


namespace HConfig110
{
    // 한글
    class Page_Hwp : Page_Classes
    {
        private Utils utils = null;
        internal bool isAppDefaultChecked = false;
        internal bool isUserdataDefaultChecked = false;
        /// <summary>
        /// When true, DoJobs deletes the default template file from the roaming application data
        /// folder.
        /// </summary>
        internal bool isDefaultDocument = false;

        /// <summary>
        /// Read from the Work value in Initialize and written back by DoJobs before any deletion.
        /// regWorkPath lies outside regHKCUHwp, so the app reset does not remove it.
        /// </summary>
        internal string workPath = "";

        private readonly string regHKCUHwp = "Software\\TALRETEC\\Hwp\\11.0";
        private readonly string regWork = "Work";
        internal readonly string fileHwp = "Hwp.exe";
        internal readonly string fileHwpCtrlocx = "HwpCtrl.ocx";
        internal readonly string fileTalretecShellExtdll = "TalretecShellExt.dll";
        internal readonly string fileTalretecShellExt64dll = "TalretecShellExt64.dll";
        internal readonly string filehwpautomationdll = "hwpautomation.dll";
        internal readonly string fileTalretecAccessibledll = "TalretecAccessible.dll";
        /// <summary>
        /// Relative to the bin folder: the subfolder is appended after the bin path the same way as
        /// the plain file names.
        /// </summary>
        internal readonly string fileHMapsiXocx = "TalretecOcxOld\\HMapsiX.ocx";
        internal readonly string regWorkPath = "Software\\Talretec\\Path";
        internal readonly string fontPath = "Software\\TALRETEC\\Shared\\11.0\\Fonts";
        /// <summary>
        /// Both template paths are relative to the roaming application data folder, and DoJobs
        /// picks one from the product flags.
        /// </summary>
        internal readonly string defaultTemplatePath_koKR = "TALRETEC\\User\\Shared110\\HwpTemplate\\Doc\\ko-KR\\Normal110.hwtx";
        internal readonly string defaultTemplatePath_enUS = "TALRETEC\\User\\Shared110\\HwpTemplate\\Doc\\en-US\\Normal110.hwtx";
        private readonly string regHKCUMNDQCorrect = "Software\\TALRETEC\\Hwp\\11.0\\QCorrect";
        private readonly string regQuote = "AutoStyle_Quote";
        private readonly string regOrdinal = "AutoStyle_Ordinal";
        private readonly string regHyphen = "AutoStyle_Hyphen";
        private readonly string regBracket = "AutoStyle_Bracket";
        private readonly string regHyperlink = "AutoStyle_Hyperlink";
        private readonly string regBullet = "AutoStyle_Bullet";
        private readonly string regParaNumber = "AutoStyle_ParaNumber";
        private readonly string regOutline = "AutoStyle_Outline";

        public Page_Hwp(string tag)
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
            isDefaultDocument = false;
            workPath = "";

            // 파일명에 맞는 dll 파일을 바로 등록해주자.
            string pathConfigBin = "";
            utils.GetBinPath(ref pathConfigBin);
            // The control, the shell extension and the automation library each go to RunRegServer,
            // and the 64-bit shell extension is added only under WOW64. The same files are
            // registered again through the command helper below.
            utils.RunRegServer(pathConfigBin + fileHwpCtrlocx);
            utils.RunRegServer(pathConfigBin + fileTalretecShellExtdll);
            if (utils.IsWow64() == true)
            {
                utils.RunRegServer(pathConfigBin + fileTalretecShellExt64dll);
            }
            utils.RunRegServer(pathConfigBin + filehwpautomationdll);

            bool result = true;
            // The bin path is cleared and read again. It is joined to file names with no
            // separator, so it is expected to end with one.
            pathConfigBin = "";
            utils.GetBinPath(ref pathConfigBin);

            if (utils.MakeCmdRegRGS() == false)
            {
                result = false;
            }

            // Under WOW64 the 64-bit helper must also be built. A failure of either helper skips
            // the whole command block, though the direct registrations above have already run.
            if (utils.IsWow64() == true)
            {
                if (utils.MakeCmdRegRGS64() == false)
                {
                    result = false;
                }
            }

            if (result == true)
            {
                // 110 REGSVR32.EXE /s "HwpCtrl.ocx"
                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "110 \"" + pathConfigBin + fileHwpCtrlocx + "\"");

                // Only one shell extension goes through the helper: the 32-bit file outside WOW64,
                // the 64-bit file under it.
                if (utils.IsWow64() == false)
                {
                    // 105 REGSVR32.EXE /s "bin\TalretecShellExt.dll"
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "105 \"" + pathConfigBin + fileTalretecShellExtdll + "\"");
                }
                else
                {
                    // 106 REGSVR32.EXE /s "TalretecShellExt64.dll"
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "106 \"" + pathConfigBin + fileTalretecShellExt64dll + "\"");
                }

                // A Korean system locale picks the first code of each pair, here and for the
                // executable below; the file path is the same either way.
                if (utils.IskoKrSystemLocale() == true)
                {
                    // 108 REGSVR32.exe /s "hwpautomation.dll"
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "108 \"" + pathConfigBin + filehwpautomationdll + "\"");
                }
                else
                {
                    // 109 REGSVR32.exe /s "hwpautomation.dll"
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "109 \"" + pathConfigBin + filehwpautomationdll + "\"");
                }

                // 112 REGSVR32.EXE /s "HWP.exe -register"
                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "112 \"" + pathConfigBin + fileHwp + "\"");

                if (utils.IskoKrSystemLocale() == true)
                {
                    // 113 REGSVR32.EXE /s "HWP.exe -registerTypeLib"
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "113 \"" + pathConfigBin + fileHwp + "\"");
                }
                else
                {
                    // 114 REGSVR32.EXE /s "HWP.exe -registerTypeLibEng"
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "114 \"" + pathConfigBin + fileHwp + "\"");
                }

                // 104 REGSVR32.exe /s "TalretecAccessible.dll"
                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "104 \"" + pathConfigBin + fileTalretecAccessibledll + "\"");

                // 103 REGSVR32.EXE /s "TalretecOcxOld\HMapsiX.ocx"
                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "103 \"" + pathConfigBin + fileHMapsiXocx + "\"");
            }


            bool re_workPath = true;
            // Same order as the other pages: the Work value first, then the HKCU personal folder
            // if that read fails or is empty. The HKLM common documents folder is tried only if
            // the HKCU read itself reports failure.
            if (!utils.RegGetString(Registry.CurrentUser, regWorkPath, regWork, ref workPath))
            {
                re_workPath = false;
            }

            if (String.IsNullOrEmpty(workPath) || re_workPath == false)
            {
                re_workPath = true;
                if (!utils.RegGetString(Registry.CurrentUser, utils.regDefaultWorkpath, utils.regNamePersonal, ref workPath))
                {
                    re_workPath = false;

                    if (String.IsNullOrEmpty(workPath) || re_workPath == false)
                    {
                        utils.RegGetString(Registry.LocalMachine, utils.regDefaultWorkpath, utils.regNameCommonDocuments, ref workPath);
                    }
                }
            }

            // Returns true on every path; the registration and registry read results do not change
            // it.
            return section_result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool section_result = true;

            // No setting or file is touched when the installed flag is off.
            if (utils.installed_Hwp110 == false)
            {
                return false;
            }

            // The default selection forces all three resets, overriding the form choices.
            if (is_Seleced_Default == true)
            {
                isAppDefaultChecked = true;
                isUserdataDefaultChecked = true;
                isDefaultDocument = true;
            }


            // Runs on every call past the installed check, whether or not any reset is chosen, and
            // writes an empty workPath as it is.
            utils.RegSetString(Registry.CurrentUser, regWorkPath, regWork, workPath);


            //
            // app_data 삭제
            //
            if (isAppDefaultChecked == true)
            {
                // 110_HKCU 영역 완전 삭제
                bool check = utils.RegDeleteKey(Registry.CurrentUser, regHKCUHwp);

                // These correction settings sit under the key just deleted; they are rewritten
                // only when the delete succeeded and is_MND is set, with Hyperlink on (1) and
                // all the others off (0).
                if (check == true && utils.is_MND == true)
                {
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regQuote, 0);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regOrdinal, 0);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regHyphen, 0);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regBracket, 0);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regHyperlink, 1);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regBullet, 0);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regParaNumber, 0);
                    utils.RegSetInt(Registry.CurrentUser, regHKCUMNDQCorrect, regOutline, 0);
                }
            }

            if (isDefaultDocument == true)
            {
                string fileDefaultTemplate = "";

                // is_HOffice is tested first, so the ko-KR template wins when both flags are set.
                // When neither is set the path stays empty, File.Exists returns false for it, and
                // nothing is deleted.
                if (utils.is_HOffice == true)
                {
                    fileDefaultTemplate = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + defaultTemplatePath_koKR;
                }
                else if (utils.is_TFOffice == true)
                {
                    fileDefaultTemplate = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + defaultTemplatePath_enUS;
                }

                // 삭제 GO
                if (File.Exists(fileDefaultTemplate) == true)
                {
                    // Only the template file is removed, not the folder holding it; a missing file
                    // is skipped by the check above.
                    File.Delete(fileDefaultTemplate);
                }
            }

            // True whatever the registry and file calls return.
            return section_result;
        }


    }
}
