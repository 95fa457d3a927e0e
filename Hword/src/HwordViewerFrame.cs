/*
 * Drives a read-only document viewer window. It builds the native frame window and view, sends
 * window, keyboard, search and engine messages on to the frame proxy and the action system, and
 * opens or closes documents in this frame or in a new one. Screen refreshes are batched: Update
 * ORs the requested flags into updateFlag and stamps lastUpdateTime, and a 100 ms timer flushes
 * them to the view, window and status bar once requests have been quiet for 100 ms and this frame
 * is active. FrameEventLock suppresses both steps while a document is loading, so the open methods
 * set it before loading and clear it afterwards. Create attaches the window handlers, OnClosing
 * detaches them, and OnClosed disposes the frame.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.IO;

using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

using BriraTor;
using HwordAppModule;
using BrineVo;
using HwordDefine;
using HwordEngineModule;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.Util;

namespace Hword
{
	/// <summary>
	/// Dispose sets FrameView, FrameProxy and StatusbarManager to null, so code that can run late,
	/// such as the timer tick or the deferred search callback, checks them or isDisposed first.
	/// </summary>
	public sealed class HwordViewerFrame : HwordFrame
	{
		/// <summary>
		/// This flag is not queued: Update sends it straight to the window as an immediate full
		/// invalidate and clears the pending state.
		/// </summary>
		private const int UPDATE_FLAG_PRIORITY_INVALIDATE = 4;
		/// <summary>
		/// Quiet period in DateTime ticks of 100 ns, so 1,000,000 ticks is 100 ms; the timer
		/// flushes only when at least this long has passed since lastUpdateTime.
		/// </summary>
		private const long WAIT_FRAME_UPDATE_TICKS = 1000000L;

		#region Constructors
		public HwordViewerFrame() : base()
		{
			// FrameView is created here, before Create runs, because Create reads
			// FrameView.GetNativeImpl() for the window's view.
			FrameView = new HwordFrameView(HwordApp.ControlEngine, this);
			StatusbarManager = new HwordStatusbarManager();
			// 100ms 마다 화면을 update 하도록 한다.
			lastUpdateTime = DateTime.Now;
			// A WinForms timer raises Tick on the UI thread that created it, so updaterTimer_Tick
			// never races Update. It starts before any window exists, which is why the tick checks
			// FrameProxy and FrameWindow.
			updaterTimer = new System.Windows.Forms.Timer();
			updaterTimer.Interval = 100;
			updaterTimer.Tick += updaterTimer_Tick;
			updaterTimer.Start();
			isDoingUpdate = false;
			FrameEventLock = false;
			FrameClosed = false;
			IsOpeningDocument = false;
            IsShowTotalDocStatistics = true;

        }
		/// <summary>
		/// Same setup as the parameterless constructor, with the document handed to the base class;
		/// the two bodies must be kept in step.
		/// </summary>
		public HwordViewerFrame(HwordDocProxy document) : base(document)
		{
			FrameView = new HwordFrameView(HwordApp.ControlEngine, this);
			StatusbarManager = new HwordStatusbarManager();
			// 100ms 마다 화면을 update 하도록 한다.
			lastUpdateTime = DateTime.Now;
			updaterTimer = new System.Windows.Forms.Timer();
			updaterTimer.Interval = 100;
			updaterTimer.Tick += updaterTimer_Tick;
			updaterTimer.Start();
			isDoingUpdate = false;
			FrameEventLock = false;
			FrameClosed = false;
			IsOpeningDocument = false;
            IsShowTotalDocStatistics = true;
        }
		#endregion

		#region Finalize
		/// <summary>
		/// isDisposed turns repeated calls into no-ops; OnClosed calls this when the window closes.
		/// </summary>
		protected override void Dispose(bool isDisposing)
		{
			if (isDisposed)
				return;

			if (isDisposing)
			{
				if (FrameView != null)
				{
					FrameView.Dispose();
					FrameView = null;
				}
				// The frame is removed through the app proxy while FrameProxy is still alive, and
				// only then is the proxy disposed.
				HwordAppProxy appProxy = HwordApp.Instance.AppProxy;
				if (appProxy != null)
				{
					// 가지고 있는 프레임을 제거하고 옵져버에 통보한다.
					appProxy.DestroyFrame(FrameProxy);
				}

				// Frame 제거
				FrameProxy.Dispose();
				FrameProxy = null;
				if (StatusbarManager != null)
				{
					StatusbarManager.Dispose();
					StatusbarManager = null;
				}

				// Unregisters the window from the viewer frame manager that CreateFrame,
				// CloseFrame, GetFrameCount and ActiveFrame in this class also go through.
				HwordBaseFrameManager<HwordViewerFrame>.Instance.RemoveFrame(FrameWindow);
			}

			// Set even when isDisposing is false; the deferred callback in OnSearchTextChanged
			// reads it to skip work on a disposed frame.
			isDisposed = true;
		}
		#endregion

		#region Event Handler
		protected override void FrameWindow_Loaded(Object sender, EventArgs e)
		{
			// The first frame to finish loading releases the mutex and clears it, so later frames
			// find it null and skip this step.
			if (HwordAppMain.FrameMutex != null)
			{
				HwordAppMain.FrameMutex.ReleaseMutex();
				HwordAppMain.FrameMutex.Dispose();
				HwordAppMain.FrameMutex = null;
			}
			HwordApp.Instance.ClearNativeMemory(true);
		}
		/// <summary>
		/// Passed to FrameManager.CreateFrame as the close callback. FrameClosed is set before
		/// Dispose so that CloseDocument can report whether the window really closed.
		/// </summary>
		private void OnClosed(Object sender, EventArgs e)
		{
			FrameClosed = true;
			this.Dispose();
		}
		protected override void OnActivated(object sender, EventArgs e)
		{
			// This must come first, because Update and updaterTimer_Tick drop all work for a frame
			// that is not ActiveFrame, and the invalidate below would otherwise be ignored.
			HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame = this;

			// In OLE in-place mode, keyboard focus is left where it is.
			if (!IsOleInplaceMode())
				SetFocusMainView();
			if (FrameWindow != null)
			{
				Update((int)HwordDefine.HwordCoreDef.Event.EVENT_INVALIDATE_ALL, FrameWindow.UpdatePriority.Send);
				FrameWindow.StatusBarPanel.Update(-1);
			}
		}
		#endregion

		/// <summary>
		/// The frame proxy is created and linked back to this frame before the window exists; the
		/// window, handlers, bars and native view follow in that order.
		/// </summary>
		public override void Create(FrameModeFlag mode)
		{
			HwordAppProxy appProxy = HwordApp.Instance.AppProxy;
			if (appProxy != null)
			{
				FrameProxy = appProxy.CreateNewFrame();
				FrameProxy.SetFrameSite(this);
			}
			// Every handler attached here is detached in OnClosing. Keep the two lists matched,
			// including UxXmlChanged and CultureChanged, which belong to the app-wide
			// HwordApp.FrameManager rather than to this window.
			FrameWindow = HwordApp.FrameManager.CreateFrame(new FrameEventHandler(OnClosed), false, true, true, true, null);
			FrameWindow.ToolBarPanel.IsAutoLoad = false;
			FrameWindow.StatusBarPanel.IsAutoLoad = false;
			FrameWindow.Loaded += FrameWindow_Loaded;
			FrameWindow.Activated += OnActivated;
			FrameWindow.KeyDown += OnKeyDown;
			FrameWindow.Drop += OnDrop;
			FrameWindow.Closing += OnClosing;
			FrameWindow.SearchTextChanged += OnSearchTextChanged;
			FrameWindow.WindowMessageProc += FrameWindow_WindowMessageProc;
			FrameWindow.FocusedOnEditingView += FrameWindow_FocusedOnEditingView;
			FrameWindow.DocumentClosing += FrameWindow_DocumentClosing;
			FrameWindow.RequestTargetShortCutMode += FrameWindow_RequestTargetShortCutMode;
			FrameWindow.IsFullScreenChanged += FrameWindow_IsFullScreenChanged;
			FrameWindow.LocationChanged += FrameWindow_LocationChanged;
			FrameWindow.SizeChanged += FremeWindow_SizeChanged;
			HwordApp.FrameManager.UxXmlChanged += FrameManager_UxXmlChanged;
			HwordApp.FrameManager.CultureChanged += FrameManager_CultureChanged;
			SetCaptionTitle(null);

			// Toolbar and status bar are loaded once, with auto-load off and window updates
			// locked, then auto-load is switched back on.
			FrameWindow.IsUpdateLock = true;
			FrameWindow.ToolBarPanel.LoadCurrent();
			FrameWindow.StatusBarPanel.LoadCurrent();
			FrameWindow.ToolBarPanel.IsAutoLoad = true;
			FrameWindow.StatusBarPanel.IsAutoLoad = true;
			FrameWindow.IsUpdateLock = false;
			// Needs FrameView, which the constructors always create.
			FrameWindow.View = FrameView.GetNativeImpl();


			SetCultureName(HwordApp.PathManager.CultureName);
			ProgressBarHwndHostWidget.CreateStatusProgressBar (FrameWindow);
			FrameWindow.View.UpdateLayout();
			// Lets the shell deliver dropped files to the native window handle, in addition to the
			// WPF Drop event hooked above.
			NativeMethods.DragAcceptFiles(FrameWindow.GetWindowHandle(true), true);
		}
		private void FrameWindow_LocationChanged(object sender, EventArgs e)
		{
			FrameProxy.OnLocationChanged();
		}

		/// <summary>
		/// The last full-screen state seen, plus the ruler visibility saved on entering full screen
		/// and restored on leaving it.
		/// </summary>
		bool bLastStateisFull = false;
		bool preVisibleHorzRuler = false;
		bool preVisibleVertRuler = false;
		private void FrameWindow_IsFullScreenChanged(object sender, EventArgs e)
		{
			bool bIsFullScreen = FrameWindow.IsFullScreen;

			// Acting only on a real change keeps a repeated full-screen notification from saving
			// the already hidden rulers (false) over the user's setting. Example: both rulers
			// shown, enter full screen saves true and true and hides both; leaving shows both
			// again.
			if (bLastStateisFull != bIsFullScreen)
			{
				bLastStateisFull = bIsFullScreen;
				if (bIsFullScreen == true)
				{
					preVisibleHorzRuler = VisibleHorzRuler;
					preVisibleVertRuler = VisibleVertRuler;
					VisibleVertRuler = false;
					VisibleHorzRuler = false;
				}
				else
				{
					VisibleVertRuler = preVisibleVertRuler;
					VisibleHorzRuler = preVisibleHorzRuler;
				}
			}
			Update((int)HwordDefine.HwordCoreDef.Event.EVENT_INVALIDATE_ALL, FrameWindow.UpdatePriority.Send);
		}
		public void FremeWindow_SizeChanged(Object sender, EventArgs e)
		{
			FrameProxy.OnSizeChanged();
		}
		/// <summary>
		/// The search is queued on the window dispatcher at Send priority instead of running inside
		/// the text-change notification. By the time it runs the frame may be disposed, hence the
		/// isDisposed check.
		/// </summary>
		private void OnSearchTextChanged(Object sender, ItemEventArgs<string> e)
		{
			FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (!isDisposed)
				{
					TalretecAction action = CreateAction((int)HwordAppModule.ActionID.FIND_FIND);
					TalretecParameterSet parameterSet = new TalretecParameterSet(9);
					parameterSet.SetString((int)HwordAppModule.HwordFind.SZ_FIND_NAME, e.EventData);
					// Quick search sets both the match-case and the match-word options to 0.
					parameterSet.SetUInt((int)HwordAppModule.HwordFind.FIND_USE_MATCH_CASE, Def.PIT_UI4, 0);
					parameterSet.SetUInt((int)HwordAppModule.HwordFind.FIND_USE_MATCH_WORD, Def.PIT_UI4, 0);
					// Find state is read from the manager's active frame, which may differ from
					// this frame, although the action was created by this frame.
					HwordFrame targetFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame;

                    bool isAllVisit=       targetFrame.FrameProxy.GetFindReplace(targetFrame.Marker).IsAllFindItemVisited();
                    // When every match has been visited, only an information message is shown and
                    // the search still runs. When the current match is the last one, the user must
                    // answer Yes to continue from the document start; any other answer searches
                    // nothing.
                    if (isAllVisit)
                    {
                        string warningTitle = HwordApp.StringManager.GetString("IDS_Find");
                        string warningMessage = HwordApp.StringManager.GetString("IDS_FIND_MSG_ALLVISITED");
                        HwordApp.Framework.InfoMessage(warningMessage, warningTitle);
                    }
                    else if (targetFrame.FrameProxy.GetFindReplace(targetFrame.Marker).IsInLastFindItem())
                    {
                        string message = HwordApp.StringManager.GetString("IDS_Find");
                        string content = HwordApp.StringManager.GetString("IDS_FIND_MSG_CONTINUE_AT_DOC_BEGIN");
						if (HwordApp.Framework.InfoMessage(content, message, (int)MessageBoxButton.YesNo) != (int)MessageBoxResult.Yes)
                            return;
                    }

					action.Execute(parameterSet);
					// Checked after the action has run, so a search that finds nothing shows one
					// warning.
					if(!targetFrame.FrameProxy.GetFindReplace(targetFrame.Marker).IsFindItem())
                    {
                        String warningTitle = HwordApp.StringManager.GetString("IDS_Find");

                        String warningMessage = HwordApp.StringManager.GetString("IDS_FNR_FINDEND");
                        HwordApp.Framework.WarningMessage(warningMessage, warningTitle);

					}

					parameterSet.Dispose();
					action.Dispose();
                    // Focus goes back to the quick-search box after every completed search.
                    FrameWindow.MoveFocusQuickSearchEdit();
                }

			}), System.Windows.Threading.DispatcherPriority.Send);
		}
		/// <summary>
		/// Only the UX layout named "MS2016" gets the modern theme, and every other layout name
		/// gets the default. Nothing happens before a Marker exists.
		/// </summary>
		void SetThemeInfo()
		{
			if (null == Marker)
				return;
			if (HwordApp.PathManager.UxXmlName == "MS2016")
				Marker.SetFrameTheme((int)HwordBaseFrameManager<HwordViewerFrame>.FrameTheme.THEME_MODERNUX1);
			else
				Marker.SetFrameTheme((int)HwordBaseFrameManager<HwordViewerFrame>.FrameTheme.THEME_DEFAULT);
		}
		/// <summary>
		/// When the UX layout switches, theme and caption are reapplied and the whole window is
		/// repainted; this is skipped before Create has made a window.
		/// </summary>
		protected override void FrameManager_UxXmlChanged(object sender, System.EventArgs e)
		{
			if (FrameWindow == null)
				return;
			SetThemeInfo();
			SetCaptionTitle(Document);
			FrameWindow.Update((int)HwordDefine.HwordCoreDef.Event.EVENT_INVALIDATE_ALL);
		}
		void FrameManager_CultureChanged(object sender, EventArgs e)
		{
			SetCultureName(HwordApp.PathManager.CultureName);
		}

		#region FrameWindow Events
		protected override Talretec.Controls.ShortCutMode GetShortCutMode(object source)
		{
			return ShortCutMode.Default;
		}
        /// <summary>
        /// Closes the document only if one is loaded, then forces a full repaint at Send priority.
        /// </summary>
        protected override void FrameWindow_DocumentClosing(object sender, RoutedEventArgs e)
		{
			if (this.Document != null)
				CloseDocument();
			Update((int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL, FrameWindow.UpdatePriority.Send);
		}

		/// <summary>
		/// UM_FILE_OPEN is handled first and returns, so the switch is skipped. A zero IParam is
		/// passed as 0 and any other value as its 64-bit number.
		/// </summary>
		public override void FrameWindow_WindowMessageProc(Object sender, WindowMessageEventArgs e)
		{
            if (e.Msg == HwordAppMain.UM_FILE_OPEN)
			{
				HwordApp.Instance.AppMain.OpenFromOtherInstance(e.IParam == IntPtr.Zero ? 0 : e.IParam.ToInt64());
				return;
			}
			switch (e.Msg)
			{
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_CLOSE_DOCUMENT:
					CloseDocument();
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_RULLER_NOTI:
					FrameView.OnCoreEventAtRullerManager(e.WParam.ToInt32());
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_CLOSE:
					HwordBaseFrameManager<HwordViewerFrame>.Instance.CloseAllDocument();
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_DROPFILES:
					// The window is activated before the proxy handles the dropped files, so
					// OnActivated makes this the ActiveFrame and its later updates are not
					// dropped.
					IsOpeningDocument = true;
					FrameWindow.Activate();
					FrameProxy.OnDropFiles(e.WParam);
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_MOUSE:
					switch ((int)e.WParam)
					{
						case (int)HwordEventDefine.WM_HWORD_EVENT_MOUSE_MESSAGE_ID.WM_HWORD_EVENT_MOUSE_MESSAGE_MOUSEENTER:
							SetFocusMainView();
							break;
						case (int)HwordEventDefine.WM_HWORD_EVENT_MOUSE_MESSAGE_ID.WM_HWORD_EVENT_MOUSE_MESSAGE_LRBUTTONDOWN:
							// The low and high 16 bits of IParam are read as signed values, so
							// positions left of or above the origin stay negative. Example:
							// 0x00C80064 gives iX 100 and iY 200; 0x0000FFFF gives iX -1.
							short iX = (short)((long)e.IParam & 0xffff);
							short iY = (short)((long)e.IParam >> 16 & 0xffff);
							MouseClickHandler((int)e.WParam, iX, iY);
							break;
					}
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_VIEWER_MSG:
					// The zoom popup opens only when the pointer is over the status bar; otherwise
					// this message does nothing. Preview frames use the viewer-specific zoom menu.
					bool isMouseOverStatusBar = false;
					if(FrameWindow != null)
					{
						isMouseOverStatusBar = FrameWindow.StatusBarPanel.GetNativeImpl().IsMouseOver;
					}
					if (isMouseOverStatusBar == true)
					{
						if (IsPreviewFrameMode())
						{
							HwordApp.Framework.PopupMenu(HwordMenuID.MenuViewerZoomAreaPop); // 미리보기에서는 다른쪽에서 호출하므로
						}
						else
						{
							HwordApp.Framework.PopupMenu(HwordMenuID.MenuZoomAreaPop);
						}
					}
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_CB_ERROR:
					String warningTitle = HwordApp.StringManager.AppName;
					String warningMessage = HwordApp.StringManager.GetString("IDS_ERROR_DRAW_SHAPE_NO_MEMORY");
					HwordApp.Framework.ShowMessageBox(warningMessage, warningTitle, (int)System.Windows.MessageBoxImage.Warning);
					break;
				case (int)HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_ACTION:
					// Three action ids open dialogs by name through an actor manager instead of
					// running as engine actions. Every other id, and these ids when FrameWindow is
					// null, goes to ExecuteAction.
					if (FrameWindow != null && ((int)e.WParam == (int)HwordAppModule.ActionID.INSERT_HORIZONLINE))
						HwordApp.ActorManager.Run("HorizontalLineDlg", null);
					else if (FrameWindow != null && ((int)e.WParam == (int)HwordAppModule.ActionID.DOCSECURITY))
						HwordApp.ControlEngine.ActorManager.Run("DocSecurityDlg", null);
					else if (FrameWindow != null && ((int)e.WParam == (int)HwordAppModule.ActionID.VIEW_PAGE_PROPERTY))
						HwordApp.ControlEngine.ActorManager.Run("FramePropertiesDlg", null);
					else
						ExecuteAction((int)e.WParam);
					break;
			}
		}

		private void FrameWindow_FocusedOnEditingView(object sender, RoutedEventArgs e)
		{
			SetFocusMainView();
		}

		/// <summary>
		/// Closing is vetoed if a loaded document refuses to close, and then nothing is saved or
		/// detached, so the frame stays fully live. Past that check, state is saved, the timer is
		/// stopped so no tick runs against a closing frame, and every handler from Create is
		/// detached.
		/// </summary>
		protected override void OnClosing(object sender, CancelEventArgs e)
		{
			if (Document != null)
			{
				if (FrameView.CloseDocument(false) == false)
				{
					e.Cancel = true;
					return;
				}
			}

			SaveState();
			updaterTimer.Stop();

			FrameWindow.Loaded -= FrameWindow_Loaded;
			FrameWindow.Activated -= OnActivated;
			FrameWindow.KeyDown -= OnKeyDown;
			FrameWindow.Drop -= OnDrop;
			FrameWindow.Closing -= OnClosing;
			FrameWindow.SearchTextChanged -= OnSearchTextChanged;
			FrameWindow.WindowMessageProc -= FrameWindow_WindowMessageProc;
			FrameWindow.FocusedOnEditingView -= FrameWindow_FocusedOnEditingView;
			FrameWindow.DocumentClosing -= FrameWindow_DocumentClosing;
			FrameWindow.RequestTargetShortCutMode -= FrameWindow_RequestTargetShortCutMode;
			FrameWindow.IsFullScreenChanged -= FrameWindow_IsFullScreenChanged;
			FrameWindow.LocationChanged -= FrameWindow_LocationChanged;
			HwordApp.FrameManager.UxXmlChanged -= FrameManager_UxXmlChanged;
			HwordApp.FrameManager.CultureChanged -= FrameManager_CultureChanged;
			FrameWindow.SizeChanged -= FremeWindow_SizeChanged;
		}
		#endregion
		#region Other Events
		/// <summary>
		/// FileInfo is built only to reject over-long paths early with a message. The open type
		/// (current or new frame) comes from the engine option PROPERTY_OPENTYPE.
		/// </summary>
		public override bool OpenFile(string filePath)
		{
			System.IO.FileInfo fileInfo;

			try
			{
				fileInfo = new System.IO.FileInfo(filePath);
			}
			catch (PathTooLongException ex)
			{
				HwordApp.Framework.ErrorMessageUsingKey("IDS_ERR_FILENAME_MAX_NUM", ex.Message);
				return false;
			}

			// 옵션에 설정된 문서 열기 상태에 따라 문서를 연다.
			int iVal = 0;
			HwordApp.Instance.EngineSiteProxy.GetProperty((int)HwordDefine.HwordCoreDef.Property.PROPERTY_OPENTYPE, ref iVal);
			return OpenDocument(filePath, (HwordDefine.OpenType)iVal, HwordDefine.OpenAttr.DOCUMENT_OPEN);
		}

		/// <summary>
		/// Outside IME composition, the native view gets the key first (WParam is the virtual key,
		/// LParam 0), then the shortcut table, then the view again with LParam 1. Any reply other
		/// than NATIVE_FUNC_FAIL marks the key handled.
		/// </summary>
		protected override void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ShortCutMode shortCutMode = ShortCutMode.Default;
			if (FrameWindow != null)
			{
				if (e.Key == Key.ImeProcessed)
				{
					// Preview frames and frames with no active view swallow IME keys entirely.
					if (IsPreviewFrameMode())
					{
						e.Handled = true;
                        return;
					}
					if (FrameView.ActiveView == null)
					{
						e.Handled = true;
                        return;
					}
					// Each KeyStates value masked with Down is 0 or 1, so the sum counts the Ctrl,
					// Alt and Shift keys held; for example, Ctrl plus Shift gives 2. The IME path
					// below runs only when the count is 0.
					int downed_ctrl_key_count = (byte)(Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) +
						(byte)(Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) +
						(byte)(Keyboard.GetKeyStates(Key.LeftAlt) & KeyStates.Down) +
						(byte)(Keyboard.GetKeyStates(Key.RightAlt) & KeyStates.Down) +
						(byte)(Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) +
						(byte)(Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down);
                    if (downed_ctrl_key_count == 0)
                    {
                        // Here e.Key is only ImeProcessed, so ImmGetVirtualKey supplies the key
                        // the IME consumed.
                        Key virtual_key = KeyInterop.KeyFromVirtualKey((int)NativeMethods.ImmGetVirtualKey(FrameView.ActiveView.ViewHost.Handle));
                        switch (virtual_key)
                        {
                            case Key.Back:
                            case Key.Tab:
                            case Key.Return:
                            case Key.HanjaMode:
                            case Key.Escape:
                            case Key.PageUp:
                            case Key.PageDown:
                            case Key.End:
                            case Key.Home:
                            case Key.Left:
                            case Key.Up:
                            case Key.Right:
                            case Key.Down:
                            case Key.Insert:
                            case Key.Delete:
                                // These editing and navigation keys return unhandled and are left
                                // to the IME composition.
                                return;
                        }
                        shortCutMode = GetShortCutMode(e.Source);
                        KeyEventArgs args = null;
                        // A new event carrying the real key, with the active view as its source,
                        // lets ProcessShortCut match it like a normal key press. Handled is true
                        // whenever a shortcut returned a value.
                        args = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(FrameView.ActiveView), 0, virtual_key);
                        e.Handled = FrameWindow.ProcessShortCut(args, shortCutMode, shortCutMode != ShortCutMode.Dialog).HasValue;
						return;
                    }
				}
				if (FrameView != null && FrameView.ActiveView != null &&
						(int)NativeMethods.SendMessage(FrameView.ActiveView.GetViewProxy().GetWindowHandle(), (uint)(HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_KEYMESSAGE), (IntPtr)KeyInterop.VirtualKeyFromKey(e.Key), IntPtr.Zero
						) != (int)HwordEventDefine.NativeRet.NATIVE_FUNC_FAIL)
				{
					e.Handled = true;
					return;
				}
				// This class's GetShortCutMode always returns Default, so the None return never
				// fires and the flag passed below is always true.
				shortCutMode = GetShortCutMode(e.Source);
				if (shortCutMode == ShortCutMode.None)
					return;
				e.Handled = FrameWindow.ProcessShortCut(e, shortCutMode, shortCutMode != ShortCutMode.Dialog).HasValue;
				if (FrameView != null && FrameView.ActiveView != null &&
						(int)NativeMethods.SendMessage(FrameView.ActiveView.GetViewProxy().GetWindowHandle(), (uint)(HwordEventDefine.WM_HWORD_EVENT_ID.WM_HWORD_EVENT_KEYMESSAGE), (IntPtr)KeyInterop.VirtualKeyFromKey(e.Key), new IntPtr(1)
						) != (int)HwordEventDefine.NativeRet.NATIVE_FUNC_FAIL)
				{
					e.Handled = true;
					return;
				}
			}
		}
		#endregion
		#region Event
		/// <summary>
		/// Each listed engine event queues its own narrower flag; a zoom change, for example,
		/// queues EVENT_ALL_SCREEN_REMAKE and also re-sends the size to the proxy. Any unlisted
		/// event queues EVENT_INVALIDATE_ALL.
		/// </summary>
		public override void OnCoreEvent(int coreEvent)
		{
			switch ((HwordCoreDef.Event)coreEvent)
			{
				case HwordCoreDef.Event.EVENT_DOCUMENT_MOVED_BY:
				case HwordCoreDef.Event.EVENT_DOCUMENT_MOVED_TO:
					Update((int)HwordCoreDef.Event.EVENT_V_RANGE_CHANGED);
					break;
				case HwordCoreDef.Event.EVENT_ZOOM_CHANGED:
					Update((int)HwordCoreDef.Event.EVENT_ALL_SCREEN_REMAKE);
					if (FrameProxy != null)
						FrameProxy.OnSizeChanged();
					break;
				case HwordCoreDef.Event.EVENT_LAYOUT_ENDED:
					Update((int)HwordCoreDef.Event.EVENT_ALL_RETYPE);
					break;
				case HwordCoreDef.Event.EVENT_LAYOUTING:
					Update((int)HwordCoreDef.Event.EVENT_SPELLCHECK_REMAKE);
					break;
				case HwordCoreDef.Event.EVENT_WORD_COUNT_UPDATED:
					Update((int)HwordCoreDef.Event.EVENT_WORD_CHANGED);
					break;
				case HwordCoreDef.Event.EVENT_POSITION_SELECTED:
					Update((int)HwordCoreDef.Event.EVENT_INPUT_LANGUAGE_CHANGED);
					break;
				default:
					Update((int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL);
					break;
			}
		}
		#endregion

		#region Method
		/// <summary>
		/// Ignored while FrameEventLock is set or while another frame is active. The immediate path
		/// below needs both FrameWindow and Marker; without them the flag is queued like any other.
		/// </summary>
		public override void Update(
			[Description("업데이트 플래그")] int flag,
			[Description("업데이트 우선순위")] FrameWindow.UpdatePriority updatePriority = FrameWindow.UpdatePriority.Loaded)
		{
			if (FrameEventLock)
				return;
			if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame != this)
				return;

			// 업데이트 플래그를 쌓아둔다.
			if (flag == UPDATE_FLAG_PRIORITY_INVALIDATE)
			{
				if (FrameWindow != null && Marker != null)
				{
					FrameWindow.UpdateUsingPriority((int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL, FrameWindow.UpdatePriority.Send);
					isDoingUpdate = false;
					lastUpdateTime = DateTime.Now;
					return;
				}
			}
			isDoingUpdate = true;
			// Spell-check and screen-remake requests do not move lastUpdateTime, so a stream of
			// them cannot postpone the flush forever, while other flags restart the 100 ms quiet
			// period. Example: requests at 0 ms and 80 ms are flushed at the first tick at or
			// after 180 ms.
			if ((flag & (int)HwordCoreDef.Event.EVENT_SPELLCHECK_REMAKE) == 0 && (flag & (int)HwordCoreDef.Event.EVENT_ALL_SCREEN_REMAKE) == 0)
				lastUpdateTime = DateTime.Now;
			// Flags accumulate by bitwise OR until the timer clears updateFlag.
			updateFlag |= flag;
		}
		/// <summary>
		/// Flushes only when work is pending, events are unlocked, the quiet period has passed and
		/// this frame is active. A frame that loses activation keeps its queued flags until it is
		/// active again.
		/// </summary>
		protected override void updaterTimer_Tick( object sender, EventArgs e )
		{
			if (FrameProxy == null)
				return;

            if (!isDoingUpdate)
				return;

			if (FrameEventLock)
				return;

			if (DateTime.Now.Ticks - lastUpdateTime.Ticks < WAIT_FRAME_UPDATE_TICKS)
				return;

			if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame != this)
				return;
			// A cache image is requested when the queue holds the screen-remake bits and is not
			// exactly the plain invalidate-all value.
			if (updateFlag != (int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL && (updateFlag & (int)HwordCoreDef.Event.EVENT_ALL_SCREEN_REMAKE) == (int)HwordCoreDef.Event.EVENT_ALL_SCREEN_REMAKE)
				RequestCacheImage();
			// 가지고 있는 프레임에 Idle에서 처리해야할 작업을 수행한다.
			FrameProxy.OnIdle();
			isDoingUpdate = false;
			if (FrameWindow != null)
			{
				// Update(0) still marks work as pending, so an empty queue is treated as a full
				// invalidate.
				if (updateFlag == 0)
					updateFlag = (int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL;
				if (FrameView != null)
					FrameView.Update(updateFlag);
				// The same flags go to the view, the window and the status bar, and then the queue
				// is emptied.
				FrameWindow.Update(updateFlag);
				UpdateStatusbar(updateFlag);
				updateFlag = 0;
			}
		}

		#endregion

		#region File Open & Close
		/// <summary>
		/// Returns false for an empty path or a document that is already open. OPEN_CURFRAME, or
		/// any open into a frame with no document, locks frame events so queued repaints do not run
		/// against a half-loaded view; each successful route below unlocks them again.
		/// </summary>
		public override bool OpenDocument(string filePath, OpenType openType, OpenAttr openAttr, bool needNewFrame = false)
		{

			if (string.IsNullOrEmpty(filePath))
				return false;

			if (IsOpenedDoc(filePath, HwordDefine.OpenAttr.DOCUMENT_OPEN))
				return false;

			if (openType == OpenType.OPEN_CURFRAME)
				SetFrameEventLock(true);

			HwordDocProxy TargetDoc = Document;
			if (TargetDoc == null)
			{
				openType = OpenType.OPEN_CURFRAME;
				SetFrameEventLock(true);
			}
			// 열 문서의 대상이 문서이고 문서가 하나의 프레임을 가지며, 프레임이 문서를 가지고 있으며, 파일 명이 없을 경우 문서를 새로 띄운다.
			else if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount(TargetDoc) == 1 &&
				TargetDoc.GetFilePath().Length == 0 && TargetDoc.GetDocStatus() == (uint)HwordDefine.DocumentStatus.DOC_STATUS_EMPTY_NEW &&
				(TargetDoc.GetDocumentType() & (uint)HwordDefine.DocumentTypeFlags.DOCTYPE_INSERTPAGENUMBER) != (uint)HwordDefine.DocumentTypeFlags.DOCTYPE_INSERTPAGENUMBER
				)
			{
				// The blank frame is reused unless a new document or a new frame was asked for. A
				// template always reuses it and closes the blank document first.
				if ((!(openAttr == HwordDefine.OpenAttr.NEWDOCUMENT_OPEN || needNewFrame) || openAttr == HwordDefine.OpenAttr.TEMPLATEFILE_OPEN))
				{
					openType = OpenType.OPEN_CURFRAME;
					if (FrameView.DocProxy != null && openAttr == HwordDefine.OpenAttr.TEMPLATEFILE_OPEN)
					{
						FrameView.CloseDocument(false);
					}
				}
			}
			if (FrameWindow == null)
				return false;
			if (openType == OpenType.OPEN_CURFRAME && FrameWindow.WindowState == WindowState.Minimized)
				FrameWindow.WindowState = WindowState.Normal;

			IsOpeningDocument = true;

			// Mobile packaged types go to OpenAppFile, the listed formats fall through to this
			// frame's own _OpenDocument, and every other type, locked office files included, goes
			// to OpenOfficeFile. If either helper returns false, the native open below is tried
			// next.
			switch (HwordApp.Instance.EngineProxy.GetFileType(filePath))
			{
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_PHWPX:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_PHWPX_LOCK:

                case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_SYDRM_BCX:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_SYDRM_BCX_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_SYDRM:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_SYDRM_LOCK:

                case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_INBOX:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_INBOX_LOCK:
					{
						if (OfficeUtil.OpenAppFile(HwordApp.Instance.FrameEngine.ControlEngine, filePath, (int)ETypeXML.Mobile))
						{
							SetFrameEventLock(false);
							return true;
						}

						break;
					}
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_UNKNOWOFFICE:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_INVALIDFILE:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_NONEXISTENT:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_HWPX_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_DOCX_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_XLSX_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_PPTX_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_CELL_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_SHOW_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_SHEET_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_POSTX:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_POSTX_LOCK:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_HWT:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_DOTX:
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_DOTX_LOCK:
					break;
				case HwordEngineModule.HwordEngineProxy.HwordFileType.FT_LOCKED_OFFICE_FILE:
				default:
					{
						if (OfficeUtil.OpenOfficeFile(HwordApp.Instance.FrameEngine.ControlEngine, filePath, HwordDefine.ListDocType.DOCUMENT_TYPE_DOCS, true, false))
						{
							SetFrameEventLock(false);
							return true;
						}

						break;
					}
			}

			OpenType = openType;
			OpenAttr = openAttr;
			bool ret = false;

			// newFrame is true only for OPEN_NEWFRAME. The path is passed again as originFilePath,
			// which _OpenDocument uses only for VFS and PDF opens.
			ret = _OpenDocument(filePath, openAttr, openType == OpenType.OPEN_NEWFRAME, false, false, filePath);

			ProgressStatus((int)HwordCoreDef.ProgressUpdateFlag.PROGRESS_MAX, "");
			// The post-open steps run only while the window is still alive. The path is registered
			// with the frame proxy only for real files, not for new, template or braille opens.
			if (FrameWindow != null && FrameWindow.disposed == false)
			{
				SetFrameEventLock(false);
				if (ret &&
						openAttr != HwordDefine.OpenAttr.NEWDOCUMENT_OPEN &&
						openAttr != HwordDefine.OpenAttr.TEMPLATEFILE_OPEN &&
						openAttr != HwordDefine.OpenAttr.BRAILLEFILE_OPEN)
				{
					FrameProxy.RegisterFilePath(filePath);
				}
				if (ret && ActiveView != null)
					UpdateRullerInfo();
				if (openType == OpenType.OPEN_CURFRAME)
					Update((int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL, FrameWindow.UpdatePriority.Loaded);
				if (!ret)
					SetFocusMainView();
			}
			return ret;
		}

		/// <summary>
		/// Splits the path into extension and base name. Example: C:\docs\Plan.v2.PDF gives
		/// extension ".pdf" (lower-cased, from the last dot) and fileName "Plan.v2"; fileName stays
		/// empty when no separator comes before that dot.
		/// </summary>
		protected override bool _OpenDocument(string filePath, HwordDefine.OpenAttr openAttr, bool newFrame, bool isVfsReadOnly, bool isVfsFile, string originFilePath)
		{
			string repairedPath = "", passwd = "";
			int codePage = 0;
			string extension = "";
			string fileName = "";
			int find_index = filePath.LastIndexOf('.');
			int find_slashindex = filePath.LastIndexOf('\\');
			if (find_slashindex == -1)
				find_slashindex = filePath.LastIndexOf('/');
			if (find_index != -1)
				extension = filePath.Substring(find_index).ToLower();
			if (find_slashindex != -1 && find_index > find_slashindex)
				fileName = filePath.Substring(find_slashindex + 1, find_index - find_slashindex - 1);

			//DRM
			uint drm_auth = 0xF;
			// drm_auth starts as the value used for non-PDF files. A PDF replaces it with the
			// engine's answer, which must have bit 0 set for the open to continue.
			if (extension == ".pdf")
			{
                {
                    string hwpFilePath = "";

                    drm_auth = HwordApp.Instance.EngineSiteProxy.DRMAuthenticate(filePath);
					//DRM
                    if ((drm_auth & 1) != 1)
                        return false;

                    {
                        // The PDF is converted into a .docx named after fileName in the temp
                        // folder's Hword\PDF directory, and that file is what gets opened. The PDF
                        // path is put back on the document after loading.
                        string tempHwpPath = Path.GetTempPath() + @"Hword\PDF\";
                        Directory.CreateDirectory(tempHwpPath);
                        hwpFilePath = tempHwpPath + Path.GetFileNameWithoutExtension(fileName) + ".docx";
                        
                        HwordApp.Instance.EngineSiteProxy.NotifyDRMMessage(
                        (int)HwordAppModule.DRMProgressType.DRM_READ_PDF_START, filePath);
						HwordApp.Instance.EngineSiteProxy.NotifyDRMMessage(
						(int)HwordAppModule.DRMProgressType.DRM_WRITE_START, hwpFilePath);						
						HwordApp.Instance.EngineSiteProxy.NotifyDRMMessage(
                        (int)HwordAppModule.DRMProgressType.DRM_READ_PDF_START, null);
                    }

                    if (_OpenPdfDocument(filePath, hwpFilePath))
                    {
                        filePath = hwpFilePath;
                        openAttr = HwordDefine.OpenAttr.PDFFILE_OPEN;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
			else
			{
				// OpenRepairZip reports whether the file is usable and fills repairedPath when it
				// had to repair the file.
				bool isRepairOk = FrameProxy.OpenRepairZip(filePath, ref repairedPath);
				if (openAttr == HwordDefine.OpenAttr.NEWDOCUMENT_OPEN)
				{
					// 복구 할수없는경우 or 복구된 파일경로가 들어 있을 경우에는 파일 제거
					if (!isRepairOk || !string.IsNullOrEmpty(repairedPath))
					{
						File.Delete(filePath);
						return false;
					}
				}
				if (isRepairOk && !string.IsNullOrEmpty(repairedPath))
				{
					// 손상된 문서를 복구한 파일로 연다.
					openAttr = HwordDefine.OpenAttr.ZIP_REPAIR;
					filePath = repairedPath;
				}
				else if (!isRepairOk)
				{
					return false;
				}
			}

			// 문서 프록시 생성 
			HwordAppModule.HwordDocProxy pTargetDoc = HwordAppModule.HwordDocumentManagerProxy.GetInst().CreateDocumentProxy();
            
            // The proxy is attached to this frame first; for a new-frame open it is moved to the
            // new frame after loading.
            pTargetDoc.AddFrame(FrameProxy);  
			pTargetDoc.SetDRMAuthority(drm_auth);
			ProgressStatus(0, "");

			bool resultOpen;
			// The loop retries the open after the user supplies a password or picks a text code
			// page. Every other outcome breaks out or returns, and most failures remove the
			// document proxy first.
			while (true)
			{
				if (FrameWindow == null)
					return false;
				// 문서 열기
				resultOpen = pTargetDoc.Open(FrameProxy, filePath, passwd, (int)openAttr, codePage);

				if (resultOpen == false)
				{
					// If the new-document template cannot be opened, the user's default template
					// file is deleted and one retry is made with the path from
					// GetNewDocumentFilePath.
					if (openAttr == HwordDefine.OpenAttr.NEWDOCUMENT_OPEN)
					{
						// 새 문서 템플릿을 지운다.
						string strPath = BrineVo.PathUtil.PathToAbsolute("${UserData}\\User\\Hword\\Template\\") + HwordApp.PathManager.CultureName + "\\" +
							HwordApp.StringManager.GetString("IDS_DEFAULT_TEMPLATE_NAME") + ".hwdt";

						File.Delete(strPath);
						filePath = GetNewDocumentFilePath();
						resultOpen = pTargetDoc.Open(FrameProxy, filePath, passwd, (int)openAttr, codePage);
						if (resultOpen == true)
						{
							HwordApp.Framework.WarningMessageUsingKey("IDS_RecoveryNewDocumentTeplate", "IDS_APP_TITLE");
						}
					}
				}

				if (resultOpen == false)
				{
					// Shown first, since every branch below may bring up a dialog or message.
					if (FrameWindow.IsVisible() == false)
						ShowFrame(true);

                        HwordDefine.OpenError iRetOpenResult = (HwordDefine.OpenError)(int)pTargetDoc.GetDocLastError();
					switch (iRetOpenResult)
					{
						case HwordDefine.OpenError.HWORDOPEN_RESULT_NEED_PASSWORD:
						{
							Hword.Dlg.ConfirmRPasswordDlg confirmRPasswordDlg = new Hword.Dlg.ConfirmRPasswordDlg(HwordApp.Instance.FrameEngine.ControlEngine);
							var dlgResult_RPassword = confirmRPasswordDlg.ShowDialog();
							if (dlgResult_RPassword == true)
							{
								passwd = confirmRPasswordDlg.RPassword;
								confirmRPasswordDlg.Dispose();
								// Retries with the entered password, which is also applied to the
								// document after a successful open.
								continue;
							}
							else
							{
								HwordAppModule.HwordDocumentManagerProxy.GetInst().RemoveDocument(pTargetDoc);
								confirmRPasswordDlg.Dispose();
								return false;
							}
						}
						case HwordDefine.OpenError.HWORDOPEN_RESULT_INVALID_PASSWORD:
						{
							HwordApp.Framework.ErrorMessageUsingKey("IDS_NOTMATCHPASSWORD", "IDS_AppTitle");
							HwordAppModule.HwordDocumentManagerProxy.GetInst().RemoveDocument(pTargetDoc);
							return false;
						}
						case HwordDefine.OpenError.HWORDOPEN_RESULT_MALICIOUS_FILE:
						{
							HwordAppModule.HwordDocumentManagerProxy.GetInst().RemoveDocument(pTargetDoc);
							return false;
						}
						case HwordDefine.OpenError.HWORDOPEN_RESULT_NOT_FOUND_ODF_FILTER:
						{
							HwordAppModule.HwordDocumentManagerProxy.GetInst().RemoveDocument(pTargetDoc);
							return false;
						}
						default:
						{
							// Only UTF-8 text is offered the code page dialog. Everything else
							// reports a missing file, a folder, or an invalid format.
							if (HwordApp.Instance.EngineProxy.GetFileType(filePath) != HwordEngineProxy.HwordFileType.FT_TEXT_UTF8)
							{
								if (!System.IO.File.Exists(filePath))
								{
									if (Directory.Exists(filePath))
    									HwordApp.Framework.ErrorMessageUsingKey("IDS_DISABLE_OPEN_FOLDER", "IDS_APP_TITLE");
									else
									    ShowFileNotFoundMessage(filePath);
								}
								else
									HwordApp.Framework.ErrorMessageUsingKey("IDS_INVALIDE_FORMAT", "IDS_APP_TITLE");

								HwordAppModule.HwordDocumentManagerProxy.GetInst().RemoveDocument(pTargetDoc);
								return false;
							}
							else
							{
								// Text Code 보여주기
								Hword.Dlg.TextCode textcodeDlg = new Hword.Dlg.TextCode(HwordApp.Instance.FrameEngine.ControlEngine);
								if (!textcodeDlg.SetPreviewText(filePath))
									return false;
								var dlgResult_TextCode = textcodeDlg.ShowDialog();
								if (dlgResult_TextCode == true)
								{
									codePage = (int)textcodeDlg.CodePage;
									textcodeDlg.Dispose();
									// Retries the open with the chosen code page.
									continue;
								}
								else
								{
									textcodeDlg.Dispose();
									return false;
								}
							}
						}
					}// end switch
				}
				else
					break;
			}

			// 암호 설정
			if (passwd.Length != 0)
				pTargetDoc.Password(passwd, 1);

			// Every document opened by this method is set to read-only mode.
			pTargetDoc.SetReadOnlyMode(true);

            if (openAttr == HwordDefine.OpenAttr.PDFFILE_OPEN)
            {
                pTargetDoc.SetFilePath(originFilePath);
            }

			if (isVfsFile)
			{
				pTargetDoc.SetIsLocalPath(false);
				pTargetDoc.SetFilePath(originFilePath);
				pTargetDoc.SetLocalFilePath(filePath);
				
				// Takes the title from the VFS path: the part after the last '/' up to the first
				// '.' after it. Example: /a/b.tar.gz gives end_idx 2, start_idx 4 and the title
				// "b"; with no dot after the slash, the whole name is used.
				int start_idx = originFilePath.Length - 1;
				int end_idx = 0;
				for (int i = originFilePath.Length - 1; i >= 0; --i)
				{
					if (originFilePath[i] == '.')
					{
						start_idx = i;
					}
					if (originFilePath[i] == '/')
					{
						end_idx = i;
						break;
					}
				}
				string istr = "";
				if (start_idx == originFilePath.Length - 1)
				{
					istr = originFilePath.Substring(end_idx + 1, originFilePath.Length - end_idx - 1);
				}
				else
				{
					istr = originFilePath.Substring(end_idx + 1, start_idx - end_idx - 1);
				}
				pTargetDoc.SetTitle(istr);
			}

			// 프레임으로 view를 만든다.
			if (newFrame)
			{
				// 프레임 생성
				HwordFrame mainFrame = HwordBaseFrameManager<HwordViewerFrame>.Instance.CreateFrame(HwordDefine.FrameModeFlag.FileOpen);
				if (mainFrame == null)
				{
					// 에러 처리
					HwordAppModule.HwordDocumentManagerProxy.GetInst().RemoveDocument(pTargetDoc);
					return false;
				}

				// 문서 포인터 정리
				pTargetDoc.RemoveFrame(FrameProxy);
				// 문서 포인터 넘기기
                
				if (isVfsFile)
				{
					mainFrame.SetDocument(pTargetDoc, originFilePath);
				}
				else
				{
					mainFrame.SetDocument(pTargetDoc, filePath);
				}
				// Only the new frame's lock is cleared here; this frame's lock is cleared by
				// OpenDocument after this method returns.
				mainFrame.SetFrameEventLock(false);
            
                ProgressStatus((int)HwordDefine.HwordCoreDef.ProgressUpdateFlag.PROGRESS_MAX, "");
                
				mainFrame.ShowFrame(true);
				mainFrame.FrameWindow.UpdateLayout();
				mainFrame.UpdateRullerInfo();
				mainFrame.FrameProxy.UpdateAllWindow();
                mainFrame.FrameProxy.NotifyUnLicenseFont();
			}
			else
			{
                // Reusing this frame: a minimized window is restored, the document is set, events
                // are unlocked, and the frame is shown unless the PRINT_IMMEDIATELY bit is set in
                // openAttr.
                if (this.FrameWindow != null && FrameWindow.GetWindowState() == WindowState.Minimized)
				{
					FrameWindow.Normalize();
				}

                if (FrameWindow == null)
					return false;

                SetDocument(pTargetDoc, filePath);
				SetFrameEventLock(false);
				ProgressStatus((int)HwordDefine.HwordCoreDef.ProgressUpdateFlag.PROGRESS_MAX, "");
                if ((openAttr & HwordDefine.OpenAttr.PRINT_IMMEDIATELY) == 0)
                {
                    ShowFrame(true);
                }
				UpdateRullerInfo();
				if (FrameProxy != null)
					FrameProxy.UpdateAllWindow();
			}

			return true;
		}

		/// <summary>
		/// Runs the FILE_OPEN_PDF action, which writes the PDF out to tempPath; with no document
		/// loaded, it runs without marker, view or document. Returns the action's result, or false
		/// if the action cannot be created.
		/// </summary>
		private bool _OpenPdfDocument(string pdfPath, string tempPath)
		{
			TalretecAction pAction = null;
			if (Document == null)
			{
				pAction = HwordAppModule.HwordActionManager.GetInstance().CreateAction(null, null, null, (uint)ActionID.FILE_OPEN_PDF);
			}
			else
			{
				pAction = HwordAppModule.HwordActionManager.GetInstance().CreateAction(Marker, ActiveView.GetViewProxy(), Document, (uint)ActionID.FILE_OPEN_PDF);
			}

			if (pAction == null)
			{
				return false;
			}

			TalretecParameterSet parameterSet = new TalretecParameterSet((int)HwordDefine.HwordCoreDef.ParameterSetID.ACTIONPARAMETERSETID_FILE_OPENPDF);
			parameterSet.SetString((int)HwordFileOpenPdf.file_path, pdfPath);
			parameterSet.SetString((int)HwordFileOpenPdf.temp_file_path, tempPath);
			parameterSet.SetInt((int)HwordFileOpenPdf.passwd, 5, 1);

			bool result = pAction.Execute(parameterSet);
			pAction.Dispose();

			parameterSet.Dispose();
            parameterSet = null;

			return result;
		}

		/// <summary>
		/// With several frames, or in viewer builds, the whole frame is closed and the result is
		/// FrameClosed, which OnClosed sets only if the window actually closed during CloseFrame.
		/// With a single frame, only the document is closed and the window stays.
		/// </summary>
		public override bool CloseDocument()
		{
			// 하나 이상의 프레임을 가진 문서는 닫는다.
			bool isClose = true;
			if (HwordBaseFrameManager<HwordViewerFrame>.Instance.GetFrameCount() > 1 || HwordAppDefine.IsViewer)
			{
				HwordBaseFrameManager<HwordViewerFrame>.Instance.CloseFrame(FrameWindow);
				// 프레임이 윈도우에서 제거 될 때 exit 체크한다.
				return FrameClosed;
			}

			// 하나의 프레임을 가진 문서라면 프레임을 유지한다.
			isClose = FrameView.CloseDocument(false);
			if (isClose)
			{
				// Repaints the frame manager's current frame, which is not necessarily this one.
				HwordApp.FrameManager.CurrentFrame.Update((int)HwordCoreDef.Event.EVENT_INVALIDATE_ALL);
			}
			return isClose;
		}

		// 해당 프레임에 문서를 설정한다.
		public override void SetDocument(HwordDocProxy doc, string filePath)
		{
			// The view is enabled and bound to doc, doc is linked to this frame, caption and theme
			// are refreshed for doc, and only then is the frame proxy given the document.
			FrameView.IsEnabled = true;

			int iPr = 0;
			int vPr = 0;

			HwordApp.Instance.EngineSiteProxy.GetProperty((int)HwordDefine.HwordCoreDef.Property.PROPERTY_PRIVATE_USE, ref iPr);
			HwordApp.Instance.EngineSiteProxy.GetProperty((int)HwordDefine.HwordCoreDef.Property.PROPERTY_VFS_USE, ref vPr);

			FrameView.DocProxy = doc;
			doc.AddFrame(FrameProxy);

			SetCaptionTitle(doc);
			SetThemeInfo();
			FrameProxy.SetDocument(doc);

			if (!string.IsNullOrEmpty(filePath))
			{
				// 파일이 오픈 된 후 어떻게 보여줄지에 대해 DRM 정보를 갱신합니다.
				HwordApp.Instance.EngineSiteProxy.NotifyDRMMessage((int)DRMProgressType.DRM_SET_FILE_NAME, filePath);
			}
		}
		#endregion
	}
}
