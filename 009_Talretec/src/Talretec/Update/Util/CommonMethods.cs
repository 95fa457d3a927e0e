/*
 * Chooses language-specific registry value names, update-info URLs and notice file names, resolves
 * each product's update info URL, and builds result strings for the updater. The three Select
 * methods make the same decision. A NorthAmerica value under ExecuteOption130 in HKLM forces the
 * North America branch. Otherwise the LCID is taken from the HKCU User Locales key, then the HKLM
 * one, then the installed UI culture. GetUpdateInfoUri reads from a document that XmlManager must
 * already have loaded under updateXmlPath, and it caches what it finds in HKLM through
 * RegistryConfig. InsertErrCode rewrites the third field of a semicolon-separated version string
 * with a numeric result code.
 */
using System;
using System.IO;
using Microsoft.Win32;
using EvreRio;
using System.Collections;
using System.Security.Permissions;
using System.Xml;
using System.Globalization;

namespace Talretec.Update.Util
{
	//======================================================
	//	Class   : CommonMethods
	//	Name    : 공통 함수 모음
	//======================================================
	class CommonMethods
	{
		/// <summary>
		/// HOffice90을 위한 1차 처리
		/// HKCU의 값이 있으면 우선, 없으면 HKLM의 값에 따라 레지스트리를 Open하여
		/// LCID 를 확보하여 영어면 en인것을 선택한다.
		/// </summary>
		/// <param name="regVal_ProductName">레지스트리의 ProductName의 값</param>
		/// <param name="regVal_Name">레지스트리의 Name의 값</param>
		public static void SelectRegValName(ref string regVal_ProductName, ref string regVal_Name)
		{
			UpdateLog.WriteLog(true, string.Format("DEBUG: Entering CommonMethods.SelectRegValName()..."), UpdateServerResult.OK);

			RegistryKey regKey1 = null;
			object obj1 = null;
			// Only the presence of the NorthAmerica value matters here; its data is never read, so
			// a value of any type or content selects the _Enu names.
			regKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");

			if (regKey1 != null) {
				obj1 = regKey1.GetValue("NorthAmerica");
			}
			if (obj1 != null) {
				// North America
				regVal_ProductName = "ProductName_Enu";
				regVal_Name = "Name_Enu";
				return;
			}

			// HKCU is read before HKLM so a per-user locale overrides the machine-wide one, and
			// either key may be absent.
			RegistryKey regKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");
			RegistryKey regKey3 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");

			object obj2 = null;
			object obj3 = null;

			CultureInfo cul = System.Globalization.CultureInfo.InstalledUICulture;

			if (regKey2 != null)
			{
				obj2 = regKey2.GetValue("LCID");
			}
			if (regKey3 != null)
			{
				obj3 = regKey3.GetValue("LCID");
			}

			// The order of precedence is the HKCU LCID, then the HKLM LCID, then the installed UI
			// culture. The casts below unbox to int, so an LCID stored as anything other than a
			// DWORD throws InvalidCastException, which this method does not catch.
			int LCID = 0;
			if (obj2 == null && obj3 == null)
			{
				LCID = cul.LCID;
			}
			else if (obj2 != null)
			{
				LCID = (int)obj2;
			}
			else if (obj3 != null)
			{
				LCID = (int)obj3;
			}

			// Only the 1033 case yields the _Enu names; 1042 and every other LCID get the
			// unsuffixed ProductName and Name.
			switch (LCID)
			{
				case 1033:
					// North America
					regVal_ProductName = "ProductName_Enu";
					regVal_Name = "Name_Enu";
					break;
				case 1042:
					// Koera
					regVal_ProductName = "ProductName";
					regVal_Name = "Name";
					break;
				default:
					regVal_ProductName = "ProductName";
					regVal_Name = "Name";
					break;
			}
		}

		/// <summary>
		/// HOffice90을 위한 2차 처리
		/// 추가 : 가져온 infoUri의 값 중에 North America면 infoUri를 en으로 바꾼다.
		/// HKCU의 값이 있으면 우선, 없으면 HKLM의 값에 따라 레지스트리를 Open하여
		/// LCID 를 확보하여 영어면 en인것을 선택한다.
		/// </summary>
		/// <param name="infoUriPath">업데이트 정보 경로</param>
		public static string SelectInfoUriLanguage(string infoUriPath)
		{
			UpdateLog.WriteLog(true, string.Format("DEBUG: Entering CommonMethods.SelectInfoUriLanguage()..."), UpdateServerResult.OK);

			RegistryKey regKey1 = null;
			object obj1 = null;
			regKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");

			if (regKey1 != null)
			{
				obj1 = regKey1.GetValue("NorthAmerica");
			}
			// The same NorthAmerica and LCID decision as in SelectRegValName, but applied to a URL
			// string instead of output value names.
			if (obj1 != null)
			{
				// North America
				if (infoUriPath.Contains("update_en") == false)
				{
					infoUriPath = infoUriPath.Replace("update", "update_en");
				}
				return infoUriPath;
			}

			RegistryKey regKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");
			RegistryKey regKey3 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");

			object obj2 = null;
			object obj3 = null;

			CultureInfo cul = System.Globalization.CultureInfo.InstalledUICulture;

			if (regKey2 != null)
			{
				obj2 = regKey2.GetValue("LCID");
			}
			if (regKey3 != null)
			{
				obj3 = regKey3.GetValue("LCID");
			}

			int LCID = 0;
			if (obj2 == null && obj3 == null)
			{
				LCID = cul.LCID;
			}
			else if (obj2 != null)
			{
				LCID = (int)obj2;
			}
			else if (obj3 != null)
			{
				LCID = (int)obj3;
			}

			// Unlike SelectRegValName, here only 1042 keeps the path unchanged; 1033 and all other
			// LCIDs get the update_en form.
			switch (LCID)
			{
				case 1033:
					// North America
					if (infoUriPath.Contains("update_en") == false)
					{
						infoUriPath = infoUriPath.Replace("update", "update_en");
					}
					break;
				case 1042:
					// Koera
					break;
				default:
					if (infoUriPath.Contains("update_en") == false)
					{
						infoUriPath = infoUriPath.Replace("update", "update_en");
					}
					break;
			}
			return infoUriPath;
		}
		/// <summary>
		/// HOffice90을 위한 3차 처리
		/// 추가 : 공지 사항의 index.html을 영어면 index_en.html로 변환하는 처리
		/// </summary>
		/// <param name="frontNotice">현재 화일경로</param>
		/// <returns>변환된 화일 명칭</returns>
		public static string SelectFrontNoticeLanguage(string frontNotice)
		{
			RegistryKey regKey1 = null;
			object obj1 = null;
			regKey1 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");

			if (regKey1 != null)
			{
				obj1 = regKey1.GetValue("NorthAmerica");
			}
			if (obj1 != null)
			{
				// North America
				if (frontNotice.Contains("index_en") == false)
				{
					frontNotice = frontNotice.Replace("index", "index_en");
				}
				return frontNotice;
			}

			RegistryKey regKey2 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");
			RegistryKey regKey3 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");

			object obj2 = null;
			object obj3 = null;

			CultureInfo cul = System.Globalization.CultureInfo.InstalledUICulture;

			if (regKey2 != null)
			{
				obj2 = regKey2.GetValue("LCID");
			}
			if (regKey3 != null)
			{
				obj3 = regKey3.GetValue("LCID");
			}

			int LCID = 0;
			if (obj2 == null && obj3 == null)
			{
				LCID = cul.LCID;
			}
			else if (obj2 != null)
			{
				LCID = (int)obj2;
			}
			else if (obj3 != null)
			{
				LCID = (int)obj3;
			}

			// Only 1042 keeps index; every other LCID gets index_en, and a name that already
			// contains index_en is returned as is.
			switch (LCID)
			{
				case 1033:
					// North America
					if (frontNotice.Contains("index_en") == false)
					{
						frontNotice = frontNotice.Replace("index", "index_en");
					}
					break;
				case 1042:
					// Koera
					break;
				default:
					if (frontNotice.Contains("index_en") == false)
					{
						frontNotice = frontNotice.Replace("index", "index_en");
					}
					break;
			}
			return frontNotice;
		}

		/// <summary>
		/// Resolves the update info URL for product by reading the URL attribute of
		/// Main/UpdateInfoPath/&lt;product&gt; from the XmlManager document keyed by updateXmlPath.
		/// A found URL is stored in HKLM as UpdateInfoUrl; when the document yields nothing, the
		/// stored value is used instead. infoUriPath ends up empty when both sources are empty.
		/// </summary>
		public static void GetUpdateInfoUri(string updateXmlPath, string product, ArrayList installedList, ref string infoUriPath)
		{
			UpdateLog.WriteLog(true, string.Format("DEBUG: Entering CommonMethods.GetUpdateInfoUri()..."), UpdateServerResult.OK);

			// The utils product borrows the entry of the first installed item that has the current
			// update version and is not the utils product itself. If no such item exists, it uses
			// HOffice90_Viewer.
			if (product == RegistryConfig.Get_TalretecUtils_RegName())
			{
				string tempProduct = string.Empty;
				string tempProduct1 = string.Empty;
				foreach (UpdateItem item in installedList)
				{
					if (item.GetUpdateVersion() != RegistryConfig.Get_Product_Update_Version())
					{
						continue;
					}
					tempProduct1 = item.GetProduct();

					if (tempProduct1 != RegistryConfig.Get_TalretecUtils_RegName())
					{
						tempProduct = tempProduct1;
						break;
					}
				}
				if (tempProduct != string.Empty)
				{
					product = tempProduct;
				}
				else
				{
					product = "HOffice90_Viewer";
				}
			}

			// getAttribute returns an empty string when the document isn't loaded, the node is
			// missing or the attribute is absent, so all of these cases take the registry fallback
			// below.
			infoUriPath = XmlManager.getAttribute("Main/UpdateInfoPath/" + product, "URL", updateXmlPath);

			RegistryKey hklmRegKey = null;
			if (infoUriPath != string.Empty)
			{
				// The registry copy serves later runs whose XML lacks this entry; the write is
				// skipped when the key cannot be opened.
				RegistryConfig.OpenWriteUpdateHKLM(ref hklmRegKey, product);
				if (hklmRegKey != null)
				{
					hklmRegKey.SetValue("UpdateInfoUrl", infoUriPath, RegistryValueKind.String);
				}
			}
			else
			{
				object value = null;

				UpdateLog.WriteLog(true, string.Format("DEBUG: in CommonMethods.GetUpdateInfoUri(). 4"), UpdateServerResult.OK);

				if (RegistryConfig.OpenUpdateHKLM(ref hklmRegKey, product))
				{
					value = hklmRegKey.GetValue("UpdateInfoUrl");
				}

				UpdateLog.WriteLog(true, string.Format("DEBUG: in CommonMethods.GetUpdateInfoUri(). 4.1"), UpdateServerResult.OK);

				// A stored empty string is treated like no value, which leaves infoUriPath empty.
				if (value != null && value.ToString() != string.Empty)
				{
					infoUriPath = value.ToString();
				}
			}
		}

		/// <summary>
		/// Replaces the third semicolon-separated field of UpdateVersion with a numeric code for
		/// res. For example, App;1.0;0 with Error_Cannot_Download_File gives App;1.0;6. Null or
		/// empty input, or a string without exactly three fields, is returned unchanged.
		/// </summary>
		public static string InsertErrCode(UpdateServerResult res, string UpdateVersion)
		{
			string errCode = "";
			string tmpVer = "";

			if ( (UpdateVersion == null) || (UpdateVersion == string.Empty)) {
				return UpdateVersion;
			}

			try
			{
				string[] appNameVer = UpdateVersion.Split(';');
				if(appNameVer.Length != 3)
				{
					return UpdateVersion;
				}

				// OK and OK_Terminate both map to 0, the two FTP errors share 11, and any result
				// not listed maps to 1.
				switch (res)
				{
					case UpdateServerResult.OK: // : Update Succeed
					case UpdateServerResult.OK_Terminate: // : Update Succeed Terminate
						errCode = "0";
						break;
					case UpdateServerResult.Error_Cannot_Apply_Cabinet: // : Error - Cannot Apply
						errCode = "2";
						break;
					case UpdateServerResult.Error_Cannot_Apply_Copy: // : Error - Cannot Apply
						errCode = "3";
						break;
					case UpdateServerResult.Error_Cannot_Apply_Delta: // : Error - Cannot Apply
						errCode = "4";
						break;
					case UpdateServerResult.Error_Cannot_Create_Update_Engnie: // : Error - Cannot Create Updatex  
						errCode = "5";
						break;
					case UpdateServerResult.Error_Cannot_Download_File: // : Error - Cannot Download
						errCode = "6";
						break;
					case UpdateServerResult.Error_Cannot_Download_MainFile: // : Error - Cannot Download Main File
						errCode = "7";
						break;
					case UpdateServerResult.Error_Dissconnect_Network: // : Error - Dissconnect Network
						errCode = "8";
						break;
					case UpdateServerResult.Error_Excute_IExplore: // : Error - Execute Internet Explore
						errCode = "9";
						break;
					case UpdateServerResult.Error_Cannot_Extract_Cabinet: // : Error - Cannot Extract
						errCode = "10"; //Suppoter_Install_CanStartInstall 에서 로그로 판정하기 위해서 추가
						break;
					case UpdateServerResult.Error_Fail_FTP_Host: // : Error - FTP can't connection
					case UpdateServerResult.Error_Fail_FTP_Protocol_Initialize: // : Error - Fail FTP Protocol Initialize
						errCode = "11";
						break;
					case UpdateServerResult.Error_Invalid_Download_Path: // : Error - Invalid Download Path
						errCode = "12";
						break;
					case UpdateServerResult.Error_Invalid_Xml_Config: // : Error - Invalid Xml Config
						errCode = "13";
						break;
					case UpdateServerResult.Error_Invalid_Local_Path:
						errCode = "14";
						break;
					case UpdateServerResult.Error_No_Cabinet_File:
						errCode = "15";
						break;
					case UpdateServerResult.Error_No_Exist_Extern_Execute_File:
						errCode = "16";
						break;
					case UpdateServerResult.Error_Not_Enough_Diskspace:
						errCode = "17";
						break;
					case UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File:
						errCode = "18";
						break;
					case UpdateServerResult.Error_Unknown_Update_Server:
						errCode = "19";
						break;
					case UpdateServerResult.Error_Invalid_Digital_Signature:
						errCode = "20";
						break;
					case UpdateServerResult.Error_Cannot_Connect_Network:
						errCode = "21";
						break;
					case UpdateServerResult.Error_UserAbort:
						errCode = "22";
						break;
					case UpdateServerResult.NO_Complete:
						errCode = "23";
						break;
					case UpdateServerResult.Not_Set:
						errCode = "24";
						break;
					case UpdateServerResult.Error_Cannot_Apply_Delta_After_Delete:
						errCode = "25";
						break;
					case UpdateServerResult.Error_No_Exit_Update_Target:
						errCode = "26";
						break;
					default:
						errCode = "1";
						break;
				}
				// The old third field is discarded; the first two fields are kept verbatim.
				tmpVer = appNameVer[0] + ";" + appNameVer[1] + ";" + errCode;
			}
			catch
			{
				// Any exception returns the input unchanged rather than a partial result.
				tmpVer = UpdateVersion;
			}

			return tmpVer;
		}
	}
}
