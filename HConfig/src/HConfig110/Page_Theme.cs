/*
 * Holds the theme choice for the installed products as an index into parallel theme lists, and
 * reads and writes it in the shared theme XML document through utils. Initialize fills the display
 * strings, preview images and descriptions, then checks the products in a fixed order and takes
 * the first recognised theme name as the selection, creating missing theme values as Drameza2016.
 * DoJobs reloads the theme file and writes the name matching cursorNum to each installed product's
 * node. Initialize must run first, since it assigns utils and fills the lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;
using HConfig110.Properties;

namespace HConfig110 {
    /// <summary>
    /// Theme selection. cursorNum is the combo index: 0 is Drameza2016 and 1 is MS2016. The theme
    /// lists must be filled in that same order.
    /// </summary>
    class Page_Theme : Page_Classes {
        private Utils utils;

        #region 1) public member
        /// <summary>
        /// These three lists are parallel: the same index gives a theme's label, preview image and
        /// description.
        /// </summary>
        internal List<string> theme_string { get; set; }
        internal List<Bitmap> theme_bitmap { get; set; }
        internal List<string> theme_description { get; set; }

        /// <summary>
        /// After Initialize it is always 0 or 1, since every path that would leave -1 falls back to
        /// 0; it can also be set from outside the class.
        /// </summary>
        internal int cursorNum { get; set; }
        #endregion

        #region 2) private member
        private readonly string themeDrameza2016 = "Drameza2016";
        private readonly string themeMS2016 = "MS2016";

        /// <summary>
        /// With no initializer this readonly field keeps the default value 0, the Drameza2016
        /// index.
        /// </summary>
        private readonly int themeDrameza2016ComboBoxIndex;
        private readonly int themeMS2016ComboBoxIndex = 1;
        #endregion

        public Page_Theme(string tag) {
            base.class_Tag = tag;
            theme_string = new List<string>(); theme_bitmap = new List<Bitmap>(); theme_description = new List<string>();

            // Drameza2016 stays selected until Initialize reads the file.
            cursorNum = themeDrameza2016ComboBoxIndex;
        }

        #region Override
        public override bool Initialize() {
            bool completed = true;
            utils = Utils.Instance();

            //combobox string, bitmap 추가
            theme_string.Add(Resources.str_Theme_Style_1); theme_bitmap.Add(Resources.theme_drameza2020); theme_description.Add(Resources.str_Theme_3);
            // Entries are appended without clearing, so each Initialize call adds one more pair to
            // the three lists.
            theme_string.Add(Resources.str_Theme_Style_2); theme_bitmap.Add(Resources.theme_mso2016); theme_description.Add(Resources.str_Theme_4);

            string themeInfoXmlPath = "";

            bool isExists_themeInfoXml = utils.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlPath);
            // The file counts as missing only when the lookup fails and also gives no path; then,
            // as on a load failure, Drameza2016 is selected and success reported.
            if (!isExists_themeInfoXml && string.IsNullOrEmpty(themeInfoXmlPath)) {
                cursorNum = themeDrameza2016ComboBoxIndex; return true;
            }
            if (!utils.themeInfoXml.LoadXml(themeInfoXmlPath)) {
                cursorNum = themeDrameza2016ComboBoxIndex; return true;
            }

            // -1 marks that no product has given a recognised theme yet; each product block below
            // reads its name only while it is still -1.
            cursorNum = -1;

            if (utils.installed_Hwp110) {
                // themeCheck
                string themeName = "";
                // A missing theme value is created as Drameza2016, but it does not set cursorNum.
                // The next product may still set it.
                if (!utils.themeInfoXml.GetAttributeValue(utils.hwpUxXmlNodePath, "value", ref themeName)) {
                    if (!utils.themeInfoXml.IsExistNode(utils.hwpUxXmlNodePath)) {
                        utils.themeInfoXml.AppendNode(utils.hwpUxXmlNodePath);
                    }
                    utils.themeInfoXml.SetAttributeValue(utils.hwpUxXmlNodePath, "value", themeDrameza2016);
                } else if (cursorNum == -1) {
                    // An unknown name sets -1 again, so a later product can still decide: Hwp
                    // holding an unknown name, MelvaNor holding MS2016 and HCell holding
                    // Drameza2016 end with cursorNum 1, because HCell is no longer read.
                    SelectComboBoxIndex(themeName);
                }
            }

            // The same steps repeat for each product in the order Hwp, MelvaNor, HCell, Hword,
            // which fixes whose theme wins when they differ.
            if (utils.installed_MelvaNor110) {
                // themeCheck
                string themeName = "";
                if (!utils.themeInfoXml.GetAttributeValue(utils.melvanorUxXmlNodePath, "value", ref themeName)) {
                    if (!utils.themeInfoXml.IsExistNode(utils.melvanorUxXmlNodePath)) {
                        utils.themeInfoXml.AppendNode(utils.melvanorUxXmlNodePath);
                    }
                    utils.themeInfoXml.SetAttributeValue(utils.melvanorUxXmlNodePath, "value", themeDrameza2016);
                } else if (cursorNum == -1) {
                    SelectComboBoxIndex(themeName);
                }
            }

            if (utils.installed_HCell110) {
                // themeCheck
                string themeName = "";
                if (!utils.themeInfoXml.GetAttributeValue(utils.hcellUxXmlNodePath, "value", ref themeName)) {
                    if (!utils.themeInfoXml.IsExistNode(utils.hcellUxXmlNodePath)) {
                        utils.themeInfoXml.AppendNode(utils.hcellUxXmlNodePath);
                    }
                    utils.themeInfoXml.SetAttributeValue(utils.hcellUxXmlNodePath, "value", themeDrameza2016);
                } else if (cursorNum == -1) {
                    SelectComboBoxIndex(themeName);
                }
            }

            if (utils.installed_Hword110) {
                // themeCheck
                string themeName = "";
                if (!utils.themeInfoXml.GetAttributeValue(utils.hwordUxXmlNodePath, "value", ref themeName)) {
                    if (!utils.themeInfoXml.IsExistNode(utils.hwordUxXmlNodePath)) {
                        utils.themeInfoXml.AppendNode(utils.hwordUxXmlNodePath);
                    }
                    utils.themeInfoXml.SetAttributeValue(utils.hwordUxXmlNodePath, "value", themeDrameza2016);
                } else if (cursorNum == -1) {
                    SelectComboBoxIndex(themeName);
                }
            }

            // When no product gives a recognised theme, the selection falls back to Drameza2016.
            if (cursorNum == -1) {
                cursorNum = themeDrameza2016ComboBoxIndex; return true;
            }

            return completed;
        }

        public override bool DoJobs(bool is_Seleced_Default) {
            bool completed = true;
            string themeInfoXmlPath = "";
            // The lookup result is not checked; whether anything is written depends only on
            // LoadXml succeeding on the path it returned.
            utils.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlPath);

            // If loading fails, no product's theme is written and the method still returns true.
            if (utils.themeInfoXml.LoadXml(themeInfoXmlPath)) {
                if (utils.installed_Hwp110) {

                    // Default mode always writes Drameza2016. Any other cursorNum, such as -1,
                    // writes nothing for that product.
                    if (is_Seleced_Default) {
                        utils.themeInfoXml.SetAttributeValue(utils.hwpUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeDrameza2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.hwpUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeMS2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.hwpUxXmlNodePath, "value", themeMS2016);
                    }
                }

                // Each remaining product follows the same rule as Hwp, writing to its own node.
                if (utils.installed_MelvaNor110) {
                    
                    if (is_Seleced_Default) {
                        utils.themeInfoXml.SetAttributeValue(utils.melvanorUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeDrameza2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.melvanorUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeMS2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.melvanorUxXmlNodePath, "value", themeMS2016);
                    }
                }

                if (utils.installed_HCell110) {
                    
                    if (is_Seleced_Default) {
                        utils.themeInfoXml.SetAttributeValue(utils.hcellUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeDrameza2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.hcellUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeMS2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.hcellUxXmlNodePath, "value", themeMS2016);
                    }
                }

                if (utils.installed_Hword110) {

                    if (is_Seleced_Default) {
                        utils.themeInfoXml.SetAttributeValue(utils.hwordUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeDrameza2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.hwordUxXmlNodePath, "value", themeDrameza2016);
                    } else if (cursorNum == themeMS2016ComboBoxIndex) {
                        utils.themeInfoXml.SetAttributeValue(utils.hwordUxXmlNodePath, "value", themeMS2016);
                    }
                }

            }
            return completed;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// themeInfo.xml을 보고, comboindex값을 설정해줌
        /// </summary>
        private void SelectComboBoxIndex(string themeNameValue) {
            // CompareTo is a case-sensitive, culture-aware comparison, so only these exact
            // spellings match; "ms2016" gives -1.
            if (themeNameValue.CompareTo(themeDrameza2016) == 0) {
                cursorNum = themeDrameza2016ComboBoxIndex;
            } else if (themeNameValue.CompareTo(themeMS2016) == 0) {
                cursorNum = themeMS2016ComboBoxIndex;
            } else {
                // -1 here lets Initialize go on to the next product.
                cursorNum = -1;
            }
            return;
        }
        #endregion
    }
}
