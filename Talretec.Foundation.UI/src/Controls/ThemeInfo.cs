using System.IO;
using Talretec.Controls.Manager;

namespace Talretec.Controls
{
    /// <summary>
    /// The user's look of an app (UX XML, skin, culture, layout direction), kept per version in
    /// themeInfo.xml under the app's section. The program folder's themeInfo.xml seeds the user's
    /// file on first use. Setting a value writes it at once.
    /// </summary>
    public sealed class ThemeInfo
    {
        private const string GroupName = "ThemeInfo";
        private const string AttrName = "value";

        private readonly IniManager iniManager;
        private readonly string appName;

        private ThemeInfo(string appName, string path)
        {
            this.appName = appName;
            this.iniManager = new IniManager(path, false);
        }

        public static ThemeInfo CreateThemeInfo(string appName, string versionName)
        {
            string path = PathManager.GetThemeInfoPath(versionName);
            string defaultPath = PathManager.GetDefaultThemeInfoPath();

            if (!File.Exists(path) && File.Exists(defaultPath))
            {
                string dir = Path.GetDirectoryName(path);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                File.Copy(defaultPath, path);
            }

            return new ThemeInfo(appName, path);
        }

        public string UxXmlName
        {
            get { return GetValue("UxXmlName"); }
            set { SetValue("UxXmlName", value); }
        }

        public string SkinName
        {
            get { return GetValue("SkinName"); }
            set { SetValue("SkinName", value); }
        }

        public string CultureName
        {
            get { return GetValue("CultureName"); }
            set { SetValue("CultureName", value); }
        }

        /// <summary>
        /// null when the user never chose a direction (the culture decides).
        /// </summary>
        public bool? IsRtlLayout
        {
            get
            {
                bool result;
                if (bool.TryParse(GetValue("IsRtlLayout"), out result))
                    return result;
                return null;
            }
            set
            {
                SetValue("IsRtlLayout", value.HasValue ? value.Value.ToString() : null);
            }
        }

        private string GetValue(string name)
        {
            return this.iniManager.GetValue(this.appName, GroupName, name, AttrName);
        }

        private void SetValue(string name, string value)
        {
            this.iniManager.SetValue(this.appName, GroupName, name, AttrName, value);
        }
    }
}
