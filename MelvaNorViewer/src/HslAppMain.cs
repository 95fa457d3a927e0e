/*
 * Starts the viewer process. Main parses the command line, sets up named mutexes for
 * single-instance mode, and loads a native DLL once its SHA-256 digest matches a stored value. It
 * then runs a WPF Application. When OpenMutex finds the app mutex for the same executable, Run
 * forwards the command line through a memory-mapped file and a posted window message, then exits
 * without opening a window. Inside the running app, StartApp initializes the frame and app engines
 * once and hands each command, its own or a forwarded one, to the shell command processor.
 * Requests that arrive at a bad moment are re-queued, and closing the last frame releases the
 * mutex and shuts the application down.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.IO;
using System.Windows;
using Talretec.Office.Dlg;
using Talretec.Controls.Native;
using Talretec.Util;
using Talretec.Static;
using System.Windows.Threading;
using System.Threading;
using System.Text;
using System.Xml;
using Hsl.Define;

namespace Hsl
{
	/// <summary>
	/// MelvaNorViewer의 진입점을 처리합니다.
	/// </summary>
	internal sealed partial class HslAppMain
	{
		/// <summary>
		/// Becomes true only after the frame and app engines finish initializing in StartApp. The
		/// constructor resets it, and StartApp uses it to choose between first-time setup and
		/// reusing the running engine.
		/// </summary>
		private static bool isInitApp = false;
		/// <summary>
		/// Shared by Main, Run and FrameManager_AllFrameClosed. OSUtil.OpenMutex fills it by
		/// reference, and it is released and disposed when the last frame closes.
		/// </summary>
		private static Mutex appMutex = null;

		/// <summary>
		/// Named frame mutex that a later instance waits on in Run before forwarding its command
		/// line. Main creates it, asking for ownership, on the logo path in single-process mode.
		/// </summary>
		public static Mutex FrameMutex = null;

		// 제품명
		public const string ProductName = "hoffice";

		// 제품버전
		public const string VersionName = "130";

		// 앱 이름
		public const string AppName = "MelvaNorViewer";

		// 앱 실행 mutex 생성을 위한 토큰
		private const string AppMutexName = "MelvaNorViewerAppMain_130";

		// 앱 창생성 mutex 생성을 위한 토큰
		private const string AppFrameMutexName = "MelvaNorViewerAppMain_130_Frame";

		// UAC가 Elevated Process의 경우 메시지 필터에 추가
		public static uint UM_FILE_OPEN = Talretec.Util.OSUtil.AddUACWindowMessageFilter(1226);

		// Black Fort 앱 사용
		private const int NO_USE_LOAD = 0;
		private const int SUCCESS_LOAD = 1;
		private const int FAIL_LOAD = -1;
		/// <summary>
		/// SHA-256 digest of the DLL file as 64 uppercase hex characters. LoadBlackFort builds its
		/// own digest with the X2 format and compares case-sensitively, so this text must stay
		/// uppercase.
		/// </summary>
		private const string _BLACKFORT_HASH_VALUE = "034BD5006089C71669B3033322BFC4DEF8FE2639223DB4896C2AAE2242C62337";
		private const string _BFAMD_HASH_VALUE = "cf1e6ed6e6df8b9f058f792c5b1b82a4c0895f3373799ffce7d378e2c55da5ef";
		/// <summary>
		/// Holds the result of the single LoadBlackFort call made in Main: NO_USE_LOAD,
		/// SUCCESS_LOAD or FAIL_LOAD.
		/// </summary>
		private static int isLoadedBlackFort = -1;

		/// <summary>
		/// 유틸 스레드에서 사용할 Application 인스턴스입니다.
		/// </summary>
		public static System.Windows.Application Global_Application { get; private set; }

		private System.Windows.Application application;
		private HslIdleManager idleManager;
		/// <summary>
		/// Parser for this process's own command line, set by AppStart and used once in
		/// OnApplicationStartup.
		/// </summary>
		private HslCommandParser AppStartCommandLineParser;
		/// <summary>
		/// True only while StartApp runs the first engine initialization, so forwarded requests
		/// that arrive through nested message loops are deferred.
		/// </summary>
		private bool IsInitializingAppEngine { get; set; }
		/// <summary>
		/// Set after OnApplicationStartup has run the start command; until then, non-forced
		/// StartApp calls are re-queued.
		/// </summary>
		private bool isStartUp = false;
		/// <summary>
		/// Held by StartApp from the point it begins real work until each of its later returns. A
		/// re-entrant call pumped by a dialog inside it is therefore re-queued instead of running
		/// twice.
		/// </summary>
		private bool lockStartApp = false;
		/// <summary>
		/// Returns NO_USE_LOAD when the user option disables the module, and SUCCESS_LOAD when the
		/// module is already in the process or was loaded now. It returns FAIL_LOAD for an empty
		/// path, a missing file, a read error, a digest mismatch or a failed LoadLibraryW. The
		/// digest check runs before LoadLibraryW, so a file whose contents differ from the stored
		/// digest is never loaded.
		/// </summary>
		private static int LoadBlackFort()
		{
			if (PreCheckBlackFort() == false)
			{
				Trace.WriteLine("LoadBlackFort() : " + "NO_USE_LOAD");
				return NO_USE_LOAD;
			}

			// A module already mapped into the process counts as success without hashing the file
			// again.
			if (GetModuleBlackFort() != IntPtr.Zero)
			{
				Trace.WriteLine("LoadBlackFort() : " + "GetModuleBlackFort_SUCCESS_LOAD");
				return SUCCESS_LOAD;
			}

			string strBFPath = string.Empty;
			GetPathBlackFort(ref strBFPath);
			if (string.IsNullOrEmpty(strBFPath))
			{
				Trace.WriteLine("LoadBlackFort() : " + "Path is NullOrEmpty");
				return FAIL_LOAD;
			}

			if (File.Exists(strBFPath) == false)
			{
				Trace.WriteLine("LoadBlackFort() : " + "File Not Found");
				return FAIL_LOAD;
			}

			try
			{
				using (System.IO.FileStream stream = new System.IO.FileStream(strBFPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					if (stream == null)
					{
						Trace.WriteLine("LoadBlackFort() : " + "FileStream is Null");
						return FAIL_LOAD;
					}
					using (SHA256Managed shaManaged = new SHA256Managed())
					{
						byte[] bins = shaManaged.ComputeHash(stream);
						string strHexBins = string.Empty;
						// Each byte becomes two uppercase hex digits, e.g. 0x0A gives "0A", so a
						// 32-byte digest yields 64 characters in the same form as the stored
						// constant.
						for (int i = 0; i < bins.Length; i++)
						{
							strHexBins += string.Format("{0:X2}", bins[i]);
						}

						if (string.IsNullOrEmpty(strHexBins))
						{
							Trace.WriteLine("LoadBlackFort() : " + "Hash is NullOrEmpty");
							return FAIL_LOAD;
						}

						if (string.Compare(strHexBins, _BLACKFORT_HASH_VALUE) != 0)
						{
							Trace.WriteLine("LoadBlackFort() : " + "Hash Doesn't Match");
							return FAIL_LOAD;
						}
					}
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine("LoadBlackFort() : " + exception.ToString());
				return FAIL_LOAD;
			}

			// Loads from the same path that was just hashed. The handle is not kept, because later
			// checks go through GetModuleBlackFort.
			IntPtr moduleBF = NativeMethods.LoadLibraryW(strBFPath);
			if (moduleBF == IntPtr.Zero)
			{
				Trace.WriteLine("LoadBlackFort() : " + "Failed To Load");
				return FAIL_LOAD;
			}

			Trace.WriteLine("LoadBlackFort() : " + "SUCCESS_LOAD");
			return SUCCESS_LOAD;
		}

		private static void UnLoadBlackFort()
		{
		}

		/// <summary>
		/// Looks the DLL up by the same full path that LoadBlackFort would load. It returns
		/// IntPtr.Zero when the path is empty or the module is not in the process.
		/// </summary>
		private static IntPtr GetModuleBlackFort()
		{
			string strBFPath = string.Empty;
			GetPathBlackFort(ref strBFPath);
			if (string.IsNullOrEmpty(strBFPath))
			{
				return IntPtr.Zero;
			}

			return NativeMethods.GetModuleHandleW(strBFPath);
		}

		/// <summary>
		/// Reports whether the DLL should be loaded. It returns false only when the per-user
		/// optionInfo.xml has a root whose Common/OptionInfo/DisableBlackFort element carries
		/// value="1". A missing file, element or attribute, or any exception including an
		/// unparsable value, leaves the default of true.
		/// </summary>
		private static bool PreCheckBlackFort()
		{
			string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
			string strSetDataPath = string.Format(@"{0}\Talretec\", strAppData);
			string strUserDataPath = string.Format(@"{0}User\", strSetDataPath);
			// For VersionName 130 this resolves to User\Common\130\optionInfo.xml below the
			// roaming application-data folder.
			string strOptionInfoFile = string.Format(@"{0}Common\{1}\optionInfo.xml", strUserDataPath, VersionName);

			if (string.IsNullOrEmpty(strOptionInfoFile))
			{
				return true;
			}

			try
			{
				if (File.Exists(strOptionInfoFile) == false)
				{
					return true;
				}

				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(strOptionInfoFile);

				string strCommon = "Common";
				string strOptionInfo = "OptionInfo";
				string strBlackFortString = "DisableBlackFort";
				string strValue = "value";

				XmlNode allItems = xmlDoc.DocumentElement;
				if (allItems == null)
				{
					return true;
				}

				XmlNode common = allItems.SelectSingleNode(strCommon);
				if (common == null)
				{
					return true;
				}

				XmlNode optionInfo = common.SelectSingleNode(strOptionInfo);
				if (optionInfo == null)
				{
					return true;
				}

				XmlNode blackFort = optionInfo.SelectSingleNode(strBlackFortString);
				if (blackFort == null)
				{
					return true;
				}

				if (blackFort.Attributes[strValue] == null)
				{
					return true;
				}

				// int.Parse throws on text such as "yes"; the catch below swallows it and the
				// method returns true.
				if (int.Parse(blackFort.Attributes[strValue].Value) == 1)
				{
					return false;
				}
			}
			catch (Exception)
			{
			}

			return true;
		}

		/// <summary>
		/// Builds the DLL's full path from the directory of the executing assembly, falling back to
		/// the app domain base directory when that directory is empty.
		/// </summary>
		private static void GetPathBlackFort(ref string blackFortPath)
		{
			string strRunPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			if (string.IsNullOrEmpty(strRunPath))
			{
				strRunPath = System.AppDomain.CurrentDomain.BaseDirectory;
			}

			StringBuilder strbldrBFPath = new StringBuilder(strRunPath);
			if (strRunPath[strRunPath.Length - 1] != '\\')
			{
				strbldrBFPath.Append(@"\");
			}

			strbldrBFPath.Append(@"\A3Dll32.dll");

			blackFortPath = strbldrBFPath.ToString();
		}

		/// <summary>
		/// 프로그램의 시작을 담당하는 메인함수
		/// </summary>
		/// <param name="args"></param>
		[STAThread]
		public static void Main(string[] args)
		{
			// The command line is parsed before any mutex work, because ShowLogo and
			// IsSingleProcessType decide whether Main claims the frame mutex.
			HslCommandParser appMainCommandLine = new HslCommandParser();
			appMainCommandLine.ExecuteParsing(args);

			if (isInitApp == false && appMainCommandLine.ShowLogo == true)
			{
				// Mutex names may not contain backslashes, so the executable path is stripped of
				// them and lowercased: C:\App\Viewer.exe becomes c:appviewer.exe. Copies installed
				// in different folders therefore get separate mutexes.
				string processPath = Process.GetCurrentProcess().MainModule.FileName.Replace("\\", string.Empty).ToLower();
				// When OpenMutex returns false in single-process mode, this process asks for
				// initial ownership of the frame mutex, so a later instance blocks in Run until it
				// is released.
				if ((!OSUtil.OpenMutex(AppMutexName + processPath, ref appMutex)) &&
					appMainCommandLine.IsSingleProcessType())
				{
					FrameMutex = new Mutex(true, AppFrameMutexName + processPath);
				}
			}

			// 4개 이상의 코어를 지원하는 시스템에서 첫번째 스레드를 시작할 때 Multi Core JIT를 활성화 하는 부분입니다.
			StartupOptimization.ActivateMultiCoreJit(AppName);

			// 최초 로드시 한번만 체크
			isLoadedBlackFort = LoadBlackFort();

			// AppStart blocks inside Application.Run for the life of the UI, so UnLoadBlackFort
			// runs only after shutdown or an early refusal.
			AppStart(args, appMainCommandLine);

			// 최초 언로드시 한번만 체크
			UnLoadBlackFort();
		}

		/// <summary>
		/// Returns false without starting when a reboot is pending or the display is in reduced
		/// color mode. Otherwise it builds an HslAppMain around the already parsed command line and
		/// runs it.
		/// </summary>
		public static bool AppStart(string[] args, HslCommandParser commandParser)
		{
			if (CommonUtil.IsRequiredReboot() == true)
			{
				return false;
			}

			if (CommonUtil.IsReducedColorMode() == true)
			{
				return false;
			}

			HslAppMain appMain = new HslAppMain();
			appMain.AppStartCommandLineParser = commandParser;

			bool bSingleInstance = appMain.AppStartCommandLineParser.IsSingleProcessType();

			return appMain.Run(bSingleInstance, args);
		}

		public HslAppMain()
		{
			isInitApp = false;
			IsInitializingAppEngine = false;
		}

		/// <summary>
		/// With isSingleInstance set and OpenMutex returning true, the process only forwards its
		/// request and never creates a WPF Application. Otherwise it runs the UI message loop until
		/// Shutdown. Every path returns false.
		/// </summary>
		private bool Run(bool isSingleInstance, string[] commandline)
		{
			if (isSingleInstance == true)
			{
				Process process = Process.GetCurrentProcess();
				string processPath = process.MainModule.FileName.Replace("\\", string.Empty).ToLower();
				if (OSUtil.OpenMutex(AppMutexName + processPath, ref appMutex))
				{
					try
					{
						// Asking for initial ownership of a mutex that already exists does not
						// grant it, so WaitOne blocks until the holder releases the frame mutex.
						// An abandoned mutex raises AbandonedMutexException, which is ignored so
						// forwarding still goes ahead.
						FrameMutex = new Mutex(true, AppFrameMutexName + processPath);

						// 초기화가 끝날 동안 대기합니다
						FrameMutex.WaitOne();
						FrameMutex.ReleaseMutex();
						FrameMutex.Dispose();
						FrameMutex = null;
					}
					catch (AbandonedMutexException)
					{
					}

					// The command line goes into a memory-mapped file keyed by AppName,
					// VersionName and this process's id, and OpenFromOtherInstance reads it back
					// with the same key. With no arguments the id stays 0 and nothing is written.
					long threadId = 0;
					if (commandline.Length > 0)
					{
						threadId = process.Id;
						OSUtil.CreateOpenMemoryMappedFile(AppName, VersionName, commandline, ref threadId);
					}

					// Only other processes with the same name and the same executable path,
					// compared case-insensitively, are candidates. Processes whose MainModule
					// cannot be read are skipped.
					Process[] processes = Process.GetProcessesByName(process.ProcessName);
					foreach (Process peer in processes)
					{
						try
						{
							if ((peer.Id == process.Id) || (String.Compare(peer.MainModule.FileName, process.MainModule.FileName, true) != 0))
								continue;
						}
						catch (InvalidOperationException)
						{
							continue;
						}
						catch (System.ComponentModel.Win32Exception)
						{
							continue;
						}

						// The first peer with a frame window receives the message and this process
						// returns. If no peer has one, it also returns without opening anything.
						IntPtr hwnd = Talretec.Frame.FrameManager.FindFirstFrameWindowImplHandle(peer, AppName, true);
						if (hwnd != IntPtr.Zero)
						{
							// 명령줄(파일 열기)가 없으면 창을 활성화합니다.
							if (commandline.Length == 0)
							{
								NativeMethods.PostMessage(hwnd, UM_FILE_OPEN, IntPtr.Zero, IntPtr.Zero);
							}
							else
							{
								// C#에서는 IntPtr.Zero와 0이 같음으로 Thread Id가 없을 때는 HslCommandParser의 CreateMemoryMappedFile를 실행하고
								// 다른 인스턴스가 보냈다고 가정하는 HslAppMain의 OpenFromOtherInstance 함수를 호출하지 못합니다.
								// 그로 인해 threadId가 0일 때는 IntPtr.Zero를 전달하지 않고 0을 전달합니다.
								NativeMethods.PostMessage(hwnd, UM_FILE_OPEN, IntPtr.Zero, new IntPtr(threadId));
							}

							return false;
						}
					}

					// 독립된 프로그램으로 실행 종료.
					return false;
				}
			}

			// Reached when single-instance mode is off or OpenMutex returns false.
			application = new System.Windows.Application();
			Global_Application = application;

			application.Startup += OnApplicationStartup;
			application.Exit += OnApplicationExit;
			// 예외처리 핸들러 추가.
			application.DispatcherUnhandledException += OnApplicationDispatcherUnhandledException;
			// 독립된 프로그램 실행을 위해 변경.
			application.ShutdownMode = ShutdownMode.OnExplicitShutdown;
			// Blocks until Shutdown is called. With OnExplicitShutdown, closing windows alone does
			// not end the loop; that is left to FrameManager_AllFrameClosed and the startup
			// failure paths.
			application.Run();
			// 실행.
			application.Startup -= OnApplicationStartup;
			application.Exit -= OnApplicationExit;
			// 예외처리 핸들러 제거.
			application.DispatcherUnhandledException -= OnApplicationDispatcherUnhandledException;

			return false;
		}

		/// <summary>
		/// With threadId 0, or a null read, StartApp gets an unparsed parser. Because isForce is
		/// false, the deferral rules in StartApp apply.
		/// </summary>
		public void OpenFromOtherInstance(long threadId)
		{
			HslCommandParser commandParser = new HslCommandParser();
			if (threadId != 0)
			{
				string[] commandline = OSUtil.ReadOpenMemoryMappedFile(AppName, VersionName, threadId);
				if (commandline != null)
				{
					commandParser.ExecuteParsing(commandline);
				}
			}

			StartApp(commandParser, false);
		}

		private void OnApplicationStartup(object sender, StartupEventArgs e)
		{
			HslAppModule.HslLogProfiler.GetInstance().Log("App - Start");

			// If shell pre-processing rejects the command line, the app shuts down before any
			// engine starts.
			if (HslApp.PreProcessShellCommand(AppStartCommandLineParser) == false)
			{
				application.Shutdown();
				return;
			}

			if (StartApp(AppStartCommandLineParser, true) == false)
			{
				application.Shutdown();
			}

			// Set even when StartApp failed and Shutdown was requested. From here on, forwarded
			// requests are no longer deferred for startup.
			isStartUp = true;
		}

		private void OnApplicationExit(object sender, ExitEventArgs e)
		{
			if (idleManager != null)
			{
				idleManager.End();
				idleManager = null;
			}

			// Clears stored frame positions for three named frames and the recent file, then tears
			// down the app engine, the frame engine and the environment in that order.
			HslApp.ControlEngine.RecentManager.ClearFramePosition("HPhoto");
			HslApp.ControlEngine.RecentManager.ClearFramePosition("TextTo3D");
			HslApp.ControlEngine.RecentManager.ClearFramePosition("TalretecFinder");

			HslApp.Instance.ResetRecentFile();
			HslApp.Instance.ExitAppEngine();
			HslApp.Instance.FrameEngine.Exit();
			HslApp.Instance.ResetEnv();

			HslAppModule.HslLogProfiler.GetInstance().Log("App - End");
		}

		private string unhandledExceptionMessage = "An error occured while running the program.\nDo you want to exit?";

		/// <summary>
		/// Returns without setting Handled while either engine is missing, so default WPF handling
		/// applies. The exception is logged only when the EnableExceptionLog option is set. Four
		/// exception kinds are then marked handled without any prompt.
		/// </summary>
		private void OnApplicationDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			if (HslApp.ControlEngine == null || HslApp.Framework == null)
			{
				return;
			}

			//자료수집 체크에 동의했을만 예외처리
			if (HslApp.Framework.IsOption("EnableExceptionLog"))
			{
				HslApp.ControlEngine.LogManager.SaveExceptionLog(e);
			}

			if (e.Exception is ArgumentOutOfRangeException && e.Exception.Source.Equals("WindowsBase"))
			{
				// DangerousTapDetected(스타일러스 펜 사건)으로부터 기인한 
				// WPF 특정 예외는 영향이 없고, 로그도 할 필요가 없겠습니다.
				// Dispatcher Exception2 OP-38920 문의사항 질문에 대한 답변입니다.
				e.Handled = true;
				return;
			}
			else if (e.Exception is InsufficientMemoryException)
			{
				// 엑셀 상단 오른쪽 닫기시, InsufficientMemoryexception이 발생하는 문제라며 QA님의 송문의 내용의 답변입니다.
				e.Handled = true;
				return;
			}
			else if (e.Exception is COMException)
			{
				// [COM+에 오류가 발생한 경우 HRESULT 예외가 발생합니다(예외 0x800AC472). HRESULT: 0x80070057]
				// 파일 핸들 관련 문제로 처리하여 로그를 등록하지 않습니다.
				e.Handled = true;
				return;
			}
			else if (e.Exception is OutOfMemoryException)
			{
				// 5/27 QA님 메일 : [열고있는 파일과 다른 파일을 전환을 수행하는 도중 크래시 현상이 발생하였습니다.]
				System.GC.Collect();
				e.Handled = true;
				return;
			}

			// The stack trace is cut after its first ')', which ends the first frame's signature.
			// For example, "   at A.B(Int32 x)" followed by more frames has ')' at index 17 and is
			// cut to those 18 characters. Without a ')' past index 0, the full exception text is
			// shown.
			string StackTraceBaseString = ")";
			string messageString = unhandledExceptionMessage + "\n\n" + e.Exception.ToString();
			if (!String.IsNullOrEmpty(e.Exception.Message) && !String.IsNullOrEmpty(e.Exception.StackTrace))
			{
				int indexLine = e.Exception.StackTrace.IndexOf(StackTraceBaseString);
				if (0 < indexLine)
				{
					System.Type exceptionType = e.Exception.GetType();
					String typeName = (exceptionType != null) ? exceptionType.Name : "Unknown";

					messageString = String.Format("{0}\n\n{1} : {2}\n\n{3}", unhandledExceptionMessage, typeName, e.Exception.Message, e.Exception.StackTrace.Substring(0, indexLine + 1));
				}
			}

			// Any answer other than Yes marks the exception handled and the app keeps running; Yes
			// leaves it unhandled so the application ends.
			if (MessageBox.Show(messageString, HslApp.PathManager.AppName, MessageBoxButton.YesNo, MessageBoxImage.Hand) != MessageBoxResult.Yes)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Runs a command line, at start (isForce) or sent by another instance. Requests that come
		/// while the app is still starting, while another start runs, or while a system dialog is
		/// open are queued again at idle priority and count as done.
		/// </summary>
		private bool StartApp(HslCommandParser commandParser, bool isForce)
		{
			// When ActivateSubModalFrame returns true after initialization, the request is dropped
			// and reported as done.
			if (isInitApp && HslApp.FrameManager.ActivateSubModalFrame())
			{
				return true;
			}

			// The lambda captures the same parser. The command retries at idle priority and keeps
			// re-queuing until startup is done, no start is running and initialization has ended.
			if (!isForce && (!isStartUp || lockStartApp || IsInitializingAppEngine))
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => StartApp(commandParser, false)));
				return true;
			}

			// Uses Background priority, which runs ahead of ApplicationIdle, to retry while the
			// current frame shows a system dialog.
			if (!isForce && isInitApp && HslApp.ControlEngine.FrameSite.GetSystemDialogHandle(HslApp.ControlEngine.FrameSite.CurrentFrame) != IntPtr.Zero)
			{
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => StartApp(commandParser, false)));
				return true;
			}

			// Every later return clears this flag again. Dialogs shown further on, such as the
			// usability consent dialog, pump the dispatcher and may run a queued StartApp, which
			// then sees the flag and re-queues.
			lockStartApp = true;

			if (isInitApp && System.Windows.Interop.ComponentDispatcher.IsThreadModal)
			{
				HslApp.ControlEngine.DlgManager.ClearModal();
			}

			// Runs on the first successful pass only. InitAppEngine and PostInitAppEngine are
			// chained with &&, so post-init is skipped when init fails. On failure isInitApp stays
			// false, and the next StartApp tries the whole sequence again.
			if (!isInitApp)
			{
				IsInitializingAppEngine = true;
				bool isInit = InitFrameEngine();
				if (isInit)
				{
					HslApp.Instance.CreateAppEngine();
					isInit = HslApp.Instance.InitAppEngine() && HslApp.Instance.PostInitAppEngine();
				}
				IsInitializingAppEngine = false;
				if (!isInit)
				{
					lockStartApp = false;
					return false;
				}

				// Created only after a successful initialization and ended in OnApplicationExit.
				idleManager = new HslIdleManager();
				idleManager.Init();
				isInitApp = true;
			}

			// Runs on every request, but the dialog appears only while all three log options are
			// still empty, and answering it sets them.
			AgreeUsabilityDataUsage(HslApp.ControlEngine);

			HslApp.ControlEngine.SetShowAdView(ViewerUtil.IsViewerAdActive());

			// The documents open into the current frame; the first request makes it. A new or
			// empty open request on a frame that shows the launcher shows the frame with it.
			if (HslApp.Instance.Current == null && HslApp.Instance.CreateFrame() == null)
			{
				lockStartApp = false;
				return false;
			}

			HslDef.HslShellCommandType commandType = (HslDef.HslShellCommandType)commandParser.HslShellCommand;
			// With the launcher showing, FileNew or a FileOpen with no source paths gives true. A
			// FileOpen with one path gives false, so the frame is not shown first.
			bool isShowLauncher = HslApp.Instance.Current.IsShowLauncher &&
				(commandType == HslDef.HslShellCommandType.FileNew ||
				(commandType == HslDef.HslShellCommandType.FileOpen && commandParser.HslSourcePaths.Count == 0));
			if (isShowLauncher)
			{
				HslApp.Instance.Current.ShowFrame(true);
			}

			bool result = HslApp.Instance.ProcessShellCommand(commandParser, isShowLauncher);

			lockStartApp = false;
			return result;
		}

		/// <summary>
		/// AppMain is set before FrameEngine.Init, and the frame events are subscribed only after
		/// Init succeeds. On failure, StartApp skips engine creation.
		/// </summary>
		private bool InitFrameEngine()
		{
			HslApp.Instance.AppMain = this;
			if (!HslApp.Instance.FrameEngine.Init(ProductName, VersionName, AppName))
			{
				return false;
			}

			// 첫번째 프레임의 로딩이 끝나거나 모든화면이 닫히면 어플리케이션이 종료되도록 구성
			HslApp.Instance.FrameEngine.FrameManager.FirstFrameLoaded += FrameManager_FirstFrameLoaded;
			HslApp.Instance.FrameEngine.FrameManager.AllFrameClosed += FrameManager_AllFrameClosed;
			return true;
		}

		private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
		{
			if (sender != null)
			{
				HslApp.Framework.RemoveAppSplashDelegate();
			}
		}

		/// <summary>
		/// ReleaseMutex throws ApplicationException when this thread does not own the mutex, and
		/// that is ignored. The mutex is disposed either way before Shutdown raises Exit and
		/// OnApplicationExit.
		/// </summary>
		private void FrameManager_AllFrameClosed(object sender, EventArgs e)
		{
			if (appMutex != null)
			{
				try
				{
					appMutex.ReleaseMutex();
				}
				catch (System.ApplicationException)
				{
				}

				appMutex.Dispose();
				appMutex = null;
			}

			application.Shutdown();
		}

		private void AgreeUsabilityDataUsage(Talretec.Controls.Engine engine)
		{
			if (engine != null && engine.Framework != null)
			{

				if (!engine.LogManager.IsEnableUsabilityLog())
				{
					return;
				}

				// The dialog is skipped when the TFOffice or DisableOnlineService option is set,
				// or when any of the three log options already has a value. ShowDialog returning
				// true writes "1" to all three; false or null writes "0".
				if (!engine.Framework.IsOption("TFOffice") &&
					!engine.Framework.IsOption("DisableOnlineService") &&
					engine.Framework.GetOptionString("EnableExceptionLog") == "" &&
					engine.Framework.GetOptionString("EnableLog") == "" &&
					engine.Framework.GetOptionString("EnableLogServer") == "")
				{
					if (new UsabilityDataDlg(engine).ShowDialog() == true)
					{
						engine.Framework.SetOptionString("EnableExceptionLog", "1", true);
						engine.Framework.SetOptionString("EnableLog", "1", true);
						engine.Framework.SetOptionString("EnableLogServer", "1", true);
					}
					else
					{
						engine.Framework.SetOptionString("EnableExceptionLog", "0", true);
						engine.Framework.SetOptionString("EnableLog", "0", true);
						engine.Framework.SetOptionString("EnableLogServer", "0", true);
					}
				}
			}
		}
	}
}
