/*
 * Builds the install-side file paths, per-user AppData paths, embedded resource names, a registry
 * subkey and the service addresses that the UI layer loads its layouts, skins, strings and help
 * from. Install-side paths hang off the static, cached ExeDir; per-user paths hang off the static
 * AppData* chain; everything else fills in instance state that Init supplies (AppName,
 * VersionName, UxXmlName, SkinName, CultureName), so Init must run before instance path properties
 * are read. Each UX XML kind comes as a file path and a resource name, both for the fixed default
 * set and for the current UxXmlName. Culture helpers scan ExeDir for
 * "{AppName}.String.{culture}.dll" files and pick a culture from what is installed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Talretec.Util;
using System.Runtime.CompilerServices;
using System.Windows.Markup;
using System.Drawing.Imaging;
using System.Drawing;
using System.Text;
using System.Windows.Media.Effects;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Most members are recomputed from the current property values on every read, so changing
    /// UxXmlName, AppName or CultureName after Init changes every dependent path at once; ExeDir
    /// and ExeVersionName are the cached exceptions.
    /// </summary>
    public sealed class PathManager : IDisposable
    {
        //--------------------------------------------------------------------

        #region Field

        private bool disposed = false;
        private string skinName;
        /// <summary>
        /// Cached location of the current skin; DirType.None means it has not been resolved, and
        /// the SkinDir getter then searches for it.
        /// </summary>
        private DirType skinDir;
        /// <summary>
        /// Static, so it is shared by every PathManager; it stays null until the first ExeDir read
        /// or the first valid ExeDir assignment.
        /// </summary>
        private static string exeDir = null;

        /// <summary>
        /// The fixed UX XML set that all Default* properties use, whatever UxXmlName currently is,
        /// so those paths can serve as a fallback when the chosen set lacks a file.
        /// </summary>
        public static readonly string DefaultUxXmlName = "Drameza2016";

        /// <summary>
        /// The fixed skin folder that DefaultSkinXamlPath, TouchXamlPath, AppSkinXamlPath,
        /// DefaultSkinImagePath and SkinCursorPath always use; Init also falls back to it when no
        /// skin name is given.
        /// </summary>
        public static readonly string DefaultSkinName = "Drameza2016";

        #endregion


        //--------------------------------------------------------------------

        #region Property

        public static string ExeDir
        {
            get
            {

                // After the first computation or a valid assignment, the cached value is returned
                // as is.
                if (PathManager.exeDir != null)
                    return PathManager.exeDir;


                // GetExecutingAssembly is the assembly that contains PathManager, not the entry
                // executable, so ExeDir is the folder this library was loaded from.
                string filePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                exeDir = Path.GetDirectoryName(filePath);
                // Location can be empty, for example for an assembly loaded from bytes;
                // GetDirectoryName then gives no usable folder and the AppDomain base directory is
                // used.
                if (string.IsNullOrEmpty(exeDir))
                    exeDir = System.AppDomain.CurrentDomain.BaseDirectory;

                // Every "{0}Skin...", "{0}UxXml..." format below concatenates directly onto
                // ExeDir, so a trailing backslash is enforced here; for example "D:\Tools" becomes
                // "D:\Tools\" and SkinXamlPath then reads "D:\Tools\Skin\{skin}\skin.xaml".
                if (exeDir[exeDir.Length - 1] != '\\')
                    exeDir += '\\';

                return PathManager.exeDir;
            }
            set
            {
                // An empty or non-existent folder is ignored without an error, and the previous
                // value, or lazy computation, remains in effect.
                if (string.IsNullOrEmpty(value) || Directory.Exists(value) == false)
                    return;

                exeDir = value;
                // The setter accepts either separator character as the ending before appending a
                // backslash, while the getter checks only for the backslash.
                if (exeDir[exeDir.Length - 1] != '\\' && exeDir[exeDir.Length - 1] != Path.DirectorySeparatorChar)
                    exeDir += '\\';
            }
        }

        /// <summary>
        /// Set by Init; NetfficeServerUrl and HosiServerUrl read options through it, so those two
        /// properties need Init to have run first.
        /// </summary>
        Engine Engine { get; set; }

        /// <summary>
        /// string.Empty marks "not computed yet"; any other value, including null, is returned
        /// without recomputing.
        /// </summary>
        string exeVersionName = string.Empty;

        public string ExeVersionName
        {
            get
            {
                // If the entry assembly is missing or its file cannot be found, the field stays
                // empty and the lookup is tried again on the next read. If FileVersion itself is
                // null, the field becomes null and later reads return null without retrying.
                if (this.exeVersionName == string.Empty)
                {
                    // GetEntryAssembly returns null when the process was not started from a
                    // managed executable, so this branch guards against that case.
                    Assembly assembly = Assembly.GetEntryAssembly();
                    if (assembly != null
                        && string.IsNullOrEmpty(assembly.Location) == false
                        && File.Exists(assembly.Location))
                    {
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
                        if (fvi != null)
                        {
                            this.exeVersionName = fvi.FileVersion;
                        }
                    }
                }

                return this.exeVersionName;
            }
        }

        /// <summary>
        /// ProductName, VersionName and AppName have private setters; only Init assigns them, and
        /// Dispose clears ProductName and AppName.
        /// </summary>
        public string ProductName { get; private set; }

        public string VersionName { get; private set; }

        public string AppName { get; private set; }

        /// <summary>
        /// Name prefix of the resource libraries shared by the suite's apps (e.g. the image
        /// library "{prefix}.Image.dll"); viewers ship theirs under "Talretec.OfficeViewer".
        /// </summary>
        public string CommonResourcePrefix { get; set; } = "Talretec.Office";

        /// <summary>
        /// Selects the folder under ExeDir\UxXml that every non-Default UX XML path and resource
        /// name uses; Init sets it to DefaultUxXmlName when none is given.
        /// </summary>
        public string UxXmlName { get; set; }

        public string SkinName
        {
            get
            {
                return this.skinName;
            }
            set
            {
                // Changing the skin name invalidates the cached location, so the next SkinDir read
                // searches again for the new name.
                this.skinName = value;
                this.SkinDir = DirType.None;
            }
        }

        public DirType SkinDir
        {
            get
            {
                // The install-side Skin folder is searched before the per-user one, so a user skin
                // with the same folder name as a shipped skin resolves to ExeDir. A found location
                // is returned but not stored in skinDir, so every read while skinDir is None
                // repeats both directory scans.
                if (this.skinDir == DirType.None)
                {
                    // GetFileNameWithoutExtension drops any path part and the last dot suffix, so
                    // a skin folder named "Blue.v2" is compared as "Blue" and matches SkinName
                    // "Blue", not "Blue.v2".
                    IList<string> skinNames = this.GetSkinNames();
                    foreach (string name in skinNames)
                    {
                        // The comparison is ordinal and case-sensitive, so "drameza2016" does not
                        // match "Drameza2016".
                        if (Path.GetFileNameWithoutExtension(name).Equals(this.SkinName))
                        {
                            return DirType.ExeDir;
                        }
                    }

                    IList<string> appDataSkinNames = this.GetAppDataUserSkinNames();
                    foreach (string name in appDataSkinNames)
                    {
                        if (Path.GetFileNameWithoutExtension(name).Equals(this.SkinName))
                        {
                            return DirType.AppDataDir;
                        }
                    }
                }

                // Reached when skinDir was set explicitly or when neither folder holds the skin;
                // in the latter case None comes back, and SkinXamlPath and SkinImagePath treat
                // anything other than AppDataDir as the ExeDir layout.
                return this.skinDir;
            }
            // Assigning a value here skips the search entirely until SkinName is set again, which
            // resets it to None.
            set { this.skinDir = value; }
        }

        /// <summary>
        /// Init stores this as given with no default, so it may be null; string.Format then leaves
        /// an empty segment in culture-based paths, for example "{ExeDir}Sheet.String..dll".
        /// </summary>
        public string CultureName { get; set; }

        public string HelpMainUrl { get; set; }

        public string NetfficeServerUrl
        {
            get
            {
                // A non-empty NetfficeTestServer option replaces the built-in address; the option
                // is read twice, once for the test and once for the value.
                if (!string.IsNullOrEmpty(Engine.Framework.GetOptionString("NetfficeTestServer")))
                {
                    return Engine.Framework.GetOptionString("NetfficeTestServer");
                }
                else
                {
                    return "https://www.cloud-office.example";
                }
            }
        }

        /// <summary>
        /// This address and the others down to DramezaDocsSubscriptionUrl are fixed and depend on
        /// no option, culture or Init value.
        /// </summary>
        public string DropboxServerUrl
        {
            get
            {
                return "https://www.dropbox.com/home";
            }
        }

        public string GoogleDriveServerUrl
        {
            get
            {
                return "https://drive.google.com/drive";
            }
        }

        public string YandexDiskServerUrl
        {
            get
            {
                return "https://disk.yandex.com/client/disk";
            }
        }

        /// <summary>
        /// The asset store has separate production and test properties; nothing here chooses
        /// between them, so the caller picks the one it needs.
        /// </summary>
        public string DramezaAssetServerUrl
        {
            get
            {
                return "https://asset.store.example/innerstore/windows/3";
            }
        }

        public string DramezaAssetTestServerUrl
        {
            get
            {
                return "https://asset-staging.store.example/innerstore/windows/3";
            }
        }

        /// <summary>
        /// As with the asset store, the feedback test address is a separate property and is not
        /// selected by any option.
        /// </summary>
        public string UserFeedbackServerUrl
        {
            get
            {
                return "https://www.vendor.example/cs_center/supportMain.do";
            }
        }

        public string UserFeedbackTestServerUrl
        {
            get
            {
                return "https://www-staging.vendor.example/cs_center/supportMain.do";
            }
        }

        public string SummaryAnythingServerUrl
        {
            get
            {
                return "https://www.templates.example/templateDetail/7 ";
            }
        }

        public string OfficeHoneyPotUrl
        {
            get
            {
                return "https://www.templates.example/templateDetail/8";
            }
        }

        /// <summary>
        /// A non-empty "HosiTestServer" option overrides the built-in storage server address.
        /// </summary>
        public string HosiServerUrl
        {
            get
            {
                // Follows the same rule as NetfficeServerUrl and needs Engine from Init for the
                // option lookup.
                if (!string.IsNullOrEmpty(Engine.Framework.GetOptionString("HosiTestServer")))
                {
                    return Engine.Framework.GetOptionString("HosiTestServer");
                }
                else
                {
                    return "https://hosi.cloud-office.example";
                }
            }
        }

        public string DramezaDocsSubscriptionUrl
        {
            get
            {
                return "https://docs.vendor.example/subscription";
            }
        }

        /// <summary>
        /// The page of the start-screen advertisement of a viewer.
        /// </summary>
        public string GetAdUrl(Talretec.Controls.Widgets.WebViewADUtil.AdType adType, string appName)
        {
            // adType is written with the enum member's name, and a null CultureName gives an empty
            // culture parameter; appName is inserted as passed.
            return string.Format("https://ad.vendor.example/{0}?app={1}&culture={2}", adType, appName, CultureName);
        }

        public string MalangMalangMainUrl
        {
            get
            {
                return "https://www.templates.example";
            }
        }

        #endregion


        //--------------------------------------------------------------------

        #region Method

        public PathManager()
        {
        }

        /// <summary>
        /// Only clears references; there are no handles to release. A second call returns at once
        /// because of the disposed flag.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                // After this block, properties that call AppName.ToLower, such as the
                // resource-name properties, throw NullReferenceException, so none of them should
                // be read after Dispose. VersionName and the static ExeDir are left as they are.
                this.Engine = null;
                this.UxXmlName = null;
                this.AppName = null;
                // Going through the SkinName setter also resets SkinDir to None.
                this.SkinName = null;
                this.CultureName = null;
                this.ProductName = null;
                this.HelpMainUrl = null;
            }

            this.disposed = true;
        }

        /// <summary>
        /// Must be called before the instance path properties are used. Each null or empty argument
        /// is replaced by a default, except cultureName, which is stored exactly as passed, null
        /// included.
        /// </summary>
        public void Init(Engine engine, string productName, string versionName, string appName, string uxXmlName = null, string skinName = null, string cultureName = null, string helpMainUrl = null)
        {
            this.Engine = engine;

            if (string.IsNullOrEmpty(productName))
                this.ProductName = "hoffice";
            else
                this.ProductName = productName;

            if (string.IsNullOrEmpty(versionName))
                this.VersionName = "110";
            else
                this.VersionName = versionName;

            if (string.IsNullOrEmpty(appName))
                this.AppName = Process.GetCurrentProcess().MainModule.FileName;
            else
                this.AppName = appName;

            if (string.IsNullOrEmpty(uxXmlName))
                this.UxXmlName = DefaultUxXmlName;
            else
                this.UxXmlName = uxXmlName;

            if (string.IsNullOrEmpty(skinName))
                this.SkinName = DefaultSkinName;
            else
                this.SkinName = skinName;

            this.CultureName = cultureName;

            if (string.IsNullOrEmpty(helpMainUrl))
                this.HelpMainUrl = "https://help.vendor.example/";
            else
                this.HelpMainUrl = helpMainUrl;
        }

        public bool IsKoKR()
        {
            // Ordinal, case-sensitive comparison: "ko-kr" or "ko" returns false.
            if (this.CultureName == "ko-KR")
            {
                return true;
            }
            return false;
        }

        public bool IsEnUS()
        {
            // The same exact comparison as IsKoKR, against "en-US".
            if (this.CultureName == "en-US")
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Only the two culture names listed give true; any other name, including null or a neutral
        /// name such as "ar", gives false.
        /// </summary>
        public static bool IsRtlCulture(string cultureName)
        {
            switch (cultureName)
            {
                case "ar-SA":
                    return true;
                case "fa-IR":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Picks a culture that has a string DLL installed. With a non-null cultureName only that
        /// culture is tried before falling back; with null, themeInfo.CultureName and then the
        /// current UI thread culture are tried in turn. Example: cultureName null, theme culture
        /// "fr-FR" with no DLL, current culture "ko-KR" with "Sheet.String.ko-KR.dll" present gives
        /// "ko-KR".
        /// </summary>
        public static string GetRealCultureName(string cultureName, ThemeInfo themeInfo, string appName, string versionName)
        {
            // Static, so it cannot use OptionInfoPath; it builds the same per-user optionInfo.xml
            // location from the versionName argument.
            string userOptionInfoPath = string.Format(@"{0}\Talretec\User\Common\{1}\optionInfo.xml",
                                System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData,
                                System.Environment.SpecialFolderOption.DoNotVerify), versionName);

            string defaultOptionInfoPath = string.Format(@"{0}optionInfo.xml", ExeDir);

            string result = string.Empty;
            // themeInfo is dereferenced only when cultureName is null, so callers passing a
            // culture may pass a null themeInfo.
            if (cultureName != null && File.Exists(string.Format(@"{0}{1}.String.{2}.dll", ExeDir, appName, cultureName)))
                result = cultureName;
            else if (cultureName == null && File.Exists(string.Format(@"{0}{1}.String.{2}.dll", ExeDir, appName, themeInfo.CultureName)))
                result = themeInfo.CultureName;
            else if (cultureName == null && File.Exists(string.Format(@"{0}{1}.String.{2}.dll", ExeDir, appName, System.Globalization.CultureInfo.CurrentCulture.Name)))
                result = System.Globalization.CultureInfo.CurrentCulture.Name;

            // FindResource returns null when no string DLL exists at all and may return an empty
            // string, so the result can be null, empty or a culture name.
            if (result == string.Empty)
                result = PathManager.FindResource(appName, userOptionInfoPath, defaultOptionInfoPath);

            return result;
        }

        /// <summary>
        /// Collects up to two installed culture names, makes sure the per-user option file exists
        /// by copying the default one if needed, and chooses a culture based on one value read from
        /// that file. Returns null when ExeDir holds no matching DLL.
        /// </summary>
        public static string FindResource(string appName, string optionInfoPath, string defaultOptionInfoPath)
        {
            string result = string.Empty;

            List<string> cultureName = new List<string>();
            // appName is placed in the pattern as is, so for "Sheet" the pattern captures "ko-KR"
            // from "Sheet.String.ko-KR.dll".
            Regex reg = new Regex("^" + appName + @"\.String\.(.+)\.dll$");
            string[] files = Directory.GetFiles(ExeDir, "*.dll");
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file);
                if (reg.IsMatch(fileName))
                {
                    MatchCollection nameCollection = reg.Matches(fileName);
                    cultureName.Add(nameCollection[0].Groups[1].ToString());

                    // Only the first two matches are kept, and Directory.GetFiles does not promise
                    // any order, so which two cultures are seen depends on the file system's
                    // listing.
                    if (cultureName.Count == 2) break;
                }
            }
            if (cultureName.Count == 0)
                return null;

            // Seeds the per-user option file from the installed default the first time, creating
            // its folder; an existing user file is never overwritten.
            if (!File.Exists(optionInfoPath) && File.Exists(defaultOptionInfoPath))
            {
                string dir = Path.GetDirectoryName(optionInfoPath);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                File.Copy(defaultOptionInfoPath, optionInfoPath);
            }
            IniManager ini = new IniManager(optionInfoPath, false);
            string tempValue = ini.GetValue("Common", "OptionInfo", "TFOffice", "value", false);

            // Example with cultures ["en-US", "ko-KR"]: a value of "1" skips en-US and gives
            // "ko-KR"; any other value gives "en-US", because the first entry is not ko-KR. With
            // only ["en-US"] and "1", neither branch assigns and the result stays string.Empty.
            if (tempValue == "1")
            {
                if (cultureName[0] != "en-US")
                    result = cultureName[0];
                else if (cultureName[0] == "en-US" && cultureName.Count >= 2)
                    result = cultureName[1];
            }
            else
            {
                if (cultureName[0] != "ko-KR")
                    result = cultureName[0];
                else if (cultureName[0] == "ko-KR" && cultureName.Count >= 2)
                    result = cultureName[1];
            }

            return result;
        }

        #region Help


        /// <summary>
        /// Help URL.
        /// </summary>
        public string GetHelpUrl(string appName = null)
        {
            // No separator is inserted after HelpMainUrl, so it must end with one. Example:
            // ProductName "P", VersionName "110", CultureName "ko-KR", AppName "Sheet" give
            // "{HelpMainUrl}P110\ko-KR\Sheet\index.htm".
            return string.Format("{0}{1}\\{2}\\{3}\\index.htm",
                                HelpMainUrl,
                                ProductName + VersionName,
                                CultureName,
                                string.IsNullOrEmpty(appName) ? AppName : appName
                                );
        }

        /// <summary>
        /// Help CHM File Name.
        /// </summary>
        public string GetHelpPathName(string appName = null, string resourceAppDir = null)
        {
            StringBuilder sb = new StringBuilder();

            // A null resourceAppDir means ResourceAppDir; an empty string is used literally.
            // Example: "{ExeDir}Resource\Sheet\Help\ko-KR\Sheet.chm".
            sb.AppendFormat(@"{0}Help\{1}\{2}.chm",
                            resourceAppDir == null ? ResourceAppDir : resourceAppDir,
                            CultureName,
                            string.IsNullOrEmpty(appName) ? AppName : appName
                            );


            if (File.Exists(sb.ToString()))
            {
                return sb.ToString();
            }
            else
            {
                // fallback en-US
                sb.Remove(0, sb.Length);
                // The same layout with the culture segment forced to en-US, tried only when the
                // current culture's file is absent.
                sb.AppendFormat(@"{0}Help\{1}\{2}.chm",
                            resourceAppDir == null ? ResourceAppDir : resourceAppDir,
                            "en-US",
                            string.IsNullOrEmpty(appName) ? AppName : appName
                            );

                if (File.Exists(sb.ToString()))
                {
                    return sb.ToString();
                }
            }
            // An empty string, not null, signals that neither the current culture nor en-US has a
            // help file.
            return "";
        }

        #endregion

        #region UX XML

        public string FrameUxXmlFilePath
        {
            get
            {
                // AppName keeps its case in both the folder and the file part here, for example
                // "{ExeDir}UxXml\{set}\Sheet\Sheet_frame.xml", whereas the matching resource name
                // lowers the file part.
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_frame.xml", ExeDir, UxXmlName, AppName);
            }
        }
        public string FrameUxXmlResourceName
        {
            get
            {
                // In embedded names, the folder segment keeps AppName's case but the file name is
                // lower-case. For example, UxXml "Drameza2016" and AppName "Sheet" give
                // "Talretec.Foundation.UI.UxXml.Drameza2016.Sheet.sheet_frame.xml".
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_frame.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        public string ShortcutUxXmlFilePath
        {
            get
            {
                // The file-path twin of ShortcutUxXmlResourceName, laid out like
                // FrameUxXmlFilePath.
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_shortcuts.xml", ExeDir, UxXmlName, AppName);
            }
        }

        public string ShortcutUxXmlResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_shortcuts.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }


        /// <summary>
        /// Same layout as ShortcutUxXmlFilePath but pinned to DefaultUxXmlName, so it does not
        /// follow changes to UxXmlName.
        /// </summary>
        public string DefaultShortCutFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_shortcuts.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }
        public string DefaultShortcutUxXmlResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_shortcuts.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Common files sit in a "Common" folder beside the per-app folders of a set and do not
        /// depend on AppName.
        /// </summary>
        public string DefaultCommonCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_commands.xml", ExeDir, DefaultUxXmlName);
            }
        }

        public string DefaultCommonDelayCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_commands_delay.xml", ExeDir, DefaultUxXmlName);
            }
        }


        /// <summary>
        /// Common resource names have the literal "Common" segment in place of the AppName folder,
        /// and no lower-cased file prefix.
        /// </summary>
        public string DefaultCommonCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_commands.xml", DefaultUxXmlName);
            }
        }

        public string DefaultCommonDelayCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_commands_delay.xml", DefaultUxXmlName);
            }
        }

        /// <summary>
        /// The same Common file as DefaultCommonCommandFilePath, but inside the current UxXmlName
        /// set.
        /// </summary>
        public string CommonCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_commands.xml", ExeDir, UxXmlName);
            }
        }


        public string CommonDelayCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_commands_delay.xml", ExeDir, UxXmlName);
            }
        }



        public string CommonCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_commands.xml", UxXmlName);
            }
        }

        public string CommonDelayCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_commands_delay.xml", UxXmlName);
            }
        }

        /// <summary>
        /// Each app-level kind below has four forms: default-set file path, default-set resource
        /// name, current-set file path and current-set resource name; only the set segment and the
        /// file/resource spelling differ.
        /// </summary>
        public string DefaultAppCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }

        public string DefaultAppDelayCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands_delay.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }


        public string DefaultAppCommandResourceName
        {
            get
            {
                // Example with AppName "Sheet":
                // "...UxXml.{DefaultUxXmlName}.Sheet.sheet_commands.xml".
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_commands.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        public string DefaultAppDelayCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_commands_delay.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }


        /// <summary>
        /// The "_commands_property" files exist only at app level here; no Common variant is built.
        /// </summary>
        public string DefaultAppCommandPropertyFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands_property.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }

        public string DefaultAppCommandPropertyResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_commands_property.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Current-set version of DefaultAppCommandFilePath; GetAppCommandFilePath builds the same
        /// path for any set name passed in.
        /// </summary>
        public string AppCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands.xml", ExeDir, UxXmlName, AppName);
            }
        }

        public string AppDelayCommandFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands_delay.xml", ExeDir, UxXmlName, AppName);
            }
        }


        public string AppCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_commands.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        public string AppDelayCommandResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_commands_delay.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Matches GetAppCommandPropertyFilePath when that method is given the current UxXmlName.
        /// </summary>
        public string AppCommandPropertyFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands_property.xml", ExeDir, UxXmlName, AppName);
            }
        }

        public string AppCommandPropertyResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_commands_property.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Data-source files follow the same Common and app-level layout as the command files, each
        /// with a "_delay" companion.
        /// </summary>
        public string DefaultCommonDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_data_sources.xml", ExeDir, DefaultUxXmlName);
            }
        }


        public string DefaultCommonDelayDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_data_sources_delay.xml", ExeDir, DefaultUxXmlName);
            }
        }


        public string DefaultCommonDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_data_sources.xml", DefaultUxXmlName);
            }
        }

        public string DefaultCommonDelayDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_data_sources_delay.xml", DefaultUxXmlName);
            }
        }

        /// <summary>
        /// Current-set version of DefaultCommonDataSourceFilePath.
        /// </summary>
        public string CommonDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_data_sources.xml", ExeDir, UxXmlName);
            }
        }


        public string CommonDelayDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_data_sources_delay.xml", ExeDir, UxXmlName);
            }
        }



        public string CommonDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_data_sources.xml", UxXmlName);
            }
        }

        public string CommonDelayDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_data_sources_delay.xml", UxXmlName);
            }
        }

        /// <summary>
        /// App-level data sources in the default set, for example
        /// "{ExeDir}UxXml\{DefaultUxXmlName}\Sheet\Sheet_data_sources.xml".
        /// </summary>
        public string DefaultAppDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_data_sources.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }

        public string DefaultAppDelayDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_data_sources_delay.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }


        public string DefaultAppDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_data_sources.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        public string DefaultAppDelayDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_data_sources_delay.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Current-set version of DefaultAppDataSourceFilePath.
        /// </summary>
        public string AppDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_data_sources.xml", ExeDir, UxXmlName, AppName);
            }
        }

        public string AppDelayDataSourceFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_data_sources_delay.xml", ExeDir, UxXmlName, AppName);
            }
        }


        public string AppDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_data_sources.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        public string AppDelayDataSourceResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_data_sources_delay.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Context-menu files have no "_delay" companion, unlike commands and data sources.
        /// </summary>
        public string DefaultCommonContextMenuFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_context_menus.xml", ExeDir, DefaultUxXmlName);
            }
        }

        public string DefaultCommonContextMenuResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_context_menus.xml", DefaultUxXmlName);
            }
        }

        public string CommonContextMenuFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_context_menus.xml", ExeDir, UxXmlName);
            }
        }

        public string CommonContextMenuResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_context_menus.xml", UxXmlName);
            }
        }

        /// <summary>
        /// App-level context menus of the default set, laid out like the other app-level files.
        /// </summary>
        public string DefaultAppContextMenuFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_context_menus.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }

        public string DefaultAppContextMenuResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_context_menus.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        public string AppContextMenuFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_context_menus.xml", ExeDir, UxXmlName, AppName);
            }
        }

        public string AppContextMenuResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_context_menus.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }


        /// <summary>
        /// Smart-tag files, like context menus, come without a "_delay" companion.
        /// </summary>
        public string DefaultCommonSmartTagFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_smarttags.xml", ExeDir, DefaultUxXmlName);
            }
        }

        public string DefaultCommonSmartTagResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_smarttags.xml", DefaultUxXmlName);
            }
        }

        public string DefaultAppSmartTagFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_smarttags.xml", ExeDir, DefaultUxXmlName, AppName);
            }
        }

        public string DefaultAppSmartTagResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_smarttags.xml", DefaultUxXmlName, AppName, AppName.ToLower());
            }
        }

        /// <summary>
        /// Current-set version of DefaultCommonSmartTagFilePath.
        /// </summary>
        public string CommonSmartTagFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\common_smarttags.xml", ExeDir, UxXmlName);
            }
        }

        public string CommonSmartTagResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.Common.common_smarttags.xml", UxXmlName);
            }
        }

        public string AppSmartTagFilePath
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\{2}_smarttags.xml", ExeDir, UxXmlName, AppName);
            }
        }

        /// <summary>
        /// The last of the resource-name forms; as in all app-level names, only the final file
        /// segment is lower-cased.
        /// </summary>
        public string AppSmartTagResourceName
        {
            get
            {
                return string.Format("Talretec.Foundation.UI.UxXml.{0}.{1}.{2}_smarttags.xml", UxXmlName, AppName, AppName.ToLower());
            }
        }

        #endregion

        #region Theme


        public string DefaultSkinXamlPath
        {
            get
            {
                // Always the default skin's file under ExeDir, whatever SkinName or SkinDir say.
                return string.Format("{0}Skin\\{1}\\skin.xaml", ExeDir, DefaultSkinName);
            }
        }

        public string TouchXamlPath
        {
            get
            {
                // Also fixed to the default skin folder, independent of the chosen skin.
                return string.Format("{0}Skin\\{1}\\touch.xaml", ExeDir, DefaultSkinName);
            }
        }

        public string SkinXamlPath
        {
            get
            {
                // Reading SkinDir may scan both skin folders when the location is unresolved. User
                // skins sit under a version folder, for example
                // "{AppDataUserDir}Skin\110\Blue\skin.xaml"; any other SkinDir, None included,
                // uses "{ExeDir}Skin\Blue\skin.xaml".
                if (SkinDir == DirType.AppDataDir)
                    return string.Format("{0}Skin\\{1}\\{2}\\skin.xaml", AppDataUserDir, VersionName, SkinName);
                else
                    return string.Format("{0}Skin\\{1}\\skin.xaml", ExeDir, SkinName);
            }
        }

        public string SkinXamlUri
        {
            get
            {
                // Outside the AppData case this is a component path into the UI library assembly
                // rather than a disk path, so SkinName has no effect on it.
                if (SkinDir == DirType.AppDataDir)
                    return string.Format("{0}Skin\\{1}\\{2}\\skin.xaml", AppDataUserDir, VersionName, SkinName);
                else
                    return "Talretec.Foundation.UI;component\\Themes\\Skin\\skin.xaml";
            }
        }


        public string AppSkinXamlPath
        {
            get
            {
                // Unlike the UX XML files, the app skin file name is lower-cased on disk, for
                // example "{ExeDir}Skin\{DefaultSkinName}\sheet_skin.xaml".
                return string.Format("{0}Skin\\{1}\\{2}_skin.xaml", ExeDir, DefaultSkinName, AppName.ToLower());
            }
        }

        public string AppSkinXamlUri
        {
            get
            {
                // Here AppName keeps its case, for example "...Themes\Skin\Sheet_skin.xaml",
                // unlike AppSkinXamlPath.
                return string.Format("Talretec.Foundation.UI;component\\Themes\\Skin\\{0}_skin.xaml", AppName);
            }
        }


        public string DefaultSkinImagePath
        {
            get
            {
                // No trailing backslash is added, so callers must add one before appending an
                // image file name.
                return string.Format("{0}Skin\\{1}\\Image", ExeDir, DefaultSkinName);
            }
        }

        public string SkinImagePath
        {
            get
            {
                // Chooses between the user and install layouts the same way SkinXamlPath does.
                if (SkinDir == DirType.AppDataDir)
                    return string.Format("{0}Skin\\{1}\\{2}\\Image", AppDataUserDir, VersionName, SkinName);
                else
                    return string.Format("{0}Skin\\{1}\\Image", ExeDir, SkinName);
            }
        }


        public string SkinToolBoxImagePath
        {
            get
            {
                // Per-user version folder under Skin, with a trailing backslash; it does not
                // depend on SkinName.
                return string.Format("{0}Skin\\{1}\\", AppDataUserDir, VersionName); ;
            }
        }
        public string SkinCursorPath
        {
            get
            {
                // Cursor folder of the default skin, with a trailing backslash; CursorDir is a
                // separate folder under Resource\Common.
                return string.Format("{0}Skin\\{1}\\Cursor\\", ExeDir, DefaultSkinName);
            }
        }

        #endregion

        #region User Info


        public string DefaultOptionInfoPath
        {
            get
            {
                // Installed default options; FindResource copies this file to the per-user
                // location when the user copy is missing.
                return string.Format(@"{0}optionInfo.xml", ExeDir);
            }
        }

        public string OptionInfoPath
        {
            get
            {
                // Per-user, per-version option file, for example
                // "{AppDataUserDir}Common\110\optionInfo.xml"; GetRealCultureName builds the same
                // path statically.
                return string.Format(@"{0}Common\{1}\optionInfo.xml", AppDataUserDir, VersionName);
            }
        }

        public string RecentInfoPath
        {
            get
            {
                // RecentInfoPath, ContentsInfoPath and DialogPath share the same per-user,
                // per-version Common folder.
                return string.Format(@"{0}Common\{1}\recentInfo.xml", AppDataUserDir, VersionName);
            }
        }

        public string ContentsInfoPath
        {
            get
            {
                return string.Format(@"{0}Common\{1}\contentsInfo.xml", AppDataUserDir, VersionName);
            }
        }

        /// <summary>
        /// Static counterparts of the option paths, usable before any instance exists; the
        /// versionName argument stands in for VersionName.
        /// </summary>
        public static string GetDefaultThemeInfoPath()
        {
            return string.Format(@"{0}themeInfo.xml", ExeDir);
        }

        public static string GetThemeInfoPath(string versionName)
        {
            return string.Format(@"{0}Common\{1}\themeInfo.xml", AppDataUserDir, versionName);
        }

        public string DialogPath
        {
            get
            {
                return string.Format(@"{0}Common\{1}\dialog.xml", AppDataUserDir, VersionName);
            }
        }
        #endregion

        #region UI Path
        public string UxXmlDir
        {
            get
            {
                // Root of all UX XML sets under ExeDir, with a trailing backslash;
                // GetValidUxXmlDirectoryNames appends set and AppName folders to it.
                return string.Format("{0}UxXml\\", ExeDir);
            }
        }


        public string ResourceDir
        {
            get
            {
                return string.Format("{0}Resource\\", ExeDir);
            }
        }

        public string CommonResourceDir
        {
            get
            {
                // ResourceDir already ends in a backslash, so this gives
                // "{ExeDir}Resource\Common\".
                return string.Format("{0}Common\\", ResourceDir);
            }
        }

        public string ResourceAppDir
        {
            get
            {
                // Used by GetHelpPathName when it is not given an explicit resource folder.
                return string.Format("{0}Resource\\{1}\\", ExeDir, AppName);
            }
        }

        public string CursorDir
        {
            get
            {
                return string.Format("{0}Cursor\\", CommonResourceDir);
            }
        }

        /// <summary>
        /// The directory forms of the Common and app-level UX XML folders all end in a backslash,
        /// ready for a file name to be appended.
        /// </summary>
        public string DefaultCommonUxXmlDir
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\", ExeDir, DefaultUxXmlName);
            }
        }

        public string CommonUxXmlDir
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\Common\\", ExeDir, UxXmlName);
            }
        }

        public string DefaultAppUxXmlDir
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\", ExeDir, DefaultUxXmlName, AppName);
            }
        }

        public string AppUxXmlDir
        {
            get
            {
                return string.Format("{0}UxXml\\{1}\\{2}\\", ExeDir, UxXmlName, AppName);
            }
        }

        public string ImageMapPath
        {
            get
            {
                return string.Format(@"{0}Common\{1}\{2}imageMap_{3}.map", AppDataUserDir, VersionName, AppName, ExeVersionName);
            }
        }


        public bool ExistUserUxXml(string uxXmlName)
        {
            // Only tests that the folder exists; it does not check for any file inside it.
            if (Directory.Exists(GetUserUxXmlDir(uxXmlName)))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Path

        public string GetUserUxXmlDir(string uxXmlName)
        {
            // Per-user copy of an app's UX XML folder, with no trailing backslash, unlike
            // AppUxXmlDir.
            return string.Format(@"{0}UxXml\{1}\{2}\{3}",
                                AppDataUserDir, VersionName, uxXmlName, AppName);
        }

        public string GetUserFrameUxXmlPath(string uxXmlName)
        {
            return string.Format(@"{0}\UxXml\{1}\{2}\{3}\{3}_frame.xml",
                                AppDataUserDir, VersionName, uxXmlName, AppName);
        }

        public string GetUserShortcutUxXmlPath(string uxXmlName)
        {
            return string.Format(@"{0}\UxXml\{1}\{2}\{3}\{3}_shortcuts.xml",
                                AppDataUserDir, VersionName, uxXmlName, AppName);
        }

        /// <summary>
        /// These three take the set name as an argument, so callers can look at another set's files
        /// without changing UxXmlName.
        /// </summary>
        public string GetCommonCommandFilePath(string uxXmlName)
        {
            return string.Format("{0}UxXml\\{1}\\Common\\common_commands.xml", ExeDir, uxXmlName);
        }

        public string GetAppCommandFilePath(string uxXmlName)
        {
            return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands.xml", ExeDir, uxXmlName, AppName);
        }

        public string GetAppCommandPropertyFilePath(string uxXmlName)
        {
            return string.Format("{0}UxXml\\{1}\\{2}\\{2}_commands_property.xml", ExeDir, uxXmlName, AppName);
        }

        public IList<string> GetSkinNames()
        {
            // Lists the skin folders shipped under ExeDir; SkinDir searches these first.
            return PathUtil.GetDirectoryNames(ExeDir + "Skin");
        }

        public IList<string> GetAppDataUserSkinNames()
        {
            // Lists the per-user skin folders for the current VersionName; SkinDir searches these
            // second.
            return PathUtil.GetDirectoryNames(GetUserSkinFileDir());
        }

        public string GetUserSkinFileDir()
        {
            return string.Format(@"{0}\Skin\{1}", AppDataUserDir, VersionName);
        }

        public string GetUserSkinFilePath(string skinName)
        {
            return string.Format(@"{0}\Skin\{1}\{2}\skin.xaml", AppDataUserDir, VersionName, skinName);
        }

        /// <summary>
        /// GetSkinFileDir and GetSkinFilePath look only under ExeDir and ignore SkinDir, so they
        /// never point into the user skin folder.
        /// </summary>
        public string GetSkinFileDir(string skinName)
        {
            return string.Format("{0}Skin\\{1}", ExeDir, skinName);
        }

        public string GetSkinFilePath(string skinName)
        {
            return string.Format("{0}Skin\\{1}\\skin.xaml", ExeDir, skinName);
        }

        /// <summary>
        /// Returns each UX XML set name that has a folder for AppName, first from the ExeDir\UxXml
        /// folders and then from frameAssembly's embedded resource names, with no duplicates. A
        /// null frameAssembly limits the result to the on-disk sets.
        /// </summary>
        public IList<string> GetValidUxXmlDirectoryNames(Assembly frameAssembly)
        {
            List<string> uxXmlNames = new List<string>();

            // Folder-based sets come first in the result, in the order PathUtil returns them.
            List<string> exeFolders = PathUtil.GetDirectoryNames(ExeDir + "UxXml");
            string tempPath = null;
            foreach (string uxXmlDirName in exeFolders)
            {
                tempPath = UxXmlDir + uxXmlDirName + "\\" + AppName;
                // A set folder counts only if it holds a subfolder named after AppName; the
                // Contains check keeps the list free of repeats.
                if (Directory.Exists(tempPath) && !uxXmlNames.Contains(uxXmlDirName))
                {
                    uxXmlNames.Add(uxXmlDirName);
                }
            }

            //Office2016 common 폴더만 있는 경우를 대비해 리소스에서도 뽑아보자고 한다.
            if (frameAssembly != null)
            {
                // The pattern is not anchored at the start, so it matches any resource name that
                // contains this prefix and ends in ".xml".
                Regex reg = new Regex(@"Talretec\.Foundation\.UI\.UxXml\.(.+)\.xml$");
                string[] manifestResourceNames = frameAssembly.GetManifestResourceNames();
                if (manifestResourceNames != null && manifestResourceNames.Length > 0)
                {
                    string[] tempXmlName = null;
                    foreach (string resName in manifestResourceNames)
                    {
                        if (reg.IsMatch(resName))
                        {
                            // Embedded names split on '.' as
                            // Talretec(0).Foundation(1).UI(2).UxXml(3).{set}(4).{folder}(5). For
                            // example,
                            // "Talretec.Foundation.UI.UxXml.Drameza2016.Sheet.sheet_frame.xml"
                            // adds "Drameza2016" when AppName is "Sheet". Common-only resources
                            // have "Common" at index 5 and are not added.
                            tempXmlName = resName.Split('.');
                            // The regex needs at least one character between "UxXml." and ".xml",
                            // so the split always has an element at index 5. The AppName
                            // comparison is ordinal and case-sensitive, so "sheet" would not match
                            // "Sheet".
                            if (tempXmlName != null && uxXmlNames.Contains(tempXmlName[4]) == false && AppName == tempXmlName[5])
                            {
                                uxXmlNames.Add(tempXmlName[4]);
                            }
                        }
                    }
                }
            }

            return uxXmlNames;
        }

        public string StringResourcePath
        {
            get
            {
                // The same naming pattern that FindResource and GetExistCultureName scan for, for
                // example "{ExeDir}Sheet.String.ko-KR.dll".
                return string.Format(@"{0}{1}.String.{2}.dll",
                                    ExeDir, AppName, CultureName);
            }
        }

        public string ControlStringResourcePath
        {
            get
            {
                // Culture DLL of the UI library itself, named from its namespace prefix plus
                // CultureName and placed directly in ExeDir.
                return string.Format(@"{0}Talretec.Foundation.UI.{1}.dll",
                                    ExeDir, CultureName);
            }
        }

        public string StringResourceUri
        {
            get
            {
                // Uses the "{assembly};component/{path}" resource form, for example
                // "Sheet.String.ko-KR;component/ko-KR/Sheet_strings.xaml"; the dialog and tooltip
                // variants below differ only in the file suffix.
                return string.Format(@"{0}.String.{1};component/{1}/{0}_strings.xaml",
                                    AppName, CultureName);
            }
        }

        public string DlgStringResourceUri
        {
            get
            {
                return string.Format(@"{0}.String.{1};component/{1}/{0}_strings_dlg.xaml",
                                    AppName, CultureName);
            }
        }

        public string ToolTipStringResourceUri
        {
            get
            {
                return string.Format(@"{0}.String.{1};component/{1}/{0}_strings_tooltip.xaml",
                                    AppName, CultureName);
            }
        }

        /// <summary>
        /// Same scan as FindResource, but it keeps every match instead of stopping after two and
        /// reads no options; the order follows Directory.GetFiles.
        /// </summary>
        public List<string> GetExistCultureName()
        {
            List<string> cultureName = new List<string>();
            Regex reg = new Regex("^" + AppName + @"\.String\.(.+)\.dll$");

            string[] files = Directory.GetFiles(ExeDir, "*.dll");
            foreach (string file in files)
            {
                string fileName = Path.GetFileName(file);
                if (reg.IsMatch(fileName))
                {
                    MatchCollection nameCollection = reg.Matches(fileName);
                    cultureName.Add(nameCollection[0].Groups[1].ToString());
                }
            }
            return cultureName;
        }

        public static string SharedDataDir
        {
            get
            {
                // The ".." is kept literally and not normalized, for example "D:\Tools\..\Shared";
                // unlike BinDir, there is no trailing backslash.
                return string.Format(@"{0}..\Shared", PathManager.ExeDir);
            }
        }

        public string BinDir
        {
            get
            {
                // Sibling folders of ExeDir built the same way, each ending in a backslash.
                return string.Format(@"{0}..\Bin\", PathManager.ExeDir);
            }
        }

        public string BinDebugDir
        {
            get
            {
                return string.Format(@"{0}..\BinDebug\", PathManager.ExeDir);
            }
        }

        public static string AppDataDir
        {
            get
            {
                // DoNotVerify returns the roaming application data path without checking that the
                // folder exists.
                return Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData,
                Environment.SpecialFolderOption.DoNotVerify);
            }
        }

        public static string AppDataTalretecDir
        {
            get
            {
                // The vendor folder under AppDataDir with a trailing backslash; every per-user
                // path below is built on it.
                return string.Format(@"{0}\Talretec\", AppDataDir);
            }
        }

        public string AppDataOfficeDir
        {
            get
            {
                return string.Format(@"{0}Office\", AppDataTalretecDir);
            }
        }

        public string AppDataRecentDir
        {
            get
            {
                return string.Format(@"{0}Recent\", AppDataOfficeDir);
            }
        }

        public static string AppDataUserDir
        {
            get
            {
                // Root of all per-user data; version-specific files go under its
                // Common\{VersionName} and Skin\{VersionName} subfolders.
                return string.Format(@"{0}User\", AppDataTalretecDir);
            }
        }

        public static string AppDataUserCommonDir
        {
            get
            {
                return string.Format(@"{0}Common\", AppDataUserDir);
            }
        }

        /// <summary>
        /// Folder the add-ins of this version are installed in (one folder per add-in).
        /// </summary>
        public string AddinRootDir
        {
            get
            {
                // Built from AppDataUserDir and VersionName, with no trailing backslash.
                return string.Format(@"{0}Addin\{1}", AppDataUserDir, VersionName);
            }
        }

        public string AppDataUserAppDir
        {
            get
            {
                // Per-app user folder, named after AppName rather than VersionName.
                return string.Format(@"{0}User\{1}\", AppDataTalretecDir, AppName);
            }
        }
        public string AppThesaurusListRegistryDir
        {
            get
            {
                // A registry subkey path relative to a hive the caller chooses; only AppName
                // varies.
                return string.Format(@"Software\TALRETEC\{0}\8.0\Dics\HanTH", AppName);
            }
        }

        public string ConfigsPath
        {
            get
            {
                // The Common and per-app config folders below sit inside this one, for example
                // "{AppDataUserDir}Common\110\Configs\Sheet".
                return string.Format(@"{0}Common\{1}\Configs", AppDataUserDir, VersionName);
            }
        }

        public string CommonConfigInfoPath
        {
            get
            {
                return string.Format(@"{0}Common\{1}\Configs\Common", AppDataUserDir, VersionName);
            }
        }

        public string AppConfigInfoPath
        {
            get
            {
                return string.Format(@"{0}Common\{1}\Configs\{2}", AppDataUserDir, VersionName, AppName);
            }
        }

        public string BackUpDirPath
        {
            get
            {
                // Per-user, per-version backup folder, with no trailing backslash.
                return string.Format(@"{0}Common\{1}\backup", AppDataUserDir, VersionName);
            }
        }

        #endregion

        #endregion
        //--------------------------------------------------------------------
    }
}
