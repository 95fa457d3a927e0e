/*
 * Prepares and resets the per-user settings of one application page. Initialize must run first: it
 * takes the helper from Utils.Instance(), clears the form flags, registers the component files
 * through a command helper, fills workPath from up to three registry locations and sets isBigCell
 * from an option XML attribute. DoJobs then returns false if the application is not installed.
 * Otherwise it can delete the whole HKCU key and writes workPath back as the start folder.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;


namespace HConfig110
{
    // 한셀
    class Page_Cell : Page_Classes
    {
        /// <summary>
        /// Stays null until Initialize runs, so DoJobs depends on Initialize having been called
        /// first.
        /// </summary>
        private Utils utils = null;
        /// <summary>
        /// When true, or when DoJobs is told the default is selected, DoJobs deletes the whole key
        /// in regHKCUCell.
        /// </summary>
        internal bool isAppDefaultChecked = false;
        internal bool isUserdataDefaultChecked = false;

        /// <summary>
        /// Read in Initialize and written back by DoJobs. If every registry read fails or yields
        /// nothing, it stays empty and that empty value is written.
        /// </summary>
        internal string workPath = "";
        /// <summary>
        /// True only when the option XML attribute equals "1"; every other outcome of Initialize
        /// leaves it false.
        /// </summary>
        internal bool isBigCell = false;

        /// <summary>
        /// Root key removed by the app reset; regHKCUCellAppstate lies beneath it because registry
        /// key names are case-insensitive.
        /// </summary>
        private readonly string regHKCUCell = "Software\\TALRETEC\\HCell\\11.0";
        private readonly string regHKCUCellAppstate = "Software\\Talretec\\HCell\\11.0\\HCellFrame\\AppState";
        internal readonly string fileHCellCtrlOcx = "HCellCtrl.Ocx";
        internal readonly string fileHCell = "HCell.exe";
        internal readonly string fileHCellTlb = "hcell.tlb";
        internal readonly string regWorkPath = "Software\\Talretec\\HCell\\11.0\\";
        internal readonly string fontPath = "Software\\TALRETEC\\Shared\\11.0\\Fonts";
        internal readonly string regNameStartFileFolder = "StartFileFolder";

        /// <summary>
        /// Node whose value attribute selects the mode: "0" leaves isBigCell false and "1" sets it
        /// true.
        /// </summary>
        private readonly string hcellAXRegNodePath = "/root/Common/OptionInfo/HCellAXReg";
        private readonly string hcellAXReg_0_noUse = "0";
        private readonly string hcellAXReg_1_use = "1";

        internal readonly string backupDatAppdataPath = "TALRETEC\\User\\HCell\\Automation\\backup.dat";
        internal readonly string parameterActivate = "-b";
        internal readonly string parameterDeactivate = "-r";
        internal readonly string fileHCellAxReg = "HCellAxReg.exe";

        public Page_Cell(string tag)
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
            workPath = "";
            isBigCell = false;

            bool result = true;
            string pathConfigBin = "";
            // The bin path is joined straight to file names below with no separator added, so it
            // is expected to end with one.
            utils.GetBinPath(ref pathConfigBin);

            // If the command helper cannot be built, every registration below is skipped, but
            // Initialize still goes on to read the registry and option XML.
            if (utils.MakeCmdRegRGS() == false)
            {
                result = false;
            }

            // Each call passes the helper a leading number and then the quoted full path of a file
            // in the bin folder.
            if (result == true)
            {
                // 101 REGSVR32.EXE /s "HCellCtrl.ocx"
                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "101 \"" + pathConfigBin + fileHCellCtrlOcx + "\"");

                // A Korean system locale selects 115 and any other locale 116; both pass the same
                // executable path.
                if (utils.IskoKrSystemLocale() == true)
                {
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "115 \"" + pathConfigBin + fileHCell + "\"");
                }
                else
                {
                    utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "116 \"" + pathConfigBin + fileHCell + "\"");
                }

                utils.RunExecuteFileInBin(utils.pathCmdRegRgs, "102 \"" + pathConfigBin + fileHCellTlb + "\"");
            }

            // Fallback order: the saved start folder comes first. If that read fails or is empty,
            // the HKCU personal folder is read. The HKLM common documents folder is read only when
            // that HKCU read reports failure.
            bool re_workPath = true;
            if (!utils.RegGetString(Registry.CurrentUser, regHKCUCellAppstate, regNameStartFileFolder, ref workPath))
            {
                re_workPath = false;
            }

            if (String.IsNullOrEmpty(workPath) || re_workPath == false)
            {
                re_workPath = true;
                // A successful but empty read here leaves workPath empty, because the HKLM
                // fallback is tried only on a failed read.
                if (!utils.RegGetString(Registry.CurrentUser, utils.regDefaultWorkpath, utils.regNamePersonal, ref workPath))
                {
                    re_workPath = false;

                    if (String.IsNullOrEmpty(workPath) || re_workPath == false)
                    {
                        utils.RegGetString(Registry.LocalMachine, utils.regDefaultWorkpath, utils.regNameCommonDocuments, ref workPath);
                    }
                }
            }

            string filePathOptionInfoXml = "";
            bool get_b = false;

            // xml exist 
            get_b = utils.optionInfoXml.GetOptionInfoXmlPath(ref filePathOptionInfoXml);
            // Both conditions must hold to stop here: if the lookup reports failure but still
            // supplies a path, loading is still attempted. A missing or unloadable XML is not
            // treated as an error.
            if (get_b == false && String.IsNullOrEmpty(filePathOptionInfoXml) == true)
            {
                this.isBigCell = false;
                return true;
            }

            // load option xml info
            if (utils.optionInfoXml.LoadXml(filePathOptionInfoXml) == false)
            {
                this.isBigCell = false;
                return true;
            }

            // check option node, attribute
            // except "/root/Common/OptionInfo/HCellAXReg"
            string hcellAXReg = "";
            // If the attribute can't be read, the node is created when absent and its value set to
            // "0" in the loaded document only. The mode then falls to the non-use branch.
            if (!utils.optionInfoXml.GetAttributeValue(this.hcellAXRegNodePath, "value", ref hcellAXReg))
            {
                // 타 모듈과 병행하여 볕경하여야 할 경우에 node 추가한다. 
                // 단 node 추가 후 저장은 하지 않아, 변경사항 적용은 하지 않는다.
                if (utils.optionInfoXml.IsExistNode(this.hcellAXRegNodePath) == false)
                {
                    utils.optionInfoXml.AppendNode(this.hcellAXRegNodePath);
                }

                // 0으로 초기화
                utils.optionInfoXml.SetAttributeValue(this.hcellAXRegNodePath, "value", this.hcellAXReg_0_noUse);
                hcellAXReg = this.hcellAXReg_0_noUse;
            }

            // Only exact strings match, so a value such as " 1" or "01" falls to the else branch.
            if (hcellAXReg.CompareTo(this.hcellAXReg_0_noUse) == 0)
            {
                // 일반 셀
                this.isBigCell = false;
            }
            else if (hcellAXReg.CompareTo(this.hcellAXReg_1_use) == 0)
            {
                // 셀 플러스
                this.isBigCell = true;
            }
            else
            {
                // value = null 또는 "0", "1" 아닌 경우..
                this.isBigCell = false;
                // Same result as the end of the method: every path through Initialize returns
                // true.
                return true;
            }

            return section_result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool section_result = true;

            // Returns before the default selection is applied, so nothing changes when the
            // installed flag is off.
            if (utils.installed_HCell110 == false)
            {
                return false;
            }

            // The default selection overrides the form choices and forces the resets on.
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
                utils.RegDeleteKey(Registry.CurrentUser, regHKCUCell);
            }

            // The start folder lives inside regHKCUCell, so it is written after the deletion above
            // and survives the app reset.
            utils.RegSetString(Registry.CurrentUser, regHKCUCellAppstate, regNameStartFileFolder, workPath);

            // Once past the installed check the result is true whatever the registry calls return.
            return section_result;
        }


    }
}
