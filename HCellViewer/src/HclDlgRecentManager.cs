using Talretec.Office.Util;

namespace Hcl
{
    /// <summary>
    /// Recent settings of the dialog layer on top of the office recent store: the translate
    /// workspace's last source and target languages.
    /// </summary>
    public class HclDlgRecentManager : OfficeRecentManager
    {
        public void SetTranslateLanguage(string appName, string key, string value)
        {
            IniManager.SetValue(appName, "Translate", "Language", key, value, false);
        }

        /// <summary>
        /// Null when the language was never stored.
        /// </summary>
        public string GetTranslateLanguage(string appName, string key)
        {
            return IniManager.GetValue(appName, "Translate", "Language", key, false);
        }
    }
}
