/*
 * Gathers static settings and registry helpers for the app-download feature: fixed update
 * endpoints, parallel tables that describe the essential and tool apps, and lookups for install,
 * browser and update-channel information in the Windows registry. SetInstallPath must run first,
 * because GetAppdataCommonPath and both GetInstallPath overloads only read the shared static
 * InstallPath that it fills. PrepareIntAddinSetup passes the product, project and protocol host
 * found by GetCurrentProductInfo to GetIntAddinDownloadURL, which builds an installer URL from
 * them. RegGetString and RegSetString are the shared read and write primitives, and they report
 * failure as false instead of throwing.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Talretec.Controls.AppDownload
{
    public class AppInfoConstants
    {
        public static int UpdateDefaultPort { get { return 49478; } }
        public static string UpdateDefaultServer { get { return "update.vendor.example"; } }
        public static string GetBinThemeInfoPath()
        {
            return string.Format("{0}ThemeInfo.xml", PathManager.ExeDir);
        }
        public static string GetBinOptionInfoPath()
        {
            return string.Format("{0}OptionInfo.xml", PathManager.ExeDir);
        }
        /// <summary>
        /// Returns null until InstallPath has been set. After that it returns the per-user common
        /// AppData directory with "130" appended directly, and no separator is added here.
        /// </summary>
        public static string GetAppdataCommonPath()
        {
            string _extrapath = "";
            if (InstallPath != null)
                _extrapath += "130";

            if (_extrapath == "")
                return null;

            return PathManager.AppDataUserCommonDir + _extrapath;
        }
        /// <summary>
        /// Finds the default browser in two stages: first the HTTPS UserChoice ProgId under HKCU,
        /// then that ProgId's shell\open\command under HKCR. If either read fails, it uses the
        /// default value of HKCR\Http\Shell\Open\command instead, and it returns null when both
        /// routes fail.
        /// </summary>
        public static string GetBrowserPath()
        {
            string regbath = "";
            string browser_path = "";


            if (RegGetString(Registry.CurrentUser, regBrowserUserChoicePath, "Progid", ref regbath))
            {
                if (RegGetString(Registry.ClassesRoot, regbath + "\\shell\\open\\command", null, ref browser_path))
                {
                    // The command line is uppercased, cut just after its last ".EXE" and stripped
                    // of quotes, so "C:\Apps\Web.exe" --url %1 (with the quotes) becomes
                    // C:\APPS\WEB.EXE. The path from this step is therefore always uppercase.
                    string strUpper = browser_path.ToUpper();
                    browser_path = strUpper.Substring(0, strUpper.LastIndexOf(".EXE") + 4);
                    browser_path = browser_path.Replace("\"", "");
                }
                else
                {
                    browser_path = null;
                }
            }
            else
            {
                browser_path = null;
            }


            if (browser_path == null)
            {
                // Applies the same uppercase, cut and unquote steps to the generic HTTP handler
                // command.
                if (RegGetString(Registry.ClassesRoot, regBrowserInstallPath, null, ref browser_path))
                {
                    string strUpper = browser_path.ToUpper();
                    browser_path = strUpper.Substring(0, strUpper.LastIndexOf(".EXE") + 4);
                    browser_path = browser_path.Replace("\"", "");
                }
                else
                {
                    browser_path = null;
                }

            }

            return browser_path;

        }

        public readonly static string StudioPath = $"TalretecUtils\\Studio";
        public static bool IsNetfficeInstalled = false;

        // HKLM\Shared\TalretecUpdate XXXXX 리스트
        public readonly static string HKLM_UPDATE = "SOFTWARE\\TALRETEC\\Shared\\TalretecUpdate";
        /// <summary>
        /// This is the 32-bit registry view of HKLM_UPDATE. GetCurrentProductInfo opens it first
        /// and opens HKLM_UPDATE only if it is absent.
        /// </summary>
        public readonly static string HKLM_UPDATE_6432NODE = "SOFTWARE\\Wow6432Node\\TALRETEC\\Shared\\TalretecUpdate";
        public readonly static string regTalretecUpdate = "Software\\TALRETEC\\Shared\\TalretecUpdate";
        /// <summary>
        /// Holds the "path" value that SetInstallPath copies into InstallPath.
        /// </summary>
        public readonly static string regInstallPath = "Software\\TALRETEC\\Shared\\Install Information\\HOffice130";
        public readonly static string regNetfficePath = "Software\\TALRETEC\\Shared\\Install Information\\HOffice130";
        public readonly static string regNetfficeInstallPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\DramezaSpace.exe";
        public readonly static string regBrowserInstallPath = "Http\\Shell\\Open\\command";
        public readonly static string regBrowserUserChoicePath = "Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\https\\UserChoice";

        /// <summary>
        /// Stays null until SetInstallPath reads the registry value, and every install-path getter
        /// here returns or depends on it.
        /// </summary>
        public static string InstallPath = null;
        public static string MalangMalangDramezaSpaceUrl = "https://docs.vendor.example";
        public readonly static string MalangMalngTalretecTTUrl = "https://typing.vendor.example";
        public readonly static string MalangMalngPlatfomUrl = "https://www.platform.example";

        /// <summary>
        /// The Essential arrays are parallel, so index i of each describes the same app. For
        /// example, index 4 is Hpdf, run as Hpdf.exe, tagged 103, and downloaded through the
        /// internal add-in setup package.
        /// </summary>
        public readonly static string[] EssentialAppsArray = { "Hwp", "Hword", "HCell", "MelvaNor", "Hpdf" };
        public readonly static string[] EssentialAppsPath = { "Hwp.exe", "Hword.exe", "HCell.exe", "MelvaNor.exe", "Hpdf.exe" };
        public readonly static int[] EssentialAppsTag = { 100, 104, 101, 102, 103 };
        /// <summary>
        /// Name, shortcut, tooltip and download-state entries start as five nulls, one per
        /// essential app, and this class only allocates them.
        /// </summary>
        public static string[] EssentialAppsName = new string[5];
        public static string[] EssentialShortCutName = new string[5];
        public static string[] EssentialAppsToolTip = new string[5];
        public readonly static string[] EssentialAppsDownloadURL = { null, null, null, null, "HOffice130_InternalAddin130" };
        public static string[] EssentialIsDownloading = new string[5];

        public static List<String> ExcludeApps = new List<string> { "MalangMalangPlatfom" };

        /// <summary>
        /// The eight Tools arrays are parallel in the same way. For example, index 4 is HOCR with
        /// path Hocr.exe and tag 205, and the tags skip 204.
        /// </summary>
        public readonly static string[] ToolsAppsArray = { "HConfig", "TalretecDic", "TalretecFinder", "TalretecPrivacy", "HOCR", "MalangMalangPlatfom", "DramezaDocs", "TalretecTT" };
        public readonly static string[] ToolsAppsPath = { "TalretecUtils\\HConfig\\HConfig.exe", "TalretecDic.exe", "TalretecFinder.exe", "TalretecPrivacy.exe", "Hocr.exe", "MalangMalangPlatfom.exe", "DramezaDocs.exe", "MalangMalangTalretecTT.exe" };
        public readonly static int[] ToolsAppsTag = { 200, 201, 202, 203, 205, 206, 207, 208 };
        public static string[] ToolsAppsName = new string[8];
        public static string[] ToolsShortCutName = new string[8];
        public static string[] ToolsAppsToolTip = new string[8];
        public readonly static string[] ToolsAppsDownloadURL = { null, "HOffice130_InternalAddin130", "HOffice130_InternalAddin130", "HOffice130_InternalAddin130", "HOffice130_InternalAddin130", null, null, null };
        public static string[] ToolsIsDownloading = new string[8];

        /// <summary>
        /// These are tags, not array positions. They are exactly the tags whose download entry is
        /// the internal add-in setup: Hpdf (103) and TalretecDic, TalretecFinder, TalretecPrivacy
        /// and HOCR (201–203, 205).
        /// </summary>
        public static int[] IntAddinAppsIndex = { 103, 201, 202, 203, 205 };

        /// <summary>
        /// Lists the tags of every tool except HConfig (200).
        /// </summary>
        public static int[] TFOfficeExceptAppsIndex = { 201, 202, 203, 205, 206, 207, 208 };

        /// <summary>
        /// 206, 207 and 208 are MalangMalangPlatfom, DramezaDocs and TalretecTT in ToolsAppsTag.
        /// </summary>
        public static int[] OnlieServiceExceptAppsIndex = { 206, 207, 208 };

        public static string IntAddinIndex;

        public static string IntAddinSetup = "HOffice130_InternalAddin130";
        /// <summary>
        /// A folder named DramezaStudio inside the directory that Path.GetTempPath reports.
        /// </summary>
        public static string AppDownloadDir
        {
            get
            {
                return Path.GetTempPath() + "\\DramezaStudio\\";
            }

        }

        public static string HConfigPath { get { return $"TalretecUtils\\HConfig.exe"; } }
        /// <summary>
        /// 5 × 60 × 1000 = 300,000 milliseconds, which is five minutes.
        /// </summary>
        public static int WaitTimeout { get { return 5 * 60 * 1000; } }
        /// <summary>
        /// Reads a value as text from key\subKey; a null name reads the key's default value. It
        /// returns false and leaves retValue untouched when key or subKey is null, when the subkey
        /// or value is missing, or when the registry throws, and exceptions are written to Trace.
        /// </summary>
        public static bool RegGetString(RegistryKey key, string subKey, string name, ref string retValue)
        {
            RegistryKey regKey = null;

            if (key == null) return false;
            if (subKey == null) return false;

            try
            {
                regKey = key.OpenSubKey(subKey);
                if (regKey != null)
                {
                    object value = regKey.GetValue(name);
                    if (value == null) return false;
                    String subValue = value.ToString();
                    if (subValue != null)
                    {
                        retValue = subValue;
                    }
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[RegGetString] [Constants.cs] " + e.ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes a REG_SZ value into an existing subkey opened for writing. It does not create the
        /// subkey, so a missing subkey returns false, as do null arguments and any exception.
        /// </summary>
        public static bool RegSetString(RegistryKey key, string subKey, string name, string Value)
        {
            RegistryKey regKey = null;

            if (key == null) return false;
            if (subKey == null) return false;

            try
            {
                regKey = key.OpenSubKey(subKey, true);
                if (regKey != null)
                {
                    regKey.SetValue(name, Value, RegistryValueKind.String);
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                Trace.WriteLine("[RegGetString] [Constants.cs] " + e.ToString());

                return false;
            }
            return true;
        }
        /// <summary>
        /// If the read fails, InstallPath keeps its previous value.
        /// </summary>
        public static void SetInstallPath()
        {
            string value = "";

            if (RegGetString(Registry.LocalMachine, regInstallPath, "path", ref value))
            {
                AppInfoConstants.InstallPath = value;
            }
        }

        public static string GetInstallPath()
        {
            if (InstallPath != null)
                return AppInfoConstants.InstallPath;

            return null;
        }
        /// <summary>
        /// Returns null for a null argument; otherwise both branches return the current
        /// InstallPath, so the text of extraPath does not change the result.
        /// </summary>
        public static string GetInstallPath(string extraPath)
        {
            if (extraPath == null)
                return null;

            if (extraPath.Contains("130"))
            {
                return AppInfoConstants.InstallPath;
            }
            else
            {
                if (GetInstallPath() != null)
                    return GetInstallPath();
            }

            return null;
        }
        /// <summary>
        /// Assigns the ref arguments only when something matches. The caller's values therefore
        /// survive when neither the 32-bit nor the native update key exists, or when no subkey
        /// qualifies.
        /// </summary>
        public static void GetCurrentProductInfo(ref string product, ref string project, ref string tcp)
        {
            RegistryKey talretecUpdate = Registry.LocalMachine.OpenSubKey(AppInfoConstants.HKLM_UPDATE_6432NODE);
            if (talretecUpdate == null)
            {
                talretecUpdate = Registry.LocalMachine.OpenSubKey(AppInfoConstants.HKLM_UPDATE);
                if (talretecUpdate == null)
                    return;
            }
            string[] subKey = talretecUpdate.GetSubKeyNames();

            foreach (string key in subKey)
            {
                // Skips this subkey explicitly, even though its name contains "2024".
                if (key == "TalretecUtils_2024")
                    continue;

                // The "_protocol" subkey holds the update host in its tcp\Path value, not product
                // data.
                if (key == "_protocol")
                {
                    try
                    {
                        // TCP 정보 수집
                        RegistryKey _tcpKey = talretecUpdate.OpenSubKey(key + "\\tcp");
                        if (_tcpKey != null)
                        {
                            object value = _tcpKey.GetValue("Path");
                            if (value != null)
                            {
                                tcp = value.ToString();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure on one subkey is swallowed and the scan continues with the
                        // next one.
                        e.ToString();
                        continue;
                    }
                }
                else
                {
                    try
                    {
                        RegistryKey _key = talretecUpdate.OpenSubKey(key);

                        {
                            object value = _key.GetValue("UpdateVersion");
                            // Only subkeys whose name contains "2024" and whose UpdateVersion is
                            // exactly "13.0" qualify. Both Product and Project must be present,
                            // and a later qualifying subkey overwrites an earlier one.
                            if (value != null && value.ToString() == "13.0" && key.Contains("2024"))
                            {
                                // Product
                                object _product = _key.GetValue("Product");
                                // Project
                                object _project = _key.GetValue("Project");
                                if (_product != null && _project != null)
                                {
                                    product = _product.ToString();
                                    project = _project.ToString();
                                    _key.Close();
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        e.ToString();
                        continue;
                    }
                }
            }
            talretecUpdate.Close();
        }
        public static void GetIntAddinDownloadURL(ref string downloadUrl, string product, string project, string tcp)
        {
            string tcp9Url = "https://cdn9.vendor.example/update/";
            string tcp90Url = "https://cdn.vendor.example/update/";

            if (tcp == null || tcp == "")
                return;

            if (tcp == "update9.vendor.example")
            {
                downloadUrl = tcp9Url + product + "/" + project + "/" + IntAddinSetup + ".exe";
            }
            else
            {
                downloadUrl = tcp90Url + product + "/" + project + "/" + IntAddinSetup + ".exe";
            }
        }
        /// <summary>
        /// Returns null when no protocol host was found. If a host was found but no product entry,
        /// the null product and project become empty path segments.
        /// </summary>
        public static string PrepareIntAddinSetup()
        {
            string product = null;
            string project = null;
            string tcp = null;
            string downloadUrl = null;
            GetCurrentProductInfo(ref product, ref project, ref tcp);
            GetIntAddinDownloadURL(ref downloadUrl, product, project, tcp);
            return downloadUrl;
        }

        /// <summary>
        /// Always returns false without checking any download state.
        /// </summary>
        public static bool IsIntAddinDownloading()
        {
            return false;
        }

    }
}
