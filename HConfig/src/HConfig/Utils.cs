/*
 * Holds the shared state and helpers of a configuration tool, reached through one lazily created
 * instance. IsProductInstalled and Init_Install_Info read HKLM install keys into the Installed_
 * flags. The Init_ methods read switches from OptionInfo.xml, and Get_CultureName reads the UI
 * culture from ThemeInfo.xml. Order matters: the path helpers read Installed_HOffice and
 * Installed_Viewer, so they yield nothing until IsProductInstalled has run, and Set_Culture's
 * defaults read Is_HOffice and Is_TFOffice, which Init_Product_Type sets. Several checks end the
 * whole process instead of returning, and registry wrappers, process launchers, path filtering and
 * two append-only logs support the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;

namespace HConfig
{
	public class Utils
	{
        /// <summary>
        /// Backing field for Instance(); null until the first call creates the object.
        /// </summary>
        private static Utils _instance = null;
        internal System.Drawing.Point offset;
        internal bool is_TopPanel_Dragged;

        /// <summary>
        /// Shared handle for OptionInfo.xml. Init_Product_Type, Init_LightSize, Init_MND,
        /// Init_Retro_Trial, Init_Goe, Init_NIS and Init_AWS each call LoadXml on this same handle,
        /// and ProcessInfoXml may load a different copy into it, so later reads and writes act on
        /// whichever file was loaded last.
        /// </summary>
        internal HconfigXmlHandle optionInfoXml;
        /// <summary>
        /// Shared handle for ThemeInfo.xml; Get_CultureName_from_ThemeInfoXml loads it and
        /// Get_AppCultureName reads from it, so the load has to come first.
        /// </summary>
        internal HconfigXmlHandle themeInfoXml;
        internal HconfigXmlHandle recentInfoXml;

        /// <summary>
        /// errorLogPath starts empty and normalLogPath null; ErrorLogging and WriteLogging fill
        /// them on first use under the roaming ApplicationData folder, and IsNullOrEmpty treats
        /// both starting states alike.
        /// </summary>
        internal string errorLogPath;
        internal string normalLogPath;

        // CultureName List
        internal readonly String[] cultureNameList =
        {
            "en-US", "es-XL", "fr-CA", "ja-JP", "ko-KR", "lo",
            "my-MM", "ru-RU", "th-TH", "vi-VN", "zh-CN", "zh-TW"
        };

        /// <summary>
        /// Names that Set_Culture flags as right-to-left, matched against CultureName ignoring
        /// case.
        /// </summary>
        internal readonly String[] cultureNameList_RTL =
        {
            "ar-SA"
        };

        /// <summary>
        /// Set_Culture swaps the first name for the second when it sets the resource culture and
        /// when it locates the resource DLL; CultureName itself keeps the first.
        /// </summary>
        internal readonly String cultureName_es_XL = "es-XL";
        internal readonly String cultureName_es_AR = "es-AR";

        // Reg key for Exception
        internal readonly String[] exceptTalretecApps =
        {
            "HConfig", "SmartInput", "CloudClipboard", "CefSharp.BrowserSubprocess", "DrataBex.Agent",
            "DramezaStudio", "EvriLor", "TalretecUpdateService", "TalretecUpdateTray", "SetupDriver", "KernelCompiler"
        };

        // Reg key for TalretecUpdate
        internal readonly String regTalretecUpdate = @"Software\TALRETEC\Shared\TalretecUpdate";
        /// <summary>
        /// Chosen by ExistAutoUpdateFile: this key when Installed_Viewer is set, otherwise the next
        /// one; in both cases a FilePath value is read.
        /// </summary>
        internal readonly String regViewerTalretecUpdateFile = @"Software\TALRETEC\Shared\TalretecUpdate\TalretecUtils_2024_Viewer\TalretecUpdate";
        internal readonly String regTalretecUpdateFile = @"Software\TALRETEC\Shared\TalretecUpdate\TalretecUtils_2024\TalretecUpdate";
        internal readonly String regProtocolFTP = @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\ftp";
        internal readonly String regProtocolTCP = @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\tcp";

        /// <summary>
        /// regNamePath names the value that holds an install directory; IsProductInstalled, the
        /// three Get*Path helpers and RunUpdateTray all read it.
        /// </summary>
        internal readonly String regNamePath = "Path";
        internal readonly String regNameUser = "User";
        internal readonly String regNamePass = "Pass";
        internal readonly String regNameKey = "Key";
        internal readonly String regNameCycleType = "CycleType";
        internal readonly String regNameBgDownload = "Update2024BgDownload";
        internal readonly String regNameDownloadPath = "DownloadPath";
        internal readonly String regNameProtocol = "Protocol";

        // Reg key for Install Information
        internal readonly String regInstInfo = @"Software\TALRETEC\Shared\Install Information";
        /// <summary>
        /// Init_Install_Info only tests whether each of these keys opens and reads no values from
        /// them. The HOffice and Viewer keys are instead read for their Path value by
        /// IsProductInstalled and the path helpers.
        /// </summary>
        internal readonly String regInstInfoTalretecDic = @"Software\TALRETEC\Shared\Install Information\Dict130";
        internal readonly String regInstInfoHCell = @"Software\TALRETEC\Shared\Install Information\HCell130";
        internal readonly String regInstInfoTalretecFinder = @"Software\TALRETEC\Shared\Install Information\TalretecFinder130";
        internal readonly String regInstInfoHOffice = @"Software\TALRETEC\Shared\Install Information\HOffice130";
        internal readonly String regInstInfoMelvaNor = @"Software\TALRETEC\Shared\Install Information\MelvaNor130";
        internal readonly String regInstInfoHword = @"Software\TALRETEC\Shared\Install Information\Hword130";
        internal readonly String regInstInfoHwp = @"Software\TALRETEC\Shared\Install Information\Hwp130";
        internal readonly String regInstInfoPdfDriver = @"Software\TALRETEC\Shared\Install Information\PdfDriver";
        internal readonly String regInstInfoHpdf = @"Software\TALRETEC\Shared\Install Information\Hpdf130";
        internal readonly String regInstInfoViewer = @"Software\TALRETEC\Shared\Install Information\TalretecViewer130";

        // LightSize
        private readonly String lightsizeNodePath = @"/root/Common/OptionInfo/LightSize";
        /// <summary>
        /// Value strings are matched with String.CompareTo returning 0, so the attribute text must
        /// equal them exactly; for example " 1" with a leading space matches neither and takes the
        /// fallback branch.
        /// </summary>
        private readonly String lightsize_0_standard = @"0";
        private readonly String lightsize_1_lightsize = @"1";

        // MND
        private readonly String MNDNodePath = @"/root/Common/OptionInfo/MndOfficeColorSet";
        /// <summary>
        /// Init_MND tests only for the second value; the first is what it writes when the attribute
        /// is missing.
        /// </summary>
        private readonly String MND_0_standard = @"0";
        private readonly String MND_1_MND = @"1";

        // PrivateLabel
        private readonly String PrivateLabelNodePath = @"/root/Common/OptionInfo/PrivateLabel";
        /// <summary>
        /// One PrivateLabel attribute feeds Init_Goe, Init_NIS and Init_AWS; each tests a different
        /// code, so a single value can make at most one of Is_goe, Is_NIS and Is_AWS true.
        /// </summary>
        private readonly String PrivateLabel_0_standard = @"0";
        private readonly String PrivateLabel_8_goe = @"8";
        private readonly String PrivateLabel_12_nis = @"12";
        private readonly String PrivateLabel_13_aws = @"13";

        // Retro_Trial
        private readonly String RetroTrialNodePath = @"/root/Common/OptionInfo/RetroTrial";
        /// <summary>
        /// Init_Retro_Trial tests only this value; anything else, including a missing attribute,
        /// leaves Is_Retro_Trial false.
        /// </summary>
        private readonly String Retro_Trial_1_30st = @"1";

        // Path name for CreateProcess
        internal readonly string pathRegsvr32 = @"regsvr32.exe";

        // TFOffice
        private readonly String tfofficeNodePath = @"/root/Common/OptionInfo/TFOffice";
        /// <summary>
        /// Init_Product_Type maps the first value to Is_HOffice and the second to Is_TFOffice; any
        /// other text falls back to Is_HOffice.
        /// </summary>
        private readonly String tfoffice_0_hoffice = @"0";
        private readonly String tfoffice_1_tfoffice = @"1";

        // Theme to CultreName path
        internal readonly String defaultCultureNameNodePath = @"/root/Default/ThemeInfo/CultureName";
        /// <summary>
        /// Each path is the CultureName node of one product section in ThemeInfo.xml;
        /// Get_CultureName_from_ThemeInfoXml reads the value attribute of the default, Hwp, HCell,
        /// MelvaNor and Hword nodes in a fixed priority.
        /// </summary>
        internal readonly String hwpCultureNameNodePath = @"/root/Hwp/ThemeInfo/CultureName";
        internal readonly String showCultureNameNodePath = @"/root/MelvaNor/ThemeInfo/CultureName";
        internal readonly String cellCultureNameNodePath = @"/root/HCell/ThemeInfo/CultureName";
        internal readonly String hwordCultureNameNodePath = @"/root/Hword/ThemeInfo/CultureName";
        internal readonly String hpdfCultureNameNodePath = @"/root/Hpdf/ThemeInfo/CultureName";

        // Theme to UxXmlName path
        internal readonly String hwpUxXmlNodePath = @"/root/Hwp/ThemeInfo/UxXmlName";
        internal readonly String melvanorUxXmlNodePath = @"/root/MelvaNor/ThemeInfo/UxXmlName";
        internal readonly String hcellUxXmlNodePath = @"/root/HCell/ThemeInfo/UxXmlName";
        internal readonly String hwordUxXmlNodePath = @"/root/Hword/ThemeInfo/UxXmlName";

        // Reg key for CultureName setting
        internal readonly String cultureName_ko_KR = "ko-KR";
        /// <summary>
        /// Fallback cultures: Set_Culture and Get_Default_Product_CultureName pick en-US when
        /// Is_TFOffice is set and ko-KR otherwise.
        /// </summary>
        internal readonly String cultureName_en_US = "en-US";

        // HConfig dll resource name
        internal readonly String hconfigResourceDllName = "HConfig.resources.dll";

        // Filtering Pattern --> That is CWE-23 weakness
        internal readonly String patternDirTraversal = @"\.{2,}[/\\]";

        // Nis Default work path
        internal readonly String nisDefaultWorkPath = @"W:\";

        // OS Directory separator path
        internal readonly String binDirPath = @"HOffice130\bin\";
        /// <summary>
        /// Relative folders appended to an install path read from the registry. The concatenation
        /// adds no separator of its own, so the stored Path has to end in a backslash; for example
        /// "C:\Suite\" plus binDirPath gives "C:\Suite\HOffice130\bin\".
        /// </summary>
        internal readonly String bin64DirPath = @"HOffice130\bin64\";
        internal readonly String talretecUtilsDirPath = @"TalretecUtils\";
        internal readonly String talretecUpdateTrayExePath = @"TalretecUtils\Service\TalretecUpdateTray.exe";

        // HConfig log file path
        internal readonly String hconfigErrorLogPath = @"\TALRETEC\User\HConfig\130\HConfigError.log";
        /// <summary>
        /// Both start with a backslash because they are appended directly to the ApplicationData
        /// folder path, which GetFolderPath returns without a trailing separator.
        /// </summary>
        internal readonly String hconfigLogPath = @"\TALRETEC\User\HConfig\130\HConfigLog.log";

        // Reg key for /updatecancel
        internal readonly String strRraReboot = @"rraReboot130";

        // Argument that asks Program to restart HConfig elevated
        internal readonly String strElevationArg = @"/elevation";

        /// <summary>
        /// Protected, so callers go through Instance(). Clears the detection flags and the culture
        /// name; the page list starts empty and Create_Page_Class fills it.
        /// </summary>
        protected Utils()
        {
            CultureName = String.Empty;
            Is_RTL_cultureName = false;
            Is_HOffice = false;
            Is_TFOffice = false;
            Is_LightSize = false;
            Installed_Dict = false;
            Installed_HCell = false;
            Installed_TalretecFinder = false;
            Installed_HOffice = false;
            Installed_MelvaNor = false;
            Installed_Hword = false;
            Installed_Hwp = false;
            Installed_PdfDriver = false;
            Installed_Viewer = false;
            Is_Update_Only = false;
            this.is_TopPanel_Dragged = false;
            Is_Seleced_Default = false;

            this.Page_class = new List<Page_Classes>();
            Page_theme = null;

            this.optionInfoXml = new HconfigXmlHandle();
            this.themeInfoXml = new HconfigXmlHandle();
            this.recentInfoXml = new HconfigXmlHandle();

            errorLogPath = String.Empty;

            Is_MND = false;
            Is_goe = false;
            Is_NIS = false;
            Is_AWS = false;
        }

        /// <summary>
        /// Set from outside this class and passed to every page's DoJobs by DoJobs_Page_Class.
        /// </summary>
        internal Boolean Is_Seleced_Default { get; set; }
        /// <summary>
        /// Set by Process_Args when the first argument is /update; CheckRunningApp then skips all
        /// of its checks.
        /// </summary>
        internal Boolean Is_Update_Only { get; private set; }
        /// <summary>
        /// Raised by Set_Culture when CultureName matches an entry of cultureNameList_RTL.
        /// </summary>
        internal Boolean Is_RTL_cultureName { get; private set; }
        /// <summary>
        /// Written by Get_CultureName from ThemeInfo.xml, and by Set_Culture when it has to fall
        /// back.
        /// </summary>
        internal String CultureName { get; private set; }

        internal Boolean Is_LightSize { get; set; }
        internal Boolean Is_MND { get; set; }
        internal Boolean Is_Retro_Trial { get; set; }
        internal Boolean Is_goe { get; set; }
        internal Boolean Is_NIS { get; set; }
        internal Boolean Is_AWS { get; set; }

        /// <summary>
        /// Init_Product_Type sets these two together in every branch, so exactly one of them is
        /// true after it runs.
        /// </summary>
        internal Boolean Is_HOffice { get; private set; }
        internal Boolean Is_TFOffice { get; private set; }

        /// <summary>
        /// Set to true by Init_Install_Info when the matching HKLM key opens; that method never
        /// sets them back to false.
        /// </summary>
        internal Boolean Installed_Dict { get; private set; }
        internal Boolean Installed_HCell { get; private set; }
        internal Boolean Installed_TalretecFinder { get; private set; }
        /// <summary>
        /// Installed_HOffice and Installed_Viewer are decided by IsProductInstalled instead. It
        /// checks the Path value and the folder on disk, and narrows the result to one product when
        /// both are present.
        /// </summary>
        internal Boolean Installed_HOffice { get; private set; }
        internal Boolean Installed_MelvaNor { get; private set; }
        internal Boolean Installed_Hword { get; private set; }
        internal Boolean Installed_Hwp { get; private set; }
        internal Boolean Installed_PdfDriver { get; private set; }
        internal Boolean Installed_Hpdf { get; private set; }
        internal Boolean Installed_Viewer { get; private set; }

        /// <summary>
        /// Every page built by Create_Page_Class, in creation order; Init_Page_Class and
        /// DoJobs_Page_Class walk it in that order. The typed properties below point at the same
        /// objects.
        /// </summary>
        internal List<Page_Classes> Page_class { get; set; }
        internal Page_Advanced Page_advanced { get; set; }
        internal Page_Association Page_association { get; set; }
        internal Page_Cell Page_cell { get; set; }
        internal Page_Hword Page_hword { get; set; }
        internal Page_Hwp Page_hwp { get; set; }
        internal Page_Language Page_language { get; set; }
        internal Page_Security Page_security { get; set; }
        internal Page_Show Page_show { get; set; }
        internal Page_Theme Page_theme { get; set; }
        internal Page_Update Page_update { get; set; }

        /// <summary>
        /// Creates the single shared object on the first call and returns that same object
        /// afterwards.
        /// </summary>
        public static Utils Instance()
        {
            if (_instance == null)
                _instance = new Utils();

            return _instance;
        }

        /// <summary>
        /// Reads the Path value of the HOffice and Viewer install keys, strips ".." segments with
        /// FilteringPath, and counts a product as installed only if that folder exists. When both
        /// exist, the location of the entry executable picks one by prefix. With neither, the
        /// process exits, so the method only returns with at least one of the two flags true.
        /// </summary>
        internal Boolean IsProductInstalled()
        {
            Boolean ret = false;

            String tmp_InstallPath;
            String tmp_InstallPath_viewer;

            // Both start empty. RegGetString leaves them unchanged on failure, so a missing key
            // keeps them empty, and Directory.Exists("") is false.
            tmp_InstallPath = String.Empty;
            tmp_InstallPath_viewer = String.Empty;

            /*
                HOffice, Viewer check
            */
            if (RegGetString
                    (
                        Registry.LocalMachine,
                        this.regInstInfoHOffice,
                        this.regNamePath,
                        ref tmp_InstallPath
                    ) == true)
            {
                // The filtered value is used both for the folder test and for the prefix
                // comparison further down.
                tmp_InstallPath = FilteringPath(tmp_InstallPath);
                if (Directory.Exists(tmp_InstallPath) == true)
                {
                    ret = true;
                    Installed_HOffice = true;

                    WriteLogging("HOffice is installed. Path : " + tmp_InstallPath);
                }
            }

            if (RegGetString
                (
                    Registry.LocalMachine,
                    this.regInstInfoViewer,
                    this.regNamePath,
                    ref tmp_InstallPath_viewer
                ) == true)
            {
                tmp_InstallPath_viewer = FilteringPath(tmp_InstallPath_viewer);
                if (Directory.Exists(tmp_InstallPath_viewer) == true)
                {
                    ret = true;
                    Installed_Viewer = true;

                    WriteLogging("HOffice viewer is installed. Path : " + tmp_InstallPath_viewer);
                }
            }

            if (Installed_HOffice == true && Installed_Viewer == true)
            {
                // A plain prefix test against the filtered install folder. For example, with
                // HOffice at "C:\Suite\" an entry assembly at "C:\Suite\x.exe" keeps HOffice. The
                // HOffice path is tested first, so a viewer folder nested inside it would still
                // select HOffice.
                if (Assembly.GetEntryAssembly().Location.StartsWith(tmp_InstallPath) == true)
                {
                    Installed_HOffice = true;
                    Installed_Viewer = false;

                    WriteLogging("Current product set : HOffice");
                }
                else if (Assembly.GetEntryAssembly().Location.StartsWith(tmp_InstallPath_viewer) == true)
                {
                    Installed_HOffice = false;
                    Installed_Viewer = true;

                    WriteLogging("Current product set : Viewer");
                }
                else
                {
                    // Both flags stay true here, and the path helpers then take their HOffice
                    // branch because they test Installed_HOffice first.
                    WriteLogging("Cannot determine current product...");
                }
            }

            if (Installed_HOffice == false && Installed_Viewer == false)
            {
                WriteLogging("HOffice is not installed : Exit HConfig...");

                // ExitThread ends the message loop on this thread, then Environment.Exit ends the
                // process with code 0; the same pair appears at each exit point in this class.
                Application.ExitThread();
                Environment.Exit(0);
            }

            return ret;
        }

        /// <summary>
        /// Opens the shared Install Information key and one key per optional component under HKLM,
        /// read-only, and sets an Installed_ flag for each key that exists. A missing parent key
        /// becomes an exception, so the catch logs it and the method returns false with no
        /// component flag changed. The finally closes whichever keys did open.
        /// </summary>
        internal Boolean Init_Install_Info()
        {
            Boolean ret = true;

            RegistryKey regKeyInstallInfo = null;
            RegistryKey regKeyInstallInfoTalretecDic = null;
            RegistryKey regKeyInstallInfoHCell = null;
            RegistryKey regKeyInstallInfoTalretecFinder = null;
            RegistryKey regKeyInstallInfoMelvaNor = null;
            RegistryKey regKeyInstallInfoHword = null;
            RegistryKey regKeyInstallInfoHwp = null;
            RegistryKey regKeyInstallInfoPdfDriver = null;
            RegistryKey regKeyInstallInfoHpdf = null;

            try
            {
                regKeyInstallInfo = Registry.LocalMachine.OpenSubKey(this.regInstInfo);
                regKeyInstallInfoTalretecDic = Registry.LocalMachine.OpenSubKey(this.regInstInfoTalretecDic);
                regKeyInstallInfoHCell = Registry.LocalMachine.OpenSubKey(this.regInstInfoHCell);
                regKeyInstallInfoTalretecFinder = Registry.LocalMachine.OpenSubKey(this.regInstInfoTalretecFinder);
                regKeyInstallInfoMelvaNor = Registry.LocalMachine.OpenSubKey(this.regInstInfoMelvaNor);
                regKeyInstallInfoHword = Registry.LocalMachine.OpenSubKey(this.regInstInfoHword);
                regKeyInstallInfoHwp = Registry.LocalMachine.OpenSubKey(this.regInstInfoHwp);
                regKeyInstallInfoPdfDriver = Registry.LocalMachine.OpenSubKey(this.regInstInfoPdfDriver);
                regKeyInstallInfoHpdf = Registry.LocalMachine.OpenSubKey(this.regInstInfoHpdf);

                // Thrown only after all the opens, so no flag below is set and the finally still
                // closes every key that opened.
                if (regKeyInstallInfo == null)
                {
                    throw new KeyNotFoundException("HKLM Install Information key Not found");
                }

                if (regKeyInstallInfoTalretecDic != null)
                {
                    Installed_Dict = true;
                }

                if (regKeyInstallInfoHCell != null)
                {
                    Installed_HCell = true;
                }

                if (regKeyInstallInfoTalretecFinder != null)
                {
                    Installed_TalretecFinder = true;
                }

                if (regKeyInstallInfoMelvaNor != null)
                {
                    Installed_MelvaNor = true;
                }

                if (regKeyInstallInfoHword != null)
                {
                    Installed_Hword = true;
                }

                if (regKeyInstallInfoHwp != null)
                {
                    Installed_Hwp = true;
                }

                if (regKeyInstallInfoPdfDriver != null)
                {
                    Installed_PdfDriver = true;
                }

                if (regKeyInstallInfoHpdf != null)
                {
                    Installed_Hpdf = true;
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                ret = false;
            }
            finally
            {
                if (regKeyInstallInfo != null)
                {
                    regKeyInstallInfo.Close();
                }

                if (regKeyInstallInfoTalretecDic != null)
                {
                    regKeyInstallInfoTalretecDic.Close();
                }

                if (regKeyInstallInfoHCell != null)
                {
                    regKeyInstallInfoHCell.Close();
                }

                if (regKeyInstallInfoTalretecFinder != null)
                {
                    regKeyInstallInfoTalretecFinder.Close();
                }

                if (regKeyInstallInfoMelvaNor != null)
                {
                    regKeyInstallInfoMelvaNor.Close();
                }

                if (regKeyInstallInfoHword != null)
                {
                    regKeyInstallInfoHword.Close();
                }

                if (regKeyInstallInfoHwp != null)
                {
                    regKeyInstallInfoHwp.Close();
                }

                if (regKeyInstallInfoPdfDriver != null)
                {
                    regKeyInstallInfoPdfDriver.Close();
                }

                if (regKeyInstallInfoHpdf != null)
                {
                    regKeyInstallInfoHpdf.Close();
                }
            }

            return ret;
        }

        /// <summary>
        /// Classifies the install as HOffice or TFOffice from the TFOffice attribute in
        /// OptionInfo.xml, and returns true in every case. A missing file, a failed load or an
        /// unknown value all leave the HOffice default. A missing attribute is first written into
        /// the loaded document as "0" and then read as HOffice.
        /// </summary>
        internal Boolean Init_Product_Type()
        {
            Boolean ret = true;
            
            this.Is_HOffice = true;
            this.Is_TFOffice = false;
            
            /*
                appdata OptionInfo.xml --> bin OptionInfo.xml
            */
            String optionInfoXmlFile = String.Empty;

            // The lookup counts as failed only when it returns false and also yields no path; a
            // false return that still supplies a path goes on to load that file.
            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFile)
                && String.IsNullOrEmpty(optionInfoXmlFile) == true)
            {
                this.Is_HOffice = true;
                this.Is_TFOffice = false;

                WriteLogging("Init_Product_Type : Appdata & Bin OptionInfo not exist : set HOffice");

                return true;
            }

            /*
                Load OptionInfo.xml
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFile) == true)
            {
                // Reached when the load failed: the condition above reads as ((false ==
                // LoadXml(...)) == true), which is the same as !LoadXml(...).
                this.Is_HOffice = true;
                this.Is_TFOffice = false;

                WriteLogging("Init_Product_Type : OptionInfo load fail : set HOffice");

                return true;
            }

            String retValue = String.Empty;
            
            // A failed read can mean the node is absent or only its value attribute is absent;
            // IsExistNode tells the two apart, so AppendNode runs only when the node itself is
            // missing.
            if (false == this.optionInfoXml.GetAttributeValue
                    (
                        this.tfofficeNodePath,
                        "value",
                        ref retValue
                    )
                )
            {
                if(this.optionInfoXml.IsExistNode(this.tfofficeNodePath) == false)
                {
                    this.optionInfoXml.AppendNode(this.tfofficeNodePath);
                }

                /*
                    Set default value : "value=0"
                */
                this.optionInfoXml.SetAttributeValue(this.tfofficeNodePath, "value", this.tfoffice_0_hoffice);

                // The default just written also serves as this run's value, so the result is
                // HOffice.
                retValue = this.tfoffice_0_hoffice;
            }
            
            if (0 == retValue.CompareTo(this.tfoffice_0_hoffice))
            {
                this.Is_HOffice = true;
                this.Is_TFOffice = false;

                WriteLogging("Init_Product_Type : TFOffice=0 : set HOffice");
            }
            else if (0 == retValue.CompareTo(this.tfoffice_1_tfoffice))
            {
                this.Is_HOffice = false;
                this.Is_TFOffice = true;

                WriteLogging("Init_Product_Type : TFOffice=1 : set TFOffice");
            }
            else
            {
                this.Is_HOffice = true;
                this.Is_TFOffice = false;

                WriteLogging("Init_Product_Type : else value : set HOffice");

                return true;
            }
            return ret;
        }

        /// <summary>
        /// Builds the bin folder path from the Path value of the HOffice key when Installed_HOffice
        /// is set, otherwise from the Viewer key when Installed_Viewer is set, then filters it and
        /// appends binDirPath. Returns false with an empty path when the chosen key can't be read.
        /// With neither flag set, binPath is left as passed in and the result is still true.
        /// </summary>
        internal Boolean GetBinPath(ref String binPath)
        {
            Boolean ret = true;

            String tmpInstallPath = String.Empty;
            
            if(this.Installed_HOffice)
            {
                if (true == RegGetString(
                    Registry.LocalMachine,
                    this.regInstInfoHOffice,
                    this.regNamePath,
                    ref tmpInstallPath
                ))
                {
                    tmpInstallPath = FilteringPath(tmpInstallPath);

                    // For example, Path "D:\Apps\" gives "D:\Apps\HOffice130\bin\"; the viewer
                    // branch below appends the same suffix.
                    binPath = tmpInstallPath + this.binDirPath;
                }
                else
                {
                    binPath = String.Empty;
                    ret = false;
                }
            }
            else if(this.Installed_Viewer)
            {
                if (true == RegGetString(
                    Registry.LocalMachine,
                    this.regInstInfoViewer,
                    this.regNamePath,
                    ref tmpInstallPath
                ))
                {
                    tmpInstallPath = FilteringPath(tmpInstallPath);

                    binPath = tmpInstallPath + this.binDirPath;
                }
                else
                {
                    binPath = String.Empty;
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Same lookup as GetBinPath with bin64DirPath as the suffix, so "D:\Apps\" becomes
        /// "D:\Apps\HOffice130\bin64\"; the false and left-untouched cases are the same.
        /// </summary>
        internal Boolean GetBin64Path(ref String bin64Path)
        {
            Boolean ret = true;

            String tmpInstallPath = String.Empty;

            if (this.Installed_HOffice)
            {
                if (true == RegGetString(
                    Registry.LocalMachine,
                    this.regInstInfoHOffice,
                    this.regNamePath,
                    ref tmpInstallPath
                ))
                {
                    tmpInstallPath = FilteringPath(tmpInstallPath);

                    bin64Path = tmpInstallPath + this.bin64DirPath;
                }
                else
                {
                    bin64Path = String.Empty;
                    ret = false;
                }
            }
            else if (this.Installed_Viewer)
            {
                if (true == RegGetString(
                    Registry.LocalMachine,
                    this.regInstInfoViewer,
                    this.regNamePath,
                    ref tmpInstallPath
                ))
                {
                    tmpInstallPath = FilteringPath(tmpInstallPath);

                    bin64Path = tmpInstallPath + this.bin64DirPath;
                }
                else
                {
                    bin64Path = String.Empty;
                    ret = false;
                }
            }

            return ret;
        }


        /// <summary>
        /// Same lookup, but it appends "TalretecUtils\". Set_Culture and CheckRunningApp both
        /// depend on this folder.
        /// </summary>
        internal Boolean GetUtilsPath(ref String utilsPath)
        {
            // As in GetBinPath, utilsPath is left untouched and true is returned when neither
            // product flag is set; "D:\Apps\" gives "D:\Apps\TalretecUtils\".
            Boolean ret = true;

            String tmpInstallPath = String.Empty;

            if (this.Installed_HOffice)
            {
                if (true == RegGetString(
                    Registry.LocalMachine,
                    this.regInstInfoHOffice,
                    this.regNamePath,
                    ref tmpInstallPath
                ))
                {
                    tmpInstallPath = FilteringPath(tmpInstallPath);

                    utilsPath = tmpInstallPath + this.talretecUtilsDirPath;
                }
                else
                {
                    utilsPath = String.Empty;
                    ret = false;
                }
            }
            else if (this.Installed_Viewer)
            {
                if (true == RegGetString(
                    Registry.LocalMachine,
                    this.regInstInfoViewer,
                    this.regNamePath,
                    ref tmpInstallPath
                ))
                {
                    tmpInstallPath = FilteringPath(tmpInstallPath);

                    utilsPath = tmpInstallPath + this.talretecUtilsDirPath;
                }
                else
                {
                    utilsPath = String.Empty;
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets CultureName from ThemeInfo.xml when it can. On failure the product default is
        /// fetched into the local only, so CultureName keeps its earlier value, normally empty. The
        /// result then tells whether that default matched a product flag, and Set_Culture later
        /// fills an empty CultureName by the same rule.
        /// </summary>
        internal Boolean Get_CultureName()
        {
            Boolean ret = true;
            String tmpCultureName = "";

            /*
                Hwp, HCell, MelvaNor, Hword, -> ThemeInfo.xml shell file Handle
            */

            if (false == Get_CultureName_from_ThemeInfoXml(ref tmpCultureName))
            {
                WriteLogging("Get_CultureName_from_ThemeInfoXml == false");
                ret = false;
            }
            else
            {
                CultureName = tmpCultureName;
                WriteLogging("Culture name set : " + CultureName);
            }

            if (false == ret)
            {
                ret = Get_Default_Product_CultureName(ref tmpCultureName);
            }

            return ret;
        }

        /// <summary>
        /// Takes the first non-empty CultureName value in ThemeInfo.xml, trying products in
        /// priority order and skipping any that are not installed. For example, with
        /// Installed_HOffice false and Installed_Hwp true, the default node is never read; the Hwp
        /// value is taken if non-empty, otherwise HCell is tried. Returns false when the file can't
        /// be found or loaded, or when every node tried is missing or empty.
        /// </summary>
        internal Boolean Get_CultureName_from_ThemeInfoXml(ref String tmpCultureName)
        {
            Boolean ret = true;

            String themeInfoXmlFileFullPath = "";

            // Same failure rule as in Init_Product_Type: only a false return together with an
            // empty path stops here.
            if (false == this.themeInfoXml.GetThemeInfoXmlPath(ref themeInfoXmlFileFullPath)
                && String.IsNullOrEmpty(themeInfoXmlFileFullPath) == true)
            {
                return false;
            }

            if (false == this.themeInfoXml.LoadXml(themeInfoXmlFileFullPath))
            {
                return false;
            }

            // Each step below runs only while this is still empty, so the first installed product
            // with a non-empty value wins; a failed read resets it to empty so the next step still
            // runs.
            String tmpXmlValueCultureName = "";

            /*
                priority 순서
                HOffice > Hwp > HCell > MelvaNor > Hword
            */

            if (true == Installed_HOffice
                && false == Get_AppCultureName(this.defaultCultureNameNodePath, ref tmpXmlValueCultureName))
                tmpXmlValueCultureName = "";

            if (true == Installed_Hwp
                && String.IsNullOrEmpty(tmpXmlValueCultureName) == true
                && false == Get_AppCultureName(this.hwpCultureNameNodePath, ref tmpXmlValueCultureName))
                tmpXmlValueCultureName = "";

            if (true == Installed_HCell
                && String.IsNullOrEmpty(tmpXmlValueCultureName) == true
                && false == Get_AppCultureName(this.cellCultureNameNodePath, ref tmpXmlValueCultureName))
                tmpXmlValueCultureName = "";

            if (true == Installed_MelvaNor
                && String.IsNullOrEmpty(tmpXmlValueCultureName) == true
                && false == Get_AppCultureName(this.showCultureNameNodePath, ref tmpXmlValueCultureName))
                tmpXmlValueCultureName = "";

            if (true == Installed_Hword
                && String.IsNullOrEmpty(tmpXmlValueCultureName) == true
                && false == Get_AppCultureName(this.hwordCultureNameNodePath, ref tmpXmlValueCultureName))
                tmpXmlValueCultureName = "";

            /*
                Any CultureName path faile
            */
            if (String.IsNullOrEmpty(tmpXmlValueCultureName) == true)
                return false;

            tmpCultureName = tmpXmlValueCultureName;
            ret = true;

            return ret;
        }


        /// <summary>
        /// Reads the value attribute at nodePath from the ThemeInfo handle already loaded. On
        /// failure it clears nameValue, so a stale value passed in by the caller is not mistaken
        /// for a hit.
        /// </summary>
        internal Boolean Get_AppCultureName(String nodePath, ref String nameValue)
        {
            Boolean ret = true;

            if (false == this.themeInfoXml.GetAttributeValue(nodePath, "value", ref nameValue))
            {
                nameValue = "";
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Picks the fallback culture from the product flags: ko-KR for HOffice and en-US for
        /// TFOffice. When neither flag is set, which is the case before Init_Product_Type has run,
        /// it picks ko-KR and returns false.
        /// </summary>
        internal Boolean Get_Default_Product_CultureName(ref String defaultCultureName)
        {
            Boolean ret = true;

            if (Is_HOffice == true)
            {
                defaultCultureName = cultureName_ko_KR;
                WriteLogging("Get_Default_Product_CultureName : is_HOffice == 1 : " + defaultCultureName);
            }
            else if (Is_TFOffice == true)
            {
                defaultCultureName = cultureName_en_US;
                WriteLogging("Get_Default_Product_CultureName : is_TFOffice == 1 : " + defaultCultureName);
            }
            else
            {
                defaultCultureName = cultureName_ko_KR;
                WriteLogging("Get_Default_Product_CultureName : else : " + defaultCultureName);
                ret = false;
            }
            
            return ret;
        }

        /// <summary>
        /// Sets Is_LightSize from the LightSize attribute: "1" turns it on, while "0" or any other
        /// text turns it off. It returns true in every case, and a missing attribute is added to
        /// the loaded document as "0".
        /// </summary>
        internal Boolean Init_LightSize()
        {
            Boolean ret = true;

            /*
                appdata OptionInfo.xml -> bin OptionInfo.xml file
            */
            String optionInfoXmlFileFullPath = "";

            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFileFullPath)
                && String.IsNullOrEmpty(optionInfoXmlFileFullPath) == true)
            {
                Is_LightSize = false;
                return true;
            }

            /*
                Load OptionInfo.xml
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFileFullPath) == true)
            {
                Is_LightSize = false;
                return true;
            }

            String retValue = "";
            
            if (false == this.optionInfoXml.GetAttributeValue
                    (
                        this.lightsizeNodePath,
                        "value",
                        ref retValue
                    )
                )
            {
                /*
                    "/root/Common/OptionInfo/LightSize" attribute 가 없으니,
                    "/root/Common/OptionInfo" 경로 체크 후 노드 추가 및 값 설정 해주어야 함
                */
                if(this.optionInfoXml.IsExistNode(this.lightsizeNodePath) == false)
                {
                    this.optionInfoXml.AppendNode(this.lightsizeNodePath);
                }

                this.optionInfoXml.SetAttributeValue(this.lightsizeNodePath, "value", this.lightsize_0_standard);

                retValue = this.lightsize_0_standard;
            }
            
            if (0 == retValue.CompareTo(this.lightsize_0_standard))
            {
                Is_LightSize = false;
            }
            else if (0 == retValue.CompareTo(this.lightsize_1_lightsize))
            {
                Is_LightSize = true;
            }
            else
            {
                Is_LightSize = false;
                return true;
            }

            return ret;
        }

        /// <summary>
        /// Sets Is_MND only when the MndOfficeColorSet attribute is exactly "1". A missing
        /// attribute is added as "0", and every path returns true.
        /// </summary>
        internal Boolean Init_MND()
        {
            Boolean ret = true;

            /*
                appdata OptionInfo.xml -> bin OptionInfo.xml file
            */
            String optionInfoXmlFileFullPath = "";

            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFileFullPath)
                && String.IsNullOrEmpty(optionInfoXmlFileFullPath) == true)
            {
                Is_MND = false;
                return true;
            }

            /*
                Load OptionInfo.xml
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFileFullPath) == true)
            {
                Is_MND = false;
                return true;
            }

            String retValue = "";

            if (false == this.optionInfoXml.GetAttributeValue
                    (
                        this.MNDNodePath,
                        "value",
                        ref retValue))
            {
                if(this.optionInfoXml.IsExistNode(this.MNDNodePath) == false)
                {
                    this.optionInfoXml.AppendNode(this.MNDNodePath);
                }

                this.optionInfoXml.SetAttributeValue(this.MNDNodePath, "value", this.MND_0_standard);

                retValue = this.MND_0_standard;
            }

            if (0 == retValue.CompareTo(this.MND_1_MND))
            {
                Is_MND = true;

                WriteLogging("Init_MND() : is_MND == 1");
            }
            else
            {
                Is_MND = false;
                return true;
            }
            
            return ret;
        }

        /// <summary>
        /// Sets Is_Retro_Trial when the RetroTrial attribute is "1". Unlike the LightSize and MND
        /// checks, it does not add a missing attribute to the document; the flag simply stays
        /// false. Every path returns true.
        /// </summary>
        internal Boolean Init_Retro_Trial()
        {
            Boolean ret = true;

            /*
                appdata OptionInfo.xml -> bin OptionInfo.xml file
            */
            String optionInfoXmlFileFullPath = "";

            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFileFullPath)
                && String.IsNullOrEmpty(optionInfoXmlFileFullPath) == true)
            {
                Is_Retro_Trial = false;
                return true;
            }

            /*
                Load OptionInfo.xml
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFileFullPath) == true)
            {
                Is_Retro_Trial = false;
                return true;
            }

            String retValue = "";

            if (false == this.optionInfoXml.GetAttributeValue
                    (
                        this.RetroTrialNodePath,
                        "value",
                        ref retValue))
            {
                Is_Retro_Trial = false;
                return true;
            }

            if (0 == retValue.CompareTo(this.Retro_Trial_1_30st))
            {
                Is_Retro_Trial = true;

                WriteLogging("Init_Retro_Trial() : is_Retro_Trial == 1");
            }
            else
            {
                Is_Retro_Trial = false;
                return true;
            }

            return ret;
        }


        /// <summary>
        /// Reads the shared PrivateLabel attribute and sets Is_goe only for the value in
        /// PrivateLabel_8_goe. A missing attribute counts as "0" and is not written back. Init_NIS
        /// and Init_AWS repeat this against their own codes, each reloading OptionInfo.xml. Every
        /// path returns true.
        /// </summary>
        internal Boolean Init_Goe()
        {
            Boolean ret = true;

            /*
                appdata OptionInfo.xml -> bin OptionInfo.xml file
            */
            String optionInfoXmlFileFullPath = "";

            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFileFullPath)
                && String.IsNullOrEmpty(optionInfoXmlFileFullPath) == true)
            {
                Is_goe = false;
                return true;
            }

            /*
                OptionInfo.xml file load
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFileFullPath))
            {
                Is_goe = false;
                return true;
            }

            String retValue = "";
            
            if (false == this.optionInfoXml.GetAttributeValue(this.PrivateLabelNodePath, "value", ref retValue))
            {
                retValue = this.PrivateLabel_0_standard;
            }

            if (0 == retValue.CompareTo(this.PrivateLabel_0_standard))
            {
                Is_goe = false;
            }
            else if (0 == retValue.CompareTo(this.PrivateLabel_8_goe))
            {
                Is_goe = true;
            }
            else
            {
                Is_goe = false;
                return true;
            }
            return ret;
        }

        /// <summary>
        /// Same as Init_Goe, but only PrivateLabel_12_nis sets Is_NIS; a value meant for another
        /// label, such as the AWS code, leaves it false.
        /// </summary>
        internal Boolean Init_NIS()
        {
            Boolean ret = true;

            /*
                appdata OptionInfo.xml -> bin OptionInfo.xml file
            */
            String optionInfoXmlFileFullPath = "";

            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFileFullPath)
                && String.IsNullOrEmpty(optionInfoXmlFileFullPath) == true)
            {
                Is_NIS = false;
                return true;
            }

            /*
                OptionInfo.xml file load
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFileFullPath))
            {
                Is_NIS = false;
                return true;
            }

            String retValue = "";

            if (false == this.optionInfoXml.GetAttributeValue(this.PrivateLabelNodePath, "value", ref retValue))
            {
                retValue = this.PrivateLabel_0_standard;
            }

            if (0 == retValue.CompareTo(this.PrivateLabel_0_standard))
            {
                Is_NIS = false;
            }
            else if (0 == retValue.CompareTo(this.PrivateLabel_12_nis))
            {
                Is_NIS = true;
            }
            else
            {
                Is_NIS = false;
                return true;
            }
            return ret;
        }

        /// <summary>
        /// Same as Init_Goe, with PrivateLabel_13_aws as the only value that sets Is_AWS.
        /// </summary>
        internal Boolean Init_AWS()
        {
            Boolean ret = true;

            /*
                appdata OptionInfo.xml -> bin OptionInfo.xml file
            */
            String optionInfoXmlFileFullPath = "";

            if (false == this.optionInfoXml.GetOptionInfoXmlPath(ref optionInfoXmlFileFullPath)
                && String.IsNullOrEmpty(optionInfoXmlFileFullPath) == true)
            {
                Is_AWS = false;
                return true;
            }

            /*
                OptionInfo.xml file load
            */
            if (false == this.optionInfoXml.LoadXml(optionInfoXmlFileFullPath))
            {
                Is_AWS = false;
                return true;
            }

            String retValue = "";

            if (false == this.optionInfoXml.GetAttributeValue(this.PrivateLabelNodePath, "value", ref retValue))
            {
                retValue = this.PrivateLabel_0_standard;
            }

            if (0 == retValue.CompareTo(this.PrivateLabel_0_standard))
            {
                Is_AWS = false;
            }
            else if (0 == retValue.CompareTo(this.PrivateLabel_13_aws))
            {
                Is_AWS = true;
            }
            else
            {
                Is_AWS = false;
                return true;
            }

            return ret;
        }

        /// <summary>
        /// Applies CultureName to resource lookup. It fills an empty name from the product flags,
        /// points Properties.Resources.Culture at the name (es-XL mapped to es-AR), and raises
        /// Is_RTL_cultureName for right-to-left names. Unless the name is ko-KR, it then requires
        /// HConfig.resources.dll under TalretecUtils\HConfig\&lt;culture&gt;\ and otherwise falls
        /// back to en-US or ko-KR. A name that CultureInfo rejects throws, is logged, and gives
        /// false.
        /// </summary>
        internal Boolean Set_Culture()
        {
            Boolean ret = true;

            try
            {
                if (String.IsNullOrEmpty(CultureName) == true)
                {
                    /*
                        Hncwp, Hnccell, Hncshow cultureName is null or empty
                    */
                    WriteLogging("Set_Culture : cultureName is null or empty");

                    // Same choice as Get_Default_Product_CultureName, made again here because
                    // Get_CultureName does not store that default in CultureName.
                    if (Is_HOffice == true)
                    {
                        CultureName = cultureName_ko_KR;
                        WriteLogging("Set_Culture : is_HOffice == 1 : " + CultureName);
                    }
                    else if (Is_TFOffice == true)
                    {
                        CultureName = cultureName_en_US;
                        WriteLogging("Set_Culture : is_TFOffice == 1 : " + CultureName);
                    }
                    else
                    {
                        CultureName = cultureName_ko_KR;
                        WriteLogging("Set_Culture : else : " + CultureName);
                    }

                    Properties.Resources.Culture = new CultureInfo(CultureName);
                }
                else if (String.Compare(cultureName_es_XL, CultureName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    /*
                        cultureName exception
                        es-XL -> es-AR
                    */
                    Properties.Resources.Culture = new CultureInfo(cultureName_es_AR);

                    // CultureName stays es-XL; only the resource culture uses es-AR, and the DLL
                    // check below maps the folder name the same way.
                    WriteLogging("Set_Culture : " + cultureName_es_XL + " => " + cultureName_es_AR);
                }
                else
                {
                    Properties.Resources.Culture = new CultureInfo(CultureName);

                    WriteLogging("Set_Culture : " + CultureName);
                }

                // A full scan of the list; this loop only ever raises the flag.
                foreach (String cultureName in cultureNameList_RTL)
                {
                    if (String.Compare(cultureName, CultureName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        Is_RTL_cultureName = true;
                        WriteLogging("Set_Culture : RTL enable");
                    }
                }

                /*
                    사용자가 설정한 cultureName 에 대한 HConfig.resources.dll 파일이 없는 경우 -> Exception 상황에 해당됨
                    예) ko, en 과 같은 불완전한 cultureName 을 사용자 PC에 저장
                    TFOffice 이면 -> en-US culture 사용
                    TFOffice 가 아니면 -> ko-KR culture 사용
                */
                {
                    // Resource existence check. Example: utils path "C:\Suite\TalretecUtils\" with
                    // fr-CA gives "C:\Suite\TalretecUtils\HConfig\fr-CA\HConfig.resources.dll".
                    String utilsPath = "";

                    // The return value is ignored. If no product flag is set, utilsPath stays
                    // empty and the path built below is relative to the current directory.
                    GetUtilsPath(ref utilsPath);

                    if (String.Compare(cultureName_es_XL, CultureName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        utilsPath = String.Format(@"{0}HConfig\{1}\" + this.hconfigResourceDllName, utilsPath, cultureName_es_AR);
                        WriteLogging("Set_Culture : resource file path [" + utilsPath + "]");
                    }
                    else
                    {
                        utilsPath = String.Format(@"{0}HConfig\{1}\" + this.hconfigResourceDllName, utilsPath, CultureName);
                        WriteLogging("Set_Culture : resource file path [" + utilsPath + "]");
                    }

                    // ko-KR is exempt from the file test. For example, "fr-CA" with no fr-CA
                    // folder fails the test and is replaced by ko-KR, or by en-US when Is_TFOffice
                    // is set.
                    if ((File.Exists(utilsPath) == false)
                        && (String.Compare(cultureName_ko_KR, CultureName, StringComparison.OrdinalIgnoreCase) != 0)
                        )
                    {
                        /*
                            ko-KR 은 사용자 PC 에 설치되어 있으므로 resources.dll file 체크를 PASS 함

                            resources.dll 파일이 없는 cultureName 인 경우

                            TFOffice 이면 -> en-US culture 사용
                            TFOffice 가 아니면 -> ko-KR culture 사용
                        */
                        WriteLogging("Set_Culture : resource file not exist..");
                        
                        if (Is_TFOffice == true)
                        {
                            CultureName = cultureName_en_US;
                            WriteLogging("Set_Culture : is_TFOffice == 1 : " + CultureName);
                        }
                        else
                        {
                            CultureName = cultureName_ko_KR;
                            WriteLogging("Set_Culture : is_HOffice == 1 : " + CultureName);
                        }

                        Properties.Resources.Culture = new CultureInfo(CultureName);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Handles the one-shot XML editing switches. args[0] selects OptionInfo or ThemeInfo, the
        /// per-user or bin copy, and set or delete; args[1] is the node path and, for set, args[2]
        /// the value. Once a switch is recognized, the finally ends the process whatever happens,
        /// including an exception from too few arguments. Example: "/binoptioninfo
        /// /root/Common/OptionInfo/LightSize 1" sets value="1" on that node of the bin copy and
        /// exits.
        /// </summary>
        internal Boolean ProcessInfoXml(String[] args)
        {
            Boolean ret = true;

            Boolean is_optionInfoXml = false;
            Boolean is_themeInfoXml = false;

            Boolean is_bin = false;
            Boolean is_delete = false;

            // With no arguments it returns without exiting, so normal startup continues.
            if (args.Length == 0)
            {
                WriteLogging("Argument none. -> exit ProcessInfoXml()");

                return true;
            }

            WriteLogging("info XML argument : " + args[0]);

            // Switch names are compared ignoring case, and the three flags combine;
            // /binthemeinfodelete, for instance, sets the theme, bin and delete flags.
            if (args[0].Equals("/optioninfo", StringComparison.OrdinalIgnoreCase))
            {
                is_optionInfoXml = true;
            }
            else if (args[0].Equals("/themeinfo", StringComparison.OrdinalIgnoreCase))
            {
                is_themeInfoXml = true;
            }
            else if (args[0].Equals("/binoptioninfo", StringComparison.OrdinalIgnoreCase))
            {
                is_optionInfoXml = true;
                is_bin = true;
            }
            else if (args[0].Equals("/binthemeinfo", StringComparison.OrdinalIgnoreCase))
            {
                is_themeInfoXml = true;
                is_bin = true;
            }
            else if (args[0].Equals("/optioninfodelete", StringComparison.OrdinalIgnoreCase))
            {
                is_optionInfoXml = true;
                is_delete = true;
            }
            else if (args[0].Equals("/themeinfodelete", StringComparison.OrdinalIgnoreCase))
            {
                is_themeInfoXml = true;
                is_delete = true;
            }
            else if (args[0].Equals("/binoptioninfodelete", StringComparison.OrdinalIgnoreCase))
            {
                is_optionInfoXml = true;
                is_bin = true;
                is_delete = true;
            }
            else if (args[0].Equals("/binthemeinfodelete", StringComparison.OrdinalIgnoreCase))
            {
                is_themeInfoXml = true;
                is_bin = true;
                is_delete = true;
            }
            else
            {
                WriteLogging("No exist XML argument -> exit ProcessInfoXml()");
                return true;
            }

            try
            {
                String xmlFullPath = "";
                Boolean getInfoXmlPath = false;

                HconfigXmlHandle tmpXmlHandle = null;

                // tmpXmlHandle points at the shared optionInfoXml or themeInfoXml object, so the
                // load below replaces whatever that handle held before.
                if (is_optionInfoXml)
                {
                    if (is_bin)
                    {
                        getInfoXmlPath = this.optionInfoXml.GetOptionInfoBinPath(ref xmlFullPath);
                    }
                    else
                    {
                        getInfoXmlPath = this.optionInfoXml.GetOptionInfoXmlPath(ref xmlFullPath);
                    }

                    tmpXmlHandle = this.optionInfoXml;
                }
                else if (is_themeInfoXml)
                {
                    if (is_bin)
                    {
                        getInfoXmlPath = this.themeInfoXml.GetThemeInfoBinPath(ref xmlFullPath);
                    }
                    else
                    {
                        getInfoXmlPath = this.themeInfoXml.GetThemeInfoXmlPath(ref xmlFullPath);
                    }

                    tmpXmlHandle = this.themeInfoXml;
                }

                /*
                    Check that both are unavailable
                */
                if (false == getInfoXmlPath
                    && String.IsNullOrEmpty(xmlFullPath) == true)
                {
                    // Reached only when the lookup both failed and gave no path; the finally block
                    // still exits.
                    WriteLogging("Info Xml file Path : " + xmlFullPath);
                    WriteLogging("No exist XML file -> exit ProcessInfoXml()");
                    return true;
                }

                /*
                    Xml file load
                */
                if (false == tmpXmlHandle.LoadXml(xmlFullPath))
                {
                    WriteLogging("XML file load fail -> exit ProcessInfoXml()");
                    return true;
                }
                
                if (is_delete)
                {
                    /*
                        Delete attribute element
                    */
                    WriteLogging("Delete attribute : " + args[1]);
                    // Delete uses only args[1]; args[2] is not read by the delete switches.
                    tmpXmlHandle.DeleteNode(args[1]);
                }
                else
                {
                    /*
                        args[1] is nodePath
                        args[2] is nodevalue
                    */

                    if (false == tmpXmlHandle.IsExistNode(args[1]))
                    {
                        WriteLogging("No exist args[1] node -> append node : " + args[1]);
                        tmpXmlHandle.AppendNode(args[1]);
                    }

                    WriteLogging("Set attribute value : " + args[1] + ", " + args[2]);
                    // The value goes into the attribute named value, the same attribute the Init_
                    // readers and culture lookups query.
                    tmpXmlHandle.SetAttributeValue(args[1], "value", args[2]);
                }

                WriteLogging("XML handling end : exit HConfig");

                // This exit runs before the finally; the finally repeats it for the paths that
                // return early or throw.
                Application.ExitThread();
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                ret = false;
            }
            finally
            {
                // A switch that isn't recognized returns before the try, so inside the try at
                // least one flag is set and this condition always holds.
                if (is_optionInfoXml || is_themeInfoXml || is_bin || is_delete)
                {
                    WriteLogging("XML handling finally end : exit HConfig");

                    Application.ExitThread();
                    Environment.Exit(0);
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Records /update, in any case via ToLower, in Is_Update_Only. Other first arguments are
        /// logged and ignored, and arguments after the first are not examined. Returns false only
        /// when an exception is caught.
        /// </summary>
        internal Boolean Process_Args(String[] args)
        {
            Boolean ret = true;

            try
            {
                if (args.Length == 0)
                {
                    WriteLogging("Argument none.");
                    /*
                        Default value is false
                    */
                }
                else
                {
                    String argument = args[0].ToLower();

                    switch (argument)
                    {
                        case "/update":
                            Is_Update_Only = true;
                            break;
                        default:
                            WriteLogging("Unknown argument : " + argument);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Stops the tool while suite programs are running. It exits if another process shares this
        /// one's name, and exits if the bin or TalretecUtils folder is missing. Otherwise it treats
        /// each .exe under those folders, except the excepted ones, as running when a process name
        /// contains its base name and the file can't be opened. Any such hit shows a message and
        /// exits; with /update none of this runs.
        /// </summary>
        internal Boolean CheckRunningApp()
        {
            Boolean ret = true;

            if (Is_Update_Only)
            {
                WriteLogging("CheckRunningApp() pass : /update Argument");
                return true;
            }

            /*
                Running HConfig Check
            */
            String currentProcessName = Process.GetCurrentProcess().ProcessName;

            // The count includes this process, so more than one means another copy with the same
            // process name is already running.
            if (Process.GetProcessesByName(currentProcessName).Length > 1)
            {
                MessageBox.Show(Properties.Resources.str_Main_App_Running, Properties.Resources.dlg_Title);
                WriteLogging("HConfig running. : " + currentProcessName);
                WriteLogging("Exit HConfig...");

                Application.ExitThread();
                Environment.Exit(0);
            }

            // One snapshot of all processes is taken here and reused for every file below.
            Process[] processes = Process.GetProcesses();

            String binDirFullPath = "";
            String utilsDirFullPath = "";

            // Return values are ignored; the Directory.Exists checks below end the process when
            // either path is empty or the folder is missing.
            GetBinPath(ref binDirFullPath);
            GetUtilsPath(ref utilsDirFullPath);

            if (!Directory.Exists(binDirFullPath))
            {
                WriteLogging("Bin directory not found : Exit HConfig...");

                Application.ExitThread();
                Environment.Exit(0);
            }
            else if (!Directory.Exists(utilsDirFullPath))
            {
                WriteLogging("TalretecUtils directory not found : Exit HConfig...");

                Application.ExitThread();
                Environment.Exit(0);
            }

            DirectoryInfo binDirInfo = null, utilsDirInfo = null;
            FileSystemInfo[] fs = null;

            try
            {
                binDirInfo = new DirectoryInfo(binDirFullPath);
                utilsDirInfo = new DirectoryInfo(utilsDirFullPath);

                // Every *.exe under bin and TalretecUtils is collected, including subfolders, to
                // form the list of suite programs to check.
                var binDirFileInfo = binDirInfo.GetFileSystemInfos("*.exe", SearchOption.AllDirectories);
                var utilsDirFileInfo = utilsDirInfo.GetFileSystemInfos("*.exe", SearchOption.AllDirectories);

                var AllDirFileInfo = binDirFileInfo.Concat(utilsDirFileInfo).ToArray();

                fs = AllDirFileInfo;
            }
            catch (Exception ex)
            {
                ret = false;
                ErrorLogging(ex);
            }

            foreach (FileSystemInfo fsinfo in fs)
            {
                bool is_exceptApp = false;

                /*
                    exceptTalretecApps 값의 문자열을 포함할 경우
                    exceptTalretecApps 값이 자유로운 문자열이므로, "Contains" 함수 사용 
                */
                
                foreach (String exceptApp in this.exceptTalretecApps)
                {
                    // A substring match, so a file named, for example, "SmartInputHelper.exe" is
                    // also excepted; the loop does not stop at the first match, which does not
                    // change the result.
                    if(fsinfo.Name.Contains(exceptApp))
                    {
                        is_exceptApp = true;
                    }
                }

                if (is_exceptApp == false)
                {
                    try
                    {
                        foreach (var process in processes)
                        {
                            /*
                                prgram.exe --> program
                            */
                            if (!(process.ProcessName.Contains(Path.GetFileNameWithoutExtension(fsinfo.Name))))
                                continue;

                            // Any process whose name contains the file's base name triggers the
                            // test; base name "Hwp", for example, matches processes "Hwp" and
                            // "HwpUpdater". File.Open with only a mode asks for read/write access
                            // with no sharing, and Windows refuses write access to a running
                            // executable image, so the IOException below is read as "in use". The
                            // open repeats for each matching process.
                            using (File.Open(fsinfo.FullName, FileMode.Open))
                            {

                            }
                        }
                    }
                    catch (IOException exFile)
                    {
                        // Only IOException is caught here; each hit is logged with the file's full
                        // path, and checking continues with the next file.
                        ret = false;
                        ErrorLogging(exFile);
                        WriteLogging("App running : " + fsinfo.FullName);
                    }
                }
            }

            if (ret == false)
            {
                MessageBox.Show(Properties.Resources.str_Main_App_Running, Properties.Resources.dlg_Title);
                WriteLogging("Exit HConfig...");

                Application.ExitThread();
                Environment.Exit(0);
            }

            return ret;
        }

        /// <summary>
        /// Builds the page object named by the tab's Tag text, stores it in the matching typed
        /// property and appends it to Page_class. The "HConfig" tag and unknown tags create
        /// nothing, and a null tab or Tag returns false. Calling twice with the same tag replaces
        /// the property but leaves both objects in the list, so both get initialized and run.
        /// </summary>
        internal Boolean Create_Page_Class(TabPage tmp)
        {
            Boolean ret = true;

            try
            {
                if (tmp == null || tmp.Tag == null)
                {
                    WriteLogging("Create_Page_Class : tmp == null || tmp.Tag == null");
                    return false;
                }

                switch (tmp.Tag.ToString())
                {
                    // Each page receives the tag text as its constructor argument.
                    case "Hwp":
                        {
                            Page_hwp = new Page_Hwp(tmp.Tag.ToString());
                            Page_class.Add(Page_hwp);
                        }
                        break;

                    case "Cell":
                        {
                            Page_cell = new Page_Cell(tmp.Tag.ToString());
                            Page_class.Add(Page_cell);
                        }
                        break;

                    case "Hword":
                        {
                            Page_hword = new Page_Hword(tmp.Tag.ToString());
                            Page_class.Add(Page_hword);
                        }
                        break;

                    case "Show":
                        {
                            Page_show = new Page_Show(tmp.Tag.ToString());
                            Page_class.Add(Page_show);
                        }
                        break;

                    case "Security":
                        {
                            Page_security = new Page_Security(tmp.Tag.ToString());
                            Page_class.Add(Page_security);
                        }
                        break;

                    case "Theme":
                        {
                            Page_theme = new Page_Theme(tmp.Tag.ToString());
                            Page_class.Add(Page_theme);
                        }
                        break;

                    case "Association":
                        {
                            Page_association = new Page_Association(tmp.Tag.ToString());
                            Page_class.Add(Page_association);
                        }
                        break;

                    case "Update":
                        {
                            Page_update = new Page_Update(tmp.Tag.ToString());
                            Page_class.Add(Page_update);
                        }
                        break;

                    case "Language":
                        {
                            Page_language = new Page_Language(tmp.Tag.ToString());
                            Page_class.Add(Page_language);
                        }
                        break;

                    case "Advanced":
                        {
                            Page_advanced = new Page_Advanced(tmp.Tag.ToString());
                            Page_class.Add(Page_advanced);
                        }
                        break;

                    case "HConfig":
                        {

                        }
                        break;

                    default:
                        {
                            WriteLogging("Unknown page tag : " + tmp.Tag.ToString());
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Calls Initialize on each page in creation order and always returns true; if a page
        /// throws, the loop stops and the exception reaches the caller.
        /// </summary>
        internal Boolean Init_Page_Class()
        {
            Boolean ret = true;
            
            foreach (Page_Classes clToObj in Page_class)
            {
                clToObj.Initialize();
            }

            return ret;
        }

        /// <summary>
        /// Runs each page's DoJobs in creation order, passing Is_Seleced_Default to all of them;
        /// like Init_Page_Class, it returns true and lets exceptions escape.
        /// </summary>
        internal Boolean DoJobs_Page_Class()
        {
            Boolean ret = true;

            foreach (Page_Classes clToObj in Page_class)
            {
                clToObj.DoJobs(Is_Seleced_Default);
            }

            return ret;
        }

        /// <summary>
        /// Reads a value through an unboxing cast to Int32, so a value of another registry type
        /// throws InvalidCastException, which is logged and returned as false. retValue is written
        /// only on success. The sub key is opened read-only and closed in the finally, including on
        /// the early returns inside the try.
        /// </summary>
        internal Boolean RegGetInt(RegistryKey key, String subKey, String name, ref int retValue)
        {
            RegistryKey subRegKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                subRegKey = key.OpenSubKey(subKey);

                if (subRegKey != null)
                {
                    Object obj = subRegKey.GetValue(name);

                    if (obj != null)
                        retValue = ((Int32)obj);
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            finally
            {
                if (subRegKey != null)
                {
                    subRegKey.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// String counterpart of RegGetInt. The cast fails for non-string types such as DWORD or
        /// multi-string values, which gives a logged false; a missing key or value gives false with
        /// no log entry. retValue keeps its prior content on any failure, so callers that pre-set
        /// it to empty see empty.
        /// </summary>
        internal Boolean RegGetString(RegistryKey key, String subKey, String name, ref String retValue)
        {
            RegistryKey subRegKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                subRegKey = key.OpenSubKey(subKey);

                if (subRegKey != null)
                {
                    String obj = (String)subRegKey.GetValue(name);

                    if (obj != null)
                    {
                        retValue = obj;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            finally
            {
                if (subRegKey != null)
                {
                    subRegKey.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Opens the sub key writable and stores setValue as a string value; if the key is missing,
        /// it is created and then reopened. Returns false if it still can't be opened or if any
        /// step throws, such as writing under HKLM without administrator rights.
        /// </summary>
        internal Boolean RegSetString(RegistryKey key, String subKey, String name, String setValue)
        {
            RegistryKey subRegKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                subRegKey = key.OpenSubKey(subKey, true);

                if (subRegKey != null)
                {
                    subRegKey.SetValue(name, setValue);
                }
                else
                {
                    key.CreateSubKey(subKey);

                    subRegKey = key.OpenSubKey(subKey, true);
                    if (subRegKey != null)
                    {
                        subRegKey.SetValue(name, setValue);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            finally
            {
                if (subRegKey != null)
                {
                    subRegKey.Close();
                }
            }

            return true;
        }


        /// <summary>
        /// Same flow as RegSetString; passing an int makes SetValue store a DWORD.
        /// </summary>
        internal Boolean RegSetInt(RegistryKey key, String subKey, String name, int setValue)
        {
            RegistryKey subRegKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                subRegKey = key.OpenSubKey(subKey, true);

                if (subRegKey != null)
                {
                    subRegKey.SetValue(name, setValue);
                }
                else
                {
                    key.CreateSubKey(subKey);

                    subRegKey = key.OpenSubKey(subKey, true);
                    if (subRegKey != null)
                    {
                        subRegKey.SetValue(name, setValue);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            finally
            {
                if (subRegKey != null)
                {
                    subRegKey.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// DeleteSubKeyTree removes the key and everything under it, and DeleteSubKey then finds
        /// nothing to remove. Passing false to both stops them from throwing on a missing key, so a
        /// key that never existed still gives true.
        /// </summary>
        internal Boolean RegDeleteKey(RegistryKey key, String subKey)
        {
            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                key.DeleteSubKeyTree(subKey, false);
                key.DeleteSubKey(subKey, false);
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// CreateSubKey creates the key or opens it if present, so an existing key also gives true.
        /// </summary>
        internal Boolean RegCreateKey(RegistryKey key, String subKey)
        {
            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                key.CreateSubKey(subKey);
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts regsvr32.exe from the system folder on fileName, with the bin folder as working
        /// directory, and does not wait for it. For example, "C:\x\a.dll" gives the arguments
        /// "\"C:\x\a.dll\" /s". The result stays true when the bin path is empty and nothing
        /// starts; it is false only when the system folder is unknown or starting throws.
        /// </summary>
        internal Boolean RunRegServer(String fileName)
        {
            Boolean ret = true;

            WriteLogging("RunRegServer : " + fileName);

            try
            {
                String path = String.Empty;
                String procFullPath = String.Empty;
                String procArgs = String.Empty;

                /*
                    regsvr32.exe path
                */
                path = Environment.GetFolderPath(Environment.SpecialFolder.System);

                if (!String.IsNullOrEmpty(path))
                {
                    procFullPath = path + "\\" + this.pathRegsvr32;
                }
                else
                {
                    ret = false;
                }

                /*
                    regsvr32.exe process option arguments
                */
                procArgs += "\"";
                // The quotes keep a path with spaces as one argument, and /s tells regsvr32 to
                // suppress its message boxes.
                procArgs += fileName;
                procArgs += "\"";
                procArgs += " /s";  // fileName setting must be first argument

                if (ret == true)
                {
                    /*
                        Process.CreateProcess() start
                    */
                    Process proc = new Process();

                    proc.StartInfo.FileName = procFullPath;
                    proc.StartInfo.Arguments = procArgs;
                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.RedirectStandardOutput = true;

                    String tmpWorkingDir = "";
                    GetBinPath(ref tmpWorkingDir);

                    if (!String.IsNullOrEmpty(tmpWorkingDir))
                    {
                        proc.StartInfo.WorkingDirectory = tmpWorkingDir;
                        proc.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }

            return ret;
        }

        /// <summary>
        /// Restarts the update tray. Every running TalretecUpdateTray process is killed before the
        /// copy under the current product's TalretecUtils\Service is started. Nothing happens if
        /// that exe is absent.
        /// </summary>
        internal void RunUpdateTray()
        {
            // regPath stays empty when neither product flag is set or the read fails; fPath then
            // stays empty, File.Exists("") is false, and nothing is killed or started.
            String regPath = String.Empty;
            String fPath = String.Empty;
            Process proc = new Process();           // Process create
            ProcessStartInfo procStart = new ProcessStartInfo();

            if (Installed_HOffice)
            {
                RegGetString(Registry.LocalMachine, this.regInstInfoHOffice, this.regNamePath, ref regPath);
            }
            else if (Installed_Viewer)
            {
                RegGetString(Registry.LocalMachine, this.regInstInfoViewer, this.regNamePath, ref regPath);
            }

            if (!String.IsNullOrEmpty(regPath))
            {
                fPath = regPath + this.talretecUpdateTrayExePath;
            }

            if (File.Exists(fPath))
            {
                try
                {
                    // Filtering happens after the existence check; the started path differs from
                    // the checked one only if the stored path contained ".." separators.
                    fPath = FilteringPath(fPath);

                    /*
                        RunAppName filename
                    */
                    Process[] arrProc = Process.GetProcessesByName("TalretecUpdateTray");
                    // Kills by process name, whichever folder the running copy was started from.
                    for (int nCnt = 0; nCnt < arrProc.Length; nCnt++)
                        arrProc[nCnt].Kill();

                    procStart.FileName = fPath;
                    proc.StartInfo = procStart;
                    proc.Start();
                }
                catch (Exception ex)
                {
                    ErrorLogging(ex);
                }
            }
            // Close frees only this Process object's resources; a tray that was started keeps
            // running.
            proc.Close();
        }

        /// <summary>
        /// Reports whether the operating system is 64-bit, regardless of whether this process runs
        /// as 32-bit or 64-bit.
        /// </summary>
        internal Boolean IsWow64()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>
        /// True when the FilePath value under the product's update key names an existing file after
        /// filtering; Viewer installs use the viewer key and all others use the other key.
        /// </summary>
        internal Boolean ExistAutoUpdateFile()
        {
            Boolean ret = false;
            String localFilePath = String.Empty;
            String regName = String.Empty;

            if (Installed_Viewer)
            {
                regName = this.regViewerTalretecUpdateFile;
            }
            else
            {
                regName = this.regTalretecUpdateFile;
            }

            if (RegGetString(Registry.LocalMachine, regName, "FilePath", ref localFilePath))
            {
                localFilePath = FilteringPath(localFilePath);
                if (File.Exists(localFilePath))
                {
                    ret = true;
                }
            }

            return ret;
        }
        /// <summary>
        /// Starts filePath with the given arguments and the bin folder as working directory,
        /// without waiting. When the bin path is empty nothing starts but true is still returned;
        /// false comes only from a caught exception. With UseShellExecute false, the working
        /// directory is not used to locate a relative filePath.
        /// </summary>
        internal Boolean RunExecuteFileInBin(String filePath, String parameter)
        {
            Boolean ret = true;

            try
            {
                String tmpWorkingDir = String.Empty;

                GetBinPath(ref tmpWorkingDir);
                tmpWorkingDir = FilteringPath(tmpWorkingDir);

                if (!String.IsNullOrEmpty(tmpWorkingDir))
                {
                    WriteLogging("RunExecuteFileInBin() : " + filePath + ", " + parameter);

                    Process proc = new Process();
                    proc.StartInfo.FileName = filePath;                         // execute file
                    proc.StartInfo.Arguments = parameter;                       // execute file arguments
                    proc.StartInfo.UseShellExecute = false;                     // execute application
                    proc.StartInfo.WorkingDirectory = tmpWorkingDir;            // execute file path
                    proc.Start();
                    proc.Close();
                }
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }
            return ret;
        }
        /// <summary>
        /// Appends a framed block holding the message, stack trace and full exception text to the
        /// error log, creating the folder and file on first use. Its own failures go only to Debug
        /// output, and it never calls WriteLogging, so the two can't call each other in a loop.
        /// </summary>
        internal Boolean ErrorLogging(Exception ex)
        {
            Boolean ret = true;
            try
            {
                if (String.IsNullOrEmpty(errorLogPath) == true)
                {
                    errorLogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + this.hconfigErrorLogPath;
                }

                String errorLogDir = Path.GetDirectoryName(errorLogPath);

                if (!Directory.Exists(errorLogDir))
                {
                    Directory.CreateDirectory(errorLogDir);
                }

                if (!File.Exists(errorLogPath))
                {
                    // File.Create returns an open stream; disposing it at once releases the file
                    // so AppendText can open it next.
                    File.Create(errorLogPath).Dispose();
                }

                using (StreamWriter writer = File.AppendText(errorLogPath))
                {
                    writer.WriteLine("===================== Error Logging =====================");
                    writer.WriteLine("=== Start : " + System.DateTime.Now);
                    writer.WriteLine("Error Message : " + ex.Message);
                    writer.WriteLine("Stack Trace : " + ex.StackTrace);
                    writer.WriteLine(ex.ToString());
                    writer.WriteLine("=== End : " + System.DateTime.Now);
                    writer.WriteLine("===================== Error Logging =====================");
                    writer.WriteLine("");
                }
            }
            catch (Exception ex2)
            {
                ret = false;
                Debug.WriteLine(ex2.ToString());
            }
            return ret;
        }

        /// <summary>
        /// Appends one line, stamped with DateTime.Now in the current culture's format, to the
        /// normal log. If that fails, the exception goes to ErrorLogging, whose own failures stop
        /// at Debug output.
        /// </summary>
        internal Boolean WriteLogging(String logLine)
        {
            Boolean ret = true;
            try
            {
                if (String.IsNullOrEmpty(normalLogPath) == true)
                {
                    normalLogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + hconfigLogPath;
                }

                String logPathDir = Path.GetDirectoryName(normalLogPath);

                if (!Directory.Exists(logPathDir))
                {
                    Directory.CreateDirectory(logPathDir);
                }

                if (!File.Exists(normalLogPath))
                {
                    File.Create(normalLogPath).Dispose();
                }

                using (StreamWriter writer = File.AppendText(normalLogPath))
                {
                    writer.WriteLine("[" + DateTime.Now + "] " + logLine);
                }
            }
            catch (Exception ex)
            {
                ret = false;
                ErrorLogging(ex);
            }

            return ret;
        }

        /// <summary>
        /// Shows a message and exits unless the current Windows identity is in the Administrators
        /// role. Under UAC, an unelevated process of an administrator account reports false here,
        /// so the tool has to run elevated to pass.
        /// </summary>
        internal void CheckIsAdmin()
        {
            Boolean chk = false;

            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                chk = new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }

            if (chk == false)
            {
                MessageBox.Show(Properties.Resources.str_not_admin, Properties.Resources.dlg_Title);
                WriteLogging("HConfig not administrator privilege : Exit HConfig...");

                Application.ExitThread();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Same role check as CheckIsAdmin, without the message and exit.
        /// </summary>
        internal Boolean IsAdmin()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// True when any command-line argument is the elevation switch, in any case.
        /// </summary>
        internal Boolean isElevationFromParam()
        {
            // Skip(1) drops the program path that GetCommandLineArgs puts first, so only real
            // arguments are compared.
            return Environment.GetCommandLineArgs().Skip(1).Any(arg => arg.Equals(this.strElevationArg, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Starts the file through the shell with the "runas" verb, which asks for elevation.
        /// False when the start fails or the prompt is refused.
        /// </summary>
        internal Boolean ExecuteAsAdmin(String fileName)
        {
            try
            {
                // The runas verb is honoured only through the shell, which is why UseShellExecute
                // is true.
                ProcessStartInfo info = new ProcessStartInfo()
                {
                    FileName = fileName,
                    UseShellExecute = true,
                    Verb = "runas"
                };

                Process.Start(info);
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Acts when the rraReboot130 value exists under the update key, whatever its content. It
        /// asks the user to restart, and Yes starts a hidden cmd that forces a restart after 5
        /// seconds. Either answer then ends this process.
        /// </summary>
        internal void CheckReboot()
        {
            String rraReboot = "";

            if (RegGetString(Registry.LocalMachine, this.regTalretecUpdate, this.strRraReboot, ref rraReboot))
            {
                if (MessageBox.Show(Properties.Resources.str_CheckReboot, Properties.Resources.dlg_Title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    WriteLogging("CheckReboot Click Yes : Exit HConfig...");

                    ProcessStartInfo info = new ProcessStartInfo()
                    {
                        FileName = "cmd",
                        WindowStyle = ProcessWindowStyle.Hidden,
                        Arguments = "/C shutdown -f -r -t 5"
                    };

                    try
                    {
                        Process.Start(info);
                    }
                    catch (Exception ex)
                    {
                        ErrorLogging(ex);
                    }
                }
                else
                {
                    WriteLogging("CheckReboot Click No : Exit HConfig...");
                }

                Application.ExitThread();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Removes every run of two or more dots followed by a slash or backslash. For example,
        /// "C:\App\..\bin\" becomes "C:\App\bin\" and "a\...\b" becomes "a\b", while "file..txt"
        /// has no separator after its dots and stays as it is. On an exception, such as a null
        /// input, it logs and returns an empty string.
        /// </summary>
        internal String FilteringPath(String inputPath)
        {
            String filteredPath = "";

            Regex filteringPattern = new Regex(this.patternDirTraversal);

            try
            {
                filteredPath = filteringPattern.Replace(inputPath, "");
            }
            catch (Exception ex)
            {
                ErrorLogging(ex);
                return "";
            }

            return filteredPath;
        }

        /// <summary>
        /// Tests CultureInfo.CurrentCulture, the current thread's culture, not the system locale;
        /// any name starting with "ko", such as "ko-KR" or "ko", returns true.
        /// </summary>
        internal Boolean IskoKrSystemLocale()
        {
            if (CultureInfo.CurrentCulture.Name.StartsWith("ko"))
            {
                return true;
            }
            return false;
        }
    }
}
