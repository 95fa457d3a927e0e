/*
 * Holds the startup state of a settings tool in one lazily created object and provides the helpers
 * its steps use. The steps read install-presence keys under HKLM, then option and theme XML
 * through two HconfigXmlHandle objects. From these they derive the product flags, the light-size
 * and MND flags, and a culture name. Set_Culture turns that culture name into the resource culture
 * and RTL mode. Order matters: the theme culture lookup consults the installed_ flags set by
 * Init_Install_Info, and the default culture comes from the is_HOffice/is_TFOffice pair that
 * Init_Product_Type sets. Page objects are built from TabPage tags into page_class and are then
 * initialized and run in insertion order. Many checks end the whole process through
 * Environment.Exit after deleting the extracted temporary executables. Registry, process-launch
 * and file-logging helpers underneath return false on failure instead of throwing.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Linq;
using System.Xml;
using System.Security.Principal;
using HConfig110.Properties;

namespace HConfig110
{
    public class Utils
    {
        // singleton, static
        private static Utils _instance;

        /// <summary>
        /// The constructor is protected, so outside code obtains the object only through
        /// Instance(). It resets every flag to false and leaves the culture name and temp paths
        /// empty, and each Init_ step later fills these in.
        /// </summary>
        protected Utils()
        {
            cultureName = "";
            is_RTL_cultureName = false;
            is_HOffice = false;
            is_TFOffice = false;
            is_LightSize = false;
            installed_Dict110 = false;
            installed_HCell110 = false;
            installed_TalretecFinder110 = false;
            installed_HOffice110 = false;
            installed_MelvaNor110 = false;
            installed_Hword110 = false;
            installed_Hwp110 = false;
            installed_PDF = false;
            installed_Viewer110 = false;
            is_Update_Only = false;
            is_TopPanel_Dragged = false;
            is_Seleced_Default = false;
            // The list starts empty and only Create_Page_Class adds to it. Init_Page_Class and
            // DoJobs_Page_Class walk it in the order the pages were added.
            page_class = new List<Page_Classes>();
            page_theme = null;
            // The option and theme documents get separate handles, so loading one does not touch
            // the handle of the other. Several methods below call LoadXml again on the same handle
            // before they read it.
            optionInfoXml = new HconfigXmlHandle();
            themeInfoXml = new HconfigXmlHandle();
            pathCmdRegRgs = "";
            pathCmdRegRgs64 = "";
            // An empty errorLogPath makes ErrorLogging build its default path on first use.
            // normalLogPath is not assigned here and starts as null, which WriteLogging treats the
            // same way through IsNullOrEmpty.
            errorLogPath = "";
            is_MND = false;
        }

        /// <summary>
        /// The object is created on the first call and the same object is returned on every later
        /// call, so all pages and steps share one set of flags and handles.
        /// </summary>
        public static Utils Instance()
        {
            if (_instance == null)
            {
                _instance = new Utils();
            }
            return _instance;
        }

        // 0. HOffice Install check
        internal bool isHOfficeInstalled()
        {
            // Reads the Path string under regInstInfoHOffice, strips "..\" sequences from it, and
            // requires that the directory exists. The method only ever returns true to its caller,
            // because in the false case it ends the process first.
            bool retValue = false;
            string strInstDir = "";

            if (RegGetString(Registry.LocalMachine, regInstInfoHOffice, "Path", ref strInstDir))
            {
                strInstDir = FilteringPath(strInstDir);

                if (Directory.Exists(strInstDir))
                    retValue = true;
            }

            if (false == retValue)
            {
                WriteLogging("HOffice is not installed : Exit HConfig...");

                // 설치 기본 옵션이 /install_silent으로 설정되어 있어 HOffice가
                // 설치되지 않은 PC에서 실행 시 install window로 넘어가지 않는 문제로 인해
                // 바로 종료하도록 수정

                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                // Environment.Exit(0) ends the whole process with exit code 0 even if other
                // foreground threads are still running. ExitThread alone would only stop the
                // message loop of this thread.
                Application.ExitThread();
                Environment.Exit(0);
            }

            return retValue;
        }


        // 1. Get Install Info
        internal bool Init_Install_Info()
        {
            // Only the presence of each key matters; no values are read. A present subkey sets its
            // installed_ flag to true. The flags are never cleared here, so a second call cannot
            // turn one back to false. When the root key regInstInfo is missing, the method throws
            // before setting any flag, logs the error and returns false.
            bool retValue = true;

            RegistryKey key1 = null;
            RegistryKey key2 = null;
            RegistryKey key3 = null;
            RegistryKey key4 = null;
            RegistryKey key5 = null;
            RegistryKey key6 = null;
            RegistryKey key7 = null;
            RegistryKey key8 = null;
            RegistryKey key9 = null;
            RegistryKey key10 = null;
            RegistryKey key11 = null;

            try
            {
                // Each key is opened read-only. A null result just means that product is not
                // installed and is not an error.
                key1 = Registry.LocalMachine.OpenSubKey(regInstInfo);
                key2 = Registry.LocalMachine.OpenSubKey(regInstInfoTalretecDic);
                key3 = Registry.LocalMachine.OpenSubKey(regInstInfoHCell);
                key4 = Registry.LocalMachine.OpenSubKey(regInstInfoTalretecFinder);
                key5 = Registry.LocalMachine.OpenSubKey(regInstInfoHOffice);
                key6 = Registry.LocalMachine.OpenSubKey(regInstInfoMelvaNor);
                key7 = Registry.LocalMachine.OpenSubKey(regInstInfoHword);
                key8 = Registry.LocalMachine.OpenSubKey(regInstInfoHwp);
                key9 = Registry.LocalMachine.OpenSubKey(regInstInfoPDF);
                key10 = Registry.LocalMachine.OpenSubKey(regInstInfoPDF30);
                key11 = Registry.LocalMachine.OpenSubKey(regInstInfoViewer);

                // This check runs after all eleven opens, so the finally block still closes every
                // key that did open when the throw happens.
                if (key1 == null)
                {
                    throw new KeyNotFoundException("HKLM Install Information key Not found");
                }

                if (key2 != null)
                {
                    installed_Dict110 = true;
                }

                if (key3 != null)
                {
                    installed_HCell110 = true;
                }

                if (key4 != null)
                {
                    installed_TalretecFinder110 = true;
                }

                if (key5 != null)
                {
                    installed_HOffice110 = true;
                }

                if (key6 != null)
                {
                    installed_MelvaNor110 = true;
                }

                if (key7 != null)
                {
                    installed_Hword110 = true;
                }

                if (key8 != null)
                {
                    installed_Hwp110 = true;
                }

                if (key9 != null)
                {
                    installed_PDF = true;
                }

                if (key10 != null)
                {
                    installed_PDF30 = true;
                }

                if (key11 != null)
                {
                    installed_Viewer110 = true;
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                retValue = false;
            }
            finally
            {
                // Every non-null key is closed on all paths, including after the
                // KeyNotFoundException, so no registry handle outlives the call.
                if (key1 != null)
                {
                    key1.Close();
                }
                if (key2 != null)
                {
                    key2.Close();
                }
                if (key3 != null)
                {
                    key3.Close();
                }
                if (key4 != null)
                {
                    key4.Close();
                }
                if (key5 != null)
                {
                    key5.Close();
                }
                if (key6 != null)
                {
                    key6.Close();
                }
                if (key7 != null)
                {
                    key7.Close();
                }
                if (key8 != null)
                {
                    key8.Close();
                }
                if (key9 != null)
                {
                    key9.Close();
                }
                if (key10 != null)
                {
                    key10.Close();
                }
                if (key11 != null)
                {
                    key11.Close();
                }
            }

            return retValue;
        }

        // 2. Init HOffice or TFOffice from Install Options
        internal bool Init_Product_Type()
        {
            // Every path through this method sets exactly one of is_HOffice and is_TFOffice and
            // returns true, so callers cannot detect a failure from the result. The flags fall
            // back to is_HOffice whenever the option file is missing, cannot be loaded, or holds
            // an unknown value.
            bool retValue = true;

            is_HOffice = true;
            is_TFOffice = false;

            string appPath = "";
            bool appdata = false;

            // The method only gives up when the path lookup both reports false and yields an empty
            // path. A false result that still comes with a non-empty path goes on to LoadXml.
            appdata = optionInfoXml.GetOptionInfoXmlPath(ref appPath);
            if ((false == appdata) && (string.IsNullOrEmpty(appPath)))
            {
                is_HOffice = true;
                is_TFOffice = false;
                WriteLogging("Init_Product_Type : Appdata & Bin OptionInfo not exist : set HOffice");
                return true;
            }

            if (false == optionInfoXml.LoadXml(appPath))
            {
                is_HOffice = true;
                is_TFOffice = false;
                WriteLogging("Init_Product_Type : OptionInfo load fail : set HOffice");
                return true;
            }

            string strTFOffice = "";
            // If the "value" attribute cannot be read, the node is created when it is missing and
            // its value is set to "0" in the loaded document. The rest of the method then treats
            // it as a read of "0".
            if (false == optionInfoXml.GetAttributeValue(tfofficeNodePath, "value", ref strTFOffice))
            {

                if (false == optionInfoXml.IsExistNode(tfofficeNodePath))
                {
                    optionInfoXml.AppendNode(tfofficeNodePath);
                }
                optionInfoXml.SetAttributeValue(tfofficeNodePath, "value", tfoffice_0_hoffice);
                strTFOffice = tfoffice_0_hoffice;
            }

            // Worked cases: "0" selects is_HOffice, "1" selects is_TFOffice, and any other text
            // such as "2" falls to the else branch, which also selects is_HOffice.
            if (strTFOffice.CompareTo(tfoffice_0_hoffice) == 0)
            {
                is_HOffice = true;
                is_TFOffice = false;
                WriteLogging("Init_Product_Type : TFOffice=0 : set HOffice");
            }
            else if (strTFOffice.CompareTo(tfoffice_1_tfoffice) == 0)
            {
                is_HOffice = false;
                is_TFOffice = true;
                WriteLogging("Init_Product_Type : TFOffice=1 : set TFOffice");
            }
            else // else value
            {
                is_HOffice = true;
                is_TFOffice = false;
                WriteLogging("Init_Product_Type : else value : set HOffice");
                return true;
            }

            return retValue;
        }


        // Common : get binary installation path
        internal bool GetBinPath(ref string binPath)
        {
            // The registry Path value is joined by plain concatenation, so it must end with a
            // separator. For example, "C:\Apps\" becomes "C:\Apps\HOffice110\bin\". On a failed
            // read, binPath becomes "" and the method returns false.
            bool retValue = true;
            string strInstDir = "";

            if (RegGetString(Registry.LocalMachine, regInstInfoHOffice, "Path", ref strInstDir))
            {
                strInstDir = FilteringPath(strInstDir);
                binPath = strInstDir + "HOffice110\\bin\\";
            }
            else
            {
                binPath = "";
                retValue = false;
            }

            return retValue;
        }
        /// <summary>
        /// Same lookup as GetBinPath, with "HOffice110\bin64\" appended instead of the 32-bit
        /// folder.
        /// </summary>
        internal bool GetBin64Path(ref string bin64Path)
        {
            bool retValue = true;
            string strInstDir = "";

            if (RegGetString(Registry.LocalMachine, regInstInfoHOffice, "Path", ref strInstDir))
            {
                strInstDir = FilteringPath(strInstDir);
                bin64Path = strInstDir + "HOffice110\\bin64\\";
            }
            else
            {
                bin64Path = "";
                retValue = false;
            }

            return retValue;
        }

        // Common : get Talretec Utils installation path
        internal bool GetUtilsPath(ref string utilsPath)
        {
            // Returns true even when the registry read fails and utilsPath is set to "". Callers
            // must check the path itself, as CheckRunningApp does with Directory.Exists.
            bool retValue = true;
            string strInstDir = "";

            if (RegGetString(Registry.LocalMachine, regInstInfoHOffice, "Path", ref strInstDir))
            {
                strInstDir = FilteringPath(strInstDir);
                utilsPath = strInstDir + "TalretecUtils\\";
            }
            else
            {
                utilsPath = "";
            }

            return retValue;
        }

        // 3. Get CultureName
        internal bool Get_CultureName()
        {
            // The theme file is tried first. On success, the value becomes cultureName.
            bool retValue = true;
            string cName = "";

            if (false == Get_CultureName_from_ThemeInfoXml(ref cName))
            {
                // ThemeInfo.xml에 값이 없을 경우 Default를 적용 
                WriteLogging("Get_CultureName_from_ThemeInfoXml == false");
                retValue = false;
            }
            else
            {
                cultureName = cName;
                WriteLogging("Culture name set : " + cultureName);
            }

            // On the fallback path, the product default is written only into the local cName, and
            // cultureName keeps its earlier value. Set_Culture later applies the same
            // is_HOffice/is_TFOffice rule when cultureName is empty. The return value is the
            // fallback's result, so it is true whenever one product flag is set.
            if (false == retValue)
            {
                // Edition Default
                retValue = Get_Default_Product_CultureName(ref cName);
            }

            return retValue;
        }

        // Get CultureName Value From ThemeInfo.xml
        internal bool Get_CultureName_from_ThemeInfoXml(ref string tmpCultureName)
        {
            // Looks up a culture name in the theme file by a fixed priority, and only for products
            // whose installed_ flag is true. The flags must therefore come from Init_Install_Info
            // first.
            bool retValue = true;

            string themePath = "";
            bool appdata = false;

            appdata = themeInfoXml.GetThemeInfoXmlPath(ref themePath);
            if ((false == appdata) && (string.IsNullOrEmpty(themePath)))
            {
                return false;
            }

            if (false == themeInfoXml.LoadXml(themePath))
            {
                return false;
            }

            // Each later step runs only while tmpCName is still empty, so the first installed
            // product with a non-empty value wins. Example: installed_HOffice110 is false and
            // installed_Hwp110 is true with "ja-JP" in the Hwp node. Step 1 is skipped, step 2
            // sets "ja-JP", and steps 3 to 5 are skipped. A node that exists with an empty value
            // also falls through to the next product.
            string tmpCName = "";

            // 1. Default 값 검증
            if ((installed_HOffice110) && (false == Get_AppCultureName(defaultCultureNameNodePath, ref tmpCName)))
            {
                // HOffice
                tmpCName = "";
            }

            // 2. HWP 값 검증
            if ((installed_Hwp110) && (string.IsNullOrEmpty(tmpCName)) && (false == Get_AppCultureName(hwpCultureNameNodePath, ref tmpCName)))
            {
                // Hwp
                tmpCName = "";
            }

            // 3. HCell 값 검증
            if ((installed_HCell110) && (string.IsNullOrEmpty(tmpCName)) && (false == Get_AppCultureName(cellCultureNameNodePath, ref tmpCName)))
            {
                // HCell
                tmpCName = "";
            }

            // 4. MelvaNor 값 검증
            if ((installed_MelvaNor110) && (string.IsNullOrEmpty(tmpCName)) && (false == Get_AppCultureName(showCultureNameNodePath, ref tmpCName)))
            {
                // MelvaNor
                tmpCName = "";
            }

            // 5. HWord 값 검증
            if ((installed_Hword110) && (string.IsNullOrEmpty(tmpCName)) && (false == Get_AppCultureName(hwordCultureNameNodePath, ref tmpCName)))
            {
                // HWord
                tmpCName = "";
            }

            // When no product yields a value, the caller's tmpCultureName is left unchanged and
            // false is returned.
            if (string.IsNullOrEmpty(tmpCName))
            {
                return false;
            }
            else
            {
                tmpCultureName = tmpCName;
                retValue = true;
            }

            return retValue;
        }
        internal bool Get_AppCultureName(string nodePath, ref string nameValue)
        {
            // Reads the "value" attribute of the given node in the theme document. On failure it
            // clears nameValue to "", which is what lets the priority chain in the caller move on
            // to the next product.
            bool retValue = true;

            if (false == themeInfoXml.GetAttributeValue(nodePath, "value", ref nameValue))
            {
                nameValue = "";
                return false;
            }
            return retValue;
        }
        internal bool Get_Default_Product_CultureName(ref string defaultCultureName)
        {
            // is_HOffice maps to ko-KR and is_TFOffice to en-US. Both flags are false only before
            // Init_Product_Type has run. In that case the result is still ko-KR, but the method
            // returns false.
            bool retValue = true;

            if (is_HOffice == true)
            {
                defaultCultureName = cultureName_ko_KR;
                WriteLogging("Get_Default_Product_CultureName : is_HOffice == true : " + defaultCultureName);
            }
            else if (is_TFOffice == true)
            {
                defaultCultureName = cultureName_en_US;
                WriteLogging("Get_Default_Product_CultureName : is_TFOffice == true : " + defaultCultureName);
            }
            else
            {
                defaultCultureName = cultureName_ko_KR;
                WriteLogging("Get_Default_Product_CultureName : else : " + defaultCultureName);
                retValue = false;
            }
            return retValue;
        }

        // 4. Init Light Size from Option Info.xml
        internal bool Init_LightSize()
        {
            // Follows the same pattern as Init_Product_Type with the LightSize node: "1" sets
            // is_LightSize and anything else leaves it false. Every path returns true.
            bool retValue = true;

            string strXmlPath = "";
            bool appdata = false;

            appdata = optionInfoXml.GetOptionInfoXmlPath(ref strXmlPath);
            if ((false == appdata) && (string.IsNullOrEmpty(strXmlPath)))
            {
                // optionInfo.xml 파일이 이으면 Standard
                is_LightSize = false;
                return true;
            }

            if (false == optionInfoXml.LoadXml(strXmlPath))
            {
                // optionInfo.xml 파일이 이으면 Standard
                is_LightSize = false;
                return true;
            }

            string strLightsize = "";
            // A missing attribute is created with "0", so the document afterwards holds an
            // explicit standard setting.
            if (false == optionInfoXml.GetAttributeValue(lightsizeNodePath, "value", ref strLightsize))
            {
                // 경량 옵션을 지정하는 Node가 없을 경우 Standard로 default 적용

                if (false == optionInfoXml.IsExistNode(lightsizeNodePath))
                {
                    optionInfoXml.AppendNode(lightsizeNodePath);
                }
                optionInfoXml.SetAttributeValue(lightsizeNodePath, "value", lightsize_0_standard);
                strLightsize = lightsize_0_standard;
            }

            if (strLightsize.CompareTo(lightsize_0_standard) == 0) // standard
            {
                is_LightSize = false;
            }
            else if (strLightsize.CompareTo(lightsize_1_lightsize) == 0) // lightsize
            {
                is_LightSize = true;
            }
            else // else value : error
            {
                is_LightSize = false;
                return true;
            }

            return retValue;
        }

        // add NHR-12177 <MND Option Init>
        internal bool Init_MND()
        {
            // Same pattern for the MndOfficeColorSet node: "1" sets is_MND, and a missing file, a
            // failed load, "0" or any other value leaves it false. Every path returns true.
            bool retValue = true;

            string strXmlPath = "";
            bool appdata = false;

            appdata = optionInfoXml.GetOptionInfoXmlPath(ref strXmlPath);
            if ((false == appdata) && (string.IsNullOrEmpty(strXmlPath)))
            {
                // optionInfo.xml 파일이 없으면 color set standard
                is_MND = false;
                return true;
            }

            if (false == optionInfoXml.LoadXml(strXmlPath))
            {
                // optionInfo.xml 파일이 이으면 color set standard
                is_MND = false;
                return true;
            }

            string strColorSet = "";
            // When the attribute is missing, the node is appended if needed and set to "0" before
            // the comparison below.
            if (false == optionInfoXml.GetAttributeValue(MNDNodePath, "value", ref strColorSet))
            {
                // MND 옵션을 지정하는 Node가 없을 경우 Standard로 default 적용

                if (false == optionInfoXml.IsExistNode(MNDNodePath))
                {
                    optionInfoXml.AppendNode(MNDNodePath);
                }
                optionInfoXml.SetAttributeValue(MNDNodePath, "value", MND_0_standard);
                strColorSet = MND_0_standard;
            }

            if (strColorSet.CompareTo(MND_0_standard) == 0) // standard
            {
                is_MND = false;
            }
            else if (strColorSet.CompareTo(MND_1_MND) == 0) // MND
            {
                is_MND = true;
            }
            else // else value : error
            {
                is_MND = false;
                return true;
            }

            return retValue;
        }

        // 5. 프로세서 CultureName 적용
        internal bool Set_Culture()
        {
            // Chooses Resources.Culture from cultureName and then decides RTL mode. An unknown
            // culture name makes the CultureInfo constructor throw CultureNotFoundException. That
            // exception is logged and the method returns false, and the RTL check below is then
            // skipped.
            bool retValue = true;

            // 시스템에서 가져온 CultureName을 적용
            try
            {
                if (string.IsNullOrEmpty(cultureName))
                {
                    WriteLogging("Set_Culture : cultureName is null or empty");

                    if (is_HOffice == true)
                    {
                        cultureName = cultureName_ko_KR;
                        WriteLogging("Set_Culture : is_HOffice == true : " + cultureName);
                    }
                    else if (is_TFOffice == true)
                    {
                        cultureName = cultureName_en_US;
                        WriteLogging("Set_Culture : is_TFOffice == true : " + cultureName);
                    }
                    else
                    {
                        cultureName = cultureName_ko_KR;
                        WriteLogging("Set_Culture : else : " + cultureName);
                    }

                    // Here cultureName itself is filled with the product default before it is
                    // applied, so later readers of cultureName see ko-KR or en-US instead of "".
                    Resources.Culture = new CultureInfo(cultureName);
                }
                else if (string.Compare(cultureName_es_XL, cultureName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Only the resource culture becomes es-AR; cultureName keeps "es-XL". Code
                    // that compares cultureName later still sees the "es-XL" value.
                    Resources.Culture = new CultureInfo(cultureName_es_AR);
                    WriteLogging("Set_Culture : " + cultureName_es_XL + " => " + cultureName_es_AR);
                }
                else
                {
                    Resources.Culture = new CultureInfo(cultureName);
                    WriteLogging("Set_Culture : " + cultureName);
                }


                // The comparison ignores case, so "AR-sa" matches the single entry "ar-SA". The
                // flag is only ever set to true here, never reset.
                foreach (string setingCultureName in cultureNameList_RTL)
                {
                    if (string.Compare(setingCultureName, cultureName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        is_RTL_cultureName = true;
                        WriteLogging("Set_Culture : RTL enable");
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                retValue = false;
            }

            return retValue;
        }

        // process XML
        internal bool ProcessInfoXml(string[] args)
        {
            // A command-line mode: it edits one node of the option or theme XML and then ends the
            // process. The first argument selects the file (option or theme), the location (bin or
            // the default path) and the action (set or delete) through three flags. Examples:
            // "/optioninfo /root/Common/OptionInfo/LightSize 1" sets value="1", and
            // "/binthemeinfodelete /root/x" deletes /root/x from the bin theme file.
            bool retValue = true;

            bool isOption = false;
            bool isTheme = false;
            bool isBin = false;
            bool isDelete = false;

            // 실행시 인자가 없으면 아래단 함수를 실행하지 않고 빠져나감
            if (args.Length == 0)
            {
                WriteLogging("Argument none. -> exit ProcessInfoXml()");
                return true;
            }

            WriteLogging("info XML argument : " + args[0]);

            // Switch matching ignores case, so "/OptionInfo" is accepted. An unrecognized first
            // argument returns true without touching either file.
            if (args[0].Equals("/optioninfo", StringComparison.OrdinalIgnoreCase))
                isOption = true;
            else if (args[0].Equals("/themeinfo", StringComparison.OrdinalIgnoreCase))
                isTheme = true;
            else if (args[0].Equals("/binoptioninfo", StringComparison.OrdinalIgnoreCase))
            {
                isOption = true;
                isBin = true;
            }
            else if (args[0].Equals("/binthemeinfo", StringComparison.OrdinalIgnoreCase))
            {
                isTheme = true;
                isBin = true;
            }
            else if (args[0].Equals("/optioninfodelete", StringComparison.OrdinalIgnoreCase))
            {
                isOption = true;
                isDelete = true;
            }
            else if (args[0].Equals("/themeinfodelete", StringComparison.OrdinalIgnoreCase))
            {
                isTheme = true;
                isDelete = true;
            }
            else if (args[0].Equals("/binoptioninfodelete", StringComparison.OrdinalIgnoreCase))
            {
                isOption = true;
                isBin = true;
                isDelete = true;
            }
            else if (args[0].Equals("/binthemeinfodelete", StringComparison.OrdinalIgnoreCase))
            {
                isTheme = true;
                isBin = true;
                isDelete = true;
            }
            else
            {
                WriteLogging("No exist XML argument -> exit ProcessInfoXml()");
                return true;
            }

            try
            {
                string xmlPath = "";
                bool appdata = false;
                HconfigXmlHandle inputInfoXml = null;


                // Unknown switches have already returned, so exactly one of isOption and isTheme
                // is true here and inputInfoXml is never null below.
                if (isOption == true)
                {
                    if (isBin == true)
                    {
                        appdata = optionInfoXml.GetOptionInfoBinPath(ref xmlPath);
                    }
                    else
                    {
                        appdata = optionInfoXml.GetOptionInfoXmlPath(ref xmlPath);
                    }
                    inputInfoXml = optionInfoXml;
                }
                else if (isTheme == true)
                {
                    if (isBin == true)
                    {
                        appdata = themeInfoXml.GetThemeInfoBinPath(ref xmlPath);
                    }
                    else
                    {
                        appdata = themeInfoXml.GetThemeInfoXmlPath(ref xmlPath);
                    }
                    inputInfoXml = themeInfoXml;
                }

                // The skip rule is the same as in the Init_ methods: only a false lookup together
                // with an empty path counts as "no file".
                if ((false == appdata) && (string.IsNullOrEmpty(xmlPath)))
                {
                    WriteLogging("Info Xml file Path : " + xmlPath);
                    WriteLogging("No exist XML file -> exit ProcessInfoXml()");
                    return true;
                }

                if (false == inputInfoXml.LoadXml(xmlPath))
                {
                    WriteLogging("XML file load fail -> exit ProcessInfoXml()");
                    return true;
                }

                // Delete needs args[1], and set needs both args[1] and args[2]. A shorter argument
                // list throws IndexOutOfRangeException, which the catch logs and turns into a
                // false result.
                if (isDelete == true)
                {
                    WriteLogging("Delete attribute : " + args[1]);
                    inputInfoXml.DeleteNode(args[1]);
                }
                else
                {
                    if (false == inputInfoXml.IsExistNode(args[1]))
                    {
                        WriteLogging("No exist args[1] node -> append node : " + args[1]);
                        inputInfoXml.AppendNode(args[1]);
                    }
                    WriteLogging("Set attribute value : " + args[1] + ", " + args[2]);
                    inputInfoXml.SetAttributeValue(args[1], "value", args[2]);
                }

                // A successful edit never returns: the temp files are removed and the process
                // exits. So the method returns true only on its early exits and false only after
                // an exception.
                WriteLogging("XML handling end : exit HConfig");

                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                Application.ExitThread();
                Environment.Exit(0);
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                retValue = false;
            }

            return retValue;
        }


        // process Args
        internal bool Process_Args(string[] args)
        {
            // Only the first argument is inspected, lower-cased first, so "/UPDATE" also sets
            // is_Update_Only. Every other value, including the XML switches handled by
            // ProcessInfoXml, is just logged as unknown.
            bool retValue = true;

            try
            {
                if (args.Length == 0)
                {
                    WriteLogging("Argument none.");
                }
                else
                {
                    string arg1 = args[0].ToLower();

                    switch (arg1)
                    {
                        case "/update":
                            is_Update_Only = true;
                            break;

                        default:
                            WriteLogging("Unknown argument : " + arg1);
                            break;
                    } // switch (args[0])
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                retValue = false;
            }
            return retValue;
        }


        // HConfig 는 다른 한컴 Application 이 실행중일 경우 실행되지 않는다.
        // HConfig 및 Utility 폴더 아래 Process 가 다른 한컴 Application 과 같은지 체크
        internal bool CheckRunningApp()
        {
            // Ends the process when a second instance of this tool is running, when the bin or
            // utils folder is missing, or when any executable under those folders appears to be in
            // use. It returns true only when none of these apply. Running with "/update" bypasses
            // all of these checks.
            bool retValue = true;

            // Alt + Tab 키등을 이용해서 HConfig 를 2개 이상 띄우지 못함
            // New Instance
            if (is_Update_Only == true)
            {
                WriteLogging("CheckRunningApp() pass : /update Argument");
                return true;
            }

            string currentProcessName = Process.GetCurrentProcess().ProcessName;
            // The result includes the current process, so a length above 1 means at least one
            // other process shares this executable's name.
            Process[] processArray = Process.GetProcessesByName(currentProcessName);

            if (processArray.Length > 1)
            {
                MessageBox.Show(Resources.str_Main_App_Running, Resources.dlg_Title);
                WriteLogging("HConfig running. : " + currentProcessName);
                WriteLogging("Exit HConfig...");
                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                Application.ExitThread();
                Environment.Exit(0);
            }

            Process[] processesAll = Process.GetProcesses();
            string binPath = "";
            string utilsPath = "";

            // Both return values are ignored. A failed lookup leaves an empty path, and
            // Directory.Exists("") is false, so the exits just below handle that case.
            GetBinPath(ref binPath);
            GetUtilsPath(ref utilsPath);

            // Binary, Utils folder 파일을 체크해서 열려있으면 실행 불가
            if (false == Directory.Exists(binPath))
            {
                WriteLogging("Bin directory not found : Exit HConfig...");
                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                Application.ExitThread();
                Environment.Exit(0);
            }
            else if (false == Directory.Exists(utilsPath))
            {
                WriteLogging("TalretecUtils directory not found : Exit HConfig...");
                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                Application.ExitThread();
                Environment.Exit(0);
            }

            DirectoryInfo binaryDirInfo = null;
            DirectoryInfo utilDirInfo = null;
            FileSystemInfo[] binFileInfoArray = null;
            FileSystemInfo[] utilFileInfoArray = null;
            // The empty array makes the scan loop do nothing when enumeration throws. The
            // resulting retValue of false still leads to the exit at the end.
            FileSystemInfo[] allExeFileArray = new FileSystemInfo[0];
            try
            {
                binaryDirInfo = new DirectoryInfo(binPath);
                utilDirInfo = new DirectoryInfo(utilsPath);

                // Both searches are recursive, so executables in any subfolder of bin or the utils
                // folder are checked too.
                binFileInfoArray = binaryDirInfo.GetFileSystemInfos("*.exe", SearchOption.AllDirectories);
                utilFileInfoArray = utilDirInfo.GetFileSystemInfos("*.exe", SearchOption.AllDirectories);
                allExeFileArray = binFileInfoArray.Concat(utilFileInfoArray).ToArray();
            }
            catch (Exception e)
            {
                retValue = false;
                ErrorLogging(e);
            }

            bool retEx;
            foreach (FileSystemInfo exeFileInfo in allExeFileArray)
            {
                retEx = false;
                // Any exe whose file name contains one of these entries is skipped. For example
                // "TalretecUpdateTray.exe" contains "TalretecUpdateTray", and "HConfig.exe"
                // contains "HConfig". Without the skip, this tool's own image, which is locked
                // while it runs, would always count as running.
                foreach (string exceptApp in exceptTalretecApps)
                {
                    if (exeFileInfo.Name.Contains(exceptApp) == true)
                    {
                        retEx = true;
                    }
                }

                if (retEx == false)
                {
                    try
                    {
                        // The name test is only a pre-filter. For example, an exe "Hwp.exe" with
                        // base name "Hwp" also matches a process named "HwpViewer". The exclusive
                        // open below is what actually decides whether that file is in use.
                        foreach (Process p in processesAll)
                        {
                            if (p.ProcessName.Contains(Path.GetFileNameWithoutExtension(exeFileInfo.Name)) == true)
                            {
                                // File.Open with only a mode requests read-write access with
                                // FileShare.None. While the image is loaded by a running process
                                // the open fails with IOException, and the empty using block
                                // closes the file right away when the open succeeds.
                                using (File.Open(exeFileInfo.FullName, FileMode.Open)) {}
                            }
                        }
                    }
                    catch (IOException e)
                    {
                        // The catch sits outside the process loop, so the first IOException for an
                        // exe stops the checks for that exe only. The outer loop continues, and
                        // every locked exe gets its own log line.
                        retValue = false;
                        ErrorLogging(e);
                        WriteLogging("App running : " + exeFileInfo.FullName);
                    }
                }
            }

            // A single failure of the enumeration or of any exe is enough to show the message and
            // end the process.
            if (false == retValue)
            {
                MessageBox.Show(Resources.str_Main_App_Running, Resources.dlg_Title);
                WriteLogging("Exit HConfig...");
                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                Application.ExitThread();
                Environment.Exit(0);
            }

            return retValue;
        }


        // Tab Page의 Tag값을 판단하여 Class를 생성해주는 함수
        internal bool Create_Page_Class(TabPage tmp)
        {
            // Maps a tab's Tag string to a page object, stores it in the matching typed property,
            // and appends it to page_class. Calling this twice with the same tag adds a second
            // object to the list and replaces the typed property. A null tab or Tag returns false
            // without touching the list.
            bool retValue = true;

            try
            {
                if ((null == tmp) || (null == tmp.Tag))
                {
                    WriteLogging("Create_Page_Class : tmp == null || tmp.Tag == null");
                    return false;
                }

                switch (tmp.Tag.ToString())
                {
                    case "Hwp":
                        page_hwp = new Page_Hwp(tmp.Tag.ToString());
                        page_class.Add(page_hwp);
                        break;
                    case "Cell":
                        page_cell = new Page_Cell(tmp.Tag.ToString());
                        page_class.Add(page_cell);
                        break;
                    case "Hword":
                        page_hword = new Page_Hword(tmp.Tag.ToString());
                        page_class.Add(page_hword);
                        break;
                    case "Show":
                        page_show = new Page_Show(tmp.Tag.ToString());
                        page_class.Add(page_show);
                        break;
                    case "Security":
                        page_security = new Page_Security(tmp.Tag.ToString());
                        page_class.Add(page_security);
                        break;
                    case "Theme":
                        page_theme = new Page_Theme(tmp.Tag.ToString());
                        page_class.Add(page_theme);
                        break;
                    case "Association":
                        page_association = new Page_Association(tmp.Tag.ToString());
                        page_class.Add(page_association);
                        break;
                    case "Update":
                        page_update = new Page_Update(tmp.Tag.ToString());
                        page_class.Add(page_update);
                        break;
                    case "Language":
                        page_language = new Page_Language(tmp.Tag.ToString());
                        page_class.Add(page_language);
                        break;
                    case "Advanced":
                        page_advanced = new Page_Advanced(tmp.Tag.ToString());
                        page_class.Add(page_advanced);
                        break;
                    // The "HConfig" tag is a known tab that gets no page object, so it adds
                    // nothing and is not logged as unknown.
                    case "HConfig":
                        break;
                    default:
                        WriteLogging("Unknown page tag : " + tmp.Tag.ToString());
                        break;
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                retValue = false;
            }

            return retValue;
        }


        // Class를 통해서 탭으로 구분한 각 페이지들을 화면구성에 알맞도록 초기화 해줌
        internal bool Init_Page_Class()
        {
            // Calls Initialize on each page in creation order. There is no try block here, so an
            // exception from any page propagates to the caller. Otherwise the result is always
            // true.
            bool retValue = true;

            foreach (Page_Classes pageClass in page_class)
            {
                pageClass.Initialize();
            }

            return retValue;
        }

        internal bool DoJobs_Page_Class()
        {
            // Every page receives the same is_Seleced_Default value, so that flag must be set
            // before this call.
            bool retValue = true;

            foreach (Page_Classes pageClass in page_class)
            {
                pageClass.DoJobs(is_Seleced_Default);
            }

            return retValue;
        }


        // Get RegistryValue for Int 
        internal bool RegGetInt(RegistryKey key, string subKey, string name, ref int retValue)
        {
            // Opens the subkey read-only and reads one value into retValue. On any failure it
            // returns false and leaves retValue unchanged, so the caller's initial value serves as
            // the default.
            RegistryKey regKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                regKey = key.OpenSubKey(subKey);

                if (regKey != null)
                {
                    object regValue = regKey.GetValue(name);
                    if (regValue != null)
                    {
                        // Unboxing to int works only for a DWORD value. A QWORD or string value
                        // throws InvalidCastException, which the catch turns into false.
                        retValue = (int)regValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }
            finally
            {
                // The subkey is closed on every path, including the early returns inside the try
                // block.
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return true;
        }


        // Get RegistryValue for String 
        internal bool RegGetString(RegistryKey key, string subKey, string name, ref string retValue)
        {
            // Same contract as RegGetInt for strings: retValue changes only on success. That is
            // why callers initialize their variable to "" first, except RunUpdateTray, which
            // starts from null.
            RegistryKey regKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                regKey = key.OpenSubKey(subKey);

                if (regKey != null)
                {
                    // A non-string value, such as a DWORD, makes this cast throw
                    // InvalidCastException, which is logged and returns false.
                    string regValue = (string)regKey.GetValue(name);
                    if (regValue != null)
                    {
                        retValue = regValue;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return true;
        }


        // SetRegistry for String
        internal bool RegSetString(RegistryKey key, string subKey, string name, string setValue)
        {
            // Opens the subkey writable and writes a string value. If the subkey is missing, it
            // creates the subkey and reopens it writable before writing. Any failure, such as
            // missing rights under HKLM, is logged and returns false.
            RegistryKey regKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                regKey = key.OpenSubKey(subKey, true);

                if (regKey != null)
                {
                    regKey.SetValue(name, setValue);
                }
                else
                {
                    // CreateSubKey creates every missing key along the path, so a deep path like
                    // "A\B\C" needs no existing parent.
                    key.CreateSubKey(subKey);
                    regKey = key.OpenSubKey(subKey, true);

                    if (regKey != null)
                    {
                        regKey.SetValue(name, setValue);    // sub <key>[<key>]
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return true;
        }


        // SetRegistry for Int
        internal bool RegSetInt(RegistryKey key, string subKey, string name, int setValue)
        {
            // Same flow as RegSetString. An int passed to SetValue is stored as a DWORD, which is
            // the form RegGetInt can read back.
            RegistryKey regKey = null;

            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                regKey = key.OpenSubKey(subKey, true);

                if (regKey != null)
                {
                    regKey.SetValue(name, setValue);
                }
                else
                {
                    key.CreateSubKey(subKey);
                    regKey = key.OpenSubKey(subKey, true);

                    if (regKey != null)
                    {
                        regKey.SetValue(name, setValue);    // sub <key>[<key>]
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return true;
        }


        // DeleteRegistry
        internal bool RegDeleteKey(RegistryKey key, string subKey)
        {
            // Deletes a subkey together with everything below it. With throwOnMissingSubKey set to
            // false, a key that does not exist is not an error, and the method returns true.
            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                key.DeleteSubKeyTree(subKey, false);    // sub tree seek end condition is null of sub-key <key>[<key>]
                // After the tree removal the key is normally gone, and the false flag keeps this
                // call from throwing in that case.
                key.DeleteSubKey(subKey, false);
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }

            return true;
        }


        // CreateKey Registry
        internal bool RegCreateKey(RegistryKey key, string subKey)
        {
            // Creating a key that already exists is not an error; CreateSubKey just opens it, so
            // repeated calls return true.
            if (key == null)
                return false;

            if (subKey == null)
                return false;

            try
            {
                key.CreateSubKey(subKey);
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }

            return true;
        }


        // Register Dynamic Link Library files
        internal bool RunRegServer(string fileName)
        {
            // Starts regsvr32 from the system folder in silent mode to register a DLL, and does
            // not wait for it to finish. The result reports only whether the launch was attempted,
            // not whether registration worked.
            bool retValue = true;

            WriteLogging("RunRegServer : " + fileName);

            try
            {
                string[] environmentPaths = new string[1];
                string execFile = "";
                string cmdParams = "";

                // OS별 경로 가져오기
                environmentPaths[0] = Environment.GetFolderPath(Environment.SpecialFolder.System);

                if (false == string.IsNullOrEmpty(environmentPaths[0]))
                {
                    execFile = environmentPaths[0] + "\\" + pathRegsvr32;
                }
                else
                {
                    retValue = false;
                }

                // Worked example: fileName "C:\Apps\a.dll" yields the arguments "\"C:\Apps\a.dll\"
                // /s". The quotes keep paths with spaces as one argument.
                cmdParams += "\"";
                cmdParams += fileName;
                cmdParams += "\"";
                cmdParams += " /s";

                // If the bin path is empty, nothing is started and the method still returns true.
                if (retValue == true)
                {
                    string binPath = "";
                    GetBinPath(ref binPath);
                    if (false == string.IsNullOrEmpty(binPath))
                    {
                        Process myProcess = new System.Diagnostics.Process();
                        myProcess.StartInfo.FileName = execFile;
                        myProcess.StartInfo.Arguments = cmdParams;
                        myProcess.StartInfo.UseShellExecute = false;
                        myProcess.StartInfo.RedirectStandardOutput = true;
                        myProcess.StartInfo.WorkingDirectory = binPath;
                        // The exit code is never read and the process is not waited on. The
                        // redirected standard output is also never read.
                        myProcess.Start();
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }

            return retValue;
        }


        /// <summary>
        /// Ends every running TalretecUpdateTray process and then starts the tray executable from
        /// the install folder. Any exception during the kill or the start is swallowed without
        /// logging.
        /// </summary>
        internal void RunUpdateTray()
        {
            string instDir = null;
            string utilityTrayPath = null;
            Process clientProcess = new System.Diagnostics.Process();
            ProcessStartInfo procStartInfo = new ProcessStartInfo();

            RegGetString(Registry.LocalMachine, regInstInfoHOffice, "Path", ref instDir);
            // If the registry read fails, instDir stays null and so does utilityTrayPath.
            // File.Exists(null) returns false, so nothing is killed or started in that case.
            if (instDir != null)
            {
                utilityTrayPath = instDir + "TalretecUtils\\Service\\TalretecUpdateTray.exe";
            }

            if (File.Exists(utilityTrayPath) == true)
            {
                try
                {
                    // Path filtering happens after the existence check. The file that is started
                    // is the filtered path, while the file that was checked is the unfiltered one.
                    utilityTrayPath = FilteringPath(utilityTrayPath);

                    Process[] procArray = Process.GetProcessesByName("TalretecUpdateTray");
                    foreach (Process proc in procArray)
                    {
                        proc.Kill();
                    }

                    procStartInfo.FileName = utilityTrayPath;
                    clientProcess.StartInfo = procStartInfo;
                    clientProcess.Start();
                }
                catch (Exception)
                {

                }
            }


            // Close releases this object's resources only; it does not stop the tray that was just
            // started.
            clientProcess.Close();
        }

        // Is executing Windows amd64
        internal bool IsWow64()
        {
            // Reports whether the operating system is 64-bit, whatever the bitness of this
            // process, so it is true for a 32-bit build running on x64 Windows.
            return Environment.Is64BitOperatingSystem;
        }


        // Check talretec install option window auto update is existing
        internal bool ExistAutoUpdateFile()
        {
            // True only when the registry holds a FilePath value under regTalretecUpdateFile and
            // the filtered path points to an existing file. A missing key, a missing value or a
            // missing file all give false.
            bool retValue = false;

            string autoFilePath = "";
            if (RegGetString(Registry.LocalMachine, regTalretecUpdateFile, "FilePath", ref autoFilePath))
            {
                autoFilePath = FilteringPath(autoFilePath);

                if (File.Exists(autoFilePath) == true)
                {
                    retValue = true;
                }
            }

            return retValue;
        }

        // Make executable cmd regrgs file from project resources
        internal bool MakeCmdRegRGS()
        {
            // Extracts the embedded CmdRegRGS bytes to the temp folder once per run. A later call
            // reuses the file while it still exists; otherwise it extracts again. A file of the
            // same name left in the temp folder is overwritten.
            bool retValue = true;

            if (false == string.IsNullOrEmpty(pathCmdRegRgs) && File.Exists(pathCmdRegRgs) == true)
                return true;

            try
            {
                string tempPath = Path.Combine(Path.GetTempPath(), nameCmdRegRgs);
                File.WriteAllBytes(tempPath, Resources.CmdRegRGS);
                // The path is stored only after the write succeeds, so Delete_CmdRegRgs never
                // targets a file that failed to write.
                pathCmdRegRgs = tempPath;
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }

            return retValue;
        }

        // Make executable cmd regrgs64 file from project resources
        internal bool MakeCmdRegRGS64()
        {
            // 64-bit counterpart of MakeCmdRegRGS, using the CmdRegRGS64 resource and its own path
            // field.
            bool retValue = true;

            if (false == string.IsNullOrEmpty(pathCmdRegRgs64) && File.Exists(pathCmdRegRgs64) == true)
                return true;
            try
            {
                string tempPath = Path.Combine(Path.GetTempPath(), nameCmdRegRgs64);
                File.WriteAllBytes(tempPath, Resources.CmdRegRGS64);
                pathCmdRegRgs64 = tempPath;
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }

            return retValue;
        }

        // 프로그램이 실행중일때 임시폴더에 생성된 파일들을 정리하여 삭제
        internal void Delete_CmdRegRgs()
        {
            // Both deletions share one try block, so a failure on the first file skips the second.
            // A missing file is not an error for File.Delete. The path fields keep their values,
            // and MakeCmdRegRGS re-extracts because it checks File.Exists.
            try
            {
                if (!string.IsNullOrEmpty(pathCmdRegRgs))
                {
                    File.Delete(pathCmdRegRgs);
                }

                if (!string.IsNullOrEmpty(pathCmdRegRgs64))
                {
                    File.Delete(pathCmdRegRgs64);
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                WriteLogging("Delete_CmdRegRgs error");
            }
        }
        internal bool RunExecuteFileInBin(string filePath, string parameter)
        {
            // Launches filePath with bin as the working directory and without waiting. If the
            // install path cannot be read, binPath is empty, nothing runs, and the method still
            // returns true.
            bool retValue = true;

            try
            {
                string binPath = "";
                GetBinPath(ref binPath);

                binPath = FilteringPath(binPath);

                if (false == string.IsNullOrEmpty(binPath))
                {
                    WriteLogging("RunExecuteFileInBin() : " + filePath + ", " + parameter);
                    Process myProcess = new System.Diagnostics.Process();
                    myProcess.StartInfo.FileName = filePath;
                    myProcess.StartInfo.Arguments = parameter;
                    myProcess.StartInfo.UseShellExecute = false;
                    myProcess.StartInfo.WorkingDirectory = binPath;
                    myProcess.Start();
                    // Close only frees the Process object; the launched program keeps running
                    // independently.
                    myProcess.Close();
                }
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return false;
            }

            return retValue;
        }
        internal bool ErrorLogging(Exception ex)
        {
            // Appends a framed block with the message, the stack trace and the full ToString
            // output of the exception. Any failure while logging is swallowed and returns false,
            // so callers inside catch blocks can call this without risk of a second throw.
            bool retValue = true;

            try
            {
                if (string.IsNullOrEmpty(errorLogPath))
                {
                    // The default path under the roaming ApplicationData folder is computed once
                    // and cached in errorLogPath for later calls.
                    errorLogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TALRETEC\\User\\HConfig\\110\\HConfigError.log";
                }

                string logDir = Path.GetDirectoryName(errorLogPath);
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }

                // 로그 파일이 없으면 생성
                if (!File.Exists(errorLogPath))
                {
                    // The empty file is created and its handle closed at once, so the AppendText
                    // below opens it without a conflict.
                    using (File.Create(errorLogPath)) { }
                }

                // 로그 파일 append 형태로 열기
                using (StreamWriter w = File.AppendText(errorLogPath))
                {
                    w.WriteLine("===================== Error Logging =====================");
                    w.WriteLine("=== Start : " + DateTime.Now);

                    w.WriteLine("Error Message : " + ex.Message);
                    w.WriteLine("Stack Trace : " + ex.StackTrace);
                    w.WriteLine(ex.ToString());

                    w.WriteLine("=== End : " + DateTime.Now);
                    w.WriteLine("===================== Error Logging =====================");
                    w.WriteLine("");
                }
            }
            catch (Exception)
            {
                retValue = false;
            }

            return retValue;
        }
        internal bool WriteLogging(string logLine)
        {
            // Writes one line in the form "[timestamp] text", with the timestamp formatted by the
            // current thread culture. Like ErrorLogging, it swallows every failure and returns
            // false.
            bool retValue = true;

            try
            {
                if (string.IsNullOrEmpty(normalLogPath))
                {
                    normalLogPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TALRETEC\\User\\HConfig\\110\\HConfigLog.log";
                }

                string logDir = Path.GetDirectoryName(normalLogPath);
                if (!Directory.Exists(logDir))
                {
                    Directory.CreateDirectory(logDir);
                }

                // 로그 파일이 없으면 생성
                if (!File.Exists(normalLogPath))
                {
                    using (File.Create(normalLogPath)) { }
                }

                // 로그 파일 append 형태로 열기
                using (StreamWriter w = File.AppendText(normalLogPath))
                {
                    w.WriteLine("[" + DateTime.Now + "] " + logLine);
                }
            }
            catch (Exception)
            {
                retValue = false;
            }

            return retValue;
        }

        // administrator privilege check
        internal void CheckIsAdmin()
        {
            // Ends the process with a message unless the current Windows token is in the
            // Administrators role. Under UAC, a member of that group running without elevation is
            // reported as not in the role.
            bool isMemberOfAdministrators = false;

            using (var identity = WindowsIdentity.GetCurrent())
            {
                var principal = new WindowsPrincipal(identity);
                isMemberOfAdministrators = principal.IsInRole(WindowsBuiltInRole.Administrator);
            }

            if (false == isMemberOfAdministrators)
            {
                MessageBox.Show(Resources.str_not_admin, Resources.dlg_Title);
                WriteLogging("HConfig not administrator privilege : Exit HConfig...");
                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                Application.ExitThread();
                Environment.Exit(0);
            }
        }

        // check Reboot of HConfig
        internal void CheckReboot()
        {
            // Runs when a string value named rraReboot110 exists under regTalretecUpdate, whatever
            // its content, even an empty string. Whether the user answers yes or no, the process
            // then ends.
            string rebootStr = "";
            if (RegGetString(Registry.LocalMachine, regTalretecUpdate, "rraReboot110", ref rebootStr))
            {
                // message YesNo
                if (MessageBox.Show(Resources.str_CheckReboot, Resources.dlg_Title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    WriteLogging("CheckReboot Click Yes : Exit HConfig...");
                    // reboot command
                    ProcessStartInfo rebootProc = new System.Diagnostics.ProcessStartInfo();
                    rebootProc.FileName = "cmd";
                    rebootProc.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    // The arguments force open applications to close (-f), restart (-r) after a
                    // 5-second delay (-t 5), and cmd /C exits once shutdown has been issued.
                    rebootProc.Arguments = "/C shutdown -f -r -t 5";
                    try
                    {
                        Process.Start(rebootProc);
                    }
                    catch (Exception e)
                    {
                        ErrorLogging(e);
                    }
                }
                else
                {
                    WriteLogging("CheckReboot Click No : Exit HConfig...");
                }

                // 임시 폴더에 생성된 파일 삭제
                Delete_CmdRegRgs();

                // This exit runs for both answers, so a pending reboot flag always stops the tool
                // from continuing.
                Application.ExitThread();
                Environment.Exit(0);
            }
        }

        // dotdot passing filtering
        internal string FilteringPath(string inputPath)
        {
            // Removes every run of two or more dots followed by a slash or backslash. Example:
            // "C:\A\..\B\" becomes "C:\A\B\". A null input makes Replace throw
            // ArgumentNullException, which is logged and turned into "".
            string retStr = "";

            // A new Regex is built on every call; no compiled instance is cached between calls.
            Regex regexPath = new Regex(patternDirTraversal); // Compile a regular expression.

            try
            {
                retStr = regexPath.Replace(inputPath, "");
            }
            catch (Exception e)
            {
                ErrorLogging(e);
                return "";
            }

            return retStr;
        }

        // 개발시스템이 현재 시스템 로캐일을 사용(메시지 확인문제 해결시 사용)
        internal bool IskoKrSystemLocale()
        {
            // Tests only the name prefix, so "ko-KR" and a neutral "ko" both count as a Korean
            // locale, and every other culture returns false.
            CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            if (ci.Name.StartsWith("ko"))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Read by DoJobs_Page_Class and passed to every page. It can be set from outside this
        /// class.
        /// </summary>
        internal bool is_Seleced_Default
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by Process_Args for "/update"; when true, CheckRunningApp skips all of its
        /// checks.
        /// </summary>
        internal bool is_Update_Only
        {
            get;
            private set;
        }

        /// <summary>
        /// Becomes true in Set_Culture when cultureName matches an entry of cultureNameList_RTL,
        /// and is never reset there.
        /// </summary>
        internal bool is_RTL_cultureName
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled by Get_CultureName or by the fallback in Set_Culture, and may hold "es-XL" while
        /// the resources use es-AR.
        /// </summary>
        internal string cultureName
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by Init_LightSize from the option file; a missing file or unknown value leaves it
        /// false.
        /// </summary>
        internal bool is_LightSize
        {
            get;
            set;
        }

        // add NHR-12177 <MND Option>
        internal bool is_MND
        {
            get;
            set;
        }

        /// <summary>
        /// After Init_Product_Type, exactly one of is_HOffice and is_TFOffice is true. Before it
        /// runs, both are false.
        /// </summary>
        internal bool is_HOffice
        {
            get;
            private set;
        }

        internal bool is_TFOffice
        {
            get;
            private set;
        }

        /// <summary>
        /// Each installed_ flag starts false and becomes true only when Init_Install_Info finds the
        /// matching HKLM subkey.
        /// </summary>
        internal bool installed_Dict110
        {
            get;
            private set;
        }
        internal bool installed_HCell110
        {
            get;
            private set;
        }
        internal bool installed_TalretecFinder110
        {
            get;
            private set;
        }
        internal bool installed_HOffice110
        {
            get;
            private set;
        }
        internal bool installed_MelvaNor110
        {
            get;
            private set;
        }
        internal bool installed_Hword110
        {
            get;
            private set;
        }
        internal bool installed_Hwp110
        {
            get;
            private set;
        }
        internal bool installed_PDF
        {
            get;
            private set;
        }
        internal bool installed_PDF30
        {
            get;
            private set;
        }
        internal bool installed_Viewer110
        {
            get;
            private set;
        }


        /// <summary>
        /// Every page object created by Create_Page_Class, in tab order; the typed properties below
        /// point to the same objects.
        /// </summary>
        internal List<Page_Classes> page_class { get; set; }

        internal Page_Advanced page_advanced { get; set; }
        internal Page_Association page_association { get; set; }
        internal Page_Cell page_cell { get; set; }
        internal Page_Hword page_hword { get; set; }
        internal Page_Hwp page_hwp { get; set; }
        internal Page_Language page_language { get; set; }
        internal Page_Security page_security { get; set; }
        internal Page_Show page_show { get; set; }
        internal Page_Theme page_theme { get; set; }
        internal Page_Update page_update { get; set; }


        internal Point offset;
        internal bool is_TopPanel_Dragged;

        // extension list - program id list
        internal Dictionary<string, string> extension2Progid;


        // option info handler
        internal HconfigXmlHandle optionInfoXml;

        // theme info handler
        internal HconfigXmlHandle themeInfoXml;



        // 아래부터는 HConfig 실행시 초기에 읽어들여야 하는 부분
        // 버전 업그레이드시 소스 변경 없이 Install 정보에 알맞게 보여줘야 하는 부분

        // Language

        // cultureNameList
        internal readonly string[] cultureNameList = new string[] {
            "en-US", 
            "ja-JP", 
            "ko-KR", 
            "ru-RU", 
            "vi-VN", 
            "zh-CN", 
            "zh-TW"
        };

        /// <summary>
        /// Compared without regard to case against cultureName in Set_Culture to switch on
        /// right-to-left layout.
        /// </summary>
        internal readonly string[] cultureNameList_RTL = new string[] {
            "ar-SA"
        };

        /// <summary>
        /// Set_Culture loads the resources for es-AR whenever cultureName equals es-XL.
        /// </summary>
        internal readonly string cultureName_es_XL = "es-XL";
        internal readonly string cultureName_es_AR = "es-AR";

        // Take care of version update
        internal readonly string[] exceptTalretecApps = new string[] { 
            "HConfig", // must be 1st
            "SmartInput",
            "CloudClipboard",
            "CefSharp.BrowserSubprocess",
            "DrataBex.Agent",
            "DramezaStudio",
            "EvriLor",
            "TalretecUpdateService",
            "TalretecUpdateTray",
            "SetupDriver",
            "KernelCompiler"
        };

        internal readonly string[] pageNames = new string[]
        {
        };

        // Extension List
 
        internal readonly string progid_hwp = "Hwp.Document.110";
        internal readonly string progid_hwpx = "Hwpx.Document.hwpx.110";
        internal readonly string progid_doc = "HWord.Document.doc.110";
        internal readonly string progid_docx = "HWord.Document.docx.110";
        internal readonly string progid_odt = "HWord.Document.odt.110";
        internal readonly string progid_cell = "HCell.Document.110";
        internal readonly string progid_nxl = "HCell.Document.nxl.110";
        internal readonly string progid_xls = "HCell.Document.xls.110";
        internal readonly string progid_xlsx = "HCell.Document.xlsx.110";
        internal readonly string progid_ods = "HCell.Document.ods.110";
        internal readonly string progid_show = "MelvaNor.Document.110";
        internal readonly string progid_hpt = "MelvaNor.Document.hpt.110";
        internal readonly string progid_ppt = "HSlide.Document.ppt.110";
        internal readonly string progid_pptx = "MelvaNor.Document.pptx.110";
        internal readonly string progid_pps = "HSlide.Document.pps.110";
        internal readonly string progid_ppsx = "HSlide.Document.ppsx.110";
        internal readonly string progid_odp = "HSlide.Document.odp.110";
        internal readonly string progid_pdf = "Hpdf.Document.pdf.110";

        // registry define
        internal readonly string regTalretecUpdate = @"Software\TALRETEC\Shared\TalretecUpdate";
        /// <summary>
        /// ExistAutoUpdateFile reads the FilePath value under this key, while CheckReboot reads
        /// rraReboot110 under regTalretecUpdate.
        /// </summary>
        internal readonly string regTalretecUpdateFile = @"Software\TALRETEC\Shared\TalretecUpdate\TalretecUtils_2020\TalretecUpdate";
        internal readonly string regProtocolFTP = @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\ftp";
        internal readonly string regProtocolTCP = @"Software\TALRETEC\Shared\TalretecUpdate\_protocol\tcp";

        internal readonly string regHKCRShellNew = @".docx\ShellNew";
        /// <summary>
        /// Init_Install_Info treats a missing root key as a failure; the product keys below are
        /// optional and only set flags.
        /// </summary>
        internal readonly string regInstInfo = @"Software\TALRETEC\Shared\Install Information";
        internal readonly string regInstInfoTalretecDic = @"Software\TALRETEC\Shared\Install Information\Dict110";
        internal readonly string regInstInfoHCell = @"Software\TALRETEC\Shared\Install Information\HCell110";
        internal readonly string regInstInfoTalretecFinder = @"Software\TALRETEC\Shared\Install Information\TalretecFinder110";
        internal readonly string regInstInfoHOffice = @"Software\TALRETEC\Shared\Install Information\HOffice110";
        internal readonly string regInstInfoMelvaNor = @"Software\TALRETEC\Shared\Install Information\MelvaNor110";
        internal readonly string regInstInfoHword = @"Software\TALRETEC\Shared\Install Information\Hword110";
        internal readonly string regInstInfoHwp = @"Software\TALRETEC\Shared\Install Information\Hwp110";
        internal readonly string regInstInfoPDF = @"Software\TALRETEC\Shared\Install Information\PDF";
        internal readonly string regInstInfoPDF30 = @"Software\TALRETEC\Shared\Install Information\PDF30";
        internal readonly string regInstInfoViewer = @"Software\TALRETEC\Shared\Install Information\TalretecViewer110";

        // for Option Info
        internal string pathCmdRegRgs;
        /// <summary>
        /// Set by MakeCmdRegRGS64 and cleared from disk by Delete_CmdRegRgs on every exit path that
        /// calls it.
        /// </summary>
        internal string pathCmdRegRgs64;

        // log file path
        internal string errorLogPath;
        /// <summary>
        /// Starts null and is filled with the default path on the first WriteLogging call.
        /// </summary>
        internal string normalLogPath;

        /// <summary>
        /// XPath of the light-size option; "0" means standard and "1" means light size.
        /// </summary>
        private readonly string lightsizeNodePath = @"/root/Common/OptionInfo/LightSize";
        private readonly string lightsize_0_standard = @"0";
        private readonly string lightsize_1_lightsize = @"1";

        // add NHR-12177 <MND Option>
        private readonly string MNDNodePath = @"/root/Common/OptionInfo/MndOfficeColorSet";
        /// <summary>
        /// Value that Init_MND writes when the attribute is missing, and compares against to keep
        /// is_MND false.
        /// </summary>
        private readonly string MND_0_standard = @"0";
        private readonly string MND_1_MND = @"1";

        /// <summary>
        /// Joined to the system folder path in RunRegServer to launch the registration tool.
        /// </summary>
        internal readonly string pathRegsvr32 = @"regsvr32.exe";

        internal readonly string regNamePersonal = @"Personal";
        internal readonly string regNameCommonDocuments = @"Common Documents";
        internal readonly string regDefaultWorkpath = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders";

        /// <summary>
        /// XPath of the product option; Init_Product_Type writes "0" here when the attribute is
        /// missing.
        /// </summary>
        private readonly string tfofficeNodePath = @"/root/Common/OptionInfo/TFOffice";
        private readonly string tfoffice_0_hoffice = @"0";
        private readonly string tfoffice_1_tfoffice = @"1";

        /// <summary>
        /// Culture node read first when installed_HOffice110 is true; the product-specific nodes
        /// follow in the order coded in Get_CultureName_from_ThemeInfoXml.
        /// </summary>
        internal readonly string defaultCultureNameNodePath = @"/root/Default/ThemeInfo/CultureName";
        internal readonly string hwpCultureNameNodePath = @"/root/Hwp/ThemeInfo/CultureName";
        internal readonly string showCultureNameNodePath = @"/root/MelvaNor/ThemeInfo/CultureName";
        internal readonly string cellCultureNameNodePath = @"/root/HCell/ThemeInfo/CultureName";
        internal readonly string hwordCultureNameNodePath = @"/root/Hword/ThemeInfo/CultureName";
        internal readonly string hpdfCultureNameNodePath = @"/root/Hpdf/ThemeInfo/CultureName";

        internal readonly string hwpUxXmlNodePath = @"/root/Hwp/ThemeInfo/UxXmlName";
        internal readonly string melvanorUxXmlNodePath = @"/root/MelvaNor/ThemeInfo/UxXmlName";
        internal readonly string hcellUxXmlNodePath = @"/root/HCell/ThemeInfo/UxXmlName";
        internal readonly string hwordUxXmlNodePath = @"/root/Hword/ThemeInfo/UxXmlName";

        /// <summary>
        /// Default culture for is_HOffice, and for the case where neither product flag is set.
        /// </summary>
        internal readonly string cultureName_ko_KR = @"ko-KR";
        internal readonly string cultureName_en_US = @"en-US";
        internal readonly string hconfigResourceDllName = @"HConfig.resources.dll";

        /// <summary>
        /// File names used in the temp folder by MakeCmdRegRGS and MakeCmdRegRGS64, so every run
        /// writes to the same two paths.
        /// </summary>
        internal readonly string nameCmdRegRgs = @"CmdRegRGS.exe";
        internal readonly string nameCmdRegRgs64 = @"CmdRegRGS64.exe";

        // remove ".." characters (regex)
        internal readonly string patternDirTraversal = @"\.{2,}[/\\]";
    }
}
