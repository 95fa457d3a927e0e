/*
 * Chooses language-specific registry value names, info paths and notice page names, resolves a
 * product's update-info URL, and writes a numeric result code into a semicolon-separated update
 * version string. All three Select methods make the same decision. A NorthAmerica value under the
 * shared execute-option HKLM key forces English. Otherwise the LCID comes from the user-locale key
 * in HKCU, then from the same key in HKLM, then from the OS installed UI culture. GetUpdateInfoUri
 * reads the update XML that XmlManager.addXml has already loaded under updateXmlPath. It keeps any
 * URL it finds in the product's HKLM update key, so later runs can fall back to it.
 */
using System;
using System.Collections;
using System.Globalization;
using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl.Util
{
	/// <summary>
	/// CommonMethods에 대한 요약 설명입니다.
	/// </summary>
	internal class CommonMethods
	{

		// 언어 설정에 따른 레지스트리 값 이름 선택
		// regVal_ProductName - ProductName과 ProductName_Enu
		// regVal_Name        - Name과 Name_Enu
		public static void SelectRegValName(ref string regVal_ProductName, ref string regVal_Name)
		{
			// Log
			UpdateLog.WriteLog(true, string.Format($"DEBUG: Entering CommonMethods.SelectRegValName()..."), UpdateServerResult.OK);

			// 미국 버전인지 확인
			RegistryKey exeOptionKey_LM = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");
			// Only the presence of the NorthAmerica value matters: any data, even 0, selects the
			// English names. A missing key or value leaves this null.
			object exeOptionValue_LM = null;
			if (exeOptionKey_LM != null)
			{
				exeOptionValue_LM = exeOptionKey_LM.GetValue("NorthAmerica");
			}
			// 미국 버전이다
			if (exeOptionValue_LM != null)
			{
				regVal_ProductName = "ProductName_Enu";
				regVal_Name        = "Name_Enu";
				// Returning here skips the locale lookup, so on that edition an HKCU or HKLM LCID
				// of 1042 still yields the English names.
				return;
			}


			// 사용자 키
			RegistryKey valKey_CU = Registry.CurrentUser.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");
			// 로컬 머신 키
			RegistryKey valKey_LM = Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");

			// HKCU wins over HKLM: with HKCU LCID 1042 and HKLM LCID 1033 the method picks 1042.
			// The installed UI culture is used only when neither key holds an LCID value.
			object valData_CU = null;
			object valData_LM = null;
			CultureInfo currentUserCulture = System.Globalization.CultureInfo.InstalledUICulture;

			if (valKey_CU != null)
			{
				valData_CU = valKey_CU.GetValue("LCID");
			}

			if (valKey_LM != null)
			{
				valData_LM = valKey_LM.GetValue("LCID");
			}

			// LCID 구하기
			int valData = 0;
			// 키 정보가 둘다 없으면
			if (valData_CU == null && valData_LM == null)
			{
				// UI 언어설정 구하기
				valData=  currentUserCulture.LCID;
			}
			// CU의 키 정보가 있음
			else if (valData_CU != null)
			{
				// The cast expects the LCID to be stored as a DWORD, which GetValue returns as a
				// boxed int.
				valData=  (int)valData_CU;
			}
			// LM의 키 정보가 있음
			else if (valData_LM != null)
			{
				valData= (int)valData_LM;
			}

			// 비교
			switch (valData)
			{
				//ENU
				case 1033:
					regVal_ProductName = "ProductName_Enu";
					regVal_Name = "Name_Enu";
					break;

				//KOR
				case 1042:
				// 1042 shares the default branch, so the plain names are used for 1042 and for
				// every LCID other than 1033, e.g. 1041.
				default:
					regVal_ProductName = "ProductName";
					regVal_Name = "Name";
					break;
			}
		}


		// 언어 설정에 따른 업데이트 정보 경로 선택
		//               update_en 과 update
		public static string SelectInfoUriLanguage(string infoUriPath)
		{
			// Uses the same LCID order as SelectRegValName but the opposite default: only 1042
			// keeps the path as given, and every other LCID switches it to the English path.
			UpdateLog.WriteLog(true, string.Format($"DEBUG: Entering CommonMethods.SelectInfoUriLanguage()..."), UpdateServerResult.OK);
			// 미국 버전인지 확인
			RegistryKey exeOptionKey_LM = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");
			object exeOptionValue_LM = null;
			if (exeOptionKey_LM != null)
			{
				exeOptionValue_LM = exeOptionKey_LM.GetValue("NorthAmerica");
			}
			// 미국 버전이다
			if (exeOptionValue_LM != null)
			{
				// The guard keeps an already English path from becoming update_en_en, since
				// Replace would also match the update inside update_en.
				if (!infoUriPath.Contains("update_en"))
				{
					// Replace changes every occurrence, e.g. "/update/info/update.html" becomes
					// "/update_en/info/update_en.html".
					infoUriPath = infoUriPath.Replace("update", "update_en");
				}
			}
			else
			{
				// 사용자 키
				RegistryKey valKey_CU = Registry.CurrentUser.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");
				// 로컬 머신 키
				RegistryKey valKey_LM = Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");

				object valData_CU = null;
				object valData_LM = null;
				CultureInfo currentUserCulture = System.Globalization.CultureInfo.InstalledUICulture;

				if (valKey_CU != null)
				{
					valData_CU = valKey_CU.GetValue("LCID");
				}

				if (valKey_LM != null)
				{
					valData_LM = valKey_LM.GetValue("LCID");
				}

				// LCID 구하기
				int valData = 0;
				// 키 정보가 둘다 없으면
				if (valData_CU == null && valData_LM == null)
				{
					// UI 언어설정 구하기
					valData = currentUserCulture.LCID;
				}
				// CU의 키 정보가 있음
				else if (valData_CU != null)
				{
					valData = (int)valData_CU;
				}
				// LM의 키 정보가 있음
				else if (valData_LM != null)
				{
					valData = (int)valData_LM;
				}

				// 비교
				switch (valData)
				{
					//KOR
					case 1042:
						break;

					//ENU
					case 1033:
					// 1033 and any other LCID except 1042, e.g. 2057, take the English path.
					default:
						if (!infoUriPath.Contains("update_en"))
						{
							infoUriPath = infoUriPath.Replace("update", "update_en");
						}
						break;
				}
			}

			return infoUriPath;
		}



		// 언어 설정에 따른 공지 페이지 선택
		//               index_en 과 index
		public static string SelectFrontNoticeLanguage(string frontNotice)
		{
			// 미국 버전인지 확인
			RegistryKey exeOptionKey_LM = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");
			// Mirrors SelectInfoUriLanguage with index in place of update: the NorthAmerica value
			// or any LCID but 1042 selects index_en.
			object exeOptionValue_LM = null;
			if (exeOptionKey_LM != null)
			{
				exeOptionValue_LM = exeOptionKey_LM.GetValue("NorthAmerica");
			}
			// 미국 버전이다
			if (exeOptionValue_LM != null)
			{
				if (!frontNotice.Contains("index_en"))
				{
					// Example: "notice/index.html" becomes "notice/index_en.html"; a name that
					// already holds index_en is returned unchanged.
					frontNotice = frontNotice.Replace("index", "index_en");

				}
			}
			else
			{
				// 사용자 키
				RegistryKey valKey_CU = Registry.CurrentUser.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");
				// 로컬 머신 키
				RegistryKey valKey_LM = Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Global Settings\\13.0\\User Locales");

				object valData_CU = null;
				object valData_LM = null;
				CultureInfo currentUserCulture = System.Globalization.CultureInfo.InstalledUICulture;

				if (valKey_CU != null)
				{
					valData_CU = valKey_CU.GetValue("LCID");
				}

				if (valKey_LM != null)
				{
					valData_LM = valKey_LM.GetValue("LCID");
				}

				// LCID 구하기
				int valData = 0;
				// 키 정보가 둘다 없으면
				if (valData_CU == null && valData_LM == null)
				{
					// UI 언어설정 구하기
					valData = currentUserCulture.LCID;
				}
				// CU의 키 정보가 있음
				else if (valData_CU != null)
				{
					valData = (int)valData_CU;
				}
				// LM의 키 정보가 있음
				else if (valData_LM != null)
				{
					valData = (int)valData_LM;
				}

				// 비교
				switch (valData)
				{
					//KOR
					case 1042:
						// Only LCID 1042 leaves the notice name as passed in.
						break;

					//ENU
					case 1033:
					default:
						if (!frontNotice.Contains("index_en"))
						{
							frontNotice = frontNotice.Replace("index", "index_en");
						}
						break;
				}
			}
			return frontNotice;
		}


		// infoUriPath 구하기
		public static void GetUpdateInfoUri(string updateXmlPath, string product, ArrayList installedList, ref string infoUriPath)
		{
			UpdateLog.WriteLog(true, string.Format($"DEBUG: Entering CommonMethods.GetUpdateInfoUri()..."), UpdateServerResult.OK);
			// The dummy product has no info entry of its own, so the loop below substitutes a real
			// installed product before the XML lookup.
			string talretecUtilProductName = Constants.TalretecUtils_RegName;

			// "TalretecUtils"인 경우 순서 상관없이 "TalretecUtils" 는 설치된 엔진 표시를 위한 "더미(Dummy)" 엔진입니다.
			// : 설치된 엔진만 표시해 주는 로직에 의해, 설치된 엔진에서 "Dummy" 버전을 참조하자...
			if (product == talretecUtilProductName)
			{
				string setupName = string.Empty;
				string localname = string.Empty;

				foreach (UpdateItem item in installedList)
				{
					// Only items whose update version equals the version read from RegistryConfig
					// are candidates; the first of them that is not the dummy product is used.
					if (item.GetUpdateVersion() != RegistryConfig.Get_Product_Update_Version()) continue;

					localname = item.GetProduct();

					if (localname != talretecUtilProductName)
					{
						setupName = localname;
						break;
					}
				}

				if (setupName != string.Empty)
				{
					product = setupName;
				}
				else
				{
					// Reached when installedList is empty or holds only the dummy product or items
					// of another update version; a fixed product name is used instead.
					product = "HOffice90_Viewer";		// NOTE: TalretecUtils 보다는 HOffice90_Viewer가 더 정당한 대답이다.
				}
			}

			// getAttribute returns an empty string when the document was not loaded, the node is
			// missing or the node has no URL attribute, and that empty result selects the registry
			// fallback below.
			infoUriPath = XmlManager.getAttribute("Main/UpdateInfoPath/" + product, "URL", updateXmlPath);

			RegistryKey localPath = null;
			if (infoUriPath != string.Empty)
			{
				// A found URL is written to the product's HKLM update key, so a later run whose
				// XML lacks the entry can still read it back.
				RegistryConfig.OpenWriteUpdateHKLM(ref localPath, product);
				if (localPath != null)
				{
					// write updateInfoUrl to product registry
					localPath.SetValue("UpdateInfoUrl", infoUriPath, RegistryValueKind.String);
				}
			}
			else
			{
				object obj = null;

				UpdateLog.WriteLog(true, string.Format($"DEBUG: in CommonMethods.GetUpdateInfoUri(). 4"), UpdateServerResult.OK);
				if (RegistryConfig.OpenUpdateHKLM(ref localPath, product))
				{
					obj = localPath.GetValue("UpdateInfoUrl");
				}

				UpdateLog.WriteLog(true, string.Format($"DEBUG: in CommonMethods.GetUpdateInfoUri(). 4.1"), UpdateServerResult.OK);
				// If the registry has no non-empty value either, infoUriPath stays the empty
				// string returned by getAttribute.
				if (obj != null && obj.ToString() != string.Empty)
					infoUriPath = obj.ToString();
			}
		}

		/// <summary>
		/// Replaces the third field of a three-field semicolon string with the numeric code of res.
		/// Null, empty or differently shaped input is returned as it came.
		/// </summary>
		public static string InsertErrCode(UpdateServerResult res, string UpdateVersion)
		{
			string updateError = "";
			string newUpdateVersion = "";

			if (UpdateVersion == null || UpdateVersion == string.Empty)
			{
				return UpdateVersion;
			}
			else
			{
				try
				{
					string[] dataSplit = UpdateVersion.Split(new char[] { ';' });

					// Example: "a;b" or "a;b;c;d" is returned untouched.
					if (dataSplit.Length != 3)
					{
						return UpdateVersion;
					}

					// OK and OK_Terminate both map to 0, the two FTP failures share 11, and any
					// result not listed falls through to 1.
					switch (res)
					{
						case UpdateServerResult.OK:
						case UpdateServerResult.OK_Terminate:
							updateError = "0";
							break;
						case UpdateServerResult.Error_Cannot_Apply_Cabinet:
							updateError = "2";
							break;
						case UpdateServerResult.Error_Cannot_Apply_Copy:
							updateError = "3";
							break;
						case UpdateServerResult.Error_Cannot_Apply_Delta:
							updateError = "4";
							break;
						case UpdateServerResult.Error_Cannot_Create_Update_Engnie:
							updateError = "5";
							break;
						case UpdateServerResult.Error_Cannot_Download_File:
							updateError = "6";
							break;
						case UpdateServerResult.Error_Cannot_Download_MainFile:
							updateError = "7";
							break;
						case UpdateServerResult.Error_Dissconnect_Network:
							updateError = "8";
							break;
						case UpdateServerResult.Error_Excute_IExplore:
							updateError = "9";
							break;
						case UpdateServerResult.Error_Cannot_Extract_Cabinet:
							updateError = "10";
							break;
						case UpdateServerResult.Error_Fail_FTP_Host:
						case UpdateServerResult.Error_Fail_FTP_Protocol_Initialize:
							updateError = "11";
							break;
						case UpdateServerResult.Error_Invalid_Download_Path:
							updateError = "12";
							break;
						case UpdateServerResult.Error_Invalid_Xml_Config:
							updateError = "13";
							break;
						case UpdateServerResult.Error_Invalid_Local_Path:
							updateError = "14";
							break;
						case UpdateServerResult.Error_No_Cabinet_File:
							updateError = "15";
							break;
						case UpdateServerResult.Error_No_Exist_Extern_Execute_File:
							updateError = "16";
							break;
						case UpdateServerResult.Error_Not_Enough_Diskspace:
							updateError = "17";
							break;
						case UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File:
							updateError = "18";
							break;
						case UpdateServerResult.Error_Unknown_Update_Server:
							updateError = "19";
							break;
						case UpdateServerResult.Error_Invalid_Digital_Signature:
							updateError = "20";
							break;
						case UpdateServerResult.Error_Cannot_Connect_Network:
							updateError = "21";
							break;
						case UpdateServerResult.Error_UserAbort:
							updateError = "22";
							break;
						case UpdateServerResult.NO_Complete:
							updateError = "23";
							break;
						case UpdateServerResult.Not_Set:
							updateError = "24";
							break;
						case UpdateServerResult.Error_Cannot_Apply_Delta_After_Delete:
							updateError = "25";
							break;
						case UpdateServerResult.Error_No_Exit_Update_Target:
							updateError = "26";
							break;

						default:
							updateError = "1";
							break;
						
					}
					
					// Example: "a;b;c" with Error_Cannot_Apply_Copy becomes "a;b;3"; the old third
					// field is discarded.
					newUpdateVersion = dataSplit[0] + ";" + dataSplit[1] + ";" + updateError;
				}
				catch
				{
					// Any exception here returns the input string unchanged.
					newUpdateVersion = UpdateVersion;
				}
				return newUpdateVersion;
			}
		}
		

	}
}
