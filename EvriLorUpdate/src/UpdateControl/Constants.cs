using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl
{
    /// <summary>
    /// Registry paths and names the updater shares with the suite.
    /// </summary>
    public class Constants
    {
        // HKLM\Shared\TalretecUpdate: one subkey per updatable product
        public readonly static string HKLM_UPDATE = "SOFTWARE\\TALRETEC\\Shared\\TalretecUpdate";
        public readonly static string HKLM_UPDATE_6432NODE = "SOFTWARE\\Wow6432Node\\TALRETEC\\Shared\\TalretecUpdate";
        public readonly static string regInstallPath_2024 = "Software\\TALRETEC\\Shared\\Install Information\\HOffice2024";
        public readonly static string regBrowserInstallPath = "Http\\Shell\\Open\\command";
        public readonly static string regBrowserUserChoicePath = "Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\https\\UserChoice";

        // the updater's own product key under HKLM_UPDATE
        public readonly static string TalretecUtils_RegName = "TalretecUtils_2024";
        public readonly static string TalretecUtils_TalretecUpdate_RegPath = HKLM_UPDATE + "\\" + TalretecUtils_RegName;

        /// <summary>
        /// The exe of the user's https browser, else of the generic Http open command, else null.
        /// </summary>
        public static string GetBrowserPath()
        {
            string progId = "";
            string command = null;
            if (!RegGetString(Registry.CurrentUser, regBrowserUserChoicePath, "Progid", ref progId) ||
                !RegGetString(Registry.ClassesRoot, progId + "\\shell\\open\\command", null, ref command))
            {
                if (!RegGetString(Registry.ClassesRoot, regBrowserInstallPath, null, ref command))
                    return null;
            }
            string upper = command.ToUpper();
            if (upper.LastIndexOf(".EXE") < 0)
                return null;
            return upper.Substring(0, upper.LastIndexOf(".EXE") + 4).Replace("\"", "");
        }

        /// <summary>
        /// True only when the key and value exist; retValue is changed only then.
        /// </summary>
        public static bool RegGetString(RegistryKey key, string subKey, string name, ref string retValue)
        {
            return UpdateMain.RegGetString(key, subKey, name, ref retValue);
        }
    }
}
