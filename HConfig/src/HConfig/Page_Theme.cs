/*
 * Manages the UI theme shared by Hwp, MelvaNor, HCell and Hword in the themeInfo XML. Initialize
 * builds the parallel Theme_string and Theme_description lists, seeds each installed product's
 * theme node if its value attribute is missing, and picks SelectedCursorIndex from the stored
 * values, falling back to SetDefaultComboBoxStatus. DoJobs then writes one theme name per
 * installed product from that index, or from the edition defaults on a reset. Index 0 maps to
 * Drameza2016 and index 1 to MS2016. The third entry, present only in Retro trial builds, maps to
 * Event2022 for Hwp and to Drameza2016 for the others.
 */
using System;
using System.Collections.Generic;

namespace HConfig
{
    class Page_Theme : Page_Classes
    {
        Utils utils;
        internal List<string> Theme_string { get; set; }
        internal List<string> Theme_description { get; set; }
        /// <summary>
        /// SelectedCursorIndex indexes Theme_string. SelectedCursorItemName is set in this class by
        /// SetDefaultComboBoxStatus and is compared against Theme_string[SelectedCursorIndex] when
        /// writing.
        /// </summary>
        internal int SelectedCursorIndex { get; set; }
        internal string SelectedCursorItemName { get; set; }

        private readonly string themeDrameza2016 = "Drameza2016";
        private readonly string themeMS2016 = "MS2016";
        private readonly string themeEvent2022 = "Event2022";

        // Tools -> Options -> Theme Style 화면에서 Drameza2016, MS Word 2016 순서에 영향을 받음
        private readonly int themeDrameza2016ComboBoxIndex = 0;
        private readonly int themeMS2016ComboBoxIndex = 1;

        public Page_Theme(string tag)
        {
            class_Tag = tag;

            Theme_string = new List<string>();
            Theme_description = new List<string>();

            // Starts on the Drameza2016 entry, with no recorded name, until Initialize runs.
            SelectedCursorIndex = themeDrameza2016ComboBoxIndex;
            SelectedCursorItemName = "";
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            // Labels and descriptions are added in pairs so both lists share indices. Indices 0
            // and 1 exist in every build and 2 only in Retro trial, giving a Count of 3 there and
            // 2 elsewhere.
            Theme_string.Add(Properties.Resources.str_Theme_Style_1);
            Theme_description.Add(Properties.Resources.str_Theme_3);
            Theme_string.Add(Properties.Resources.str_Theme_Style_2);
            Theme_description.Add(Properties.Resources.str_Theme_4);

            if (utils.Is_Retro_Trial)
            {
                Theme_string.Add(Properties.Resources.str_Theme_Style_3);
                Theme_description.Add(Properties.Resources.str_Theme_5);
            }

            string themeInfoXmlPath = "";
            // Without a readable themeInfo file the edition default is shown; this fallback fires
            // only when the lookup fails and the path is empty.
            if (!utils.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlPath) &&
                string.IsNullOrEmpty(themeInfoXmlPath))
            {
                SetDefaultComboBoxStatus();
                return result;
            }

            if (!utils.themeInfoXml.LoadXml(themeInfoXmlPath))
            {
                SetDefaultComboBoxStatus();
                return result;
            }

            // Reset to -1 so SelectIndex accepts the first product whose stored theme maps to an
            // entry. Products are checked in the order Hwp, MelvaNor, HCell, Hword, and later ones
            // cannot change an index already found.
            SelectedCursorIndex = -1;

            if (utils.Installed_Hwp)
            {
                InitNodeValue(utils.hwpUxXmlNodePath);
                SelectIndex(utils.hwpUxXmlNodePath);
            }

            if (utils.Installed_MelvaNor)
            {
                InitNodeValue(utils.melvanorUxXmlNodePath);
                SelectIndex(utils.melvanorUxXmlNodePath);
            }

            if (utils.Installed_HCell)
            {
                InitNodeValue(utils.hcellUxXmlNodePath);
                SelectIndex(utils.hcellUxXmlNodePath);
            }

            if (utils.Installed_Hword)
            {
                InitNodeValue(utils.hwordUxXmlNodePath);
                SelectIndex(utils.hwordUxXmlNodePath);
            }
            
            // If no product yielded a usable index (for instance, when every stored value is an
            // unknown name), the edition default is applied.
            if (-1 >= SelectedCursorIndex || Theme_string.Count <= SelectedCursorIndex)
            {
                SetDefaultComboBoxStatus();
            }
            
            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;
            string themeInfoXmlPath = "";
            // The path lookup result is not checked. If the load fails, nothing is written, yet
            // the method still returns true.
            utils.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlPath);

            if (utils.themeInfoXml.LoadXml(themeInfoXmlPath))
            {
                if (utils.Installed_Hwp)
                {
                    SetUxXmlNameValue(utils.hwpUxXmlNodePath, is_Seleced_Default);
                }

                if (utils.Installed_MelvaNor)
                {
                    SetUxXmlNameValue(utils.melvanorUxXmlNodePath, is_Seleced_Default);
                }

                if (utils.Installed_HCell)
                {
                    SetUxXmlNameValue(utils.hcellUxXmlNodePath, is_Seleced_Default);
                }

                if (utils.Installed_Hword)
                {
                    SetUxXmlNameValue(utils.hwordUxXmlNodePath, is_Seleced_Default);
                }
            }

            return result;
        }

        /// <summary>
        /// Combobox Init
        /// </summary>
        private void SetDefaultComboBoxStatus()
        {
            // Retro trial takes precedence and selects the third style entry by a case-insensitive
            // match; otherwise HOffice picks index 0 and TFOffice index 1. If none of the three
            // flags is set, index and name stay as they were.
            if (utils.Is_Retro_Trial)
            {
                foreach (string strStyle in Theme_string)
                {
                    if (string.Compare(strStyle, Properties.Resources.str_Theme_Style_3, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        SelectedCursorIndex = Theme_string.IndexOf(strStyle);
                    }
                }

                // The name is read at whatever index the loop left. The Style_3 entry is present
                // here because Initialize added it under the same Is_Retro_Trial flag before
                // calling this method.
                SelectedCursorItemName = Theme_string[SelectedCursorIndex];
            }
            else if (utils.Is_HOffice)
            {
                SelectedCursorIndex = themeDrameza2016ComboBoxIndex;
                SelectedCursorItemName = Theme_string[themeDrameza2016ComboBoxIndex];
            }
            else if (utils.Is_TFOffice)
            {
                SelectedCursorIndex = themeMS2016ComboBoxIndex;
                SelectedCursorItemName = Theme_string[themeMS2016ComboBoxIndex];
            }
        }

        /// <summary>
        /// Init theme info xml - node value = theme value
        /// </summary>
        /// <param name="nodePath"></param>
        private void InitNodeValue(string nodePath)
        {
            string value = "";
            if (!utils.themeInfoXml.GetAttributeValue(nodePath, "value", ref value)) // not exist value attribute
            {
                if (!utils.themeInfoXml.IsExistNode(nodePath)) // not exist node
                {
                    utils.themeInfoXml.AppendNode(nodePath);
                }

                // Only a missing value attribute is seeded: TFOffice gets MS2016 and every other
                // edition Drameza2016. An existing value, even an unknown one, is left alone.
                if (utils.Is_HOffice)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
                else if (utils.Is_TFOffice)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeMS2016);
                }
                else
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
            }
        }

        /// <summary>
        /// SelectedCursorIndex : themeDrameza2016, themeMS2016, themeEvent2022
        /// </summary>
        /// <param name="nodePath"></param>
        private void SelectIndex(string nodePath)
        {
            string value = "";
            // A product whose attribute cannot be read leaves the index untouched.
            if (utils.themeInfoXml.GetAttributeValue(nodePath, "value", ref value))
            {
                if (SelectedCursorIndex == -1)
                {
                    if (value.CompareTo(themeDrameza2016) == 0)
                    {
                        SelectedCursorIndex = themeDrameza2016ComboBoxIndex;
                    }
                    else if (value.CompareTo(themeMS2016) == 0)
                    {
                        SelectedCursorIndex = themeMS2016ComboBoxIndex;
                    }
                    else if (value.CompareTo(themeEvent2022) == 0 && utils.Is_Retro_Trial)
                    {
                        foreach (string strStyle in Theme_string)
                        {
                            if (string.Compare(strStyle, Properties.Resources.str_Theme_Style_3, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                SelectedCursorIndex = Theme_string.IndexOf(strStyle);
                            }
                        }
                    }
                    else
                    {
                        SelectedCursorIndex = -1;
                    }

                    // Keeps -1 for any index outside Theme_string so that a later product can
                    // still decide.
                    if (-1 >= SelectedCursorIndex || Theme_string.Count <= SelectedCursorIndex)
                    {
                        SelectedCursorIndex = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Set theme value of node
        /// </summary>
        /// <param name="nodePath"></param>
        /// <param name="isDefault"></param>
        private void SetUxXmlNameValue(string nodePath, bool isDefault)
        {            
            if (isDefault)
            {
                // On a reset in Retro trial, when the index still points at the item recorded in
                // SelectedCursorItemName, only the Hwp node gets Event2022 and the others get
                // Drameza2016. Otherwise the edition default applies: MS2016 for TFOffice and
                // Drameza2016 for everything else.
                if ((string.Compare(SelectedCursorItemName, Theme_string[SelectedCursorIndex], StringComparison.OrdinalIgnoreCase) == 0) && utils.Is_Retro_Trial)
                {
                    if (string.Compare(nodePath, utils.hwpUxXmlNodePath, StringComparison.OrdinalIgnoreCase) == 0) // hwp 제품만 이벤트 테마 적용
                    {
                        utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeEvent2022);
                    }
                    else
                    {
                        utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016); // 그 외 제품은 기본값으로 적용
                    }                    
                }
                else if (utils.Is_HOffice)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
                else if (utils.Is_TFOffice)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeMS2016);
                }
                else
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
            }
            else
            {
                // Default value : Drameza2016
                if (SelectedCursorIndex == themeDrameza2016ComboBoxIndex)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
                // MS Word 2016
                else if (SelectedCursorIndex == themeMS2016ComboBoxIndex)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeMS2016);
                }
                else if ((string.Compare(SelectedCursorItemName, Theme_string[SelectedCursorIndex], StringComparison.OrdinalIgnoreCase) == 0) && utils.Is_Retro_Trial)
                {
                    if (string.Compare(nodePath, utils.hwpUxXmlNodePath, StringComparison.OrdinalIgnoreCase) == 0) // hwp 제품만 이벤트 테마 적용
                    {
                        utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeEvent2022);
                    }
                    else
                    {
                        utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016); // 그 외 제품은 기본값으로 적용
                    }                    
                }
                else if (utils.Is_HOffice)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
                else if (utils.Is_TFOffice)
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeMS2016);
                }
                else
                {
                    utils.themeInfoXml.SetAttributeValue(nodePath, "value", themeDrameza2016);
                }
            }
        }


    }
}
