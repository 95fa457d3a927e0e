/*
 * Registers file-extension associations in the registry for the products that utils reports as
 * installed. Initialize only fills in a ProgID under HKEY_CLASSES_ROOT for extensions that have
 * none, while DoJobs takes every extension and ProgID pair from utils.extension2Progid and forces
 * that association for the user. Forcing an association first records the extension's current
 * ProgID under OpenWithProgids, then rewrites the class default and the per-user FileExts entries.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HConfig110 {
    class Page_Association : Page_Classes {
        // utils
        private Utils utils = null;

        public Page_Association(string tag) {
            base.class_Tag = tag;
        }

        #region Override
        public override bool Initialize() {
            bool result = true;
            utils = Utils.Instance();

            // Each installed product contributes its own extensions; an extension that already has
            // a default ProgID is left unchanged here.
            if (utils.installed_Hwp110) {
                insertIfEmpty(".hwp", utils.progid_hwp);
                insertIfEmpty(".hwpx", utils.progid_hwpx);
            }

            if (utils.installed_Hword110) {
                insertIfEmpty(".doc", utils.progid_doc);
                insertIfEmpty(".docx", utils.progid_docx);
                insertIfEmpty(".odt", utils.progid_odt);
            }

            if (utils.installed_HCell110) {
                insertIfEmpty(".cell", utils.progid_cell);
                insertIfEmpty(".nxl", utils.progid_nxl);
                insertIfEmpty(".xls", utils.progid_xls);
                insertIfEmpty(".xlsx", utils.progid_xlsx);
                insertIfEmpty(".ods", utils.progid_ods);
            }

            if (utils.installed_MelvaNor110) {
                insertIfEmpty(".hpt", utils.progid_hpt);
                insertIfEmpty(".show", utils.progid_show);
                insertIfEmpty(".ppt", utils.progid_ppt);
                insertIfEmpty(".pptx", utils.progid_pptx);
                insertIfEmpty(".odp", utils.progid_odp);
            }

            if (utils.installed_PDF30) {
                insertIfEmpty(".pdf", utils.progid_pdf);
            }

            return result;
        }
        public override bool DoJobs(bool is_Seleced_Default) {
            bool result = true;

            // A null or empty map makes the page report failure without touching the registry.
            if ((utils.extension2Progid == null) || (utils.extension2Progid.Count == 0)) {
                result = false;
            }
            else {

                foreach (KeyValuePair<string, string> entry in utils.extension2Progid) {
                    SetLink(entry.Key, entry.Value);
                    utils.WriteLogging("SetLink : [" + entry.Key + "] [" + entry.Value + "]");
                }
            }

            return result;
        }
        #endregion

        #region Private Method
        private void SetLink(string extension, string progid) {
            // The old ProgID has to be saved before the next line overwrites the default value, or
            // the new ProgID would be recorded instead.
            SavePrevProgid(extension)
;
            utils.RegSetString(Microsoft.Win32.Registry.ClassesRoot, extension, "", progid);
            utils.RegSetString(Microsoft.Win32.Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + extension, @"Application", progid);
            // Removing the per-user UserChoice and OpenWithList keys leaves the Application value
            // and the class default as the extension's remaining per-user settings.
            utils.RegDeleteKey(Microsoft.Win32.Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + extension + @"\UserChoice");
            utils.RegDeleteKey(Microsoft.Win32.Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + extension + @"\OpenWithList");
        }

        private void SavePrevProgid(string extension) {
            String prev_progid = "";
            // The old ProgID becomes a value name with empty data under OpenWithProgids; when the
            // extension had no ProgID, the name passed is empty.
            utils.RegGetString(Microsoft.Win32.Registry.ClassesRoot, extension, "", ref prev_progid);
            utils.RegSetString(Microsoft.Win32.Registry.ClassesRoot, extension + @"\OpenWithProgids", prev_progid, ""); 
        }

        private void insertIfEmpty(string extension, string progid) {
            string value = "";
            utils.RegGetString(Microsoft.Win32.Registry.ClassesRoot, extension, "", ref value);
            if (String.IsNullOrEmpty(value)) {
                utils.RegSetString(Microsoft.Win32.Registry.ClassesRoot, extension, "", progid);
            }
        }
        #endregion
    }
}
