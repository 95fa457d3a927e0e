/*
 * Decides, from product option flags, which launcher app entries are shown, and resolves the
 * executable path stored for each entry. AppServiceStart calls SetInstallPath, then
 * GetDataFromOptionInfo, then AppsInit for each app list. GetDataFromOptionInfo writes the option
 * fields IsTFOffice, IsLightSize, IsOnlineServiceDisable and IsIntAddinActive, and AppsInit reads
 * them, so the option read has to come first. GetExecutePath runs earlier, while the lists are
 * built. It sets AppInfoConstants.IsNetfficeInstalled, which ExecuteApp later reads to choose a
 * URL argument.
 */
using Talretec.Controls.AppDownload;
using Talretec.Controls.Native;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;

namespace Talretec.Controls.Manager
{
    public partial class LauncherManager : IDisposable
    {
        private void SetInstallPath()
        {
            LogWrite("HomePage.xaml SetInstallPath() Start");

            // The returned path is discarded here.
            AppInfoConstants.GetInstallPath();
            LogWrite("HomePage.xaml SetInstallPath() End");
        }

        private void GetDataFromOptionInfo()
        {
            // The three flags are read before the XML step, so a missing or broken OptionInfo.xml
            // never stops them from being set.
            IsTFOffice = Engine.Framework.IsOption("TFOffice");
            IsLightSize = Engine.Framework.IsOption("LightSize");
            IsOnlineServiceDisable = Engine.Framework.IsOption("DisableOnlineService");

            LogWrite("HomePage.xaml GetDataFromOptionInfo() Start");

            XmlDocument xml = new XmlDocument();
            try
            {
                LogWrite("HomePage.xaml Get Data Start");

                bool isGetName = false;

                // The copy in the common application-data folder takes precedence. The
                // install-folder copy is loaded only when that folder or file is absent.
                if (Directory.Exists(AppInfoConstants.GetAppdataCommonPath()) && File.Exists(AppInfoConstants.GetAppdataCommonPath() + "\\OptionInfo.xml"))
                {
                    xml.Load(AppInfoConstants.GetAppdataCommonPath() + "\\OptionInfo.xml");
                    isGetName = true;
                }

                if (isGetName == false)
                {
                    xml.Load(AppInfoConstants.GetInstallPath() + AppInfoConstants.GetBinOptionInfoPath());
                }
            }
            catch (Exception e)
            {
                // Any load failure is caught here, including a missing install copy, and the
                // method goes on to compute IsIntAddinActive.
                e.ToString();
            }

            // 경량화 & 공공기관이 아닐 때
            if (IsTFOffice == false && IsLightSize != false)
            {
                // True only for the light-size build outside TFOffice mode. TFOffice false with
                // LightSize true gives true, while TFOffice true gives false whatever LightSize
                // is. AppsInit uses it for tags in IntAddinAppsIndex.
                IsIntAddinActive = true;
            }
            else
            {
                IsIntAddinActive = false;
            }

            LogWrite("HomePage.xaml GetDataFromOptionInfo() End");
        }

        /// <summary>
        /// For each entry, first refreshes its installation type, then computes Visibility in
        /// stages. The later checks can only hide an entry, never show it again.
        /// </summary>
        private void AppsInit(DataSource appInfos, AppType type)
        {
            LogWrite("HomePage.xaml AppsInit() Start");

            for (int i = 0; i < appInfos.Count; i++)
            {
                AppData appData = appInfos.GetAt(i) as AppData;

                SetInstallationType(appData);
                if (appData != null)
                {
                    int tag = (int)appData.Tag;

                    // An installed executable makes the entry visible; otherwise it stays visible
                    // only if it can be downloaded.
                    if (File.Exists(appData.ExecutePath))
                    {
                        appData.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // 미설치 다운로드
                        if (appData.DownloadPath != null)
                        {
                            // Add-in entries also need IsIntAddinActive: a missing add-in that has
                            // a download URL is collapsed when the flag is false.
                            if (AppInfoConstants.IntAddinAppsIndex.Contains(tag))
                            {
                                if (IsIntAddinActive)
                                {
                                    appData.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    appData.Visibility = Visibility.Collapsed;
                                }
                            }
                            else
                            {
                                appData.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            appData.Visibility = Visibility.Collapsed;
                        }
                    }

                    // Exclusion lists apply only to entries that are still visible. Example: an
                    // installed app whose tag is in TFOfficeExceptAppsIndex is collapsed when
                    // IsTFOffice is true.
                    if (appData.Visibility == Visibility.Visible && IsTFOffice == true && AppInfoConstants.TFOfficeExceptAppsIndex.Contains(tag))
                    {
                        appData.Visibility = Visibility.Collapsed;
                    }

                    if (appData.Visibility == Visibility.Visible && IsOnlineServiceDisable == true && AppInfoConstants.OnlieServiceExceptAppsIndex.Contains(tag))
                    {
                        appData.Visibility = Visibility.Collapsed;
                    }

                    // The HConfig entry is collapsed in every case, whatever its install state or
                    // options.
                    if ((AppTag)appData.Tag == AppTag.HConfig)
                    {
                        appData.Visibility = Visibility.Collapsed;
                    }

                    LogWrite("HomePage.xaml App Visible Setting End");
                }
            }

            LogWrite("HomePage.xaml AppsInit() End");
        }

        /// <summary>
        /// Maps a relative executable name from the app tables to the path stored in
        /// AppData.ExecutePath. Some names resolve to a browser path instead, and ExecuteApp then
        /// supplies a URL argument.
        /// </summary>
        private string GetExecutePath(string app_path)
        {
            string result = null;

            switch (app_path)
            {
                case "DramezaDocs.exe":
                    // Reads the default value of the key under HKLM. Only an existing file counts
                    // as installed. Both fallback branches switch to the browser path and clear
                    // IsNetfficeInstalled.
                    if (AppInfoConstants.RegGetString(Registry.LocalMachine, AppInfoConstants.regNetfficeInstallPath, "", ref result))
                    {
                        if (result != null && result != "" && System.IO.File.Exists(result))
                        {
                            // Cuts the path right after the first occurrence of the executable
                            // name, dropping anything that follows it.
                            if (result.IndexOf("DramezaDocs.exe") > 0)
                            {
                                result = result.Substring(0, result.IndexOf("DramezaDocs.exe")) + "DramezaDocs.exe";
                            }
                            AppInfoConstants.IsNetfficeInstalled = true;
                        }
                        else
                        {
                            result = AppInfoConstants.GetBrowserPath();
                            AppInfoConstants.IsNetfficeInstalled = false;
                        }
                    }
                    else
                    {
                        result = AppInfoConstants.GetBrowserPath();
                        AppInfoConstants.IsNetfficeInstalled = false;
                    }
                    break;
                case "MalangMalangTalretecTT.exe":
                case "MalangMalangPlatfom.exe":
                    // The browser path wins; the install-folder path is used only when
                    // GetBrowserPath returns null.
                    result = AppInfoConstants.GetBrowserPath();

                    if (result != null)
                    {
                        break;
                    }

                    result = AppInfoConstants.GetInstallPath(app_path) + app_path;
                    break;
                case "MailClient.exe":
                    result = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\Drameza Mail\\MailClient.exe";
                    
                    if (result != null)
                    {
                        break;
                    }

                    result = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86) + "\\Drameza Mail\\MailClient.exe";
                    break;
                case @"TalretecUtils\HConfig\HConfig.exe":                   
                    // Resolved under the install path returned for this relative name, not under
                    // ExeDir.
                    result = AppInfoConstants.GetInstallPath(app_path) + app_path;
                    break;
                default:
                    // Any other name is appended to PathManager.ExeDir with no separator added, so
                    // ExeDir's own trailing separator decides the result.
                    result = string.Format("{0}{1}", PathManager.ExeDir, app_path);
                    break;
            }

            return result;
        }

        private void LogWrite(string str)
        {
        }
    }
}
