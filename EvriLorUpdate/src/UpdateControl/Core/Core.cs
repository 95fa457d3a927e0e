/*
 * Decides which installed products and external packages need an update, and prepares a filter for
 * each one. CoreCommon reads installed products from the update registry key and asks the update
 * server for each product's project and delta versions. It then downloads the product's cab into a
 * per-product temp folder and builds a filter from the cab's XML. CoreResearch drives this: it
 * checks the abort state, runs the version check, drops products the server rejects, then builds
 * and prepares a filter for each outdated item and collects items with work into PackageList. It
 * relies on a protocol given through SetProtocol, whose CDN and key are set before each download
 * or Prepare.
 */
using System;
using System.Collections;
using System.Windows;
using Microsoft.Win32;
using EvriLor.Update.UpdateControl.Util;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Filter.Delta;
using EvriLor.Update.UpdateControl.Filter.External;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Patch;
using Talretec.Update.External;

namespace EvriLor.Update.UpdateControl.Core
{
	/// <summary>
	/// Shared steps for the update check: registry reading, the abort prompt, filter creation and
	/// the per-product version comparison.
	/// </summary>
	internal class CoreCommon
	{
		static readonly string DOWNLOAD_LISTCAB_FILENAME = "hupdate.cab";
		static readonly string FILEEXT_CAB = ".cab";

		#region 멤버 변수
		private string m_configPath = string.Empty;
		#endregion

		/// <summary>
		/// Builds one UpdateItem per subkey of the update key under HKLM and leaves out subkeys
		/// whose Initialize returns false. If the key is not opened, the result is an empty list,
		/// not null.
		/// </summary>
		protected ArrayList GetInstalledInfo()
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreCommon.GetInstalledInfo()", UpdateServerResult.OK);
			ArrayList retVal = new ArrayList();

			RegistryKey reg = null;
			RegistryConfig.OpenUpdateHKLM(ref reg);
			// OpenUpdateHKLM fills reg through ref, so reg is tested for null before subkeys are
			// read or the key is closed.
			if (reg != null)
			{
				UpdateLog.WriteLog(true, "DEBUG: Process CoreCommon.GetInstalledInfo() reg != null", UpdateServerResult.OK);
				foreach (string name in reg.GetSubKeyNames())
				{
					UpdateItem item = new UpdateItem();
					if (item.Initialize(name))
					{
						retVal.Add(item);
					}
				}

				reg.Close();
			}
			UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.GetInstalledInfo()", UpdateServerResult.OK);
			return retVal;
		}

		/// <summary>
		/// Returns true when the run must stop. While the step is Abort, the user is asked once to
		/// confirm; the answer is remembered in IsAlreadyAbortCheck so later calls do not ask
		/// again.
		/// </summary>
		protected bool IsAbortedRun()
		{
			if (UpdatePage.CurrentUpdateStep == UpdatePage.UpdateStepEnum.Abort)
			{
				if (!UpdatePage.IsAlreadyAbortCheck)
				{
					if (NoticeMsgBox.ButtonType.OK == UpdatePage.MsgDialog(UpdateServerResult.UserAbortCheck))
					{
						// 로그기록
						UpdateLog.WriteLog("[Abort]", "Abort");
						UpdatePage.IsAlreadyAbortCheck = true;
						return true;
					}
					else
					{
						// Cancelling the dialog restores the saved step, so the run goes on and
						// this call returns false.
						UpdatePage.CurrentUpdateStep = UpdatePage.UpdateStepSave;
					}
				}
				else
				{
					// Once the abort was confirmed, every later check stops at once without a
					// dialog, so each stage of the same run quits quietly.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Overloads for callers that do not need the cab path; the path is written to a local and
		/// dropped.
		/// </summary>
		protected FilterInterface CreateFilter(ProtocolBase protocol, UpdateItem item)
		{
			string dummy = string.Empty;
			return CreateFilter(protocol, item, out dummy);
		}

		protected FilterInterface CreateFilter(ProtocolBase protocol, ExternalItem item)
		{
			string dummy = string.Empty;
			return CreateFilter(protocol, item, out dummy);
		}

		// 업데이트 서버에서 데이터를 다운받아 각각의 제품에 맞는 FilterInterface를 생성해준다.
		public FilterInterface CreateFilter(ProtocolBase protocol, UpdateItem item, out string path)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreCommon.CreateFilter()", UpdateServerResult.OK);
			// 임시 저장 폴더를 먼저 지정한 이유는 ConfigFilter에서 다운받을 cab 파일을
			// m_configPath를 조합해서 만들어내고 지정한 cab 파일을 이 m_configPath에 접근해서
			// 다운로드시키게 되므로 먼저 폴더를 만들어주고 필터를 만들어줘야 한다.
			string tempPath = Path.GetDownloadTempPath();
			// With product ABC, tempPath becomes the temp root plus ABC, and path becomes that
			// folder plus ABC.cab, so each product downloads into its own folder.
			Path.AddBackslash(ref tempPath);
			tempPath += item.GetProduct();
			path = tempPath;
			Path.AddBackslash(ref path);
			path += item.GetProduct() + FILEEXT_CAB;

			UpdateServerResult ret = UpdateServerResult.Not_Set;

			// The folder must exist before DownloadFile writes the cab into it.
			Path.MakeDirectory(tempPath);

			// DownloadFile uses the CDN and key held by the protocol, so both are set from the
			// item first; they stay set for later protocol calls.
			protocol.SetCDN(item.GetCDN());
			protocol.SetKey(item.GetKey());
			UpdateLog.WriteLog(true, "DEBUG: Process CoreCommon.CreateFilter() downloadfile " + item.GetProduct() + FILEEXT_CAB, UpdateServerResult.OK);
			ret = protocol.DownloadFile(item.GetProduct() + FILEEXT_CAB, path);

			// 다운로드 실패시 리턴
			if (ret != UpdateServerResult.OK)
			{
				UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.CreateFilter() ", ret);
				return null; 
			}

			// The key is read back from the protocol and used to register the downloaded cab with
			// XmlManager, which the attribute lookup below reads by path.
			string key = protocol.GetKey();
			UpdateLog.WriteLog(true, "DEBUG: Process CoreCommon.CreateFilter() addXml " + path, UpdateServerResult.OK);
			XmlManager.addXml(path, key);
			/*
			필터 작업
			*/
			FilterInterface filter = null;
			// Only a Version attribute of 130 gives a ConfigFilterDelta; any other number leaves
			// filter null, which is still stored on the item and returned. int.Parse throws if the
			// attribute is not an integer.
			if (int.Parse(XmlManager.getAttribute("Main/VersionInfo", "Version", path)) == 130)
			{
				filter = new ConfigFilterDelta(tempPath, path, item.GetProduct(), item.IsNewRelease());
			}
			// Overwrites whatever filter the item had before, including with null.
			item.SetFilter(filter);
			UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.CreateFilter()", UpdateServerResult.OK);
			return filter;
		}

		/// <summary>
		/// Same layout as the UpdateItem overload, keyed by package name, but no version attribute
		/// is read: after a successful download a ConfigFilterExternal is always built and stored
		/// on the item.
		/// </summary>
		public FilterInterface CreateFilter(ProtocolBase protocol, ExternalItem item, out string path)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreCommon.CreateFilter()", UpdateServerResult.OK);
			// 임시 저장 폴더를 먼저 지정한 이유는 ConfigFilter에서 다운받을 cab 파일을
			// m_configPath를 조합해서 만들어내고 지정한 cab 파일을 이 m_configPath에 접근해서
			// 다운로드시키게 되므로 먼저 폴더를 만들어주고 필터를 만들어줘야 한다.
			string tempPath = Path.GetDownloadTempPath();
			Path.AddBackslash(ref tempPath);
			string package_name = item.Get_Package_Name();
			tempPath += package_name;
			path = tempPath;
			Path.AddBackslash(ref path);
			string cabFileName = package_name + FILEEXT_CAB;
			path += cabFileName;

			UpdateServerResult ret = UpdateServerResult.Not_Set;

			Path.MakeDirectory(tempPath);

			protocol.SetCDN(item.Get_CDN_Path());
			protocol.SetKey(item.Get_Encoding_Key());
			UpdateLog.WriteLog(true, "DEBUG: Process CoreCommon.CreateFilter() downloadfile " + cabFileName, UpdateServerResult.OK);
			ret = protocol.DownloadFile(cabFileName, path);

			// 다운로드 실패시 리턴
			if (ret != UpdateServerResult.OK)
			{
				UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.CreateFilter() ", ret);
				return null; 
			}

			string key = protocol.GetKey();
			UpdateLog.WriteLog(true, "DEBUG: Process CoreCommon.CreateFilter() addXml " + path, UpdateServerResult.OK);
			XmlManager.addXml(path, key);
			/*
			필터 작업
			*/
			FilterInterface filter = new ConfigFilterExternal(tempPath, path ,package_name);			
			item.Set_Filter(filter);
			UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.CreateFilter()", UpdateServerResult.OK);
			return filter;
		}

		/// <summary>
		/// Runs the version check for every installed item whose update version matches the
		/// registry value. isLatestAll starts true and turns false when any checked item is
		/// outdated; an empty list returns OK with isLatestAll true. removeList must be non-null;
		/// items are only collected there, not removed.
		/// </summary>
		public UpdateServerResult IsLatestAllAndRemove(ProtocolBase protocol, ArrayList installed, ref int delayTime, ref bool isLatestAll, ref ArrayList removeList)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreCommon.IsLatestAllAndRemove()", UpdateServerResult.OK);

			UpdateServerResult result = UpdateServerResult.Not_Set;

			isLatestAll = true;
			bool isLatest = true;

			foreach (UpdateItem item in installed)
			{
				// 매일 한번씩 최신버전 확인하는 부분에서는 클라이언트 업데이트 버전 체크해서 사용하도록 함. 2017-08-25
				if (item.GetUpdateVersion() != RegistryConfig.Get_Product_Update_Version()) continue;
				result = IsLatestProductAndRemove(protocol, item, ref delayTime, ref isLatest);

				// Error_Packet marks the item for removal and the loop goes on without counting it
				// as outdated.
				if (result == UpdateServerResult.Error_Packet)
				{
					removeList.Add(item);
				}
				else
				{
					// Any other failure ends the scan at once; isLatestAll then reflects only the
					// items seen so far.
					if ((result != UpdateServerResult.OK) && (result != UpdateServerResult.OK_Delay))
					{
						UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.IsLatestAllAndRemove() result != ok, ok_delay", UpdateServerResult.OK);
						return result;
					}
					if (!isLatest)
						isLatestAll = false;
				}
			}

			UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.IsLatestAllAndRemove()", UpdateServerResult.OK);
			// OK is returned even when items reported OK_Delay; the delay is passed back only
			// through delayTime.
			return UpdateServerResult.OK;
		}

		/// <summary>
		/// Same scan as IsLatestAllAndRemove but without a remove list, using IsLatestProduct,
		/// which does not return early on Error_Packet.
		/// </summary>
		public UpdateServerResult HOffice_IsLatestAll(ProtocolBase protocol, ArrayList installed, ref int delayTime, ref bool isLatestAll)
		{
			UpdateServerResult result = UpdateServerResult.Not_Set;

			isLatestAll = true;
			bool isLatest = true;

			foreach (UpdateItem item in installed)
			{
				// 매일 한번씩 최신버전 확인하는 부분에서는 클라이언트 업데이트 버전 체크해서 사용하도록 함. 2017-08-25
				if (item.GetUpdateVersion() != RegistryConfig.Get_Product_Update_Version()) continue;
				result = IsLatestProduct(protocol, item, ref delayTime, ref isLatest);
				if ((result != UpdateServerResult.OK) && (result != UpdateServerResult.OK_Delay))
				{
					return result;
				}
				if (!isLatest)
					isLatestAll = false;
			}

			return UpdateServerResult.OK;
		}

		/// <summary>
		/// Compares the locally installed project and delta versions with the server's, sets both
		/// isLatest and item.m_isLatest, and stores the server's CDN path and encoding key on the
		/// item. GetUpdateList later reads m_isLatest and the stored CDN and key.
		/// </summary>
		public static UpdateServerResult IsLatestProductAndRemove(ProtocolBase protocol, UpdateItem item, ref int delayTime, ref bool isLatest)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreCommon.IsLatestProductAndRemove()", UpdateServerResult.OK);
			UpdateServerResult result = UpdateServerResult.Not_Set;

			/*
			서버의 DataServer.cab에서 cdn 주소를 얻는다.
			*/
			string productLocal = item.GetInstallVersion();
			// The install version is split on ';' and needs at least three fields: for "x;12;3",
			// project is "12" and delta is "3". With fewer fields, the item counts as latest, no
			// server call is made and m_isLatest is left untouched.
			if (productLocal.Split(';').Length < 3)
			{
				isLatest = true;
				return UpdateServerResult.OK;
			}
			string projectLocal = productLocal.Split(';')[1];
			string deltaLocal = productLocal.Split(';')[2];
			UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProductAndRemove(). product == {0}, projectLocal == {1}, deltaLocal == {2}", item.GetProduct(), projectLocal, deltaLocal), "");

			/*
			2013-11-12
			- 업데이트 불가능 제품들을 데이터 서버에 없는 경우에도 지우지 않는다.
			*/
			string serverProjectVersion = string.Empty;
			string serverDeltaVersion = string.Empty;
			string serverEncodingKey = string.Empty;
			string serverCDNPath = string.Empty;

			// Fills the four server values and may change delayTime through ref.
			result = protocol.GetServerProductUrl_Key_Version(protocol.GetRegServerPath(), item.GetProduct(), ref serverProjectVersion, ref serverDeltaVersion, ref serverEncodingKey, ref serverCDNPath, ref delayTime);
			// The CDN path and key are stored before the result is checked, so the item keeps
			// whatever the call filled even when it failed.
			item.SetCDNPath(serverCDNPath);
			item.SetEncodingKey(serverEncodingKey);
			// These four errors are returned without touching isLatest or m_isLatest; Error_Packet
			// is what the caller uses to remove the item.
			if (result == UpdateServerResult.Error_Process_Packet00 || result == UpdateServerResult.Error_Unknown_Update_Server ||
				result == UpdateServerResult.Error_Recevie_Packet || result == UpdateServerResult.Error_Packet)
			{
				return result;
			}

			// A product the server returns no version for is treated as latest, so it is neither
			// updated nor removed.
			if (serverProjectVersion == string.Empty || serverDeltaVersion == string.Empty)
			{
				UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProductAndRemove(). product == {0}, product not exists in server", item.GetProduct(), serverProjectVersion, serverDeltaVersion), "");
				item.m_isLatest = true;
				isLatest = true;
			}
			else
			{
				// Plain string equality, so "12" and "012" differ and count as an update; both
				// parts must match.
				if (projectLocal == serverProjectVersion && deltaLocal == serverDeltaVersion)
				{
					UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProductAndRemove(). product == {0}, product is latest", item.GetProduct(), serverProjectVersion, serverDeltaVersion), "");
					item.m_isLatest = true;
					isLatest = true;
				}
				else
				{
					UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProductAndRemove(). product == {0}, product is not latest", item.GetProduct(), serverProjectVersion, serverDeltaVersion), "");
					item.m_isLatest = false;
					isLatest = false;
				}
			}
			UpdateLog.WriteLog(true, "DEBUG: Leaving CoreCommon.IsLatestProductAndRemove()", UpdateServerResult.OK);
			return UpdateServerResult.OK;
		}

		/// <summary>
		/// Same comparison as IsLatestProductAndRemove, except Error_Packet is not returned early:
		/// it falls through to the version comparison and the method ends with OK.
		/// </summary>
		public static UpdateServerResult IsLatestProduct(ProtocolBase protocol, UpdateItem item, ref int delayTime, ref bool isLatest)
		{
			UpdateServerResult result = UpdateServerResult.Not_Set;

			string productLocal = item.GetInstallVersion();
			if (productLocal.Split(';').Length < 3)
			{
				isLatest = true;
				return UpdateServerResult.OK;
			}
			string projectLocal = productLocal.Split(';')[1];
			string deltaLocal = productLocal.Split(';')[2];
			UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, projectLocal == {1}, deltaLocal == {2}", item.GetProduct(), projectLocal, deltaLocal), "");
			string serverProjectVersion = string.Empty;
			string serverDeltaVersion = string.Empty;
			string serverEncodingKey = string.Empty;
			string serverCDNPath = string.Empty;

			result = protocol.GetServerProductUrl_Key_Version(protocol.GetRegServerPath(), item.GetProduct(), ref serverProjectVersion, ref serverDeltaVersion, ref serverEncodingKey, ref serverCDNPath, ref delayTime);
			item.SetCDNPath(serverCDNPath);
			item.SetEncodingKey(serverEncodingKey);
			if (result == UpdateServerResult.Error_Process_Packet00 || result == UpdateServerResult.Error_Unknown_Update_Server ||
				result == UpdateServerResult.Error_Recevie_Packet)
			{
				return result;
			}

			if (serverProjectVersion == string.Empty || serverDeltaVersion == string.Empty)
			{
				UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, product not exists in server", item.GetProduct(), serverProjectVersion, serverDeltaVersion), "");
				item.m_isLatest = true;
				isLatest = true;
			}
			else
			{
				if (projectLocal == serverProjectVersion && deltaLocal == serverDeltaVersion)
				{
					UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, product is latest", item.GetProduct(), serverProjectVersion, serverDeltaVersion), "");
					item.m_isLatest = true;
					isLatest = true;
				}
				else
				{
					UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, product is not latest", item.GetProduct(), serverProjectVersion, serverDeltaVersion), "");
					item.m_isLatest = false;
					isLatest = false;
				}
			}
			return UpdateServerResult.OK;
		}

	}

	/// <summary>
	/// Builds the list of items to update for installed products and for external packages.
	/// </summary>
	internal class CoreResearch : CoreCommon
	{
		/// <summary>
		/// Must be called before either list method, since filter download, Prepare and
		/// MakeUpdateList_Simple go through this stored protocol.
		/// </summary>
		public void SetProtocol(ProtocolBase protocol)
		{
			this.m_protocol = protocol;
		}
		/// <summary>
		/// Replaced on every GetUpdateList call from the registry, then trimmed of items the server
		/// rejected.
		/// </summary>
		ArrayList m_installed;
		ArrayList m_External_installed;
		ProtocolBase m_protocol;

		/// <summary>
		/// Set when any Prepare returns OK_Delay; turns a run with no collected items into OK_Delay
		/// instead of Success_No_Update.
		/// </summary>
		bool m_network_fail;
		/// <summary>
		/// The protocol argument is used for the version check and passed into
		/// MakeUpdateList_Simple, while downloads and Prepare use m_protocol. Items with work are
		/// appended to PackageList; a self update replaces the list with that single item.
		/// </summary>
		public UpdateServerResult GetUpdateList(ProtocolBase protocol, ref ArrayList PackageList, ref string updateXmlPath)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreResearch.GetUpdateList()", UpdateServerResult.OK);
			// 사용자 작업 중단 체크
			if (IsAbortedRun())
			{
				return UpdateServerResult.Error_UserAbort;
			}

			/*
			레지스트리로부터 설치된 정보를 얻는다.
			*/
			this.m_installed = GetInstalledInfo();

			UpdateServerResult res;
			int delayTime = 0;
			bool isLatestAll = false;
			ArrayList removeList = new ArrayList();

			// 서버 시간 체크 및 패키지 삭제 유무 판단
			res = IsLatestAllAndRemove(protocol, m_installed, ref delayTime, ref isLatestAll, ref removeList);

			// Items the server answered with Error_Packet are dropped before the update loop.
			foreach (UpdateItem item in removeList)
			{
				if (item != null)
				{
					m_installed.Remove(item);
				}
			}
			switch (res)
			{
				case UpdateServerResult.OK:
				case UpdateServerResult.OK_Delay:
					// Every checked product is current, so no filter is built.
					if (isLatestAll)
					{
						// 기존 비교 방식이 프로젝트, 델타 체크했으나 너무 복잡해지고 근본적으로 제품이 최신이면 모두 최신이어야함, 서버에는 둘 다 버전 표기됨. 
						UpdateLog.WriteLog(true, "DEBUG: Leaving CoreResearch.GetUpdateList() result success_no_update", UpdateServerResult.OK);
						return UpdateServerResult.Success_No_Update;
					}
					else
					{
						// Reset per run so an earlier run's delay does not leak into this result.
						this.m_network_fail = false;
						foreach (UpdateItem item in m_installed)
						{
							// 바로전 비교에서 살아남은 UpdateItem(계속 패키지 관리가 가능한 상태의 제품) 중
							// 최신버전 체크를 해야하는 버전에 맞고 해당 제품의 최신버전 유무가 미최신일때 패키지교체비교
							if (item.GetUpdateVersion() != RegistryConfig.Get_Product_Update_Version()) continue;
							if (!item.m_isLatest)
							{
								UpdateItem package = null;
								// Downloads the product cab, builds its filter and loads item info
								// from the XML; package comes back as the same item object.
								res = MakeUpdateList_Simple(item, ref package, protocol);
								if (res != UpdateServerResult.OK)
								{
									UpdateLog.WriteLog("MakeUpdateList Fail", res);
									EventManager.GetInstance().RaiseNotifyEvent(res, UpdateControlEventArgs.States.Error);
									return res;
								}
								else
								{
									// 패키지 변경 비교가 되면
									if (package != null)
									{
										UpdateLog.WriteLog("MakePackage Success", package.GetName());
										if (!package.m_isLatest)
										{
											// 사용자 작업 중단 체크
											if (IsAbortedRun())
											{
												return UpdateServerResult.Error_UserAbort;
											}
											FilterInterface filter = null;
											filter = package.GetFilter();
											// The filter is null here when the cab's version was
											// not 130; one more CreateFilter attempt is made, and
											// the item is skipped if it still yields none.
											if (filter == null)
											{
												filter = CreateFilter(m_protocol, package);
												if (filter == null)
												{
													UpdateLog.WriteLog("DEBUG: in CoreResearch.GetUpdateList(). Cannot create engine", item.GetProduct());
													continue;
												}
											}
											m_protocol.SetCDN(package.GetCDN());
											m_protocol.SetKey(package.GetKey());
											// Prepare runs with the package's CDN and key set on
											// the protocol.
											res = filter.Prepare(m_protocol);
											if (res != UpdateServerResult.OK)
											{
												// A download failure ends the whole list; other
												// Prepare failures only skip this item, with
												// OK_Delay also raising m_network_fail.
												if (res == UpdateServerResult.Error_Cannot_Download_File)
												{
													return res;
												}
												else if (res == UpdateServerResult.OK_Delay)
												{
													UpdateLog.WriteLog(string.Format("DEBUG: in CoreResearch.GetUpdateList(). result == UpdateServerResult.OK_Delay", package.GetProduct()), res);
													this.m_network_fail = true;
												}

												UpdateLog.WriteLog(string.Format("Invalid update product ({0})", package.GetProduct()), res);
											}
											else
											{
												// A prepared filter with no products adds nothing to
												// the list.
												if (filter.GetProductList().Count == 0)
												{
													UpdateLog.WriteLog(string.Format("No update product ({0})", package.GetProduct()), filter.GetProductList().Count);
												}
												else
												{
													PackageList.Add(package);
													UpdateLog.WriteLog("Add update list", package.GetProduct());

													// self update 가 있으면 다른 update 항목은 무시한다.
													if (filter.GetSelfUpdate())
													{
														res = UpdateServerResult.OK_SelfUpdate;

														PackageList.Clear();
														UpdateLog.WriteLog("Clear update list", res);
														PackageList.Add(package);
														UpdateLog.WriteLog(string.Format("Add SelfUpdate product ({0})", package.GetProduct()), filter.GetProductList().Count);

														if (filter.GetOnlySelfUpdate())
														{
															res = UpdateServerResult.OK_OnlySelfUpdate;
														}
														break;
													}
												}
											}
										}
									}
								}
							}
						}//foreach
					}

					// Apart from self update, res is recomputed from the list and the network
					// flag, since it may still hold a value from the last item: any entry gives
					// OK, else a delay gives OK_Delay, else Success_No_Update.
					if (res != UpdateServerResult.OK_SelfUpdate && res != UpdateServerResult.OK_OnlySelfUpdate)
					{
						if (PackageList.Count > 0)
						{
							res = UpdateServerResult.OK;
						}
						else if (this.m_network_fail)
						{
							UpdateLog.WriteLog(true, "DEBUG: in CoreResearch.GetUpdateList(). this.m_network_fail == true. Returning UpdateServerResult.OK_Delay", UpdateServerResult.OK);
							res = UpdateServerResult.OK_Delay;
						}
						else
						{
							UpdateLog.WriteLog(true, "DEBUG: in CoreResearch.GetUpdateList(). m_network_fail == false. Returning UpdateServerResult.Success_No_Update", UpdateServerResult.OK);
							res = UpdateServerResult.Success_No_Update;
						}

						if (res == UpdateServerResult.Success_No_Update)
						{
							UpdateLog.WriteLog(true, "DEBUG: in CoreResearch.GetUpdateList(). PackageList.Count == 0", UpdateServerResult.OK);
						}
					}

					// 체크 완료 후 다음화면전환(다운로드페이지 이동) 전 업데이트 중단 체크
					if (IsAbortedRun())
					{
						return UpdateServerResult.Error_UserAbort;
					}
					UpdateLog.WriteLog(true, "DEBUG: Leaving CoreResearch.GetUpdateList()", UpdateServerResult.OK);
					return res;
				// Server errors from the version check are passed back unchanged.
				default:
					UpdateLog.WriteLog(true, "DEBUG: Leaving CoreResearch.GetUpdateList() result != ok, ok_delay", UpdateServerResult.OK);
					return res;
			}
		}

		/*
		한 제품 단위로 업데이트 되어야할 목록을 만든다.
		*/
		private UpdateServerResult MakeUpdateList_Simple(UpdateItem item, ref UpdateItem package, ProtocolBase protocol)
		{
			// filter에서 참조하기 위한 directory 설정
			string pathName = string.Empty;
			// The subdirectory is cleared so the cab is fetched from the CDN root rather than a
			// path left from an earlier call.
			m_protocol.SetSubDirectory(string.Empty);

			if (CreateFilter(m_protocol, item, out pathName) == null)
			{
				UpdateLog.WriteLog("DEBUG: in CoreResearch.MakeUpdateList(). Cannot create engine", item.GetProduct());
				return UpdateServerResult.NO;
			}
			m_protocol.SetCDN(item.GetCDN());
			m_protocol.SetKey(item.GetKey());
			// pathName is the cab path produced by CreateFilter, so the info is read from the file
			// just downloaded.
			item.SetInfoFromXml(pathName);
			package = item;
			return UpdateServerResult.OK;
		}

		/// //External
		public UpdateServerResult GetExternalUpdateList(ProtocolBase protocol, ref ArrayList PackageList, ref string externalXmlPath)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering CoreResearch.GetExternalUpdateList()", UpdateServerResult.OK);
			// 사용자 작업 중단 체크
			if (IsAbortedRun())
			{
				return UpdateServerResult.Error_UserAbort;
			}

			/*
			레지스트리로부터 설치된 정보를 얻는다.
			*/
			this.m_External_installed = External_PackageItem.Get_Installed_Info();

			UpdateServerResult res;
			int delayTime = 0;
			bool isLatestAll = true;

			// 서버 시간 체크 및 패키지 삭제 유무 판단
			res = External_PackageItem.Is_Latest_Package(this.m_protocol, m_External_installed, ref delayTime, ref isLatestAll);
			switch (res)
			{
				case UpdateServerResult.OK:
				case UpdateServerResult.OK_Delay:
					if (isLatestAll)
					{
						// 기존 비교 방식이 프로젝트, 델타 체크했으나 너무 복잡해지고 근본적으로 제품이 최신이면 모두 최신이어야함, 서버에는 둘 다 버전 표기됨. 
						UpdateLog.WriteLog(true, "DEBUG: Leaving CoreResearch.GetExternalUpdateList() result success_no_update", UpdateServerResult.OK);
						return UpdateServerResult.Success_No_Update;
					}
					else
					{
						this.m_network_fail = false;
						foreach (ExternalItem item in m_External_installed)
						{
							// 바로전 비교에서 살아남은 PackageItem(계속 패키지 관리가 가능한 상태의 패키지) 중
							// 최신버전 체크를 해야하는 버전에 맞고 해당 제품의 최신버전 유무가 미최신일때 패키지교체비교
							if(item.Get_Latest() == false) 
							{
								ExternalItem package = null;
								res = MakeUpdateList_Simple(item, ref package, protocol);
								if (res != UpdateServerResult.OK)
								{
									UpdateLog.WriteLog("MakeUpdateList Fail", res);
									EventManager.GetInstance().RaiseNotifyEvent(res, UpdateControlEventArgs.States.Error);
									return res;
								}
								else
								{
									// 패키지 변경 비교가 되면
									if (package != null)
									{
										UpdateLog.WriteLog("MakePackage Success", package.Get_Package_Name());
										if (package.Get_Latest() == false)
										{
											// 사용자 작업 중단 체크
											if (IsAbortedRun())
											{
												return UpdateServerResult.Error_UserAbort;
											}
											FilterInterface filter = null;
											filter = package.Get_Filter();
											if (filter == null)
											{
												filter = CreateFilter(m_protocol, package);
												if (filter == null)
												{
													UpdateLog.WriteLog("DEBUG: in CoreResearch.GetExternalUpdateList(). Cannot create engine", item.Get_Package_Name());
													continue;
												}
											}
											m_protocol.SetCDN(package.Get_CDN_Path());
											m_protocol.SetKey(package.Get_Encoding_Key());
											res = filter.Prepare(m_protocol);
											if (res != UpdateServerResult.OK)
											{
												if (res == UpdateServerResult.Error_Cannot_Download_File)
												{
													return res;
												}
												else if (res == UpdateServerResult.OK_Delay)
												{
													UpdateLog.WriteLog(string.Format("DEBUG: in CoreResearch.GetExternalUpdateList(). result == UpdateServerResult.OK_Delay", package.Get_Package_Name()), res);
													this.m_network_fail = true;
												}

												UpdateLog.WriteLog(string.Format("Invalid update product ({0})", package.Get_Package_Name()), res);
											}
											else
											{
												// External filters report their work through
												// GetPackageList rather than GetProductList.
												if (filter.GetPackageList().Count == 0)
												{
													UpdateLog.WriteLog(string.Format("No update product ({0})", package.Get_Package_Name()), filter.GetPackageList().Count);
												}
												else
												{
													PackageList.Add(package);
													UpdateLog.WriteLog("Add update list", package.Get_Package_Name());
												}
											}
										}
									}
								}
							}   
						}//foreach
					}

					// Same recomputation as in GetUpdateList: any entry gives OK, a delay gives
					// OK_Delay, otherwise Success_No_Update.
					if (res != UpdateServerResult.OK_SelfUpdate && res != UpdateServerResult.OK_OnlySelfUpdate)
					{
						if (PackageList.Count > 0)
						{
							res = UpdateServerResult.OK;
						}
						else if (this.m_network_fail)
						{
							UpdateLog.WriteLog(true, "DEBUG: in CoreResearch.GetExternalUpdateList(). this.m_network_fail == true. Returning UpdateServerResult.OK_Delay", UpdateServerResult.OK);
							res = UpdateServerResult.OK_Delay;
						}
						else
						{
							UpdateLog.WriteLog(true, "DEBUG: in CoreResearch.GetExternalUpdateList(). m_network_fail == false. Returning UpdateServerResult.Success_No_Update", UpdateServerResult.OK);
							res = UpdateServerResult.Success_No_Update;
						}

						if (res == UpdateServerResult.Success_No_Update)
						{
							UpdateLog.WriteLog(true, "DEBUG: in CoreResearch.GetExternalUpdateList(). PackageList.Count == 0", UpdateServerResult.OK);
						}
					}

					// 체크 완료 후 다음화면전환(다운로드페이지 이동) 전 업데이트 중단 체크
					if (IsAbortedRun())
					{
						return UpdateServerResult.Error_UserAbort;
					}
					UpdateLog.WriteLog(true, "DEBUG: Leaving CoreResearch.GetExternalUpdateList()", UpdateServerResult.OK);
					return res;
				default:
					UpdateLog.WriteLog(true, "DEBUG: Leaving CoreResearch.GetExternalUpdateList() result != ok, ok_delay", UpdateServerResult.OK);
					return res;
			}
		}
		/// <summary>
		/// External counterpart of MakeUpdateList_Simple: downloads the package cab and loads the
		/// package info from its XML. Fails with NO when the download fails.
		/// </summary>
		private UpdateServerResult MakeUpdateList_Simple(ExternalItem item, ref ExternalItem package, ProtocolBase protocol)
		{
			// filter에서 참조하기 위한 directory 설정
			string pathName = string.Empty;
			m_protocol.SetSubDirectory(string.Empty);

			if (CreateFilter(m_protocol, item, out pathName) == null)
			{
				UpdateLog.WriteLog("DEBUG: in CoreResearch.MakeUpdateList(). Cannot create engine", item.Get_Package_Name());
				return UpdateServerResult.NO;
			}
			m_protocol.SetCDN(item.Get_CDN_Path());
			m_protocol.SetKey(item.Get_Encoding_Key());
			item.Set_Info_From_Xml(pathName);
			package = item;
			return UpdateServerResult.OK;
		}
		/// //External End
	}
}
