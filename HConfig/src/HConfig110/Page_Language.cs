/*
 * Keeps the language choice for the installed products and writes it into the theme XML document
 * shared through utils. The selection is an index into utils.cultureNameList, found from
 * utils.cultureName by GetComboboxSelect; SetCultureName turns that index, or a name it is given,
 * into a culture name and stores it under one node per installed product. Set To Default reads the
 * culture name from the theme file in the bin folder and writes that instead.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows.Forms;
using HConfig110.Properties;

namespace HConfig110
{
    class Page_Language : Page_Classes
    {
        private Utils utils;

        #region 1) public member
        internal List<string> language_list { get; set; }
        public int selectedIndex;
        #endregion

        public Page_Language(string tag)
        {
            base.class_Tag = tag;
            // -1 means no language is chosen; SetCultureName refuses to write while it stays -1.
            language_list = new List<string>(); selectedIndex = -1;
        }

        #region Override
        /// page 이니셜라이즈, Value 채우기
        public override bool Initialize()
        {
            bool completed = true;
            utils = Utils.Instance();

            // A failure here is only logged; Initialize still returns true.
            if (!FillLangList()) { //lang combobox 구성
                utils.WriteLogging("FillLangList() == false");
            }
            return completed;
        }

        //DoJob
        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool completed = true;

            // The selected language is written first; with Set To Default the default name then
            // overwrites it, since both calls write the same nodes.
            SetCultureName("");

            if (is_Seleced_Default) { 
                SetDefaultCultureName();
            }

            utils.RunUpdateTray();

            return completed;
        }
        #endregion

        /// 기존 colture name을 찾아 그에 해당하는 combobox item name으로 바꾸어 combobox를 선택하게 만드는 함수
        public bool GetComboboxSelect(ref int index)
        {
            bool completed = true;

            int i = 0;

            // Every position is checked without stopping, so with duplicate names the last match
            // wins; with no match, index and selectedIndex keep their old values and the method
            // still returns true.
            foreach (string cultureName in utils.cultureNameList)
            {
                if (string.Compare(cultureName, utils.cultureName, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    index = i; this.selectedIndex = i;
                }
                
                i++;
            }

            return completed;
        }

        /// Combobox에 lang list들 채워넣기 
        public bool FillLangList()
        {
            bool completed = true;

            // Names are appended on each call; a combobox index taken from this list is used with
            // utils.cultureNameList, so both lists need the same order.
            language_list.Add(Resources.str_Language_neu_en_US);
            language_list.Add(Resources.str_Language_neu_ja_JP);
            language_list.Add(Resources.str_Language_neu_ko_KR);
            language_list.Add(Resources.str_Language_neu_ru_RU);
            language_list.Add(Resources.str_Language_neu_vi_VN);
            language_list.Add(Resources.str_Language_neu_zh_CN);
            language_list.Add(Resources.str_Language_neu_zh_TW);

            return completed;
        }

        /// <summary>
        /// themeInfo.xml 에 Culture Name을 set하는 함수
        /// 오피스는 HOffice.exe, 한/글은 hwp.exe, 한/쇼는 melvanor.exe, 한/셀은 hcell.exe, 한/워드는 hword.exe, 한/PDF+는 hpdfConverter.exe
        /// 이 방식을 수정한다면, Hoffice를 제외한 다른 어플리케이션들은 Hoffice 설치되어 있지 않는 경우를 대비하여 개별적으로 cultureName을 분리해서 관리해야함
        /// </summary>
        /// <param name="defaultCultureName">default cultureName</param>
        internal bool SetCultureName(string defaultCultureName = "")
        {
            string cultureName = "";

            // An empty argument means the chosen index is used: selectedIndex 2 writes
            // utils.cultureNameList[2].
            if (string.IsNullOrEmpty(defaultCultureName))
            {
                utils.WriteLogging("default cultureName not found");
                if (selectedIndex < 0) { utils.WriteLogging("SetCultureName : no language value set in combo box"); return false; }
                cultureName = utils.cultureNameList[selectedIndex];
            }
            else { cultureName = defaultCultureName; }

            string themeInfoXmlPath = "";

            bool isExists_themeInfoXml = utils.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlPath);
            // The file counts as missing only when the lookup fails and also gives no path.
            if (!isExists_themeInfoXml && string.IsNullOrEmpty(themeInfoXmlPath)) {
                utils.WriteLogging("no exist themeInfo.xml"); return false;
            }
            if (!utils.themeInfoXml.LoadXml(themeInfoXmlPath)) {
                utils.WriteLogging("themeInfo.xml load fail"); return false;
            }

            // A failed write for one product is logged and the others are still tried; once the
            // file loads, the method returns true.
            if (utils.installed_HOffice110) { //HOffice
                if (!utils.themeInfoXml.SetAttributeValue(utils.defaultCultureNameNodePath, "value", cultureName)) {
                    utils.WriteLogging("Default culture name set fail");
                }
            }
            if (utils.installed_Hwp110) { //한/글
                if (!utils.themeInfoXml.SetAttributeValue(utils.hwpCultureNameNodePath, "value", cultureName)) {
                    utils.WriteLogging("Hwp culture name set fail");
                }
            }
            if (utils.installed_MelvaNor110) { //한/쇼
                if (!utils.themeInfoXml.SetAttributeValue(utils.showCultureNameNodePath, "value", cultureName)) {
                    utils.WriteLogging("MelvaNor culture name set fail");
                }
            }
            if (utils.installed_HCell110) { //한/셀
                if (!utils.themeInfoXml.SetAttributeValue(utils.cellCultureNameNodePath, "value", cultureName)) {
                    utils.WriteLogging("HCell culture name set fail");
                }
            }
            if (utils.installed_Hword110) { //한/워드
                if (!utils.themeInfoXml.SetAttributeValue(utils.hwordCultureNameNodePath, "value", cultureName)) {
                    utils.WriteLogging("HWord culture name set fail");
                }
            }
            if (utils.installed_PDF30) {
                if (!utils.themeInfoXml.SetAttributeValue(utils.hpdfCultureNameNodePath, "value", cultureName)) {
                    utils.WriteLogging("Hpdf culture name set fail");
                }
            }

            return true;
        }

        /// <summary>
        /// get default CultureName and set to xml file
        /// </summary>
        /// <returns></returns>
        internal bool SetDefaultCultureName() {
            string defaultCultureName = "";
            bool isGetDefaultCultureName = false;

            // When the bin file is missing or fails to load, the lookup still returns true with
            // the name empty, so SetCultureName falls back to the selected index; this method
            // reports true in every case.
            isGetDefaultCultureName = GetDefaultCultureNameFromBinThemeInfo(ref defaultCultureName);

            if (isGetDefaultCultureName) { SetCultureName(defaultCultureName); }

            return true;
        }
        /// <summary>
        /// bin 경로의 themeInfo.xml 에 있는 cultureName을 읽는 함수
        /// </summary>
        /// <returns></returns>
        internal bool GetDefaultCultureNameFromBinThemeInfo(ref string defaultCultureName)
        {
            string cultureName = "";
            string binThemeInfoXmlPath = "";

            // This loads the bin copy into the same shared document, replacing whatever was loaded
            // before; SetCultureName loads the user copy again before writing.
            bool isExists_themeInfoXml = utils.themeInfoXml.GetThemeInfoBinPath(ref binThemeInfoXmlPath);
            if (isExists_themeInfoXml && utils.themeInfoXml.LoadXml(binThemeInfoXmlPath)) {
                // Only the HOffice node is read; without HOffice installed, a loaded file gives
                // false when the name passed in is empty.
                if (utils.installed_HOffice110) {
                    if (utils.themeInfoXml.GetAttributeValue(utils.defaultCultureNameNodePath, "value", ref cultureName)) {
                        defaultCultureName = cultureName; return true;
                    }
                    utils.WriteLogging("Default culture name get fail");
                }
                if (string.IsNullOrEmpty(defaultCultureName)) {
                    return false;
                }
            }
            return true;
        }
    }
}
