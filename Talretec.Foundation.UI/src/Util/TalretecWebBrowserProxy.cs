/*
 * Wraps a native browser library loaded by file name. The constructor loads the library, and
 * InitDll binds each delegate type below to the export of the same name, storing the results in
 * public fields. InitDll then asks the library for one browser object, whose pointer, browserObj,
 * callers pass as the first argument of the per-browser functions. If the library or an export is
 * missing, the matching fields stay null, and IsLoaded reports whether a browser object exists.
 * Delete or Dispose hands that object back to the library.
 */
using Talretec.Controls.Native;
using System;
using System.Runtime.InteropServices;
using System.Windows;

using Talretec.Util;

namespace Talretec.Util
{
	public sealed class TalretecWebBrowserProxy : IDisposable
	{
		/// <summary>
		/// A bare file name, so LoadLibraryW resolves it through the standard DLL search order.
		/// </summary>
		private static string dll = "TalretecWebBrowser.dll";

		/// <summary>
		/// A sequential layout of four ints matches the Win32 RECT that the native functions take
		/// by value.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;
		}

		/// <summary>
		/// Casting truncates toward zero: a Rect from 10.7 to 200.9 becomes Left 10 and Right 200,
		/// and -0.5 becomes 0.
		/// </summary>
		public static RECT ToRECT(Rect rect)
        {
			return new RECT() { Left = (int)rect.Left, Top = (int)rect.Top, Right = (int)rect.Right, Bottom = (int)rect.Bottom };
		}

		/// <summary>
		/// Opaque native pointer from createTalretecWebBrowser; zero means no browser object
		/// exists.
		/// </summary>
		public nint browserObj { get; private set; }
		/// <summary>
		/// Module handle from LoadLibraryW, used for every GetProcAddress lookup.
		/// </summary>
		private IntPtr dllPtr;

		///=========================================================================
		/// - dll 에서 포인터 가져오기
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public T SetDelegate<T>() where T : class
		{
			// The export is found by the delegate type's simple name (e.g. "CreateBrowser"), so
			// renaming a delegate type breaks its binding.
			IntPtr funcPtr = NativeMethods.GetProcAddress(dllPtr, typeof(T).Name);
			if (funcPtr == IntPtr.Zero)
			{
				System.Console.WriteLine("[Error] SetDelegate(funcPtr); funcPtr=" + funcPtr.ToString());
				return null;
			}
			return SetDelegate<T>(funcPtr);
		}

		///=========================================================================
		/// - dll 에서 포인터 가져오기
		/// <typeparam name="T"></typeparam>
		/// <param name="funcPtr"></param>
		/// <returns></returns>
		public T SetDelegate<T>(IntPtr funcPtr) where T : class
		{
			// Marshal errors, such as a zero pointer passed straight to this overload, are logged
			// and give null instead of throwing.
			T del = default(T);
			try
			{
				var f = Marshal.GetDelegateForFunctionPointer(funcPtr, typeof(T));
				del = f as T;
			}
			catch (Exception e)
			{
				System.Console.WriteLine("[Exception] " + e.Message);
			}
			return del;
		}

		#region 콜백정의

		/// <summary>
		/// Every delegate here uses the Cdecl convention. The bool returns marked I1 read the
		/// native value as one byte instead of the four-byte Win32 BOOL.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate IntPtr CreateTalretecWebBrowser();

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void DeleteTalretecWebBrowser(IntPtr browser);

		/// <summary>
		/// Receives the RECT by value, along with the parent window handle and a wide-string home
		/// page.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void CreateBrowser(IntPtr browser, IntPtr hwndParent, RECT rectBrowser, [MarshalAs(UnmanagedType.LPWStr)] string homepage);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ChangeBrowserLocation(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool SendBrowserMessage(IntPtr browser,
							[MarshalAs(UnmanagedType.LPWStr)] string title,
							[MarshalAs(UnmanagedType.LPWStr)] string msg);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool PostBrowserMessage(IntPtr browser,
							[MarshalAs(UnmanagedType.LPWStr)] string title,
							[MarshalAs(UnmanagedType.LPWStr)] string msg,
							[MarshalAs(UnmanagedType.LPWStr)] string url);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ResizeBrowser(IntPtr browser, RECT rect);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void UnHideBrowser(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void HideBrowser(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void DestroyBrowser(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ReloadBrowser(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool IsValidBrowser(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate IntPtr GetBrowserHandle(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void OpenURL(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] string url);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void LoadURL(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] string url);

		/// <summary>
		/// The marshaler copies the returned wide string and frees the native buffer with
		/// CoTaskMemFree, so the export must allocate it that way.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public delegate string GetURL(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.LPWStr)]
		public delegate string GetSource(IntPtr browser);

		/// <summary>
		/// Without MarshalAs, this bool parameter and the others like it are passed as a four-byte
		/// Win32 BOOL.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetNeedSystemUIPopup(IntPtr browser, bool needSysUI);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetHandleEscapeKey(IntPtr browser, bool doHandle);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetHandleHelpKey(IntPtr browser, bool doHandle);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetPopupAsOtherBrowser(IntPtr browser, bool use);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetDefaultContextMenuDisabled(IntPtr browser, bool disabled);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ShowDevToolsMenu(IntPtr browser, bool isShow);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetBrowserNavigationDisabled(IntPtr browser, bool disabled);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void SetUserAgent(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] string userAgent);

		/// <summary>
		/// This function and the cookie functions take no browser pointer, so they can be called
		/// before or without a browser object.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool SetStoragePath([MarshalAs(UnmanagedType.LPWStr)] string path, bool persistSessionCookies);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool SetCookie(
						[MarshalAs(UnmanagedType.LPWStr)] string url,
						[MarshalAs(UnmanagedType.LPWStr)] string name,
						[MarshalAs(UnmanagedType.LPWStr)] string value,
						[MarshalAs(UnmanagedType.LPWStr)] string domain,
						[MarshalAs(UnmanagedType.LPWStr)] string path);

		/// <summary>
		/// Same parameters as SetCookie, plus a secure flag and an Int64 expiry passed as is.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool SetCookieEx(
				[MarshalAs(UnmanagedType.LPWStr)] string url,
				[MarshalAs(UnmanagedType.LPWStr)] string name,
				[MarshalAs(UnmanagedType.LPWStr)] string value,
				[MarshalAs(UnmanagedType.LPWStr)] string domain,
				[MarshalAs(UnmanagedType.LPWStr)] string path,
				bool isSecure,
				Int64 expires);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate bool DeleteCookie(
						[MarshalAs(UnmanagedType.LPWStr)] string url,
						[MarshalAs(UnmanagedType.LPWStr)] string name);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate void ShowDevTools(IntPtr browser);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		[return: MarshalAs(UnmanagedType.I1)]
		public delegate void CloseDevTools(IntPtr browser);

		/// <summary>
		/// Passes the script text as a UTF-16 string; no result comes back to the caller.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void ExecuteJavascript(IntPtr browser, [MarshalAs(UnmanagedType.LPWStr)] string jssource);


		#endregion

		/// <summary>
		/// 기본 생성자
		/// </summary>
		public TalretecWebBrowserProxy()
		{
			// On failure dllPtr stays zero, InitDll is skipped and every function field stays
			// null.
			dllPtr = NativeMethods.LoadLibraryW(dll);
			if (IntPtr.Zero != dllPtr)
			{
				InitDll();
			}
		}

		/// <summary>
		/// Dispose
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		private bool disposed;
		/// <summary>
		/// The disposed flag turns repeated calls into no-ops. The browser object is deleted only
		/// when disposing explicitly and only when browserObj is non-zero, so not after Delete.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				UnregisterEvent();

				if (IntPtr.Zero != browserObj)
				{
					deleteTalretecWebBrowser(browserObj);
				}
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{

		}

		#region 함수

		/// <summary>
		/// Each field holds the delegate InitDll bound, or null when its export was not found, so
		/// callers check for null before invoking.
		/// </summary>
		public CreateTalretecWebBrowser createTalretecWebBrowser;
		public DeleteTalretecWebBrowser deleteTalretecWebBrowser;
		public CreateBrowser createBrowser;
		public ChangeBrowserLocation changeBrowserLocation;
		public SendBrowserMessage sendBrowserMessage;
		public PostBrowserMessage postBrowserMessage;
		public ResizeBrowser resizeBrowser;
		public UnHideBrowser unHideBrowser;
		public HideBrowser hideBrowser;
		public DestroyBrowser destroyBrowser;
		public ReloadBrowser reloadBrowser;
		public IsValidBrowser isValidBrowser;
		public GetBrowserHandle getBrowserHandle;
		public OpenURL openURL;
		public LoadURL loadURL;
		public GetURL getURL;
		public GetSource getSource;
		public SetNeedSystemUIPopup setNeedSystemUIPopup;
		public SetHandleEscapeKey setHandleEscapeKey;
		public SetHandleHelpKey setHandleHelpKey;
		public SetPopupAsOtherBrowser setPopupAsOtherBrowser;
		public SetDefaultContextMenuDisabled setDefaultContextMenuDisabled;
		public ShowDevToolsMenu showDevToolsMenu;
		public SetBrowserNavigationDisabled setBrowserNavigationDisabled;
		public SetUserAgent setUserAgent;
		public SetStoragePath setStoragePath;
		public SetCookie setCookie;
		public SetCookieEx setCookieEx;
		public DeleteCookie deleteCookie;
		public ShowDevTools showDevTools;
		public CloseDevTools closeDevTools;
		public ExecuteJavascript executeJavascript;

		/// <summary>
		/// cpp 함수를 C#쪽으로 Mapping
		/// </summary>
		public void InitDll()
		{
			createTalretecWebBrowser = SetDelegate<CreateTalretecWebBrowser>();
			deleteTalretecWebBrowser = SetDelegate<DeleteTalretecWebBrowser>();
			createBrowser = SetDelegate<CreateBrowser>();
			changeBrowserLocation = SetDelegate<ChangeBrowserLocation>();
			sendBrowserMessage = SetDelegate<SendBrowserMessage>();
			postBrowserMessage = SetDelegate<PostBrowserMessage>();
			resizeBrowser = SetDelegate<ResizeBrowser>();
			unHideBrowser = SetDelegate<UnHideBrowser>();
			hideBrowser = SetDelegate<HideBrowser>();
			destroyBrowser = SetDelegate<DestroyBrowser>();
			reloadBrowser = SetDelegate<ReloadBrowser>();
			isValidBrowser = SetDelegate<IsValidBrowser>();
			getBrowserHandle = SetDelegate<GetBrowserHandle>();
			openURL = SetDelegate<OpenURL>();
			loadURL = SetDelegate<LoadURL>();
			getURL = SetDelegate<GetURL>();
			getSource = SetDelegate<GetSource>();
			setNeedSystemUIPopup = SetDelegate<SetNeedSystemUIPopup>();
			setHandleEscapeKey = SetDelegate<SetHandleEscapeKey>();
			setHandleHelpKey = SetDelegate<SetHandleHelpKey>();
			setPopupAsOtherBrowser = SetDelegate<SetPopupAsOtherBrowser>();
			setDefaultContextMenuDisabled = SetDelegate<SetDefaultContextMenuDisabled>();
			showDevToolsMenu = SetDelegate<ShowDevToolsMenu>();
			setBrowserNavigationDisabled = SetDelegate<SetBrowserNavigationDisabled>();
			setUserAgent = SetDelegate<SetUserAgent>();
			setStoragePath = SetDelegate<SetStoragePath>();
			setCookie = SetDelegate<SetCookie>();
			setCookieEx = SetDelegate<SetCookieEx>();
			deleteCookie = SetDelegate<DeleteCookie>();
			showDevTools = SetDelegate<ShowDevTools>();
			closeDevTools = SetDelegate<CloseDevTools>();
			executeJavascript = SetDelegate<ExecuteJavascript>();

			// Each call to InitDll rebinds every field and, if the create export exists, makes a
			// new browser object that replaces browserObj.
			if (createTalretecWebBrowser != null)
			{
				browserObj = createTalretecWebBrowser();
			}
		}
		#endregion

		#region Method

		/// <summary>
		/// 브라우저 객체 생성 여부
		/// </summary>
		public bool IsLoaded()
		{
			// True once a browser object has been created and not yet released by Delete.
			if (browserObj == IntPtr.Zero)
				return false;

			return true;
		}

		/// <summary>
		/// 브라우저 객체 해제
		/// </summary>
		public void Delete()
		{
			deleteTalretecWebBrowser(browserObj);
			// Clearing the pointer makes IsLoaded false and lets a later Dispose skip the delete.
			browserObj = IntPtr.Zero;
		}

		#endregion
	}
}
