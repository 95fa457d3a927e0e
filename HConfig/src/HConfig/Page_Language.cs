/*
 * Manages the UI language. Initialize fills Language_list with display names, and
 * GetComboboxSelect finds the current culture's position in utils.cultureNameList. DoJobs writes
 * the culture at selectedIndex into the themeInfo XML node of every installed product, then
 * restarts the update tray. When defaults are requested, the culture read from the themeInfo file
 * in the bin install path is written afterwards, overriding the user's choice.
 */
using System;
using System.Collections.Generic;

namespace HConfig
{
    class Page_Language : Page_Classes
    {
        Utils utils;

        internal List<string> Language_list { get; set; }
        public int selectedIndex;

        public Page_Language(string tag)
        {
            class_Tag = tag;
            Language_list = new List<string>();
            selectedIndex = -1;
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            // A failed fill is only logged; Initialize still reports success.
            if (!FillLangList())
            {
                utils.WriteLogging("FillLangList() == false");
            }
            
            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;

            // Order matters: the selected culture is written first, and a default reset then
            // overwrites it. The return values of both calls are ignored, so DoJobs always returns
            // true.
            SetCultureName();

            if (is_Seleced_Default)
            {
                SetDefaultCultureName();
            }

            // child process is run
            utils.RunUpdateTray(); // update tray for language change

            return result;
        }

        public bool GetComboboxSelect(ref int index)
        {
            bool result = true;
            int i = 0;
            // Scans every entry with a case-insensitive ordinal compare. If several entries match,
            // the last one wins; if none match, index and selectedIndex keep their previous
            // values. Example: the list {"en-US","ko-KR"} with CultureName "KO-KR" sets both to 1.
            foreach (string nameCulture in utils.cultureNameList)
            {
                if (string.Compare(nameCulture, utils.CultureName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    index = i;
                    selectedIndex = i;
                }
                i++;
            }
                        
            return result;
        }

        public bool FillLangList()
        {
            bool result = true;
            // The order of entries here gives each label its index; SetCultureName reads
            // utils.cultureNameList at that same selectedIndex.
            Language_list.Add(Properties.Resources.str_Language_neu_en_US);
            Language_list.Add(Properties.Resources.str_Language_neu_es_XL);
            Language_list.Add(Properties.Resources.str_Language_neu_fr_CA);
            Language_list.Add(Properties.Resources.str_Language_neu_ja_JP);
            Language_list.Add(Properties.Resources.str_Language_neu_ko_KR);
            Language_list.Add(Properties.Resources.str_Language_neu_lo);
            Language_list.Add(Properties.Resources.str_Language_neu_my_MM);
            Language_list.Add(Properties.Resources.str_Language_neu_ru_RU);
            Language_list.Add(Properties.Resources.str_Language_neu_th_TH);
            Language_list.Add(Properties.Resources.str_Language_neu_vi_VN);
            Language_list.Add(Properties.Resources.str_Language_neu_zh_CN);
            Language_list.Add(Properties.Resources.str_Language_neu_zh_TW);

            return result;
        }

        /// <summary>
        /// Set Current cultureName to combobox index
        /// </summary>
        internal bool SetCultureName(string defaultCultureName = "")
        {
            string cultureName = "";

            // With no explicit culture, the name comes from utils.cultureNameList[selectedIndex],
            // and this path also logs the not-found message on every normal DoJobs call. A
            // selectedIndex of -1 means nothing was chosen, so nothing is written and false is
            // returned.
            if(string.IsNullOrEmpty(defaultCultureName))
            {
                utils.WriteLogging("default cultureName not found");
                
                if (selectedIndex < 0)
                {
                    utils.WriteLogging("SetCultureName : no language value set in combo box");
                    return false;
                }
                cultureName = utils.cultureNameList[selectedIndex];
            }
            else
            {
                cultureName = defaultCultureName;
            }

            string themeInfoXmlPath = "";
            // Gives up only when the lookup fails and the path is also empty.
            if (!utils.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlPath) &&
                string.IsNullOrEmpty(themeInfoXmlPath))
            {
                utils.WriteLogging("no exist themeInfo.xml");
                return false;
            }

            if (!utils.themeInfoXml.LoadXml(themeInfoXmlPath))
            {
                utils.WriteLogging("themeInfo.xml load fail");
                return false;
            }
            
            // Each installed product gets the same culture in its own node. A failed write is
            // logged and the remaining products are still written, so the method returns true once
            // the file has loaded.
            if (utils.Installed_HOffice)
            {
                if (!utils.themeInfoXml.SetAttributeValue(utils.defaultCultureNameNodePath, "value", cultureName))
                {
                    utils.WriteLogging("Default culture name set fail");
                }
            }            
            if (utils.Installed_Hwp)
            {
                if (!utils.themeInfoXml.SetAttributeValue(utils.hwpCultureNameNodePath, "value", cultureName))
                {
                    utils.WriteLogging("Hwp culture name set fail");
                }
            }
            if (utils.Installed_MelvaNor)
            {
                if (!utils.themeInfoXml.SetAttributeValue(utils.showCultureNameNodePath, "value", cultureName))
                {
                    utils.WriteLogging("MelvaNor culture name set fail");
                }
            }
            if (utils.Installed_HCell)
            {
                if (!utils.themeInfoXml.SetAttributeValue(utils.cellCultureNameNodePath, "value", cultureName))
                {
                    utils.WriteLogging("HCell culture name set fail");
                }
            }
            if (utils.Installed_Hword)
            {
                if (!utils.themeInfoXml.SetAttributeValue(utils.hwordCultureNameNodePath, "value", cultureName))
                {
                    utils.WriteLogging("HWord culture name set fail");
                }
            }
            if (utils.Installed_Hpdf)
            {
                if (!utils.themeInfoXml.SetAttributeValue(utils.hpdfCultureNameNodePath, "value", cultureName))
                {
                    utils.WriteLogging("Hpdf culture name set fail");
                }
            }
            return true;
        }

        /// <summary>
        /// Returns Languages Default.
        /// </summary>
        internal bool SetDefaultCultureName()
        {
            string defaultCultureName = "";
            // Only a culture actually read from the bin file is passed on; either way, this method
            // returns true.
            if (GetDefaultCultureNameFromBinThemeInfo(ref defaultCultureName))
            {
                SetCultureName(defaultCultureName);
            }
            
            return true;
        }


        /// <summary>
        /// Bin 설치경로의 themeInfo xml 에서 CultureName을 가져옴
        /// </summary>
        internal bool GetDefaultCultureNameFromBinThemeInfo(ref string defaultCultureName)
        {
            string value = "";
            string binThemeInfoXmlPath = "";
            // Shares utils.themeInfoXml with SetCultureName, which calls LoadXml on the user path
            // again before writing. There are three outcomes. It returns true with the name set
            // only when HOffice is installed and the attribute reads. It returns false when the
            // bin file loads but yields nothing and the passed-in name is empty. It returns true
            // with the name untouched when the bin path is not found or fails to load;
            // SetDefaultCultureName then calls SetCultureName with an empty name, which falls back
            // to selectedIndex.
            if (utils.themeInfoXml.GetThemeInfoBinPath(ref binThemeInfoXmlPath))
            {
                if (utils.themeInfoXml.LoadXml(binThemeInfoXmlPath))
                {
                    if (utils.Installed_HOffice)
                    {
                        if (utils.themeInfoXml.GetAttributeValue(utils.defaultCultureNameNodePath, "value", ref value))
                        {
                            defaultCultureName = value;
                            return true;
                        }
                        else
                        {
                            utils.WriteLogging("Default culture name get fail");
                        }
                    }

                    if (string.IsNullOrEmpty(defaultCultureName))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
