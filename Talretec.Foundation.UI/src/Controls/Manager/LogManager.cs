/*
 * Collects usability events as comma-separated lines in memory, writes them on save to a
 * timestamped file under the user's AppData log folder and zips it, writes exception reports with
 * memory statistics to a sibling folder, and after five quiet minutes launches an external
 * uploader for both folders. The public entry points first check the shared Engine: Framework
 * options such as EnableLog, EnableExceptionLog and EnableLogServer, OLE server or ActiveX mode,
 * and whether the app name is in TargetAppNames. Init trims oversized log folders, arms the upload
 * timer and records the App_Started line, so calling it before AddUsabilityLog keeps that line
 * first in the file. SaveUsabilityLog appends the App_Exited line just before writing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Threading;
using System.Reflection;
using Talretec.Util;
using Ionic.Zip;

namespace Talretec.Controls.Manager
{
	public sealed class LogManager
	{
		#region class constant variables
		// 최대 행수
		private const int MaxLineCount = 10000;

		// 전송 간격(분)
		private const int SendingInterval = 5;
		
		// 로그 파일 크기 임계치 (10MB)
		private const int MaxLogSize = 10;
		#endregion

		#region instance variables
		/// <summary>
		/// One-shot upload timer: each RestartUserInputCheckingTimer call resets the five-minute
		/// countdown, and the first tick sends the logs and detaches its own handler.
		/// </summary>
		private DispatcherTimer userInputCheckingTimer;

		/// <summary>
		/// Set the first time the matching Remove...Log method gets past its option checks, so each
		/// folder is size-checked at most once per instance.
		/// </summary>
		private bool isExceptionLogRemoved;
		private bool isUsabilityLogRemoved;

		/// <summary>
		/// Becomes true on the first tick and stays true, turning later
		/// RestartUserInputCheckingTimer calls into no-ops.
		/// </summary>
		private bool isLogSended;
		#endregion

		#region Instance properties

		private Engine Engine { get; set; }

		public LogManager(Engine engine)
		{
			this.Engine = engine;

			// Init userInputCheckingTimer.
			this.userInputCheckingTimer = new DispatcherTimer();
			// TimeSpan(days, hours, minutes, seconds) with SendingInterval in the minutes slot
			// gives five minutes; a new DispatcherTimer is stopped and only starts through
			// RestartUserInputCheckingTimer, and it ticks on the dispatcher of the thread that
			// created this instance.
			this.userInputCheckingTimer.Interval = new TimeSpan(0, 0, SendingInterval, 0);
			this.userInputCheckingTimer.Tick += userInputCheckingTimer_Tick;
		}
		#endregion

		#region Instance variables
		// 사용성 로그 사용할 앱 제품 이름  
		public readonly string[] TargetAppNames = { "hwp", "hcell", "melvanor", "hword" };

		// 사용성 로그 포맷 
		private StringBuilder logFormat = new StringBuilder();

		// 실행 로그 파일의 Data 라인 정보 
		private List<string> usabilityLogs = new List<string>();

		/// <summary>
		/// Command names whose Actor_Executed events are dropped; it is created lazily, so null
		/// means nothing is excluded.
		/// </summary>
		private HashSet<string> excludingCommandNames;
		#endregion

		/// <summary>
		/// Each line holds the member's numeric value, not its name, so reordering members changes
		/// what existing log lines mean; App_Started is 1, App_Exited 2 and Actor_Executed 3.
		/// </summary>
		public enum UsabilityLogType : int
		{
			None = 0,
			App_Started,
			App_Exited,
			Actor_Executed,
			Workspace_Status_Changed, // Data: workspace_template_id,status(Floating,Docked,Hided),position(left/right/top/bottom),width,height
			ToolBox_Changed, // Data: status(Floated:n, Docked,Hided:n), position(n,left,right,top,bottom, Top-left), width, height, button_count
			ToolBoxGallery_Executed, // Data: tool_box_gallery_id
			App_Version, // Data: App Version(7.2.30.20100722)
			FileOpen_Format, // Data: PathName
			FileSave_Format, // Data: PathName
			Launcher_AppExecuted, // Data: app name(, url)
			UsabilityLogType_Statistics, // Data: feature, frame id, state
		}

		// 사용성 로그 삽입 가능한 상태인지 체크
		public bool IsEnableUsabilityLog()
		{
			// 예외: Target App Name 속성값이 없으면 출력하지 않는다.
			if (TargetAppNames == null)
			{
				return false;
			}

			if (this.Engine.ActiveXMode == true)
			{
				return false;
			}

			// ProcessMelden 된 상태에서는 실행로그 사용은 일단 막는다.
			if (this.Engine.Framework != null)
			{
				// Embedded OLE server use, like ActiveX mode, turns off AddUsabilityLog,
				// SaveExceptionLog and SendLog, since all three start with this check.
				if (this.Engine.Framework.IsOleServerMode() == true ||
					this.Engine.Framework.IsOleInPlaceServerMode() == true)
				{
					return false;
				}
			}

			// 출력 가능한 App 인지 체크
			string appName = this.Engine.PathManager.AppName.ToLower();
			foreach (var name in TargetAppNames)
			{
				if (name == appName)
				{
					return true;
				}
			}

			return false;
		}

		// 사용성 로그 추가
		public void AddUsabilityLog(UsabilityLogType type, string content, params string[] addedContents)
		{
			// AddUsabilityLog 에 진입 가능한 상황인지 확인
			if (IsEnableUsabilityLog() == false)
			{
				return;
			}

			// 옵션 확인
			if (this.Engine.Framework == null || this.Engine.Framework.IsOption("EnableLog") == false)
			{
				return;
			}

			// The exclusion set only applies to Actor_Executed, where content holds the command
			// name; other types with the same content are still logged.
			if (type == UsabilityLogType.Actor_Executed && this.excludingCommandNames != null && this.excludingCommandNames.Contains(content) == true)
				return;

			// 최대 행수 초과 시 맨 위 줄 순서대로 삭제
			if (MaxLineCount < this.usabilityLogs.Count)
			{
				this.usabilityLogs.RemoveAt(0);
			}

			// Log data of a line
			this.usabilityLogs.Add(FormatUsabilityLog(type, content, addedContents));
		}

		// 사용성 로그 저장
		// 사용성 로그는 앱이 종료 되는 시점에 파일내 데이타 라인이 만들어 지나
		// 오류로 인한 강제 종료는 그 시점을 잡아 로그 파일로 만들지 못한다.
		public void SaveUsabilityLog()
		{
			// 예외: Engine에 Framework가 없는 경우에는 파일 정보를 구하지 못한다.
			if (this.Engine.Framework == null)
			{
				return;
			}

			// 예외: 출력할 로그 데이터가 없으면 패스
			if (this.usabilityLogs == null || this.usabilityLogs.Count == 0)
			{
				return;
			}

			// 옵션 확인
			if (this.Engine.Framework.IsOption("EnableLog") == false)
			{
				return;
			}

			// No target-app check is made here, so lines already collected, such as the
			// App_Started line from Init, are written whenever EnableLog is on.
			string appName = this.Engine.PathManager.AppName;
			// An empty app name falls back to temp for both folder and file, giving
			// AppData\Talretec\Log\temp\temp_<guid>_<yyyyMMddHHmmss>.log.
			if (string.IsNullOrEmpty(appName)) appName = "temp";
			string usabilityLogFolderPath = LogManager.GetUsabilityLogFolderPath(appName);
			string fileName = appName + "_" + this.Engine.RecentManager.UserGuid + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";
			string fullPath = usabilityLogFolderPath + fileName;

			// The timestamp has one-second resolution, so a second save in the same second finds
			// the file and writes nothing.
			if (PathUtil.ExistsFile(fullPath))
			{
				return;
			}

			DirectoryInfo logFolder = new DirectoryInfo(Path.GetDirectoryName(fullPath));
			// Failures creating the folder or writing the file are swallowed; the zip step below
			// then runs only if a .log file exists.
			try
			{
				if (!logFolder.Exists)
					logFolder.Create();

				// A Log of the last line
				this.usabilityLogs.Add(FormatUsabilityLog(UsabilityLogType.App_Exited, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));

				// The App_Exited line stays in usabilityLogs afterwards, so each later save writes
				// every earlier line again plus one more exit line.
				using (StreamWriter writer = new StreamWriter(fullPath))
				{
					// Write usability logs
					foreach (var log in this.usabilityLogs)
						writer.WriteLine(log);
					writer.Close();
				}
			}
			catch (Exception)
			{
			}

			// Zip and Save
			if (File.Exists(fullPath))
			{
				try
				{
					using (ZipFile zip = new ZipFile())
					{
						// The empty directory-in-archive argument puts the log at the root of the
						// zip.
						zip.AddFile(fullPath, string.Empty);
						// The archive takes the log's name with .zip in place of .log, in the same
						// folder.
						zip.Save(fullPath.Replace(".log", ".zip"));
					}
				}
				catch (Exception)
				{
				}

				// The .log is deleted whether or not the zip was saved, so after a successful save
				// only the .zip remains.
				File.Delete(fullPath);
			}
		}

		/// <summary>
		/// Creates the set on first use; a name that is already present is not added again.
		/// </summary>
		public void AddExcludingCommandName(string commandName)
		{
			if (this.excludingCommandNames == null)
				this.excludingCommandNames = new HashSet<string>();

			if (!this.excludingCommandNames.Contains(commandName))
				this.excludingCommandNames.Add(commandName);
		}
		
		/// <summary>
		/// Before any name is added the set is null, so removing or clearing does nothing.
		/// </summary>
		public void RemoveExcludingCommandName(string commandName)
		{
			if (this.excludingCommandNames != null)
				this.excludingCommandNames.Remove(commandName);
		}

		public void ClearExcludingCommandNames()
		{
			if (this.excludingCommandNames != null)
				this.excludingCommandNames.Clear();
		}

		// 예외 발생 로그 저장
		// return: Exception Log 폴더 경로
		public string SaveExceptionLog(DispatcherUnhandledExceptionEventArgs e)
		{
			// 사용성 로그를 출력하지 않는 경우
			if (IsEnableUsabilityLog() == false)
			{
				return null;
			}

			// 예외: Engine에 Framework가 없는 경우에는 파일 정보를 구하지 못한다.
			if (this.Engine.Framework == null)
			{
				return null;
			}

			// 옵션 확인
			if (this.Engine.Framework.IsOption("EnableExceptionLog") == false)
			{
				return null;
			}

			// 예외: null인 경우에는 로그 파일을 저장하지 않는다.
			if (e == null)
			{
				return null;
			}

			string appName = this.Engine.PathManager.AppName;
			// Returns the exception folder path with its ending backslash when a file was written,
			// or null when any check fails or a file with the same second-resolution name already
			// exists.
			return LogManager.SaveExceptionLogInternal(appName, this.Engine.RecentManager.UserGuid, e);
		}
		private static string SaveExceptionLogInternal(string appName, string guid, DispatcherUnhandledExceptionEventArgs e)
		{
			if (string.IsNullOrEmpty(appName)) appName = "temp";
			string exceptionLogFolderPath = LogManager.GetExceptionLogFolderPath(appName);
			// For hword this gives
			// AppData\Talretec\Exception\hword\hword_Exception_<guid>_<yyyyMMddHHmmss>.log.
			string fullPath = exceptionLogFolderPath + appName + "_Exception_" + guid + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".log";

			if (PathUtil.ExistsFile(fullPath))
			{
				return null;
			}

			DirectoryInfo logFolder = new DirectoryInfo(Path.GetDirectoryName(fullPath));
			if (!logFolder.Exists)
				logFolder.Create();

			string exceptionContents = e.Exception.ToString();
			// The collection counts are read before GC.GetTotalMemory(true), which forces a full
			// collection before measuring, so the counts exclude that forced collection and
			// TotalMemory shows only what survives it.
			int gen0 = GC.CollectionCount(0);
			int gen1 = GC.CollectionCount(1);
			int gen2 = GC.CollectionCount(2);
			long totalMemory = GC.GetTotalMemory(true);
			Process currentProccess = Process.GetCurrentProcess();
			// WorkingSet64 and VirtualMemorySize64 are in bytes, and dividing by 1024 gives whole
			// KBytes; for example, 52,428,800 bytes becomes 51,200.
			long workingSetSize = currentProccess.WorkingSet64 / 1024;
			long virtualMemorySize = currentProccess.VirtualMemorySize64 / 1024;

			// Report layout: six statistic lines, a blank line, then Exception.ToString(), which
			// carries the message, type, stack trace and any inner exceptions.
			using (StreamWriter writer = new StreamWriter(fullPath))
			{
				writer.WriteLine(string.Format(".NET CLR TotalMemory : {0} Bytes", totalMemory));
				writer.WriteLine(string.Format("Gen0 Count : {0}", gen0));
				writer.WriteLine(string.Format("Gen1 Count : {0}", gen1));
				writer.WriteLine(string.Format("Gen2 Count : {0}", gen2));
				writer.WriteLine(string.Format("Virtual Memory Size : {0} KBytes", virtualMemorySize));
				writer.WriteLine(string.Format("Working Set Size : {0} KBytes", workingSetSize));
				writer.WriteLine(string.Empty);
				writer.WriteLine(exceptionContents);
				writer.Close();
			}

			return exceptionLogFolderPath;
		}

		/// <summary>
		/// Produces time,typeNumber,content followed by any extra values, all joined by commas
		/// without quoting. For example, Actor_Executed with content Save and extras a and b gives
		/// &lt;yyyy-MM-dd HH:mm:ss&gt;,3,Save,a,b. The shared logFormat builder is cleared first,
		/// so calls must not overlap.
		/// </summary>
		private string FormatUsabilityLog(UsabilityLogType type, string content, params string[] addedContents)
		{
			logFormat.Clear();
			logFormat.AppendFormat("{0},{1},{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ((int)type).ToString(), content);

			// A null or empty extras array adds nothing, not even a trailing comma.
			if (addedContents != null && addedContents.Length > 0)
			{
				logFormat.Append(",");

				for (int i = 0; i < addedContents.Length; i++)
				{
					logFormat.Append(addedContents[i]);
					if (i < addedContents.Length - 1)
						logFormat.Append(",");
				}
			}

			return logFormat.ToString();
		}

		public bool EqualsWithLastLog(UsabilityLogType type, string content, params string[] addedContents)
		{
			// The candidate is formatted with the current time, so it only matches when the last
			// line was also written in the same second with the same type, content and extras.
			return (usabilityLogs != null && usabilityLogs.Count > 0 && usabilityLogs[usabilityLogs.Count - 1] == FormatUsabilityLog(type, content, addedContents));
		}

		public void RestartUserInputCheckingTimer()
		{
			// After the single upload has fired, restarts do nothing.
			if (this.isLogSended)
			{
				return;
			}
			// 예외: Engine에 Framework가 없는 경우에는 파일 정보를 구하지 못한다.
			if (this.Engine.Framework == null)
			{
				this.userInputCheckingTimer.Stop();
				return;
			}

			// 옵션 확인
			if (this.Engine.Framework.IsOption("EnableLogServer") == false)
			{
				this.userInputCheckingTimer.Stop();
				return;
			}

			// Stop then Start resets the countdown, so the tick comes five minutes after the
			// latest call.
			this.userInputCheckingTimer.Stop();
			this.userInputCheckingTimer.Start();
		}

		#region Debugging..
		/// <summary>
		/// Appends one line per call to AppData\Talretec\Debug\&lt;entry module name&gt;.log, but
		/// only if that Debug folder already exists; it is never created here.
		/// </summary>
		public static void WriteDebuggingLog(StackFrame sf, string message = null)
		{
			// The folder check runs once per process. The nullable flag uses null for "not checked
			// yet", so a folder created after the first call is not noticed.
			if(isExistDebugLogDir == null)
			{
				string debugDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\Talretec\Debug\";
				if (Directory.Exists(debugDir) == true)
				{
					isExistDebugLogDir = true;
					LogManager.debugLogFilePath = debugDir + Assembly.GetEntryAssembly().ManifestModule.Name + ".log";
				}
				else
					isExistDebugLogDir = false;
			}

			if(isExistDebugLogDir == true)
			{
				// Line format is [local time][PID: id][DeclaringType::Method][file Ln: line]
				// followed by the message; file and line come from the StackFrame and are empty or
				// 0 when it was built without file information.
				string msg = string.Format("[{0}][PID: {1}][{2}::{3}][{4} Ln: {5}]", DateTime.Now.ToString(), 
																					Process.GetCurrentProcess().Id.ToString(), 
																					sf.GetMethod().DeclaringType.Name, 
																					sf.GetMethod().Name, 
																					sf.GetFileName(), 
																					sf.GetFileLineNumber());
				if(string.IsNullOrEmpty(message) == false)
				{
					msg += " " + message;
				}

				// The file is opened in append mode with UTF-8 on each call, so lines accumulate
				// across runs.
				using (StreamWriter writer = new StreamWriter(LogManager.debugLogFilePath, true, Encoding.UTF8))
					writer.WriteLine(msg);
			}
		}
		private static bool? isExistDebugLogDir = null;
		private static string debugLogFilePath = null;
		#endregion

		#region EventHandler - userInputCheckingTimer
		void userInputCheckingTimer_Tick(object sender, EventArgs e)
		{
			// The flag is set and the handler detached before sending, so the upload is tried once
			// per instance even if SendLog returns early on a check.
			this.isLogSended = true;
			this.userInputCheckingTimer.Stop();
			this.userInputCheckingTimer.Tick -= userInputCheckingTimer_Tick;

			SendLog();
		}

		/// <summary>
		/// Launches BradaRex.exe from the bin folder up to twice, once for the usability folder and
		/// once for the exception folder. Each launch happens only when its folder exists and its
		/// URL option is a well-formed absolute URI.
		/// </summary>
		private void SendLog()
		{
			// 사용성 로그를 출력하지 않는 경우에는 서버로 로그 업로드를 하지 않는다.
			if (IsEnableUsabilityLog() == false)
			{
				return;
			}

			// 옵션 확인
			if (this.Engine.Framework.IsOption("EnableLogServer") == false)
			{
				return;
			}

			// 네트워크 연결 상태 확인 - 인터넷이 연결되지 않았을 경우 로그 서버에 날리지 않는다.
			if(NetworkInterface.GetIsNetworkAvailable() == false)
			{
				return;
			}

			string binDir = this.Engine.PathManager.BinDir;

			// BradaRex.exe 확인
			if (File.Exists(binDir + "BradaRex.exe") == false)
				return;
			
			// Server Blocked Date 옵션이 존재 할 경우 해당 날짜 이후에 로그 전송.
			string blockedDateString = this.Engine.Framework.GetOptionString("LogServerBlockedDate");
			// The option must match yyyy/MM/dd HH:mm:ss exactly; once that time has passed the
			// option is set to empty, so later runs skip this wait.
			if (string.IsNullOrEmpty(blockedDateString) == false)
			{
				DateTime blockedDate = DateTime.ParseExact(blockedDateString, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.CurrentCulture);
				if(DateTime.Now < blockedDate)
				{
					return;
				}
				else
				{
					// 로그 전송.
					this.Engine.Framework.SetOptionString("LogServerBlockedDate", string.Empty, true);
				}
			}

			// The product code passed to the uploader depends only on the NotForSale option.
			string productCode = "1001";
			// 홍보지 : 1004
			if (this.Engine.Framework.IsOption("NotForSale") == true)
			{
				productCode = "1004";
			}

			Version productVer = Assembly.GetEntryAssembly().GetName().Version;
			string productMajorMinorVer = productVer.Major.ToString() + "." + productVer.Minor.ToString();
 
			// 사용성 로그 전송
			string usabilityLogFolderPath = GetUsabilityLogFolderPath(this.Engine.PathManager.AppName, false);
			string serverUrl = this.Engine.Framework.GetOptionString("LogUploadUrl");
			if (Directory.Exists(usabilityLogFolderPath) == true && Directory.GetFiles(usabilityLogFolderPath) != null &&
				string.IsNullOrEmpty(serverUrl) == false && Uri.IsWellFormedUriString(serverUrl, UriKind.Absolute) == true)
			{
				// Arguments in order: user guid, product code, major.minor version and a type tag,
				// then the quoted server URL, log folder and option file path.
				string uploaderArgs = string.Format("{0} {1} {2} {3} \"{4}\" \"{5}\" \"{6}\"", this.Engine.RecentManager.UserGuid,
																							productCode,
																							productMajorMinorVer,
																							"HUC",
																							serverUrl,
																							usabilityLogFolderPath,
																							this.Engine.PathManager.OptionInfoPath);
				// Process.Start does not wait, so the uploader runs on its own and this method
				// never sees its result.
				Process.Start(binDir + "BradaRex.exe", uploaderArgs);
			}

			// 예외 로그 전송
			usabilityLogFolderPath = GetExceptionLogFolderPath(this.Engine.PathManager.AppName, false);
			serverUrl = this.Engine.Framework.GetOptionString("ExceptionLogUploadUrl");
			if (Directory.Exists(usabilityLogFolderPath) == true && Directory.GetFiles(usabilityLogFolderPath) != null &&
				string.IsNullOrEmpty(serverUrl) == false && Uri.IsWellFormedUriString(serverUrl, UriKind.Absolute) == true)
			{
				string uploaderArgs = string.Format("{0} {1} {2} {3} \"{4}\" \"{5}\" \"{6}\"", this.Engine.RecentManager.UserGuid,
																							productCode,
																							productMajorMinorVer,
																							"HDC",
																							serverUrl,
																							usabilityLogFolderPath,
																							this.Engine.PathManager.OptionInfoPath);
				Process.Start(binDir + "BradaRex.exe", uploaderArgs);
			}
		}
		#endregion

		/// <summary>
		/// For app "hword" this gives the AppData folder plus \Talretec\Log\hword\, with the ending
		/// backslash unless told otherwise.
		/// </summary>
		private static string GetUsabilityLogFolderPath(string appName, bool includeEndingSlash = true)
		{
			// Document and Settings 에 로그 파일 경로
			// Application Data\Talretec\Log\hword_guid_date.log
			string usabilityLogFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Talretec\\Log\\" + appName;

			if (includeEndingSlash)
				usabilityLogFolderPath += "\\";

			return usabilityLogFolderPath;
		}

		private static string GetExceptionLogFolderPath(string appName, bool includeEndingSlash = true)
		{
			// Document and Settings 에 로그 파일 경로
			// Application Data\Talretec\Exception\hword_guid_date.log
			string exceptionLogFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Talretec\\Exception\\" + appName;

			if (includeEndingSlash)
				exceptionLogFolderPath += "\\";

			return exceptionLogFolderPath;
		}

		/// <summary>
		/// Runs once per instance and only with EnableExceptionLog on; it calls PathUtil.Clear on
		/// the exception folder when PathUtil.GetCapacity reports more than 10 × 1024 × 1024 =
		/// 10,485,760, and leaves a smaller folder untouched.
		/// </summary>
		private void RemoveExceptionLog()
		{
			if (isExceptionLogRemoved || this.Engine.Framework == null)
				return;

			if (this.Engine.Framework.IsOption("EnableExceptionLog") == false)
				return;
			
			this.isExceptionLogRemoved = true;

			string exceptionLogPath = GetExceptionLogFolderPath(this.Engine.PathManager.AppName);
			if (MaxLogSize * (1024 * 1024) < PathUtil.GetCapacity(exceptionLogPath))
			{
				PathUtil.Clear(exceptionLogPath);
			}
		}

		/// <summary>
		/// Same once-per-instance size check as RemoveExceptionLog, applied to the usability folder
		/// under the EnableLog option.
		/// </summary>
		private void RemoveUsabilityLog()
		{
			if (isUsabilityLogRemoved || this.Engine.Framework == null)
				return;

			if (this.Engine.Framework.IsOption("EnableLog") == false)
				return;
			
			this.isUsabilityLogRemoved = true;

			string usabilityLogFolderPath = GetUsabilityLogFolderPath(this.Engine.PathManager.AppName);
			if (MaxLogSize * (1024 * 1024) < PathUtil.GetCapacity(usabilityLogFolderPath))
			{
				PathUtil.Clear(usabilityLogFolderPath);
			}
		}

		/// <summary>
		/// Cleanup runs before anything is logged, then the timer is armed, then App_Started is
		/// added with the entry assembly's file version. With no entry assembly, or no file at its
		/// location, no start line is added.
		/// </summary>
		public void Init()
		{
			RemoveExceptionLog();
			RemoveUsabilityLog();
			RestartUserInputCheckingTimer();
			
			Assembly assembly = Assembly.GetEntryAssembly();
			if (assembly != null && string.IsNullOrEmpty(assembly.Location) == false && File.Exists(assembly.Location) == true)
			{
				FileVersionInfo fileVer = FileVersionInfo.GetVersionInfo(assembly.Location);
				if (fileVer != null)
				{
					this.usabilityLogs.Add(FormatUsabilityLog(UsabilityLogType.App_Started, fileVer.FileVersion));
				}
				else
				{
					this.usabilityLogs.Add(FormatUsabilityLog(UsabilityLogType.App_Started, "10.0.0.0"));
				}
			}
		}
	}
}
