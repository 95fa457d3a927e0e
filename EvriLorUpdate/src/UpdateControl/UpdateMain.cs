/*
 * Finds, downloads, applies and rolls back product updates and their external packages, and starts
 * the update service and tray. UpdateMain keeps one protocol object for its lifetime: SetProtocol
 * creates it on first use and later calls only re-initialise it. Research fills the package list
 * and the external list from the server. IsPrepareDoUpdate checks those lists against running
 * processes and free disk space, and RunUpdate then installs them and reports the outcome to the
 * server. DoRollback, SelfUpdate and the clear methods work on the same lists, the shared update
 * log and the rollback record.
 */
using System;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Util;
using System.Collections;
using EvriLor.Update.UpdateControl.Core;
using System.Diagnostics;
using System.Security.Principal;
using EvriLor.Update.UpdateControl;
using System.Management;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Win32;
using Talretec.Update.External;
using EvriLor.Update.UpdateControl.Filter;

namespace EvriLor.Update.UpdateControl
{
	#region Class UpdateMain

	public class UpdateMain
	{
        #region Field
        /// <summary>
        /// UpdateItem entries for the products to update. Research fills it, and the process,
        /// space, run and rollback steps read it.
        /// </summary>
        private ArrayList m_packageList;
        /// <summary>
        /// ExternalItem entries from the server's external list. Research fills it, and the space
        /// check and run step read it.
        /// </summary>
        private ArrayList m_externalList;
        /// <summary>
        /// Created on first use by SetProtocol and kept after that. IsOccurUpdate sets it back to
        /// null when setup fails, so the next call builds a new one.
        /// </summary>
        private ProtocolBase m_protocol;
        /// <summary>
        /// Rollback record kept under the download temp folder. It is shared by every run and by
        /// DoRollback.
        /// </summary>
        private Core.Rollback m_rollback;
        /// <summary>
        /// Counts RunUpdate calls. It is only written to the trace output.
        /// </summary>
        private int m_callUpdateCnt;
        /// <summary>
        /// When set, DoRollback rolls back whatever the last log action was. The flag is cleared
        /// once a rollback passes its process check.
        /// </summary>
        private bool m_alwaysRollback;
        /// <summary>
        /// True while a run is in progress. It only changes while EventManager events are enabled,
        /// through SetRunStateProgress and SetRunStateEnd.
        /// </summary>
        private bool m_run;
        /// <summary>
        /// Builds the update lists. Protocol_Init hands it the protocol, and Research passes the
        /// protocol explicitly on every call.
        /// </summary>
        private CoreResearch researcher = new CoreResearch();


        /// <summary>
        /// Returned by GetInformation as the IUpdateInfo view of this instance.
        /// </summary>
        private UpdateInfo m_info = new UpdateInfo();
        /// <summary>
        /// These static settings are shared by every UpdateMain instance. SelfUpdate reads the
        /// server path and the four project and delta strings and passes them on to the
        /// self-updater it starts.
        /// </summary>
        public static string m_SelfUpdateUri = null;
        public static string m_SelfUpdateProject = null;
        public static string m_SelfUpdateDelta = null;
        public static string m_UtilsProject = null;
        public static string m_UtilsDelta = null;
        /// <summary>
        /// Set by IsOccurUpdate and read back through GetIsLatest. It is true only when both
        /// product and external packages are already up to date.
        /// </summary>
        public static bool m_No_Update = false;
        public static bool m_FrontNotice = false;
        public static bool Netffice_Login = false;
        public static string Netffice_ID = string.Empty;
        /// <summary>
        /// Windows service name that ProcessStart passes to sc.exe.
        /// </summary>
        public string UpdateServiceName = "TalretecUpdateService_2024_Viewer";
        public static bool m_IsForceUpdate = false;
        public static bool m_IsChecker = false;
        public static bool m_HasForceUpdateItem = false;
        /// <summary>
        /// Set to "TCP" by SetProtocol when the TCP protocol is created. It stays empty until then.
        /// </summary>
        public static string ProtocolType = "";

        #region  Form Update Structure
        /// <summary>
        /// Signature of the handlers that receive UpdateControlEventArgs through Notify.
        /// </summary>
        public delegate void Event_Notify( UpdateControlEventArgs  e );
        public event Event_Notify Notify;

        /// <summary>
        /// Registry value under the update key that selects the server protocol. When the value is
        /// absent, SetProtocol treats it as tcp.
        /// </summary>
        readonly string REG_KEY_PROTOCOL = "Protocol";
        readonly string SERVERTYPE_FTP = "ftp";
        readonly string SERVERTYPE_TCP = "tcp";
        readonly string SERVERTYPE_S3 = "s3";

        public static UpdateServerResult m_No_Update_Result = UpdateServerResult.OK;
        #endregion
        #endregion

        #region Define

        private static readonly string DOWNLOAD_LISTCAB_FILENAME = "hupdate.cab";
        #endregion
        #region Constructor

        /// <summary>
        /// Roots the rollback record in the download temp path. The log action is reset to None
        /// only when the log is not in its abort state, so an abort from an earlier run stays
        /// visible.
        /// </summary>
        public  UpdateMain()
        {
            m_packageList = new System.Collections.ArrayList();
			m_externalList = new System.Collections.ArrayList();
			m_rollback = new Core.Rollback(Path.GetDownloadTempPath());
            if (!UpdateLog.IsAbort()) UpdateLog.SetAction(UpdateLog.LogAction.None);
        }
        #endregion

        /// <summary>
        /// Forwards an event to the Notify subscribers, if there are any.
        /// </summary>
        void UpdateServer_Notify(UpdateControlEventArgs e)
        {
            if (Notify != null) Notify(e);
        }

        #region Destructor
        ~UpdateMain()
        {
        }
        #endregion
        #region IsAdmin
        /// <summary>
        /// Checks whether the current Windows identity holds the built-in Administrator role.
        /// RunUpdate passes the answer on to the core update run.
        /// </summary>
        public bool IsAdmin()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            if (identity != null)
            {
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            else return false;
        }
        #endregion

        #region IsOccurUpdate
        /// <summary>
        /// Answers whether any update is pending without building the update lists. Installed
        /// products come from the update registry key. On a protocol setup failure the protocol is
        /// set to null and that failure code is returned.
        /// </summary>
        public UpdateServerResult IsOccurUpdate()
        {
            UpdateServerResult result = UpdateServerResult.Not_Set;
            result = SetProtocol();
            if (result != UpdateServerResult.OK)
            {
                m_protocol = null;
                return result;
            }
            string project = string.Empty, delta = string.Empty;

            int promptUpdateCount = 0; 
            bool isLatest = true;
            CoreCommon common = new CoreCommon();
            ArrayList list = GetHOfficeInstalledInfo();
            // promptUpdateCount is passed by ref to both checks, so the external check adds to the
            // product check's count. isLatest and isLatestExt each report one side.
            result = common.HOffice_IsLatestAll(m_protocol, list, ref promptUpdateCount, ref isLatest);

            switch (result)
            {
                case UpdateServerResult.OK:
                case UpdateServerResult.OK_Delay:
                    ArrayList installedInfo = External_PackageItem.Get_Installed_Info();
                    bool isLatestExt = true;
                    UpdateServerResult resp = External_PackageItem.Is_Latest_Package(m_protocol, installedInfo, ref promptUpdateCount, ref isLatestExt);
                    switch (resp)
                    {
                        case UpdateServerResult.OK:
                        case UpdateServerResult.OK_Delay:
                            // Both sides must be current to report Success_No_Update. For example,
                            // products latest but external packages not gives OK and leaves
                            // m_No_Update false.
                            if (isLatest == true && isLatestExt == true)
                            {
                                m_No_Update = true;
                                return UpdateServerResult.Success_No_Update;
                            }
                            else
                            {
                                m_No_Update = false;
                                return UpdateServerResult.OK;
                            }
                        // Any other answer from the external check, such as an error, is returned
                        // as it is.
                        default:
                            return resp;
                    }
                default:
                    return result;
            }
        }
        #endregion
        public bool GetIsLatest()
        {
            return m_No_Update;
        }

        #region IsAbortUpdate
        public bool IsAbortUpdate()
        {
            return UpdateLog.IsAbort();
        }
        #endregion

        #region IsDownload_Background
        public bool IsDownload_Background()
        {
            return UpdateLog.IsDownload_Background();
        }
        #endregion

		#region Protocol_Init
		/// <summary>
		/// Sets up the protocol, gives it to the researcher and connects. A failed connect is
		/// reported as Error_Unknown_Update_Server. Any setup answer other than OK, including
		/// OK_Delay, is returned without connecting.
		/// </summary>
		public UpdateServerResult Protocol_Init()
		{
			UpdateServerResult result = UpdateServerResult.Not_Set;
			result = SetProtocol();
			UpdateLog.WriteLog("Protocol_Init", result);
			if (result == UpdateServerResult.OK)
			{
				researcher.SetProtocol(m_protocol);
				if (m_protocol.ConnectProtocol() == UpdateServerResult.OK)
					result = UpdateServerResult.OK;
				else
					result = UpdateServerResult.Error_Unknown_Update_Server;
			}
			return result;
		}

		/// <summary>
		/// Returns the protocol's key, which the caller passes to UpdateListInfo to decode the list
		/// cab. The protocol must already exist from a call such as Protocol_Init.
		/// </summary>
		public string GetencodingKey()
		{
			return m_protocol.GetKey();
		}

		/// <summary>
		/// Reads the version summary from a list cab after loading it with the given key. The
		/// package output takes the Name attribute, the product name takes the Package attribute,
		/// and the version is "Project;Delta".
		/// </summary>
		public void UpdateListInfo(string cabPath, string encodingKey, ref string previewPackage, ref string previewProductName, ref string previewVersion)
		{
			XmlManager.addXml(cabPath, encodingKey);
			previewPackage = XmlManager.getAttribute("Main/VersionInfo", "Name", cabPath);
			previewProductName = XmlManager.getAttribute("Main/VersionInfo", "Package", cabPath);
            previewVersion = XmlManager.getAttribute("Main/VersionInfo", "Project", cabPath) + ";" + XmlManager.getAttribute("Main/VersionInfo", "Delta", cabPath);
        }
        /// <summary>
        /// Lists the products in the cab whose version differs from the installed one, as
        /// "Name;NewVersion;UpdateInfo" strings appended to previewProduct. Products marked
        /// Show="False" are skipped.
        /// </summary>
        public void UpdateListInfo(string cabPath, string encodingKey, string productName, ref ArrayList previewProduct)
		{
			XmlManager.addXml(cabPath, encodingKey);
			XmlNode node = XmlManager.getNode("Main/Product", cabPath);
			foreach (XmlNode xmlProduct in node.ChildNodes)
			{
				if (XmlManager.getAttribute(xmlProduct, "Show") == "False") continue;
				string installedProject = null, installedDelta = null, projectInTALRETEC = null;
				// The cab version is built as "Project;End" with the word Delta removed from End.
				// For example, Project "80" and End "Delta12" give "80;12", matching the registry
				// form "Project;Delta".
				string name = XmlManager.getAttribute(xmlProduct, "Project") + ";" + XmlManager.getAttribute(xmlProduct, "End").Replace("Delta", "");
				string keyPath64 = Constants.HKLM_UPDATE_6432NODE + "\\" + productName + "\\" + xmlProduct.Name;//TalretecFormEquationEditor80
				string keyPath32 = Constants.HKLM_UPDATE + "\\" + productName + "\\" + xmlProduct.Name;//TalretecFormEquationEditor80
				// The 64-bit registry view is tried first and the 32-bit one second. Both Project
				// and Delta must be readable under the same key for the installed version to
				// count.
				if (UpdateMain.RegGetString(Microsoft.Win32.Registry.LocalMachine, keyPath64, "Project", ref installedProject) &&
					UpdateMain.RegGetString(Microsoft.Win32.Registry.LocalMachine, keyPath64, "Delta", ref installedDelta))
				{
					projectInTALRETEC = installedProject + ";" + installedDelta;
				}
				else if (UpdateMain.RegGetString(Microsoft.Win32.Registry.LocalMachine, keyPath32, "Project", ref installedProject) &&
					UpdateMain.RegGetString(Microsoft.Win32.Registry.LocalMachine, keyPath32, "Delta", ref installedDelta))
				{
					projectInTALRETEC = installedProject + ";" + installedDelta;
				}

				// When neither key has the values, projectInTALRETEC stays null, so the product is
				// always listed as new.
				if (name != projectInTALRETEC)
				{
					string newProduct = XmlManager.getAttribute(xmlProduct, "Name");
					string newVersion = XmlManager.getAttribute(xmlProduct, "NewVersion");
					string newVerUrl = XmlManager.getAttribute(xmlProduct, "UpdateInfo");
					previewProduct.Add(newProduct + ";" + newVersion + ";" + newVerUrl);
                }
			}
		}
		#endregion
		#region Research
		/// <summary>
		/// Builds m_packageList and m_externalList from the server and returns the combined check
		/// result. Both lists are cleared first, so a failed research leaves them empty or partly
		/// filled rather than holding earlier data.
		/// </summary>
		public UpdateServerResult Research()
		{
			UpdateLog.WriteLog(true, string.Format("DEBUG: Entering UpdateMain.Research()" ), UpdateServerResult.OK);
			//선행 조사 진입점
			m_packageList.Clear();
			m_externalList.Clear();

			// An Apply or Download already in progress keeps its log action. That way a resumed
			// run is still recorded as that action and not as a check.
			if (UpdateLog.GetAction() != UpdateLog.LogAction.Apply &&
				UpdateLog.GetAction() != UpdateLog.LogAction.Download)
				UpdateLog.SetAction(UpdateLog.LogAction.Check);

			UpdateServerResult result = UpdateServerResult.Not_Set;
			result = SetProtocol();
            UpdateLog.WriteLog("SetProtocol", result);
            switch (result)
			{
				case UpdateServerResult.OK:
                case UpdateServerResult.OK_Delay:
					// OK_Delay from protocol setup skips the list fetch, so it is returned with
					// both lists left empty.
					if (result == UpdateServerResult.OK)
					{
						UpdateLog.WriteLog(true, string.Format("DEBUG: Entering UpdateMain.Research() result = ok" ), UpdateServerResult.OK);
						string UniqueID = SystemInfo.GetUniqueID();
						string ip = SystemInfo.GetIP();
						string CUID = string.Empty;
						// CUID is filled by the call but not used here.
						UpdateServerResult respon = researcher.GetUpdateList(m_protocol, ref m_packageList, ref CUID);
                        switch (respon)
                        {
                            case UpdateServerResult.OK:
                            case UpdateServerResult.OK_Delay:
                            case UpdateServerResult.OK_SelfUpdate:
                                // The signature values are fetched only when either first field is
                                // still empty. Only Error_Invalid_Digital_Signature from that
                                // fetch stops the research; any other answer continues.
                                if (m_protocol.GetDigitalSign_O_First() == string.Empty || m_protocol.GetDigitalSign_CN_First() == string.Empty)
                                {
                                    if (m_protocol.SetDigitalSignValue() == UpdateServerResult.Error_Invalid_Digital_Signature)
                                    {
                                        UpdateLog.WriteLog(true, string.Format("DEBUG: Process UpdateMain.Research() SetDigitalSignValue return Error" ), UpdateServerResult.OK);
                                        return UpdateServerResult.Error_Invalid_Digital_Signature;
                                    }
                                }
                                break;
                            case UpdateServerResult.OK_OnlySelfUpdate:
                                if (m_protocol.GetDigitalSign_O_First() == string.Empty || m_protocol.GetDigitalSign_CN_First() == string.Empty)
                                {
                                    if (m_protocol.SetDigitalSignValue() == UpdateServerResult.Error_Invalid_Digital_Signature)
                                    {
                                        UpdateLog.WriteLog(true, string.Format("DEBUG: Process UpdateMain.Research() SetDigitalSignValue return Error" ), UpdateServerResult.OK);
                                        return UpdateServerResult.Error_Invalid_Digital_Signature;
                                    }
                                }
                                break;
                            // Other list answers, such as errors or Success_No_Update, skip the
                            // signature fetch and are resolved by the result logic below.
                            default:
                                break;
                        }

                        string CUID2 = string.Empty;
                        UpdateServerResult ext = researcher.GetExternalUpdateList(m_protocol, ref m_externalList, ref CUID2);
                        switch (ext)
                        {
                            case UpdateServerResult.OK:
                            case UpdateServerResult.OK_Delay:
                            case UpdateServerResult.OK_SelfUpdate:
                                if (m_protocol.GetDigitalSign_O_First() == string.Empty || m_protocol.GetDigitalSign_CN_First() == string.Empty)
                                {
                                    if (m_protocol.SetDigitalSignValue() == UpdateServerResult.Error_Invalid_Digital_Signature)
                                    {
                                        UpdateLog.WriteLog(true, string.Format("DEBUG: Process UpdateMain.Research() SetDigitalSignValue return Error" ), UpdateServerResult.OK);
                                        return UpdateServerResult.Error_Invalid_Digital_Signature;
                                    }
                                }
                                break;
                            case UpdateServerResult.OK_OnlySelfUpdate:
                                if (m_protocol.GetDigitalSign_O_First() == string.Empty || m_protocol.GetDigitalSign_CN_First() == string.Empty)
                                {
                                    if (m_protocol.SetDigitalSignValue() == UpdateServerResult.Error_Invalid_Digital_Signature)
                                    {
                                        UpdateLog.WriteLog(true, string.Format("DEBUG: Process UpdateMain.Research() SetDigitalSignValue return Error" ), UpdateServerResult.OK);
                                        return UpdateServerResult.Error_Invalid_Digital_Signature;
                                    }
                                }
                                break;
                        }
                        // the list's own answer (self-update, no update, an error) is the check's result;
                        // where the list has no update, the external list's answer is, and where it
                        // has updates or is delayed, the external list's failure is
                        bool extAnswered = ext == UpdateServerResult.OK || ext == UpdateServerResult.OK_Delay || ext == UpdateServerResult.Success_No_Update;
                        // Worked cases: list OK with external Success_No_Update gives OK; list
                        // Success_No_Update with external OK gives OK; list OK_Delay with external
                        // OK gives OK_Delay; list OK with an external error gives that error.
                        if (respon == UpdateServerResult.Success_No_Update || ((respon == UpdateServerResult.OK || respon == UpdateServerResult.OK_Delay) && !extAnswered))
                            result = ext;
                        else if (respon != UpdateServerResult.OK)
                            result = respon;
                    }
                    // Ends the run state only while events are enabled. RunUpdate and DoRollback
                    // disable events or call this from inside a run, so their own state is not
                    // cleared here.
                    SetRunStateEnd();
                    UpdateLog.WriteLog(true, "DEBUG: Leaving UpdateMain.Research()", UpdateServerResult.OK);
                    return result;
				default:
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdateMain.Research() reuslt != ok, ok_delay", UpdateServerResult.OK);
                    SetRunStateEnd();
                    return result;
			}
		}

        /// <summary>
        /// Before a resumed update, re-checks processes, disk space and the server. This is done
        /// only when the rollback record shows that a previous run reached the preliminary-research
        /// stage.
        /// </summary>
        public UpdateServerResult IsResumeDoUpdate()
		{
			Util.TraceUtil.OutLine("Start IsResumeDoUpdate() in UpdateMain");

			Core.CoreRunUpdate update = new Core.CoreRunUpdate(m_rollback);
			if (update.IsPreliminaryResearch())
			{
				Util.TraceUtil.OutLine("runUpdate.IsPreliminaryResearch() == true in IsResumeDoUpdate() in UpdateMain");
                // The process and space checks use whatever lists are held now. If those checks
                // fail, research is not run.
                UpdateServerResult result1 = IsPrepareDoUpdate();
                if (result1 != UpdateServerResult.OK) return result1;

                // This research re-checks the server for a resumed update; a list answer other
                // than OK (self-update, no update, an error) is returned as the result. Its lists
                // are discarded, so RunUpdate must research again.
                UpdateServerResult result2 = Research();
                m_packageList.Clear();
                m_externalList.Clear();

                if (result2 != UpdateServerResult.OK) return result2;
            }
            else
            {
                Util.TraceUtil.OutLine("runUpdate.IsPreliminaryResearch() == false in IsResumeDoUpdate() in UpdateMain");    
            }
            return UpdateServerResult.OK;
		}
        
		/// <summary>
		/// Returns the live list object, not a copy, so later research and clearing change what the
		/// caller holds.
		/// </summary>
		public ArrayList GetUpdateList()
		{
			return m_packageList;
		}

		/// <summary>
		/// Blocks until no target program is running, then checks disk space and makes sure every
		/// package has an update engine. A user cancel, or an abort already recorded by the page,
		/// returns Error_UserAbort.
		/// </summary>
		public UpdateServerResult IsPrepareDoUpdate()
		{
			UpdateServerResult processCheck;
			bool run = false;
			while (run == false)
			{
				// Repeats after each dialog. The user can close the listed programs and choose to
				// retry, and the loop ends only on OK or a cancel.
				processCheck = ProcessCatch();
				if (processCheck == UpdateServerResult.OK)
				{
					run = true;
				}
				else
				{
					NoticeMsgBox.ButtonType ret = UpdatePage.MsgDialog(processCheck);
					if (ret == NoticeMsgBox.ButtonType.Cancel || UpdatePage.IsAlreadyAbortCheck)
					{
						return UpdateServerResult.Error_UserAbort;
					}
				}
			}

			if (!CheckSpace())
			{
                UpdateLog.WriteLog("Is prepare do update", UpdateServerResult.Error_Not_Enough_Diskspace);

				return UpdateServerResult.Error_Not_Enough_Diskspace;
			}
			foreach (UpdateItem item in m_packageList)
			{
				if (item.GetFilter() == null)
				{
					UpdateLog.WriteLog("Is prepare do update", UpdateServerResult.Error_Cannot_Create_Update_Engnie);
                    return UpdateServerResult.Error_Cannot_Create_Update_Engnie;
				}
			}
			foreach (Talretec.Update.External.ExternalItem item in m_externalList)
			{
				if (item.Get_Filter() == null)
				{
					UpdateLog.WriteLog("Is prepare do update", UpdateServerResult.Error_Cannot_Create_Update_Engnie);
					return UpdateServerResult.Error_Cannot_Create_Update_Engnie;
				}
			}

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Starts the update service through sc.exe and launches the tray program. Without the
        /// install path registry value it returns NO and starts nothing. Failures to start either
        /// program are swallowed, and OK is still returned.
        /// </summary>
        public UpdateServerResult ProcessStart()
        {
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            string netofficepathFromReg = null;
            // The registry path is used as a prefix with no separator added. It needs a trailing
            // backslash to form the tray program's path.
            if (!RegGetString(Registry.LocalMachine, Constants.regInstallPath_2024, "path", ref netofficepathFromReg))
            {
                return UpdateServerResult.NO;
            }
            try
            {
                startInfo.FileName = "sc.exe";
                startInfo.Arguments = "start " + UpdateServiceName;
                startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                process.StartInfo = startInfo;
                process.Start();
                // Waits at most 100 ms for sc.exe. The service start is not awaited.
                process.WaitForExit(100);
            }
            catch (Exception e)
            {
                e.ToString();
            }
            try
            {
                System.Diagnostics.Process.Start(netofficepathFromReg + "TalretecUtils\\Service\\TalretecUpdateTray.exe");
            }
            catch (Exception e)
            {
                e.ToString();
            }
            return UpdateServerResult.OK;
        }

		/// <summary>
		/// Decides whether the packages can be replaced now. Running processes are grouped into
		/// ignored, killed and recorded, and every recorded executable path is checked against each
		/// package's install path and its installed products' paths. An empty package list returns
		/// OK at once, and the external list is not checked.
		/// </summary>
		private UpdateServerResult ProcessCatch()
		{
			UpdateLog.WriteLog("ProcessCatch", "Begin");
			if (m_packageList.Count <= 0) return UpdateServerResult.OK;

			ArrayList runningProcessPath = new ArrayList();
			ArrayList moduledPath = new ArrayList();

			Process[] ps = Process.GetProcesses();
			foreach (Process p in ps)
			{
				// An abort is checked on every process, so a long enumeration can stop early and
				// end the run state.
				if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

				string processPath = string.Empty;
				string processName = string.Empty;
				try
				{
					Int32 pId = p.Id;
                    // The path comes from WMI rather than Process.MainModule. A process whose path
                    // cannot be read is skipped, and so is one that exits while being read.
                    processPath = GetMainModuleFilepath(pId);
                    if (processPath == null) continue;
                    processName = processPath.Substring(processPath.LastIndexOf('\\') + 1);
				}
				catch { continue; };

				// Names are compared in lower case, so case differences do not matter. This first
				// group of names is left running and never blocks the update.
				if (processName.ToLower().CompareTo("hncupdate.exe") == 0 ||
					processName.ToLower().CompareTo("hnccheck.exe") == 0 ||
                    processName.ToLower().CompareTo("lantarex.exe") == 0 ||
                    processName.ToLower().CompareTo("hncupdateprocess2024.exe") == 0)
				{
					//업데이트 막지 않음...
				}
				else if (processName.ToLower().CompareTo("hncupdateservice.exe") == 0 ||
                         processName.ToLower().CompareTo("hncupdatetray.exe") == 0 ||
                         processName.ToLower().CompareTo("cefsharp.browsersubprocess.exe") == 0 ||
                         processName.ToLower().CompareTo("cloudclipboard.exe") == 0 ||
                         processName.ToLower().CompareTo("dratabex.agent.exe") == 0 ||
                         processName.ToLower().CompareTo("smartinput.exe") == 0)
                {
                    // Processes in this second group are killed instead of asking the user to
                    // close them.
                    p.Kill();
                }
				else
				{
					// For this browser process, the file of every loaded module is also recorded.
					// A module loaded from an install folder gives Error_Excute_IExplore rather
					// than the generic error.
					if (processName.ToLower().CompareTo("iexplore.exe") == 0)
					{
						int modleCount = 0;
						try
						{
							modleCount = p.Modules.Count;
						}
						catch
						{
							continue;
						}
						for (int i = 0; i < modleCount; ++i)
						{
							moduledPath.Add(p.Modules[i].FileName);
						}
					}

					// Each executable path is recorded once, however many processes run it.
					if (runningProcessPath.IndexOf(processPath) < 0)
						runningProcessPath.Add(processPath);
				}
			}

			//UpdateControl의 UpdateItem을 체크
			//Process들이 모두 Item에 속하는지
			foreach (UpdateItem item in m_packageList)
			{
				if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

				// Packages marked Except are left out of every process check.
				if (item.Except == false)
				{
					FilterInterface filter = item.GetFilter();
					if (filter == null)
					{
						// A package without an engine is only logged here. IsPrepareDoUpdate
						// reports it as an error later.
						UpdateLog.WriteLog(false, string.Format("Engine null {0}", item.GetProduct()), UpdateServerResult.Error_Cannot_Create_Update_Engnie);
					}
					else
					{
						string installPath = item.GetPath();
						//Module에 올라온것 제거?
						foreach (string path in moduledPath)
						{
							if (Util.Path.IsIncludedPath(installPath, path))
							{
								UpdateLog.WriteLog(false, string.Format("No exit {0}, " + path, installPath), UpdateServerResult.Not_Set);

								// The first match decides the result. Module matches are checked
								// before process matches, so a browser-loaded module gives the
								// browser error even if a plain process also matches.
								return UpdateServerResult.Error_Excute_IExplore;
							}
						}

						//Process중에 Path에 겹치는 것이 있는지 체크
						foreach (string path in runningProcessPath)
						{
							if (Util.Path.IsIncludedPath(installPath, path))
							{
								UpdateLog.WriteLog(false, string.Format("No exit {0}, " + path, installPath), UpdateServerResult.Not_Set);
								return UpdateServerResult.Error_No_Exit_Update_Target;
							}
						}

						//Filter의 하위 아이템
						ArrayList prducts = filter.GetProductList();
						foreach (IPrdocutItemBase prd in prducts)
						{
							// Only installed, existing products are checked. Products marked for
							// removal or new releases are not on disk yet, so a process cannot run
							// from them.
							if (prd.IsRemoveMark()) continue;
							if (!prd.IsInstalled()) continue;
							if (prd.IsNewReleae()) continue;
							installPath = prd.GetInstalledPath();

							if (installPath == null) continue;

							foreach (string path in runningProcessPath)
							{
								//업데이트 경로 밑에 프로세스가 존재함.
								if (Util.Path.IsIncludedPath(installPath, path))
								{
									UpdateLog.WriteLog(false, string.Format("No exit {0}, " + path, installPath), UpdateServerResult.Not_Set);
									return UpdateServerResult.Error_No_Exit_Update_Target;
								}
							}
						}
					}
				}
			}

            UpdateLog.WriteLog("Check solution", "Ok");

			return UpdateServerResult.OK;
		}

        /// <summary>
        /// Works like ProcessCatch but returns a bool. Only two names are ignored, nothing is
        /// killed, browser modules are not inspected, and there are no abort checks.
        /// </summary>
        private bool CheckSolutionOff()
		{
            UpdateLog.WriteLog("Check solution", "Begin");
            if (m_packageList.Count <= 0) return true;
			ArrayList runningProcessPath = new ArrayList();
            

			Process[] ps = Process.GetProcesses();
			foreach (Process p in ps)
			{
				string processPath = string.Empty;
				string processName = string.Empty;
				try
				{
					Int32 pId = p.Id;
					processPath = GetMainModuleFilepath(pId);
                    if (processPath == null) continue;
                    processName = processPath.Substring(processPath.LastIndexOf('\\') + 1);
				}
				catch { continue; };

				if (processName.ToLower().CompareTo("hncupdate.exe") == 0 ||
					processName.ToLower().CompareTo("hnccheck.exe") == 0)
				{
					continue;
				}
				else
				{
					if (runningProcessPath.IndexOf(processPath) < 0)
						runningProcessPath.Add(processPath);
				}
			}

			//UpdateControl의 UpdateItem을 체크
			//Process들이 모두 Item에 속하는지
			foreach (UpdateItem item in m_packageList)
			{
				if (item.Except == false)
				{
                    string installPath;
                    FilterInterface filter = item.GetFilter();
					if (filter == null)
					{
						UpdateLog.WriteLog(false, string.Format("Engine null {0}", item.GetProduct()), UpdateServerResult.Error_Cannot_Create_Update_Engnie);
					}
					else
					{
						installPath = item.GetPath();
						//Process중에 Path에 겹치는 것이 있는지 체크
						foreach (string path in runningProcessPath)
						{
							if (Util.Path.IsIncludedPath(installPath, path))
							{
								UpdateLog.WriteLog(false, string.Format("No exit {0}, " + path, installPath), UpdateServerResult.Not_Set);
                                return false;
                            }
						}

						//Filter의 하위 아이템
						ArrayList prducts = filter.GetProductList();
						foreach (IPrdocutItemBase prd in prducts)
						{
							if (prd.IsRemoveMark()) continue;
							if (!prd.IsInstalled()) continue;
							if (prd.IsNewReleae()) continue;
							installPath = prd.GetInstalledPath();

							if (installPath == null) continue;

							foreach (string path in runningProcessPath)
							{
								//업데이트 경로 밑에 프로세스가 존재함.
								if (Util.Path.IsIncludedPath(installPath, path))
								{
									UpdateLog.WriteLog(false, string.Format("No exit {0}, " + path, installPath), UpdateServerResult.Not_Set);
                                    return false;
                                }
							}
						}
					}
				}
			}

            UpdateLog.WriteLog("Check solution", "Ok");

            return true;
		}

		/// <summary>
		/// Returns the first non-null ExecutablePath that WMI reports for the process id. It
		/// returns null when WMI has no entry, gives no path, or throws.
		/// </summary>
		private string GetMainModuleFilepath(int processId)
		{
			ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessId, ExecutablePath FROM Win32_Process WHERE ProcessId = " + processId);
			try
			{
				foreach (ManagementObject mo in searcher.Get())
				{
					if (mo["ExecutablePath"] != null)
						return mo["ExecutablePath"].ToString();
				}
			}
			catch { }
			return null;
		}
		/// <summary>
		/// Browser-only version of the module check in ProcessCatch. It returns false when any
		/// module of that browser is loaded from a non-excepted package's install path that has an
		/// engine.
		/// </summary>
		private bool IECheck()
        {
            List<string> moduledPath = new List<string>();
			Process[] ps = Process.GetProcesses();
			foreach (Process p in ps)
			{
				string processPath = string.Empty;
				string processName = string.Empty;
				try
				{
					Int32 pId = p.Id;
					processPath = GetMainModuleFilepath(pId);
                    if (processPath == null) continue;
                    processName = processPath.Substring(processPath.LastIndexOf('\\') + 1);
				}
				catch { continue; };

				if (processName.ToLower().CompareTo("iexplore.exe") == 0)
				{
					int modleCount = 0;
					try
					{
						modleCount = p.Modules.Count;
					}
					catch
					{
						continue;
					}
					for (int i = 0; i < modleCount; ++i)
					{
						moduledPath.Add(p.Modules[i].FileName);
					}
				}
			}

			//UpdateControl의 UpdateItem을 체크
			//Process들이 모두 Item에 속하는지
			foreach (UpdateItem item in m_packageList)
			{
				if (item.Except == false)
				{
					string installPath;
					if (item.GetFilter() != null)
					{
						installPath = item.GetPath();
						//Module에 올라온것 제거?
						foreach (string path in moduledPath)
						{
							if (Util.Path.IsIncludedPath(installPath, path))
							{
								UpdateLog.WriteLog(false, string.Format("IE No exit {0}, " + path, installPath), UpdateServerResult.Not_Set);
								return false;
							}
						}
					}
				}
			}

            UpdateLog.WriteLog("IE Check", "Ok");

            return true;
		}

		/// <summary>
		/// Puts every product of the non-excepted packages and every external package into one
		/// space checker, so the free space needed is judged for all targets together.
		/// </summary>
		private bool CheckSpace()
		{
			//AfterSetSelect_PreResearch결과에 관해서 Spcae Check
			CheckDiskSpace spaceChecker = new CheckDiskSpace();
			foreach (UpdateItem package in m_packageList)
			{
				if (package.Except == false)
				{
					foreach (IPrdocutItemBase prd in package.GetFilter().GetProductList())
					{
						spaceChecker.AddTarget(prd);
					}
				}
			}
			foreach (Talretec.Update.External.ExternalItem package in m_externalList)
			{
				foreach (IExternalPackageItemBase pkg in package.Get_Filter().GetPackageList())
				{
					spaceChecker.AddTarget(pkg);
				}
			}

			return spaceChecker.IsOK();
		}
        #endregion
        #region Run
		
		/// <summary>
		/// Installs the researched lists and reports each item's outcome to the server. The run
		/// state is cleared and the rollback temp record is removed afterwards, whatever the
		/// result.
		/// </summary>
		public UpdateServerResult RunUpdate()
		{
			Util.TraceUtil.OutLine("Start RunUpdate() - {0}\n", m_callUpdateCnt);
			m_callUpdateCnt += 1;
			Core.CoreRunUpdate update = new Core.CoreRunUpdate(m_rollback);
			// On a resumed run the lists are rebuilt with events disabled. This keeps Research
			// from clearing the run state, and RecoveryProductList then restores the log's product
			// list.
			if (update.IsPreliminaryResearch())
			{
				Util.TraceUtil.OutLine("runUpdate.IsPreliminaryResearch() == true\n");
				EventManager.GetInstance().EnableEvent(false);
				Research();
				UpdateLog.RecoveryProductList();
				EventManager.GetInstance().EnableEvent(true);
			}
			else
			{
				Util.TraceUtil.OutLine("runUpdate.IsPreliminaryResearch() == false\n");
			}
			


			UpdateServerResult result;

			bool hasAdminAuthority = IsAdmin();
			bool reportDBwrite = false;
			// reportDBwrite is set by the core run. Nothing is reported unless it is true.
			result = update.RunUpdate(m_protocol, m_packageList, m_externalList, hasAdminAuthority, out reportDBwrite);

			#region Report the Result to Update report DB
			string UniqueID = SystemInfo.GetUniqueID();
			string ip = SystemInfo.GetIP();			
            // The Project value under this key is sent as the third part of the "id;ip;project"
            // client string in each report.
            RegistryKey UpRegKey = Registry.LocalMachine.OpenSubKey(Constants.TalretecUtils_TalretecUpdate_RegPath);

			object projVersion = null;
			if (UpRegKey.GetValue("Project") != null)
			{
				projVersion = UpRegKey.GetValue("Project");
			}
            if (reportDBwrite)
            {
                // OK and OK_Terminate count as success, and every item is reported with the
                // success flag set.
                if (result == UpdateServerResult.OK || result == UpdateServerResult.OK_Terminate)
                {
                    foreach (UpdateItem item in m_packageList)
                    {
                        string update_status = Util.CommonMethods.InsertErrCode(result, item.GetUpdateVersion());
                        m_protocol.ReportUpdateStatus(UniqueID + ";" + ip + ";" + projVersion.ToString(), item.GetInstallVersion(), update_status, true, 10);
                    }
                    foreach (Talretec.Update.External.ExternalItem item in m_externalList)
                    {
                        string update_status = Util.CommonMethods.InsertErrCode(result, item.Get_Update_Version());
                        m_protocol.ReportUpdateStatus(UniqueID + ";" + ip + ";" + projVersion.ToString(), item.Get_Package_Current_Version(), update_status, true, 10);
                    }
                }
                else
                {
                    // On any other result, each package item is reported with its error code and
                    // the success flag cleared.
                    foreach (UpdateItem item in m_packageList)
                    {
                        string update_status = Util.CommonMethods.InsertErrCode(result, item.GetUpdateVersion());
                        m_protocol.ReportUpdateStatus(UniqueID + ";" + ip + ";" + projVersion.ToString(), item.GetInstallVersion(), update_status, false, 10);
                    }
                    foreach (Talretec.Update.External.ExternalItem item in m_externalList)
                    {
                        string update_status = Util.CommonMethods.InsertErrCode(result, item.Get_Update_Version());
                        m_protocol.ReportUpdateStatus(UniqueID + ";" + ip + ";" + projVersion.ToString(), item.Get_Package_Current_Version(), update_status, true, 10);
                    }
                }
            }
			#endregion

			m_rollback.ClearTmpRec();
			SetRunStateEnd();
			return result;
        }

        /// <summary>
        /// Makes the next DoRollback roll back whatever the last log action was.
        /// </summary>
        public void SetAlwaysRollbackMode(bool set)
		{ 
			m_alwaysRollback = set; 
		}

		/// <summary>
		/// Rolls back only after an apply or finalize, or when forced. The log action is set to
		/// Rollback first; after a blocked process check it is restored to the earlier value and
		/// the check's error is returned. When no rollback is needed it still returns OK.
		/// </summary>
		public UpdateServerResult DoRollback()
		{
			UpdateLog.LogAction orgLogAction = UpdateLog.GetAction();

			UpdateLog.SetAction(UpdateLog.LogAction.Rollback);

			if (m_alwaysRollback || orgLogAction == UpdateLog.LogAction.Apply || orgLogAction == UpdateLog.LogAction.Finalize)
			{
				UpdateServerResult processCheck = ProcessCatch();
				if (processCheck != UpdateServerResult.OK)
				{
                    UpdateLog.WriteLog("Is prepare do Rollback", processCheck);

					UpdateLog.SetAction(orgLogAction);
					return processCheck;
				}

				// The force flag is cleared only once the process check has passed, so a blocked
				// rollback stays forced for the next call.
				m_alwaysRollback = false;
				// The rollback needs the package list. If it is empty, for example after a
				// restart, it is rebuilt by Research first.
				if (m_packageList.Count == 0)
				{
					Research();
					UpdateLog.RecoveryProductList();
				}
				m_rollback.DoRollback();
			}

			System.GC.Collect();
			return UpdateServerResult.OK;
		}

        /// <summary>
        /// Clears the update log and, when the log action is Done, deletes the download temp
        /// folder.
        /// </summary>
        public void Clear()
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering UpdateMain.Clear()", UpdateServerResult.OK);
            ClearTemp();
        }

        private void ClearTemp()
		{
			UpdateLog.Clear();
			if (UpdateLog.GetAction() == UpdateLog.LogAction.Done)
			{
				string tempPath = Path.GetDownloadTempPath();
				try
				{
					// Read-only flags are cleared recursively first so that read-only files do not
					// stop the recursive delete. Any failure is logged and ignored.
					Path.UncheckReadonly(tempPath, true);
					Path.RemoveDirectory(tempPath, true);
				}
				catch (Exception ex)
				{
                    UpdateLog.WriteLog(true, string.Format("DEBUG: UpdateMain.ClearTemp(): Exception: {0}", ex.ToString()), UpdateServerResult.OK);
				}
			}
		}

		/// <summary>
		/// Has the same steps as ClearTemp and logs under the same message.
		/// </summary>
		private void ClearRollbackTemp()
		{
			UpdateLog.Clear();
			if (UpdateLog.GetAction() == UpdateLog.LogAction.Done)
			{
				string tempPath = Path.GetDownloadTempPath();
				try
				{
					Path.UncheckReadonly(tempPath, true);
					Path.RemoveDirectory(tempPath, true);
				}
				catch (Exception ex)
				{
                    UpdateLog.WriteLog(true, string.Format("DEBUG: UpdateMain.ClearTemp(): Exception: {0}", ex.ToString()), UpdateServerResult.OK);
				}
			}
		}
		
        #endregion

        #region SetProtocol
        /// <summary>
        /// Returns the protocol's Initialize answer. On first use it also chooses the protocol from
        /// the registry and loads the digital signature values; an invalid signature is returned
        /// before Initialize runs.
        /// </summary>
        private UpdateServerResult SetProtocol()
		{
			// Once a protocol exists it is only re-initialised. A change to the registry setting
			// takes effect only after m_protocol has been set to null.
			if (m_protocol != null)
				return m_protocol.Initialize();

			string serverType = string.Empty;
            RegistryKey regKey = null;
            RegistryConfig.OpenUpdateHKLM(ref regKey);
			if (regKey != null)
			{
				object regObject = regKey.GetValue(REG_KEY_PROTOCOL);
				if (regObject != null)
				{
					serverType = regObject.ToString();
				}
				else
					serverType = SERVERTYPE_TCP;

				regKey.Close();
			}

			// Only the tcp setting creates a protocol here.
			if (serverType == SERVERTYPE_TCP)
			{
				m_protocol = new EvriLor.Update.UpdateControl.Protocol.ProtocolTCP();
                UpdateMain.ProtocolType = "TCP";
                UpdateLog.WriteLog("SetProtocol", typeof(EvriLor.Update.UpdateControl.Protocol.ProtocolTCP));
            }
            if (m_protocol.GetDigitalSign_O_First() == string.Empty || m_protocol.GetDigitalSign_CN_First() == string.Empty)
            {
                if (m_protocol.SetDigitalSignValue() == UpdateServerResult.Error_Invalid_Digital_Signature)
                {
                    UpdateLog.WriteLog(true, string.Format("DEBUG: Process UpdateMain.SetProtocol() SetDigitalSignValue return Error" ), UpdateServerResult.OK);
                    return UpdateServerResult.Error_Invalid_Digital_Signature;
                }
            }
            return m_protocol.Initialize();
		}

		#endregion

		/// <summary>
		/// Builds one UpdateItem for each subkey of the update registry key. A subkey whose
		/// Initialize returns false is left out, and an unopenable key gives an empty list.
		/// </summary>
		private ArrayList GetHOfficeInstalledInfo()
		{
			ArrayList list = new ArrayList();
            RegistryKey rk = null;
            RegistryConfig.OpenUpdateHKLM(ref rk);
			if (rk != null)
			{
				//목록
				string[] subkeys = rk.GetSubKeyNames();
				foreach (string key in subkeys)
				{
					UpdateItem item = new UpdateItem();
					bool ret = item.Initialize(key);
					if (ret == true)
						list.Add(item);
				}
				rk.Close();
			}
			return list;
		}

        #region Interupter
		/// <summary>
		/// These four calls only forward to Interrupter, whose state the running update and
		/// IsAbortedRun read.
		/// </summary>
		public void HoldUpdate()
		{
			Interrupter.Hold();
		}

		public void ContinueUpdate()
		{
			Interrupter.Continue();
		}
		public void SetContinueUpdate()
		{
			Interrupter.SetContinue();
		}

		public void Abort()
		{
			Interrupter.SetAbort();
		}
		#endregion


		#region State
        public bool IsRun()
		{
			return m_run;
        }

        /// <summary>
        /// Reports an abort or hold from Interrupter. As a side effect it ends the run state and
        /// logs the abort, so each caller only has to return Error_UserAbort.
        /// </summary>
        private bool IsAbortedRun()
		{
			if (!Interrupter.IsRunConditoinOK())
			{
				SetRunStateEnd();
				UpdateLog.WriteLog("[Abort]", "Abort");
				return true;
			}
			return false;
		}

        /// <summary>
        /// Events are enabled except around the internal Research in RunUpdate, so the run flag
        /// follows only the user-visible run.
        /// </summary>
        private void SetRunStateProgress()
		{
			if (EventManager.GetInstance().IsEnableEvent())
				m_run = true;
		}

        private void SetRunStateEnd()
		{
			if (EventManager.GetInstance().IsEnableEvent())
				m_run = false;
        }
		#endregion

		#region SelfUpdate
		/// <summary>
		/// Returns the shared information object for this instance.
		/// </summary>
		public IUpdateInfo GetInformation()
		{
			return m_info;
		}

        /// <summary>
        /// Downloads the self-update cab named by m_SelfUpdateUri and extracts its product folder.
        /// It then starts each Main/Execute entry from the previously downloaded list cab in
        /// PrepareTemp. It needs a list whose first package is the utilities package and whose
        /// first product names the cab.
        /// </summary>
        public UpdateServerResult SelfUpdate(bool onlySelfUpdate)
		{
			UpdateItem UtilsPackage = (UpdateItem)m_packageList[0];
			UpdateItem UtilsProduct = (UpdateItem)UtilsPackage.GetProductList()[0];
			long fileSize;
			// The server answers with a string, and only the exact text "false" stops the update
			// here.
			if (m_protocol.IsExist(UpdateMain.m_SelfUpdateUri, out fileSize) == "false")
			{
                UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyUpdateFile(). SelfUpdateFile. protocol.IsExist() == false", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
			}

			UpdateServerResult result;
			string LocalPath = Path.GetDownloadTempPath();
            Path.AddBackslash(ref LocalPath);
			// The downloaded file goes to PrepareInstallTemp\<product>.cab, which is the
			// secondPath checked and extracted below.
			LocalPath += @"PrepareInstallTemp\" + UtilsProduct.GetProduct() + ".cab";
			result = m_protocol.DownloadFile(UpdateMain.m_SelfUpdateUri, LocalPath);
			if (result != UpdateServerResult.OK)
			{
                UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyUpdateFile(). m_SelfUpdate == true. protocol.DownloadFile() != UpdateServerResult.OK", UpdateServerResult.OK);
                return result;
			}

			string downloadTempPath = Path.GetDownloadTempPath();
			Path.AddBackslash(ref downloadTempPath);
			downloadTempPath += @"PrepareInstallTemp\";
			string secondPath = downloadTempPath + UtilsProduct.GetProduct() + ".cab";
			string firstPath = Path.GetDownloadTempPath();
			Path.AddBackslash(ref firstPath);
			firstPath += @"PrepareTemp\" + UtilsProduct.GetProduct() + ".cab";
			string tempUtilsProduct = UtilsPackage.GetUpdateVersion();
			string NWProduct = tempUtilsProduct.Substring(tempUtilsProduct.IndexOf(';') + 1);			
			string NWTempPath = Path.GetDownloadTempPath();
			Path.AddBackslash(ref NWTempPath);
			NWTempPath += Constants.TalretecUtils_RegName + "\\" + Constants.TalretecUtils_RegName + ".cab";
			string TalretecUtilsPath = Path.GetDownloadTempPath();
			Path.AddBackslash(ref TalretecUtilsPath);
			TalretecUtilsPath = TalretecUtilsPath + Constants.TalretecUtils_RegName;
			
			string selfUpdateProject = m_SelfUpdateProject;
			string selfUpdateDelta = m_SelfUpdateDelta;
			string utilsProject = m_UtilsProject;
			string utilsDelta = m_UtilsDelta;

			UpdateLog.WriteLog(UtilsPackage.GetProduct(), "Extract SelfUpdate : " + UtilsProduct.GetProduct());

			CabLib.Extract extract = new CabLib.Extract();
			CabLib.Extract.kHeaderInfo k_Info;
			if (!extract.IsFileCabinet(secondPath, out k_Info))
			{
                UpdateLog.WriteLog(string.Format("Error. Apply SelfUpdate cabinet fail ({0})", secondPath), UpdateServerResult.Error_No_Cabinet_File);
                return UpdateServerResult.Error_Cannot_Extract_Cabinet;
			}

			string productName = string.Empty;
			try
			{
				extract.CleanUp();
                // The handler keeps only entries under "<product>\", so the extracted files land
                // in PrepareInstallTemp\<product>.
                extract.evBeforeCopyFile += k_Info => extract_evBeforeCopyFile(k_Info, UtilsProduct.GetProduct());
				extract.ExtractFile(secondPath, downloadTempPath);
			}
			catch (Exception ex)
			{
                UpdateLog.WriteLog(string.Format("Error Message 1. Cannot apply SelfUpdate cabinet file : {0}", downloadTempPath), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                UpdateLog.WriteLog(string.Format("Error Message 2. Exeception : {0}", ex.Message), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                return UpdateServerResult.Error_Cannot_Extract_Cabinet;
			}

			// The execute list is read from the PrepareTemp copy, not the newly downloaded cab.
			XmlNodeList list = XmlManager.getNodes("Main/Execute", firstPath);
			UpdateLog.WriteLog(true,
				string.Format("SelfUpdate(). onlySelfUpdate: {0}",onlySelfUpdate), UpdateServerResult.OK);
			foreach (XmlNode node in list)
			{
				string exeName = XmlManager.getAttribute(node, "Path");
				string installpath = Path.AddBackslash(downloadTempPath) + UtilsProduct.GetProduct() + @"\" + exeName;
				string parm = XmlManager.getAttribute(node, "Para");
				if (XmlManager.getAttribute(node, "SelfUpdate") == "True")
				{
					// A trailing backslash is removed so that AddBackslash below produces exactly
					// one separator.
					int strLen = downloadTempPath.Length;
					if (downloadTempPath[strLen - 1] == '\\')
					{
						downloadTempPath = downloadTempPath.Substring(0, strLen - 1);
					}
					// The self-updater gets six quoted arguments in this order: its own folder,
					// self-update project and delta, utilities project and delta, and the
					// onlySelfUpdate flag.
					string Argu = string.Format(" \"{0}\" \"{1}\" \"{2}\" \"{3}\" \"{4}\" \"{5}\"", Path.AddBackslash(downloadTempPath) + UtilsProduct.GetProduct(), selfUpdateProject, selfUpdateDelta, utilsProject, utilsDelta, onlySelfUpdate);
					// An entry whose Path climbs out of the product folder, for example
					// "..\x.exe", is logged and skipped instead of being started.
					if (!IsPathUnderFolder(Path.AddBackslash(downloadTempPath) + UtilsProduct.GetProduct(), installpath))
					{
						UpdateLog.WriteLog(string.Format("SelfUpdate execute path outside of folder ({0})", exeName), UpdateServerResult.Error_Cannot_Extract_Cabinet);
						continue;
					}
					Process.Start(installpath, Argu);
				}
				else
				{
					// Other entries are resolved against the download folder, start with their own
					// Para text, and only if the file exists.
					installpath = Path.AddBackslash(downloadTempPath) + exeName;
					if (!IsPathUnderFolder(downloadTempPath, installpath))
					{
						UpdateLog.WriteLog(string.Format("SelfUpdate execute path outside of folder ({0})", exeName), UpdateServerResult.Error_Cannot_Extract_Cabinet);
						continue;
					}
					if (System.IO.File.Exists(installpath))
					{
						Process.Start(installpath, parm);
					}
				}
			}

            return UpdateServerResult.OK;
			
		}

		/// <summary>
		/// Resolves both paths to full form and checks the prefix case-insensitively. A backslash
		/// is appended to the base so that "C:\T\P2\a.exe" does not count as under "C:\T\P". For
		/// example, base "C:\T\P" with "C:\T\P\..\x.exe" resolves to "C:\T\x.exe" and gives false.
		/// Paths that cannot be resolved also give false.
		/// </summary>
		private static bool IsPathUnderFolder(string baseFolder, string filePath)
		{
			try
			{
				string basePath = System.IO.Path.GetFullPath(baseFolder).TrimEnd('\\') + "\\";
				string fullPath = System.IO.Path.GetFullPath(filePath);
				return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The cabinet extraction copies only entries under the product's folder, where the
		/// updater is started from. The comparison is upper-case, so the folder case stored in
		/// the cab does not matter.
		/// </summary>
		internal static bool extract_evBeforeCopyFile(CabLib.Extract.kCabinetFileInfo k_Info, string product)
		{
			return (k_Info.s_SubFolder.ToUpper().StartsWith(product.ToUpper() + "\\"));
        }
        #endregion
        /// <summary>
        /// Returns what the rollback record reports when it tries to recover its record file after
        /// an interrupted run.
        /// </summary>
        public bool IsAbnormalStopped()
        {
			return m_rollback.RecoverRecFile();
        }

        public bool IsRollbackStatus()
        {
            return UpdateLog.IsRollback();
        }
        
		#region CheckHostFile
		/// <summary>
		/// Returns true when the Windows hosts file, with its comments removed, mentions either of
		/// the two update host names. It returns false when the file is missing or cannot be read.
		/// </summary>
		public bool CheckHostFile()
		{
			UpdateLog.WriteLog("Hosts File Check Start : ", UpdateServerResult.OK);
			string hostsPath = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.System), @"drivers\etc\hosts");
			string hostsText = "";
			if (System.IO.File.Exists(hostsPath))
			{
				try
				{
					hostsText = System.IO.File.ReadAllText(hostsPath);
				}
                catch (Exception exception)
                {
                    exception.ToString();
                    UpdateLog.WriteLog(true, "hosts File Check :: Hosts File Read Failed", UpdateServerResult.OK);
                    return false;
                }
			}
			else
			{
				UpdateLog.WriteLog(true, "hosts File Check :: Hosts File Not Exists", UpdateServerResult.OK);
				return false;
			}
			if (hostsText != null)
			{
				// Each pass removes one comment, from '#' through the following CRLF, or to the
				// end of the text on the last line. For example, "a #x\r\nb" becomes "a b". The
				// loop ends when no '#' is left.
				while (true)
				{
					int commentStart = hostsText.IndexOf(@"#");

					if (commentStart != -1)
					{
						int lineEnd = hostsText.IndexOf("\r\n", commentStart);

						if (lineEnd != -1)
						{
							hostsText = hostsText.Remove(commentStart, lineEnd - commentStart + 2);
						}

						else if (lineEnd == -1)
						{
							hostsText = hostsText.Remove(commentStart);
						}
					}

					else if (commentStart == -1)
					{
						break;
					}
				}
			}
			System.Globalization.CultureInfo ci;
			// Lower-casing with a fixed culture keeps the match the same whatever the system
			// culture is.
			ci = new System.Globalization.CultureInfo("en-US");
			if (hostsText.ToLower(ci).Contains("patchsite.example") || hostsText.ToLower(ci).Contains("mirrorsite.example"))
			{
				UpdateLog.WriteLog(true, "hosts File Check :: patchsite.example exist!", UpdateServerResult.OK);
				return true;
			}
			else
			{
				UpdateLog.WriteLog(true, "hosts File Check :: patchsite.example Not exist!", UpdateServerResult.OK);
				return false;
			}
		}
		#endregion

		#region Registry
		/// <summary>
		/// Reads a registry value as a string. retValue is changed only on success. A null key or
		/// subkey, a missing subkey or value, or any exception returns false.
		/// </summary>
		public static bool RegGetString(RegistryKey key, string subKey, string name, ref string retValue)
		{
			RegistryKey hk = null;
			if (key == null) return false;
			if (subKey == null) return false;

			try
			{
				hk = key.OpenSubKey(subKey);
				if (hk != null)
				{
					object obj;
					obj = hk.GetValue(name);
					if (obj == null) return false;

					string o = obj.ToString();
					if (o != null)
						retValue = o;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
                ex.ToString();
                return false;
			}
			return true;
        }
		#endregion

        /// <summary>
        /// Returns the name set by SetProtocol, or an empty string before a protocol has been
        /// created.
        /// </summary>
        public string GetProtocolType()
        {
            if (ProtocolType != "")
            {
                return ProtocolType;
            }
            else return "";
            
        }
	}
#endregion
}
