/*
 * Wraps one application frame window. CreateFrame or CreateNewFrame builds the frame proxy, the
 * layout, show and property managers and the FrameWindow, then hooks the window's events. The
 * Loaded handler then marks the frame loaded and runs the first layout setup, unless a launcher is
 * showing. Most public members forward to FrameProxy, LayoutManager or the action manager and
 * return a fixed default (false, 0, -1, null or an empty value) when that object is null. Flags
 * kept in fields coordinate Destroy, CloseFrame and the Closing handler, pause idle work during
 * document closes and track a popup that offers a jump back to the last worked page. The Closed
 * handler releases everything in a fixed order and removes the frame from the application.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;
using HslAppModule;
using Hsl.Controls.Widget;
using Hsl.Define;
using Hsl.Layout;
using Hsl.View;
using static Hsl.Define.HslDef;
using Point = System.Windows.Point;

namespace Hsl
{
	public sealed partial class HslFrame : IHslFrameSiteCli, IDisposable
	{
		private string FilePath { get; set; }

		/// <summary>
		/// Created in CreateNewFrame and set to null as the last step of frameWindow_Closed, which
		/// is why many members test it before use.
		/// </summary>
		public FrameWindow FrameWindow { get; private set; }

		/// <summary>
		/// The object most members forward to. It exists only when an AppProxy was present at
		/// creation, and it is disposed and nulled on close.
		/// </summary>
		public HslFrameProxy FrameProxy { get; private set; }

		public HslLayoutManager LayoutManager { get; private set; }

		/// <summary>
		/// When true at load time, frameWindow_Loaded leaves FrameProxy.SetLoaded and the first
		/// InitFrameLayout to Launcher_Closed, or to ShowFrame when the window has no launcher.
		/// Both of those paths clear this flag again.
		/// </summary>
		public bool IsShowLauncher { get; set; }

		/// <summary>
		/// Becomes true in frameWindow_Loaded. Until then InitLayout returns false and
		/// frameWindow_MenuTabClosed ignores tab closes.
		/// </summary>
		public bool IsLoaded { get; set; }

		public HslFrameShowManager ShowManager { get; private set; }

		public HslStatusBarState StatusBarState { get; set; }

		/// <summary>
		/// True only while a document close runs inside the Closing or DocumentClosing handlers, so
		/// OnIdle skips LayoutManager idle work during that call.
		/// </summary>
		private bool PauseIdle { get; set; }

		/// <summary>
		/// Set by Destroy just before it closes the window, so the Closing handler skips the
		/// document-close call once; the Closing handler clears it again.
		/// </summary>
		private bool IsClosingEvent { get; set; }

		private HslFrameUI FrameUI { get; set; }

		private ContextMenu StatusBarContextMenu { get; set; }

		/// <summary>
		/// Zero-based page index found by PopupLastPageInfo. It anchors the popup and is the page
		/// that ChangePage selects.
		/// </summary>
		private int LastWorkingPageIndex { get; set; }

		HslLastWorkingInfoPopup LastWorkingInfoPopup = new HslLastWorkingInfoPopup();

		/// <summary>
		/// While true, InitLayout does not open the last-page popup; frameWindow_DocumentClosing
		/// sets it back to false.
		/// </summary>
		public bool isForceCloseLastWorkingPopup;

		private ContextMenu PreviewStatusBarContextMenu { get; set; }

		/// <summary>
		/// Holds the tool-area state saved when entering print preview. Leaving preview toggles the
		/// area when this is false and then sets it to true.
		/// </summary>
		public bool isToolAreaExpanded = true;

		// 읽기 전용 파일 관련
		private bool isDefaultNewDoc = true;

		/// <summary>
		/// Created together with the proxy in CreateNewFrame and disposed in frameWindow_Closed;
		/// the reset methods below call it directly.
		/// </summary>
		public HslPropertyCache PropertyCache { get; set; }

		public bool IsResizingStarted { get { return isResizingStarted; } }

		public bool IsStartContinuousAction { get; private set; }

		/// <summary>
		/// Records that the popup should be visible, so Activated can reopen it after Deactivated
		/// hid it; ClosePopupLastWorkingInfo clears it.
		/// </summary>
		private bool IsLastWorkingInfoPopupOpen { get; set; }

		/// <summary>
		/// Signalled by NewDocumentAsync when the background new-document work ends. NewDocument
		/// and InitFrameLayout wait on it, then dispose and null it, so a non-null value means a
		/// new-document run that no caller has waited for yet.
		/// </summary>
		AutoResetEvent newDocumentEvent;

		// 백그라운드 찾기/바꾸기 사용 시, Frame의 Activated 이벤트가 발생하면서, Text 편집 조건을 체크하여 강제로 Focus를 변경하는 이슈가 있음. 문제가 생기는 UI 용 Flag 추가
		public bool IsFindAction { get; set; }
		
		/// <summary>
		/// Like IsFindAction, it stops Activated from pulling focus back to the editor view; it
		/// also keeps Activated from calling ResetSpellingDlg.
		/// </summary>
		public bool IsSpellingAction { get; set; }
		
		/// <summary>
		/// Created in CreateNewFrame before the proxy and handed to SetFrameSite, then read by
		/// RegisterPluginModule. Dispose and the Closed handler both release it, and whichever runs
		/// first nulls it.
		/// </summary>
		private Talretec.Office.Util.FrameAutomationSite frameAutomationSite;
		
		// 236326 Thumbnail 휠 스크롤 이슈.
		private bool isOleInPlaceActive = false;

		// 216005 Thumbnail 드래그 이슈.
		private bool isResizingStarted = false;
		private bool isEnterSizeMove = false;

		/// <summary>
		/// True from the start of a user-initiated close in frameWindow_Closing until the document
		/// close is refused; while it is true, CloseFrame does nothing.
		/// </summary>
		private bool isClosing = false;

		// function
		public HslFrame()
		{
			// Only resets flags and creates the status-bar state. The proxy, managers and window
			// come from CreateFrame or CreateNewFrame, which must run before any forwarding member
			// returns real data.
			IsClosingEvent = false;
			IsShowLauncher = false;
			IsLoaded = false;

			// status bar
			StatusBarState = new HslStatusBarState();
			StatusBarContextMenu = null;
			PreviewStatusBarContextMenu = null;
			// continuous action
			IsStartContinuousAction = false;

			// 최근 문서 Popup 정보
			IsLastWorkingInfoPopupOpen = false;

			// 백그라운드 찾기/바꾸기 
			IsFindAction = false;
			IsSpellingAction = false;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Guards Dispose so the automation site, popup and event are released at most once.
		/// </summary>
		private bool disposed;
		/// <summary>
		/// Releases only the automation site, the last-page popup and a pending new-document event;
		/// the menus, managers and FrameProxy are released by frameWindow_Closed. Each reference is
		/// nulled after disposal, which also keeps frameWindow_Closed from disposing the site and
		/// popup a second time.
		/// </summary>
		void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				if (this.frameAutomationSite != null)
                {
                    this.frameAutomationSite.Dispose();
                    this.frameAutomationSite = null;
                }
				if (LastWorkingInfoPopup != null)
				{
					LastWorkingInfoPopup.Dispose();
					LastWorkingInfoPopup = null;
				}
				// 읽기 전용 파일
				if (newDocumentEvent != null)
				{
					newDocumentEvent.Dispose();
					newDocumentEvent = null;
				}
			}

			disposed = true;
		}

		// IHslFrameSite implementation
		public void ShowWindow(bool isShow)
		{
			ShowFrame(isShow);
		}

		public void Activate()
		{
			if (FrameWindow.IsVisible())
			{
				FrameWindow.Activate();
			}
		}

		public bool IsActivate()
		{
			return FrameWindow.IsVisible() && FrameWindow.IsActive;
		}

		public void Destroy()
		{
			// With the asynchronous close-all flag set, the window closes on the calling path;
			// otherwise the close is posted to the window's dispatcher at Send priority. Both
			// paths set IsClosingEvent first, so frameWindow_Closing lets the window close without
			// asking the proxy to close the document.
			if (HslApp.FrameManager.isAsyncAllClose)
			{
				IsClosingEvent = true;
				CloseFrame();
			}
			else
			{
				FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					IsClosingEvent = true;
					CloseFrame();
				}), DispatcherPriority.Send);
			}
		}

		public bool InitLayout(int layoutType, bool isAttach)
		{
			// Layout work needs the loaded window, so before frameWindow_Loaded has run this
			// always reports failure.
			if (!IsLoaded)
			{
				return false;
			}

			if (LayoutManager != null)
			{
				// Load layoutType
				bool retval = LayoutManager.InitLayout(layoutType);

				// The layout is attached even when InitLayout failed, but the root layout is
				// refreshed only on success.
				if (isAttach)
                {
                    AttachLayout(layoutType);

					if (retval && LayoutManager.RootLayout != null)
					{
						LayoutManager.RootLayout.UpdateLayout();
					}
                }

				// serialize layout structure
				if (retval)
				{
					// Only a layout that loaded successfully is serialized.
					LayoutManager.Serialize(layoutType, false);
				}

				// Posted at Background priority, so the popup is computed after the
				// higher-priority layout work already queued on the dispatcher. If the popup is
				// open afterwards, the frame window is activated.
				FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					if (!isForceCloseLastWorkingPopup)
                    {
                        PopupLastPageInfo();
                    }

					if (FrameWindow != null && LastWorkingInfoPopup != null && LastWorkingInfoPopup.IsOpen)
                    {
                        FrameWindow.Activate();
                    }
                    
				}), DispatcherPriority.Background);

				return retval;
			}

			return false;
		}

		/// <summary>
		/// Entering the print preview layout from any other layout saves and closes the open workspaces, swaps
		/// in the preview status-bar menu, hides the menu-bar extras and forces the tool area open.
		/// The expanded state is remembered so the other branch can restore it.
		/// </summary>
		public void SetActiveLayout(int layoutType, bool isRTLView)
		{
			// Starts equal to the requested type, so without a LayoutManager the preview test
			// below sees no change and the non-preview branch runs.
			int oldLayoutType = layoutType;

			if (LayoutManager != null)
			{
				oldLayoutType = LayoutManager.GetActiveLayoutType();
				AttachLayout(layoutType);
				LayoutManager.SetActiveLayout(layoutType, isRTLView);
			}

			// Only a change into print preview takes this branch. Staying in preview, or any other
			// change, takes the else branch, which reopens saved workspaces and restores the
			// normal status-bar menu, menu-bar extras and tool area.
			if (oldLayoutType != HslDef.eFrameLayoutPrintPreview && layoutType == HslDef.eFrameLayoutPrintPreview)
			{// preview
				FrameWindow.WorkspaceManager.SaveOpeningWorkspacesId();
				FrameWindow.WorkspaceManager.CloseAllWorkspaces();

				if (PreviewStatusBarContextMenu == null)
				{
					PreviewStatusBarContextMenu = HslApp.ControlEngine.ContextMenuManager.Load("IDC_PreviewStatusBar");
				}

				if (FrameWindow.StatusBarPanel != null)
				{
					FrameWindow.StatusBarPanel.SetContextMenu(PreviewStatusBarContextMenu);
				}

				if (FrameWindow.MenuBar != null)
				{
					FrameWindow.MenuBar.SearchVisibility = false;
					FrameWindow.MenuBar.FoldVisibility = false;
					FrameWindow.MenuBar.CloseDocVisibility = false;
				}

				isToolAreaExpanded = FrameWindow.ToolAreaExpanded;

				if (!isToolAreaExpanded)
				{
					FrameWindow.ToggleToolArea();
				}
			}
			else
			{
				FrameWindow.WorkspaceManager.OpenSavedWorkspace();

				if (StatusBarContextMenu == null)
				{
					StatusBarContextMenu = HslApp.ControlEngine.ContextMenuManager.Load("IDC_StatusBar");
				}

				if (FrameWindow.StatusBarPanel != null)
				{
					FrameWindow.StatusBarPanel.SetContextMenu(StatusBarContextMenu);
				}

				if (FrameWindow.MenuBar != null)
				{
					FrameWindow.MenuBar.SearchVisibility = true;
					FrameWindow.MenuBar.FoldVisibility = true;
					FrameWindow.MenuBar.CloseDocVisibility = true;
				}

				// Trace: entering preview with the area collapsed stores false and opens the area;
				// leaving then toggles it once and resets the flag to true, so a later exit does
				// not toggle again.
				if (!isToolAreaExpanded)
				{
					FrameWindow.ToggleToolArea();
					isToolAreaExpanded = true;
				}
			}
		}

		public void UpdateLayout(int layoutType, bool isRTLView)
		{
			if (LayoutManager != null)
			{
				// A false result from the layout manager stops the update. With no layout manager
				// the frame size is still pushed to the proxy.
				if (!LayoutManager.UpdateLayout(layoutType, isRTLView))
				{
					return;
				}
			}

			FrameProxy.UpdateChangedSize();

			// An open last-page popup is rebuilt later at Background priority, so its anchor
			// follows the updated layout.
			if ((FrameWindow != null) && LastWorkingInfoPopup.IsOpen)
			{
				FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					PopupLastPageInfo();
				}), DispatcherPriority.Background);
			}
		}

		public void SetCurrentFrameNoActivate()
		{
			HslApp.Instance.SetCurrentFrameNoActivate(this);
		}

		public void SetThumbnailViewWidth(int layoutType, int width)
		{
			if (LayoutManager != null)
			{
				LayoutManager.SetThumbnailViewWidth(layoutType, width);
			}
		}

		public void SerializeLayout(bool isSave)
		{
			if (LayoutManager != null)
			{
				LayoutManager.Serialize(isSave);
			}
		}

		public bool IsRestoreLayout(int layoutType)
		{
			if (LayoutManager != null)
			{
				return LayoutManager.IsRestoreLayout(layoutType);
			}

			return false;
		}

		public string GetCurrentToolBoxID()
		{
			return "";
		}
		
		public void RestoreLayout(int layoutType)
		{
			if (LayoutManager != null)
			{
				LayoutManager.RestoreLayout(layoutType);
			}
		}

		public void ResetLayout(bool isInit)
		{
			if (LayoutManager != null)
			{
				LayoutManager.ResetLayout(isInit);
			}
		}

		public void OnChangedSplitter(bool vert, float ratio)
		{
		}

		public float GetSplitterRatio(bool vert)
		{
			return 0.0f;
		}

		public void ToggleShowHideNoteTextView()
		{
			if (LayoutManager != null)
			{
				LayoutManager.ToggleShowHideNoteTextView();
			}
		}

		bool ShowHideRehearsalToolbar(string toolbarId, bool isShow)
		{
			// Finds the floating toolbar by id. rehearsalToolbar_Closed is attached while the
			// toolbar is shown and detached when it is hidden, so closing the toolbar runs the
			// broadcast-finish action. Returns false when no toolbar with that id exists.
			FloatingToolBar layout = FrameWindow.Find(toolbarId, false) as FloatingToolBar;
			if (layout != null)
			{
				// 리허설 나가기 버튼 이벤트 추가
				if (isShow)
				{
					layout.Closed += rehearsalToolbar_Closed;
				}
				else
				{
					layout.Closed -= rehearsalToolbar_Closed;
				}

				layout.IsOpen = isShow;
				return true;
			}

			return false;
		}

		//IHslFrame
		public bool ShowRehearsalToolbar(bool isShow, bool isRehearsal)
		{
			// Showing opens only the toolbar for the requested mode, while hiding closes both, so
			// a hide call clears whichever one is open. The method returns false in every case.
			if (isShow)
			{
				string layoutName = null;

				if (isRehearsal)
				{
					layoutName = "IDC_RehearsalToolbar";
				}
				else
				{
					layoutName = "IDC_RecordSlideShowToolbar";
				}
				ShowHideRehearsalToolbar(layoutName, isShow);
			}
			else
			{
				ShowHideRehearsalToolbar("IDC_RehearsalToolbar", isShow);
				ShowHideRehearsalToolbar("IDC_RecordSlideShowToolbar", isShow);
			}

			return false;
		}

		public bool MoveRehearsalToolbar(int left, int top, bool isRehearsal)
		{
			string layoutName = null;

			if (isRehearsal)
			{
				layoutName = "IDC_RehearsalToolbar";
			}
			else
			{
				layoutName = "IDC_RecordSlideShowToolbar";
			}

			FloatingToolBar layout = FrameWindow.Find(layoutName, false) as FloatingToolBar;
			if (layout == null)
			{
				return false;
			}

			// Pixel input is converted to device-independent units. The boolean is true for the
			// horizontal value and false for the vertical one, as with DipToPixel in
			// FrameWindow_PostProcessInput.
			double dLeft = CoordinateUtil.PixelToDip(left, true);
			double dTop = CoordinateUtil.PixelToDip(top, false);
			layout.Move(dLeft, dTop);
			return true;
		}

		public void UpdateAnimationDlg()
		{
			// Refreshes each of the four modeless animation dialogs that is currently open,
			// passing -1 to Update.
			Dialog aaDlg = HslApp.ControlEngine.DlgManager.GetModeless("AnimationAppearEtcDlg");
			if (aaDlg != null)
			{
				aaDlg.Update(-1);
			}
			Dialog emDlg = HslApp.ControlEngine.DlgManager.GetModeless("AnimationEmphasisEtcDlg");
			if (emDlg != null)
			{
				emDlg.Update(-1);
			}
			Dialog feDlg = HslApp.ControlEngine.DlgManager.GetModeless("AnimationFinishEtcDlg");
			if (feDlg != null)
			{
				feDlg.Update(-1);
			}
			Dialog mpDlg = HslApp.ControlEngine.DlgManager.GetModeless("AnimationMovepathEtcDlg");
			if (mpDlg != null)
			{
				mpDlg.Update(-1);
			}
		}

		public void NotifyAttachDocTemplate()
		{
			if (FrameProxy != null)
			{
				FrameProxy.InitDocTemplate();
			}
		}

		public bool ProcessShortCut(int mode, int nChar, int scanCode)
		{
			// Keeps the last source enumerated by PresentationSource.CurrentSources. With no
			// source, no key event can be built and false is returned.
			PresentationSource ps = null;
			foreach (PresentationSource source in PresentationSource.CurrentSources)
			{
				ps = source;
			}

			if (ps == null)
			{
				return false;
			}

			KeyEventArgs args = new KeyEventArgs(Keyboard.PrimaryDevice, ps, 0, KeyInterop.KeyFromVirtualKey(nChar));
			// When the key arrived as ImeProcessed, the scan code is mapped back to a virtual key
			// (MapVirtualKey map type 1 converts a scan code to a virtual key) and the event is
			// rebuilt with that key.
			if (args.GetRealKey() == Key.ImeProcessed)
			{
				Key nKey = KeyInterop.KeyFromVirtualKey(NativeMethods.MapVirtualKey((uint)scanCode, 1));
				args = new KeyEventArgs(Keyboard.PrimaryDevice, ps, 0, nKey);
			}

			// mode is cast straight to ShortCutMode; a non-null result from the window means a
			// shortcut matched.
			return null != FrameWindow.ProcessShortCut(args, (ShortCutMode)mode, false);
		}

		public bool StartTimer(int timerKey, int period)
		{
			return true;
		}

		public void StopTimer(int timerKey)
		{
		}

		public void CreateShowPreview(bool bRTL, bool bFixed)
		{
			if (ShowManager != null)
			{
				ShowManager.CreateShowPreview(bRTL, bFixed);
			}
		}

		public void DestroyShowPreview()
		{
			if (ShowManager != null)
			{
				ShowManager.DestroyShowPreview();
			}
		}

		public void CreatePresentator(bool isRTLView)
		{

		}

		public void DestroyPresentator()
		{
		}

		public IntPtr ShowPresenterFrame(int left, int top, int right, int bottom)
		{
			return new IntPtr(0);
		}

		public void CreateWebShowFrame(int showMode, int left, int top, int right, int bottom)
		{
		}

		public void DestroyWebShowFrame()
		{
		}

		public void SetWebShowFrameCaption(string caption)
		{
		}

		public IntPtr ExecuteRunShow(int showMode, IntPtr hParent, int nTitleBarSize)
		{
			if (FrameProxy == null)
            {
                return IntPtr.Zero;
            }

			return FrameProxy.ExecuteRunShow(showMode, hParent, nTitleBarSize);
		}

		public void CreateRecordShowFrame(int showMode, int left, int top, int right, int bottom, bool isRTLView)
		{
		}

		public void DestroyRecordShowFrame()
		{
		}

		public void UpdatePresenterLayout()
		{
			if (FrameProxy == null)
			{
				return;
			}
			FrameProxy.UpdatePresenterLayout();
		}

		// IHslFrame
		public void ExecuteShowFinishByDispatcher()
		{
			if (FrameWindow != null)
			{
				// The finish action runs later at Background priority rather than inside the
				// caller; nothing is posted once FrameWindow has been cleared on close.
				FrameWindow.Dispatcher.BeginInvoke(new Action( () => {
					ExecuteAction(ActionDefID.SHOW_BROADCAST_FINISH);  // 34501;
				}), DispatcherPriority.Background);
			}
		}

		public bool IsShowContextMenu()
		{
			return HslApp.ContextMenuManager.IsOpenedContextMenu(false);
		}

		public bool IsOpenAnimationDialog()
		{
			// Checks the same four modeless dialogs as UpdateAnimationDlg and returns true at the
			// first one found.
			Dialog aa = HslApp.ControlEngine.DlgManager.GetModeless("AnimationAppearEtcDlg");
			if (aa != null)
			{
				return true;
			}

			Dialog em = HslApp.ControlEngine.DlgManager.GetModeless("AnimationEmphasisEtcDlg");
			if (em != null)
			{
				return true;
			}
			Dialog fe = HslApp.ControlEngine.DlgManager.GetModeless("AnimationFinishEtcDlg");
			if (fe != null)
			{
				return true;
			}
			Dialog mp = HslApp.ControlEngine.DlgManager.GetModeless("AnimationMovepathEtcDlg");
			if (mp != null)
			{
				return true;
			}

			return false;
		}

		#region HslNativeView, HslCoreProxy CallBack Method

		// IHslFrame
		public void UpdateToolboxObjectTab(int type, int showTabs, bool isSelect)
		{
			if (FrameUI != null)
			{
				FrameUI.UpdateToolboxObjectTab(type, showTabs, isSelect);
			}
		}

		//IHslFrame
		public string GetCaptionText()
		{
			if (FrameWindow != null)
			{
				return FrameWindow.Title;
			}

			return string.Empty;
		}

		//IHslFrame
		public void SetCaption(string caption)
		{
			if (FrameWindow != null)
			{
				FrameWindow.Title = caption;
			}
		}

		//IHslFrame
		public void SetAppCaption(string caption)
		{
			if (FrameWindow != null)
			{
				FrameWindow.AppTitle = caption;
			}
		}

		// IHslFrame
		public void SetFocusNextView()
		{
			if (LayoutManager != null)
			{
				LayoutManager.SetFocusNextView();
			}
		}

		// IHslFrame
		public void SetFocusPrevView()
		{
			if (LayoutManager != null)
			{
				LayoutManager.SetFocusPrevView();
			}
		}

		// IHslFrame
		public void CloseLastWorkingPopup()
		{
			ClosePopupLastWorkingInfo();
		}

		// IHslFrame
		public string GetFrameId()
		{
			if (FrameWindow == null)
			{
				return string.Empty;
			}

			return FrameWindow.Id;
		}

		// IHslFrame
		public void ProgressStatus(int value, string text)
		{
			ProgressBarHwndHostWidget.ProgressStatus(FrameWindow, value, text); // inlay on code.
		}

		// IHslFrame
		public void ResetPropertyCache()
		{
			PropertyCache.ResetPropertyCache();
		}

		// IHslFrame
		public void ResetBackgroundPropertyCache()
		{
			PropertyCache.ResetBackgroundPropertyCache();
		}

		// IHslFrame
		public void UpdateTranslateData(int shapeID)
		{
			if (FrameWindow == null)
			{
				return;
			}

			// Posted at Send priority. FrameProxy is checked again inside the callback because
			// frameWindow_Closed may have cleared it before the callback runs.
			FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (FrameProxy == null)
				{
					return;
				}

				HslTranslateManager translateManager = FrameProxy.GetTranslateManager();

				if (translateManager == null)
				{
					return;
				}

				translateManager.UpdateData(shapeID);
			}), DispatcherPriority.Send);
		}

		// IHslFrame
		public bool IsValidActivePrinter()
        {
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsValidActivePrinter();
		}

		// IHslFrame
		public HslShowStateEditorMode GetShowStateEditorMode()
		{
			if (FrameProxy == null)
			{
				return HslShowStateEditorMode.eShowStateEditorModeNull;
			}

			return (HslShowStateEditorMode)FrameProxy.GetShowStateEditorMode();
		}

		// IHslFrame
		public HslSlideShowCursorType GetShowCursorType()
		{
			if (FrameProxy == null)
			{
				return HslSlideShowCursorType.CursorNone;
			}

			return (HslSlideShowCursorType)FrameProxy.GetShowCursorType();
		}

		// IHslFrame
		public HslSlideShowCursorType GetShowPenType()
		{
			if (FrameProxy == null)
			{
				return HslSlideShowCursorType.CursorNone;
			}

			return (HslSlideShowCursorType)FrameProxy.GetShowPenType();
		}

		// IHslFrame
		public ColorInfo GetShowPenColor()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			// A null parameter set gives a null color. Otherwise the set is converted first and
			// disposed straight after, so callers receive only the ColorInfo.
			TalretecParameterSet pset =  FrameProxy.GetShowPenColor();
			if (pset == null)
            {
                return null;
            }

			ColorInfo info = pset.ToColorInfo();
			pset.Dispose(); pset = null;
			return info;
		}

		// IHslFrame
		public HslSlideShowStampType GetShowStampType()
		{
			if (FrameProxy == null)
			{
				return HslSlideShowStampType.eShowStampNone;
			}

			return (HslSlideShowStampType)FrameProxy.GetShowStampType();
		}

		// IHslFrame
		public IntPtr GetWebShowHandle()
		{
			return IntPtr.Zero;
		}

		private void frameWindow_Loaded(object sender, EventArgs e)
		{
			FrameWindow frameWindow = sender as FrameWindow;
			if (frameWindow == null)
			{
				return;
			}

			// Launcher_Closed continues startup when the launcher closes; UnregisterEvent removes
			// this handler again.
			if (FrameWindow.Launcher != null)
			{
				FrameWindow.Launcher.Closed += Launcher_Closed;
			}
			
			// set active handle
			if (FrameProxy != null)
			{
				FrameProxy.SetWindowHandle(frameWindow.GetWindowHandle(true));
			}

			// FrameUI is created here, so UpdateToolboxObjectTab does nothing until the window has
			// loaded.
			FrameUI = new HslFrameUI(frameWindow);

			// Set after FrameUI and before the layout setup below, so InitLayout calls from this
			// point on are accepted.
			IsLoaded = true;

			StatusBarContextMenu = HslApp.ControlEngine.ContextMenuManager.LazyLoad("IDC_StatusBar");
			if (FrameWindow.StatusBarPanel != null)
			{
				FrameWindow.StatusBarPanel.SetContextMenu(StatusBarContextMenu);
			}

            // Add ProgressBar
            ProgressBarHwndHostWidget.CreateStatusProgressBar(FrameWindow); //inlay code.

			// With a launcher showing, the proxy is not marked loaded, and layout setup waits for
			// Launcher_Closed.
			if (!IsShowLauncher)
			{
				FrameProxy.SetLoaded(true);

				InitFrameLayout(false);
			}

			// The mutex stored on HslAppMain is released and disposed by the first frame to load.
			// Nulling the static keeps later frames from releasing it again.
			if (HslAppMain.FrameMutex != null)
			{
				HslAppMain.FrameMutex.ReleaseMutex();
				HslAppMain.FrameMutex.Dispose();
				HslAppMain.FrameMutex = null;
			}

			if (FrameWindow != null && FrameWindow.WorkspaceManager != null)
			{
				FrameWindow.WorkspaceManager.LoadSerializedWorkspace();
			}

			frameWindow.WorkspaceManager.IsDisableWorkspace("IDC_ChatBot");

			// Plugin registration runs last, once the window, proxy and workspaces exist.
			RegisterPluginModule();
		}

		private void FrameWindow_PreviewMouseMove(object sender, MouseEventArgs e)
		{
		}

		private void FrameWindow_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Any key press that reaches the window stops a running preview show.
			StopPreviewShow();
		}

		private void FrameWindow_PostProcessInput(object sender, InputEventArgs e)
		{
			// Input is forwarded only when this frame's window is inactive but the frame is still
			// the application's current frame.
			if (FrameWindow.IsActive)
			{
				return;
			}

			if (HslApp.Instance.Current != this)
			{
				return;
			}

			// The active show view window receives right-button down and up as native messages.
			// Mouse moves and other buttons leave msgID at 0 and are not forwarded.
			IntPtr melvaNorWnd = FrameProxy.GetActiveShowView();
			if (melvaNorWnd != IntPtr.Zero)
			{
				int msgID = 0;
				if (e.RoutedEvent == UIElement.MouseMoveEvent)      // by WPF
				{
				}
				else if (e.RoutedEvent == UIElement.MouseDownEvent) // by WPF
				{
					if (((MouseButtonEventArgs)e).ChangedButton == MouseButton.Right)
                    {
                        msgID = 0x0204; // WM_RBUTTONDOWN
                    }
                }
				else if (e.RoutedEvent == UIElement.MouseUpEvent)   // by WPF
				{
					if (((MouseButtonEventArgs)e).ChangedButton == MouseButton.Right)
                    {
                        msgID = 0x0205; // WM_RBUTTONUP
                    }
                }

				if (msgID != 0)
				{
					// Mouse.GetPosition(null) gives device-independent units. These are converted
					// to pixels and packed into lParam with y in the high word and x in the low 16
					// bits. Example: a point at pixel (300, 200) gives 200 << 16 | 300 = 13107500.
					Point pos = Mouse.GetPosition(null);
					pos.X = CoordinateUtil.DipToPixel(pos.X, true);
					pos.Y = CoordinateUtil.DipToPixel(pos.Y, false);
					NativeMethods.SendMessage(melvaNorWnd, msgID, IntPtr.Zero, (IntPtr)((int)pos.Y << 16 | (int)pos.X & 0xFFFF));
					// Marked handled so WPF routes this click no further once the show view has
					// received it.
					e.Handled = true;
				}
			}
		}

		private void FrameWindow_PostProcessInputWnd(object sender, PostProcessInpuArgs e)
		{
			// Result is true only for windows whose class name, read into a 1024-character buffer,
			// is CHslCommentWnd; any other window gets false.
			StringBuilder className = new StringBuilder(1024);
			NativeMethods.GetClassName(e.HWnd, className, 1024);
			if (className.ToString() == "CHslCommentWnd")
			{
				e.Result = true;
				return;
			}

			e.Result = false;
		}

		private void frameWindow_KeyDown(object sender, KeyEventArgs e)
		{
			if (FrameProxy == null)
			{
				return;
			}
			
			// When focus is on the edit view host or a thumbnail control, the proxy chooses the
			// mode; focus anywhere else uses Workspace mode.
			int mode = -1;
			if (IsFocusView(e.OriginalSource))
			{
				mode = FrameProxy.GetShortCutMode();
			}
			else
			{
				mode = (int)ShortCutMode.Workspace;
			}

			// -1 from the proxy means no mode applies, so only menu shortcuts are tried.
			if (mode == -1)
			{
				e.Handled = FrameWindow.ProcessShortCut(e, ShortCutMode.Menu, true) != null;
				return;
			}

			// Multi-key translation is turned off for Galley, SubTitle and TableCell modes and
			// left on for all other modes.
			bool isMultiTranslate = true;
			switch ((ShortCutMode)mode)
			{
				case ShortCutMode.Galley:
				case ShortCutMode.SubTitle:
				case ShortCutMode.TableCell:
					isMultiTranslate = false;
					break;
			}

			if (e.Key == Key.ImeProcessed)
			{
				// Each KeyStates value masked with Down is 1 when that key is held and 0
				// otherwise. A sum of 0 therefore means none of the six Ctrl, Alt or Shift keys is
				// down.
				if ((int)(Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down)
					+ (int)(Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down)
					+ (int)(Keyboard.GetKeyStates(Key.LeftAlt) & KeyStates.Down)
					+ (int)(Keyboard.GetKeyStates(Key.RightAlt) & KeyStates.Down)
					+ (int)(Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down)
					+ (int)(Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == 0)
				{
					// The key held by the IME is read from the window handle. Editing and
					// navigation keys then return without setting e.Handled.
					Key nKey = KeyInterop.KeyFromVirtualKey((int)NativeMethods.ImmGetVirtualKey(FrameWindow.GetWindowHandle(true)));
					switch (nKey)
					{
						case Key.Return:
						case Key.Escape:
						case Key.Back:
						case Key.Insert:
						case Key.Delete:
						case Key.Home:
						case Key.End:
						case Key.PageUp:
						case Key.PageDown:
						case Key.Left:
						case Key.Right:
						case Key.Down:
						case Key.Up:
							return;
					}
					PresentationSource ps = null;
					foreach (PresentationSource source in PresentationSource.CurrentSources)
					{
						ps = source;
					}

					if (ps == null)
					{
						return;
					}

					// A synthetic event for the IME key is tried in the current mode. In Default
					// mode an unmatched key is retried with the original event in None mode.
					KeyEventArgs args = new KeyEventArgs(Keyboard.PrimaryDevice, ps, 0, nKey);
					e.Handled = FrameWindow.ProcessShortCut(args, (ShortCutMode)mode, true) != null;
					if (!e.Handled && (ShortCutMode)mode == ShortCutMode.Default)
					{
						e.Handled = FrameWindow.ProcessShortCut(e, ShortCutMode.None, true) != null;
					}
					return;
				}
				else
				{
					// With a modifier held, only Default mode tries the IME key; processing then
					// continues below with the original event.
					if ((ShortCutMode)mode == ShortCutMode.Default)
					{
						Key nKey = KeyInterop.KeyFromVirtualKey((int)NativeMethods.ImmGetVirtualKey(FrameWindow.GetWindowHandle(true)));
						PresentationSource ps = null;
						foreach (PresentationSource source in PresentationSource.CurrentSources)
						{
							ps = source;
						}

						if (ps == null)
						{
							return;
						}

						KeyEventArgs args = new KeyEventArgs(Keyboard.PrimaryDevice, ps, 0, nKey);
						e.Handled = FrameWindow.ProcessShortCut(args, (ShortCutMode)mode, true) != null;
					}
				}
			}

			// General path: the original event is tried in the chosen mode and, for Default mode
			// only, retried in None mode. Example: mode Default with no Default match but a None
			// match gives Handled true.
			e.Handled = FrameWindow.ProcessShortCut(e, (ShortCutMode)mode, isMultiTranslate) != null;
			if (!e.Handled && (ShortCutMode)mode == ShortCutMode.Default)
			{
				e.Handled = FrameWindow.ProcessShortCut(e, ShortCutMode.None, isMultiTranslate) != null;
			}
		}

		private void frameWindow_Closed(object sender, EventArgs e)
		{
            // Teardown order matters. Events are unhooked while FrameWindow is still set, and the
            // managers are released before the proxy. AppProxy.DestroyFrame receives FrameProxy
            // before it is disposed, and the frame is removed from the app before FrameWindow is
            // cleared.
            if (this.frameAutomationSite != null)
            {
                this.frameAutomationSite.Dispose();
                this.frameAutomationSite = null;
            }

            UnregisterEvent();
			if (FrameUI != null)
			{
				FrameUI.Dispose();
				FrameUI = null;
			}

			// only "main frame" have to recent ui setting
			if (HslApp.Instance.GetFrameCount() == 1)
			{
				StatusBarState.SaveStatusBarState();
			}

			StatusBarState = null;

			if (LastWorkingInfoPopup != null)
			{
				// The popup is closed first, which detaches its ChangePage and ChangeCursor
				// handlers before disposal.
				ClosePopupLastWorkingInfo();
				LastWorkingInfoPopup.Dispose();
				LastWorkingInfoPopup = null;
			}

			if (StatusBarContextMenu != null)
			{
				StatusBarContextMenu.Dispose();
				StatusBarContextMenu = null;
			}

			if (PreviewStatusBarContextMenu != null)
			{
				PreviewStatusBarContextMenu.Dispose();
				PreviewStatusBarContextMenu = null;
			}

			if (ShowManager != null)
			{
				ShowManager.Dispose();
				ShowManager = null;
			}

			if (LayoutManager != null)
			{
				LayoutManager.CloseLayout();
				LayoutManager = null;
			}

			if (PropertyCache != null)
			{
				PropertyCache.Dispose();
				PropertyCache = null;
			}

			var appProxy = HslApp.Instance.AppProxy;
			if (appProxy != null)
            {
                appProxy.DestroyFrame(FrameProxy);
            }

            if (FrameProxy != null)
			{
				FrameProxy.Dispose();
				FrameProxy = null;
			}
            
            HslApp.Instance.RemoveFrame(this);

			FrameWindow = null;

		}

		private void frameWindow_Activated(object sender, EventArgs e)
		{
			// A frame acting as an OLE in-place server does not register itself as the active
			// frame or touch focus here.
			if (FrameWindow.IsOleInPlaceServer)
			{
				return;
			}

			var appProxy = HslApp.Instance.AppProxy;
			if (appProxy != null)
			{
				appProxy.SetActiveFrame(FrameProxy, true);
			}

			// IDS_NATIVEDLG_NOTFOUND
			// find 또는 spelling 액션의 경우 focus를 강제로 editor view에 줌
			if (!(IsFindAction || IsSpellingAction))
			{
				// Focus is pulled back only when the marker reports text editing. The posted check
				// confirms, when the callback runs, that this window is still the current frame
				// and the proxy still exists.
				HslMarker marker = GetMarker();
				if (marker != null && marker.IsTextEditing())
				{
					FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
					{
						// FrameWindow가 active할 때에는 매번 EditView에 Focus될 필요가 없음.
						// 하단 노트(NoteText)나 메모(Comment)에 Focus가 갔을 때 강제로 Focus를 되돌리기 위한 코드 임.
						if ((HslApp.ControlEngine.FrameSite.CurrentFrame == FrameWindow) && (FrameProxy != null))
						{
							FrameProxy.SetFocusMainView();
						}
					}), DispatcherPriority.Send);
				}
			}

			// 236126	[최근 문서 불러오기][실행 취소-다시 실행] 메모 지우기 이전 페이지 팝업 호출
			if (LastWorkingInfoPopup != null && IsLastWorkingInfoPopupOpen)
			{
				// Reopens the popup that Deactivated hid, because IsLastWorkingInfoPopupOpen still
				// records that it was showing.
				LastWorkingInfoPopup.IsOpen = true;
			}

			// 스펠링 검색 기능 수행 시, happening 때문에 닫아야 함 코드 추가
			if (!IsSpellingAction)
				FrameProxy?.ResetSpellingDlg();

			// 236934	[자동 완성] 보이지 않는 자동완성 리스트 숨기기 명령
			HslApp.Framework.Update(524288);
		}

		// 236934	[자동 완성] 보이지 않는 자동완성 리스트 숨기기 명령
		void FrameWindow_Deactivated(object sender, EventArgs e)
		{
			// Only hides the popup. IsLastWorkingInfoPopupOpen keeps its value, so Activated can
			// show the popup again.
			if (LastWorkingInfoPopup != null)
			{
				LastWorkingInfoPopup.IsOpen = false;
			}
		}

		private void frameWindow_Drop(object sender, DragEventArgs e)
		{
			if (FrameWindow != null)
			{
				// The frame is activated before anything else, even for drops that carry no files.
				FrameWindow.Activate();
			}

			string[] files = null;

			if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop))
			{
				files = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
			}

			// Only file-drop data is handled; other formats or an empty list end here.
			if (files == null || files.Length == 0)
			{
				return;
			}

			// The launcher closed here belongs to the application's current frame, which may not
			// be this one. It is closed before the files are passed to HslDropFile.
			if (HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
			{
				HslApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
			}

			HslDropFile.DropFiles(this, files);

		}

		private void frameWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A close started by Destroy skips the document close exactly once; the flag is
			// cleared for any later close.
			if (IsClosingEvent)
			{
				IsClosingEvent = false;

				return;
			}
			// Set before the engine check, so CloseFrame ignores other requests while this close
			// runs; it is cleared again when the document close is cancelled.
			isClosing = true;

			// If the engine is not initialized, the window closes without a document close and
			// isClosing stays true.
			if (HslApp.Instance.FrameEngine.IsInitialized == false)
            {
                // can not run command now
				return;
            }

			PauseIdle = true;

            // A false result from CloseDocument cancels the window close and clears isClosing, so
            // later CloseFrame calls work again. PauseIdle brackets the call either way.
            if (HslApp.Instance.AppProxy.CloseDocument(FrameProxy, 0, 0) == false)
            {
				e.Cancel = true;
				isClosing = false;
            }

            PauseIdle = false;
        }

		private void frameWindow_DocumentClosing(object sender, RoutedEventArgs e)
		{
			// 219479	[최근 문서 불러오기] 종료 시 페이지 정보가 보이는거 방지
			// 닫기, 종료 버튼 클릭 시 저장 액션 중복 호출 문제 수정
			ClosePopupLastWorkingInfo();	
			// Clearing the force flag lets the next InitLayout show the last-page popup again;
			// idle work is then paused while the CloseDocument actor runs.
			isForceCloseLastWorkingPopup = false;
			PauseIdle = true;
			HslApp.ActorManager.Run("CloseDocument", null);
			PauseIdle = false;
		}

		private void frameWindow_MenuTabClosed(object sender, MenuTabClosingEventArgs args)
		{
			if (!IsLoaded)
			{
				return;
			}

			// Only the first closing tab id chooses a command. The preview tab runs PreviewClose,
			// the three master tabs run CloseMaster, and any other id runs nothing.
			string commandName = null;
			switch (args.ClosingMenuTabIds[0])
			{
				case "IDC_Preview":
					commandName = "PreviewClose";
					break;
				case "IDC_SlideMaster":
					commandName = "CloseMaster";
					break;
				case "IDC_NoteMaster":
					commandName = "CloseMaster";
					break;
				case "IDC_HandoutMaster":
					commandName = "CloseMaster";
					break;
			}

			if (!string.IsNullOrEmpty(commandName))
			{
				Command command = HslApp.CommandManager.GetCommand(commandName);
				HslApp.ActorManager.Run(command, null);
			}
		}

		// 216005	 도형 이동 시 시간이 오래 걸림
		private void FrameWindow_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// A running preview show is stopped on every size change, before any resize handling.
			StopPreviewShow();

			// 216005	 도형 이동 시 시간이 오래 걸림 - 사이즈 변경 이벤트 호출 전에, 사이즈 변경 조건 플래그를 먼저 활성화 시킴
			if ((isEnterSizeMove) && (!isResizingStarted))
			{
				ResizingStartedWindow(this);
			}

			// CaptionText를 위해 사이즈 조정 이벤트 처리 추가.
			if (FrameProxy != null)
			{
				FrameProxy.UpdateChangedSize();
			}

			// An open last-page popup is moved to the new screen position of its page.
			UpdateLastWorkingInfoPopupPosition();

			//resize view. no need to update it again.
			// 리사이즈가 시작된 경우에만 호출하도록 수정
			// (최소화상태, 리본 메뉴 접기 이벤트가 발생할때도 이벤트가 발생하면서 문제가 발생함)
			if (isResizingStarted && LayoutManager != null)
			{
				LayoutManager.ResizingDelta();
			}
		}

		private void frameWindow_MenuTabChanged(object sender, EventArgs e)
		{
			FrameProxy.OnMenuTabChanged();
		}

		private void FrameWindow_FocusedOnEditingView(object sender, RoutedEventArgs e)
		{
			// A null argument while the comment view has focus leaves focus where it is. Otherwise
			// the active view takes focus and the last-page popup closes.
			if (e == null && FrameProxy != null && FrameProxy.IsFocusCommentView())
			{
				return;
			}

			SetFocusActiveView();

			ClosePopupLastWorkingInfo();
		}

		private void FrameWindow_PreviewMouseDown(object sender, MouseEventArgs e)
		{
			if (StopPreviewShow())
			{
				// PreviewShow 기능 수행 시, Mouse Down으로 기능을 중단하는 상황에서,
				// 애니메이션 탭 편집 중일 때 Preview 기능을 포기하는 상황을 방지하기 위함.
				WorkspaceItem layout = FrameWindow.WorkspaceManager.Find("IDC_Animation", false) as WorkspaceItem;
				if (layout != null && layout.Workspace != null && layout.Visibility == AttrType.Visibility.Show)
				{
					HslAnimationTimelineList timeList = layout.Find("TimeLine_ME", true) as HslAnimationTimelineList;

					Button pButton = timeList.GetPlayButton();
					if (pButton != null)
					{
						// The click is taken relative to the play button and counts as a hit when
						// 0 <= x < ActualWidth and 0 <= y < ActualHeight. For a button 24 wide, x
						// = 23.9 hits and x = 24 misses.
						Point pos = e.GetPosition(pButton.GetNativeImpl());
						if (pos.X >= 0 && pos.X < pButton.ActualWidth 
							&& pos.Y >= 0 && pos.Y < pButton.ActualHeight)
						{
							timeList.IsPlayButtonPressed = true;
						}
					}
				}
			}
		}

		private void FrameWindow_LocationChanged(object sender, EventArgs e)
		{
			// Moving the window updates the proxy's position and re-anchors the open popup.
			if (FrameProxy != null)
			{
				FrameProxy.UpdateChangedPosition();
			}

			UpdateLastWorkingInfoPopupPosition();
		}

		private void FrameWindow_SearchTextChanged(object sender, ItemEventArgs<string> e)
		{
			// The search text and a zero unsigned search-info value go into a TOTAL_FIND parameter
			// set, which is executed and then disposed. Focus then returns to the quick-search
			// box.
			TalretecParameterSet pSet = new TalretecParameterSet((int)ACTION_ID.TOTAL_FIND);
			pSet.SetString(ARGUMENT_ID.TOTALFIND_SEARCHTEXT, e.EventData);
			pSet.SetUInt(ARGUMENT_ID.TOTALSEARCHINFO, Def.PIT_UI1, 0);
			ExecuteSetAction(ActionDefID.TOTALFIND, pSet); // 32931
			pSet.Dispose(); pSet = null;

			if (FrameWindow.MenuBar != null)
			{
				FrameWindow.MenuBar.MoveFocusQuickSearchEdit();
			}
		}

		private void FrameWindow_ActiveOleInPlaceChanged(object sender, ItemEventArgs<bool> e)
		{
			// Going active detaches the layout without clearing it and hands the root layout to
			// the in-place element. Going inactive makes the root layout the window view again.
			// The stored flag makes AttachLayout leave FrameWindow.View alone while in-place
			// editing is active.
			if (e.EventData)
			{
				DetachLayout(false);
				FrameWindow.SetOleInPlaceUIElement(e.EventData, LayoutManager.RootLayout); // inlay code
			}
			else
			{
				FrameWindow.SetOleInPlaceUIElement(e.EventData, null); // inlay code
				FrameWindow.View = LayoutManager.RootLayout;
			}

			isOleInPlaceActive = e.EventData;
		}

		private void ContextMenuManager_Closed(object sender, RoutedEventArgs e)
		{
			if (FrameProxy != null)
			{
				FrameProxy.OnClosedContextMenu();
			}
		}

		private void Launcher_Closed(object sender, EventArgs e)
		{
			// Finishes the startup that frameWindow_Loaded skipped while the launcher showed. The
			// proxy is marked loaded, a new document is created if none is attached, and layout
			// setup is posted at Background priority.
			FrameProxy.SetLoaded(true);
			IsShowLauncher = false;

			if (!IsAttachDocument())
			{
				HslFileManager.Instance.NewDocument(true);
			}

			FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
			{
				InitFrameLayout(false);
			}), DispatcherPriority.Background);
		}

		#endregion

		#region public function

		public void OnIdle()
		{
			// Idle ticks reach the layout manager unless a document close is in progress.
			if (PauseIdle)
			{
				return;
			}

			if (LayoutManager != null)
			{
				LayoutManager.OnIdle();
			}
		}


		public void Init()
		{
			if (LayoutManager != null)
			{
				LayoutManager.Init(FrameProxy);
			}
		}

		#endregion

		#region public Frame(I/O)

		public void CreateNewFrame()
		{
			// The automation site exists before the proxy so it can be passed to SetFrameSite.
			// Without an AppProxy no proxy or managers are made, and the forwarding members then
			// return their defaults; the window is created either way.
			HslAppProxy pAppProxy = HslApp.Instance.AppProxy;

            frameAutomationSite = new Talretec.Office.Util.FrameAutomationSite();
			if( pAppProxy != null )
			{
				FrameProxy = pAppProxy.CreateNewFrame();
				FrameProxy.SetFrameSite(this, this.frameAutomationSite);
				LayoutManager = new HslLayoutManager(FrameProxy);
				ShowManager = new HslFrameShowManager(this);
				PropertyCache = new HslPropertyCache();
            }

            // create frame object
            FrameWindow = HslApp.FrameManager.CreateFrame(frameWindow_Closed, false, true, true, true, null);
            FrameWindow.AppTitle = HslApp.ControlEngine.StringManager.GetString("IDS_TASKTITLE", false);

            // The site learns its window only after creation. The handle then goes to the proxy,
            // and events are hooked last, so the handlers run only against a fully built frame.
            this.frameAutomationSite.FrameWindow = FrameWindow;
            
            // set active handle
            if (FrameProxy != null)
			{
				FrameProxy.SetWindowHandle(FrameWindow.GetWindowHandle(true));
			}

            FrameWindow.OleClientAppIconPath = "melvanor.ico";

            RegisterEvent();
		}

		public void CreateFrame(string filePath)
		{
			FilePath = filePath; // launcher file name
			CreateNewFrame();
		}

		// IHslFrame
		public void ShowFrame(bool isShow)
		{
			if (FrameWindow == null)
			{
				return;
			}

			// When a launcher is expected but the window has none, the launcher path is finished
			// here as in Launcher_Closed, except that no layout setup is posted.
			if (isShow)
			{
				if (IsShowLauncher)
				{
					if (FrameWindow.Launcher != null)
					{
						if (!FrameWindow.Launcher.IsShow())
						{
							FrameWindow.Launcher.Show(null, true);
						}
					}
					else
					{
						FrameProxy.SetLoaded(true);
						IsShowLauncher = false;

						if (!IsAttachDocument())
						{
						    HslFileManager.Instance.NewDocument(true);
						}
					}
				}

				// A visible window that is minimized is restored to normal before Show.
				if (FrameWindow.IsVisible() && FrameWindow.WindowState == System.Windows.WindowState.Minimized)
				{
					FrameWindow.WindowState = WindowState.Normal;
				}

                FrameWindow.Show();

				// The status progress bar is enabled later at Normal priority, once the window has
				// been shown.
				FrameWindow.Dispatcher.BeginInvoke(new Action(() =>
				{
					//at the first time just refresh it.
					ProgressBarHwndHostWidget.EnableStatusProgressBar(FrameWindow, true);
				}), DispatcherPriority.Normal);

				return;
			}

			FrameWindow.Hide();
		}

		// IHslFrame
		public void CloseForceFrame()
		{
			CloseFrame();
		}

		public void ChangedSkin()
		{
			if (LayoutManager == null)
			{
				return;
			}

            LayoutManager.ChangedSkin();
        }

		public void ChangedCulture()
		{
			if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.ChangedCulture();
        }

		public void ChangedTheme()
		{
			if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.ChangedTheme();
        }

		public bool IsAttachDocument()
		{
			if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsAttachDocument();
        }

		public string GetDocumentPath()
		{
			if (FrameProxy == null)
			{
				return null;
			}
			return FrameProxy.GetDocumentPath();
		}

		public string GetDocumentTitle()
		{
			if (FrameProxy == null)
			{
				return null;
			}
			return FrameProxy.GetDocumentTitle();
		}

		public string GetHptPathName()
		{
			if (FrameProxy == null)
			{
				return null;
			}
			return FrameProxy.GetHptPathName();
		}

		public bool IsFileTypeModified()
		{
			if (FrameProxy == null)
            {
                return false;
            }
            return FrameProxy.IsFileTypeModified();
        }

		public bool IsModifiedDocument()
		{
			if (FrameProxy == null)
            {
                return false;
            }
            return FrameProxy.IsModifiedDocument();
        }

		private void NewDocumentAsync()
		{
			// 읽기 전용 파일(HPT)으로 새문서 여부를 전달하고, InitInAppMem 하기에
			// FrameActionProvider로 옮김.
			if (isDefaultNewDoc)
			{
				// Runs on the thread started by NewDocument and signals newDocumentEvent when the
				// proxy call returns; isDefaultNewDoc picks which of the two proxy calls runs.
				FrameProxy.NewDocument();
			}
			else
			{
				FrameProxy.NewDocumentDramezaTheme();
			}
			newDocumentEvent.Set();
		}

		public int NewDocument(bool isShow = true, bool isDefault = true)
		{
			if (FrameProxy != null)
			{
				// Any earlier run that nobody has waited for is waited on first. The work then
				// runs on a background STA thread that is joined at once, so this call blocks
				// until the proxy call ends. After a normal run the event is already set, and the
				// second wait only consumes and disposes it. Returns 0 on this path and -1 when
				// there is no FrameProxy.
				if (newDocumentEvent != null)
				{
					newDocumentEvent.WaitOne();
					newDocumentEvent.Dispose();
					newDocumentEvent = null;
				}

				newDocumentEvent = new AutoResetEvent(false);

				// 읽기 전용 파일 관련 로직
				this.isDefaultNewDoc = isDefault;
				Thread NewDocThread = new Thread(new ThreadStart(NewDocumentAsync));
				NewDocThread.SetApartmentState(ApartmentState.STA);
				NewDocThread.IsBackground = true;
				NewDocThread.Name = "NewDocThread";
				NewDocThread.Start();
				NewDocThread.Join();

				if (isShow)
				{
					ShowFrame(isShow);
				}

				if (newDocumentEvent != null)
				{
					newDocumentEvent.WaitOne();
					newDocumentEvent.Dispose();
					newDocumentEvent = null;
				}

				return 0;
			}

			return -1;
		}

		public int OpenDocument(string filePath, string password, bool isRecover, bool isReadOnly, bool isShowOnly)
		{
			if (FrameProxy != null)
			{
				return FrameProxy.OpenDocument(filePath, password, isRecover, isReadOnly, isShowOnly);
			}

			return -1;
		}

		public int SaveDocument(string filePath, bool isSaveAs, bool isResetPassword)
		{
			if (FrameProxy != null)
			{
				return FrameProxy.SaveDocument(filePath, isSaveAs, isResetPassword);
			}

			return -1;
		}

		public void InitFrameLayout(bool isRegisterFilePath)
		{
			// Waits for a pending new-document run before layout setup. It then asks the
			// application to clear native memory, even when there is no proxy.
			if (newDocumentEvent != null)
			{
				newDocumentEvent.WaitOne();
				newDocumentEvent.Dispose();
				newDocumentEvent = null;
			}

			if (FrameProxy != null)
			{
				FrameProxy.InitFrameLayout(isRegisterFilePath);
			}

			HslApp.Instance.ClearNativeMemory(true);
		}

		// IHslFrame FrameActionProvider
		public bool PreSaveDocument(string filePath)
		{
			if (FrameProxy != null)
            {
                return FrameProxy.PreSaveDocument(filePath);
            }

            return false;
        }

		public void PostSaveDocument(string filePath)
		{
			if (FrameProxy != null)
			{
				FrameProxy.PostSaveDocument(filePath);
			}
		}

        public void CreateBackupFile()
        {
            if (FrameProxy != null)
            {
                FrameProxy.CreateBackupFile();
            }
        }

        // IHslFrame
        public bool InitializeVFSPath()
		{
			if (FrameProxy != null)
			{
				return FrameProxy.InitializeVFSPath();
			}

			return false;
		}

		// IHslFrame
		public bool IsSaveTempFolder()
		{
			if (FrameProxy != null)
			{
				return FrameProxy.IsSaveTempFolder();
			}

			return false;
		}

		// IHslFrame
		public bool IsEncrypt()
		{
			if (FrameProxy != null)
            {
                return FrameProxy.IsEncrypt();
            }

			return false;
		}

		public bool IsReadOnlyFile()
        {
            if (FrameProxy != null)
			{
				return FrameProxy.IsReadOnlyFile();
			}

			return false;
        }

		public bool IsValidSaveFile()
        {
            if (FrameProxy != null)
            {
                return FrameProxy.IsValidSaveFile();
            }

			return false;
        }

		#endregion

		public string GetSlidePageTitle(int pageIndex, bool isForceUseTitle)
		{
			if (FrameProxy != null)
            {
                return FrameProxy.GetSlidePageTitle(pageIndex, isForceUseTitle);
            }

            return null;
        }

		public bool IsSavePassword()
		{
			if (FrameProxy != null)
			{
				return FrameProxy.IsSavePassword();
			}

			return false;
		}

		public void HimResult()
		{
			if (FrameProxy != null)
            {
                FrameProxy.ResultHImm();
            }
        }

		// BA Manager
		public bool ExecuteAction(int actionID)
		{
			return HslActionManager.GetInstance().ExecuteAction(GetMarker(), actionID);
		}

		public bool ExecuteSetAction(int actionID, TalretecParameterSet set)
		{
			// The action is created for this frame, run with the given set and disposed; the
			// caller keeps and disposes the set. Returns false when the action cannot be created.
			TalretecAction action = CreateAction(actionID);
			if (action == null)
			{
				return false;
			}
			bool retval = action.Execute(set);
			action.Dispose();
			return retval;
		}

		public TalretecAction CreateAction(int actionID)
		{
			HslMarker marker = null;
			// The SHOW_MARKER action is created with a null marker. Every other action gets the
			// frame's marker, which is itself null without a proxy.
			if (IsNullMarker(actionID) == false)
			{
				marker = GetMarker();
			}

			return HslActionManager.GetInstance().CreateAction(marker, actionID);
		}

		public bool IsPreEnabledAction(int actionID)
		{
			return HslActionManager.GetInstance().IsPreEnabledAction(GetMarker(), actionID);
		}

		public bool IsEnabledAction(int actionId, bool isCheckLayout = true)
		{
			// Without a layout manager, nothing is enabled. When isCheckLayout is true, every
			// action except OPENDOCUMENT_DIALOG is also disabled while the active layout type is
			// eFrameLayoutNull, so the open dialog stays available before a layout exists.
			if (LayoutManager == null)
			{
				return false;
			}

			if (isCheckLayout && (actionId != ActionDefID.OPENDOCUMENT_DIALOG)) 
			{
				if (LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutNull)
                {
					return false;
				}
			}
			
			return HslActionManager.GetInstance().IsEnabledAction(GetMarker(), actionId);
		}

		public bool IsCheckedAction(int actionId)
		{
			if (GetUIHelper() == null)
            {
                return false;
            }

            return GetUIHelper().IsCheckedAction(actionId);
        }

		public void StartContinuousAction()
		{
			// if already started.. just return
			if (IsStartContinuousAction)
			{
				return;
			}

			GetMarker().BeginRecord();

			IsStartContinuousAction = true;
		}
		
		public void EndContinuousAction()
		{
			// if not started.. just return
			if (!IsStartContinuousAction)
			{
				return;
			}

			GetMarker().EndRecord();

			IsStartContinuousAction = false;
		}

		public HslMarker GetMarker()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetMarker();
		}

		public HslShowMarker GetShowMarker()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetShowMarker();
		}

		public HslUIImageManager GetUIImageManager()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetUIImageManager();
		}

		public HslRehearsalManagerProxy GetRehearsalManager()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetRehearsalManager();
		}

		public IntPtr GetOwnerDrawItem(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight, bool isEnabled, int etcInfo = 0)
		{
			// The scale passed to the image manager is fixed at 1.0; without an image manager the
			// result is IntPtr.Zero.
			HslUIImageManager imageManager = GetUIImageManager();
			if (imageManager != null)
			{
				return imageManager.GetDrawItem(ctrlID, groupIndex, itemIndex, imageWidth, imageHeight, 1.0f, etcInfo);
			}

			return IntPtr.Zero;
		}

		// IHslFrame
		public bool IsResetOwnerDraw(int ctrlID, int groupIndex, int itemIndex, int imageWidth, int imageHeight)
		{
			HslUIImageManager imageManager = GetUIImageManager();
			if (imageManager != null)
			{
				return imageManager.IsResetOwnerDraw(ctrlID, groupIndex, itemIndex, imageWidth, imageHeight);
			}

			return false;
		}

		public string GetOwnerDrawItemCaption(int ctrlID, int groupIndex, int itemIndex)
		{
			HslUIImageManager imageManager = GetUIImageManager();
			if (imageManager != null)
			{
				return imageManager.GetOwnerDrawItemCaption(ctrlID, groupIndex, itemIndex);
			}
			
			return "";
		}

		public void SetFocusEditorView()
		{
			if (LayoutManager != null)
			{
				LayoutManager.SetFocusEditorView(LayoutManager.GetActiveLayoutType());
			}
		}


		public void SetFocusActiveView()
		{
			if (LayoutManager != null)
			{
				LayoutManager.SetFocusActiveView(LayoutManager.GetActiveLayoutType());
			}
		}


		#region Search action

		public bool GetNormalViewProperty(TalretecParameterSet set)
		{
			if (FrameProxy == null)
			{
				return false;
			}
			return FrameProxy.GetNormalViewProperty(set);
		}

		public bool SetNormalViewProperty(TalretecParameterSet set)
		{
			if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.SetNormalViewProperty(set);
        }

		#endregion

		public bool IsRTLView()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsRTLView();
		}


		public bool IsAvailableInsertObject()
		{
			if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsAvailableInsertObject();
        }


		public SizeF GetSlideSize()
		{
			// Without a proxy the result is an empty 0 x 0 size; otherwise the proxy fills both
			// floats by reference.
			if (FrameProxy == null)
			{
				return new SizeF();
			}

			float width = 0.0f;
			float height = 0.0f;

			FrameProxy.GetSlideSize(ref width, ref height);
			return new SizeF(width, height);
		}


		public bool IsSlideHide(int pageIndex)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsSlideHide(pageIndex);
		}

		public string GetSlideNoteText(int pageIndex)
		{
			if (FrameProxy == null)
            {
                return null;
            }

            return FrameProxy.GetSlideNoteText(pageIndex);
		}

		public SizeF GetSlideNoteSize()
		{
			if (FrameProxy == null)
			{
				return new SizeF();
			}
            float width = 0.0f;
            float height = 0.0f;

            FrameProxy.GetSlideNoteSize(ref width, ref height);
			return new SizeF(width, height);
		}


		public List<string> GetSlideMasterNames()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetSlideMasterNames();
		}

		public string GetSlideMasterName()
		{
			if (FrameProxy == null)
			{
				return "";
			}

			return FrameProxy.GetSlideMasterName();
		}

		public int GetSlideMasterCount()
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetSlideMasterCount();
		}

		public List<string> GetSlideLayoutNames(int index)
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetSlideLayoutNames(index);
		}


		public int GetSlideLayoutCount(int index)
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetSlideLayoutCount(index);
		}

		public int GetSlidePageCount()
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetSlidePageCount();
		}


		public int GetSlidePageIndex()
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetSlidePageIndex();
		}

		public int GetSlidePageIndex(string pageGUID)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetSlidePageIndex(pageGUID);
		}


		public string GetSlidePageGUID(int pageIndex)
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetSlidePageGUID(pageIndex);
		}

		public int GetLayoutIndexAtWorkingPage(int masterIndex)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetLayoutIndexAtWorkingPage(masterIndex);
		}

		public string GetLayoutNameAtWorkingPage()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetLayoutNameAtWorkingPage();
		}

		public HslSlideType GetWorkPageSlideType()
		{
			if (FrameProxy == null)
			{
				return HslSlideType.HslSlideType_UnKnown;
			}

			return (HslSlideType)FrameProxy.GetWorkPageSlideType();
		}

		public void CreateFontList()
		{
			if (FrameProxy == null)
			{
				return;
			}

			FrameProxy.CreateFontList();
		}

		public int GetSelectPageCount()
		{
			if (FrameProxy == null)
            {
                return 0;
            }
            return FrameProxy.GetSelectPageCount();
        }

		public bool IsChangedColorScheme(TalretecParameterSet colorSchemeSet)
		{
			// 테마 색상은 프레젠테이션 이미지에 직접적인 영향이 없으므로, 무조건 리턴 true
			return true;
		}


		public int GetCustomShowsFirstIndex(int customShowindex)
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetCustomShowsFirstIndex(customShowindex);
		}

		public int GetCustomShowsCount()
		{
			if (FrameProxy == null)
			{
				return 0;
			}
			return FrameProxy.GetCustomShowsCount();
		}

		public string GetCustomShowsName(int index)
		{
			if (FrameProxy == null)
			{
				return null;
			}
			return FrameProxy.GetCustomShowsName(index);
		}

		public bool CheckWebURL(string url)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.CheckWebURL(url);

		}

		public bool IsMail(string url)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsMail(url);
		}

		public HslTextFontHelper GetTextFontHelper()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetTextFontHelper();
		}

		public HslUIHelper GetUIHelper()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetUIHelper();
		}

		public TalretecParameterArray GetSelectShapeIDs()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetSelectShapeIDs();
		}

		public HslSoundList GetSoundList()
		{
			if (FrameProxy == null)
			{
				return null;
			}

			return FrameProxy.GetSoundList();
		}

		public int GetSelectShapeCount()
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetSelectShapeCount();
		}

		public int GetSelectAnimationAddOnCount()
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetSelectAnimationAddOnCount();
		}

		public bool IsInk()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsInk();
		}

		public HslObjectType GetObjectTypeAtFirst()
		{
			if (FrameProxy == null)
			{
				return HslObjectType.HslObjectTypeNone;
			}

			return (HslObjectType)FrameProxy.GetObjectTypeAtFirst();
		}

		// IHslFrame
		public bool IsReheasalPause()
		{
			HslRehearsalManagerProxy rehearsalManager = GetRehearsalManager();
			if (rehearsalManager == null)
			{
				return false;
			}

			return rehearsalManager.IsReheasalPause();
		}


		// IHslFrame
		public uint GetRehearsalTime()
		{
			HslRehearsalManagerProxy rehearsalManager = GetRehearsalManager();
			if (rehearsalManager == null)
			{
				return 0;
			}

			return rehearsalManager.GetRehearsalTime();
		}

		// IHslFrame
		public uint GetRehearsalTotalTime()
		{
			HslRehearsalManagerProxy rehearsalManager = GetRehearsalManager();
			if (rehearsalManager == null)
			{
				return 0;
			}

			return rehearsalManager.GetRehearsalTotalTime();
		}

		// IHslFrame
		public int GetSelectShapeAnimationProperty(TalretecParameterSet set)
		{
			if (FrameProxy == null)
			{
				return 0;
			}
			return FrameProxy.GetSelectShapeAnimationProperty(set);
		}


		public int GetSelectShapeAnimationStartBy()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetSelectShapeAnimationStartBy();
		}


		public int GetSelectShapeAnimationDuration()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetSelectShapeAnimationDuration();
		}

		public bool IsAnimationSpeedSupport()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsAnimationSpeedSupport(); 
		}


		public int GetSelectShapeAnimationDelay()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetSelectShapeAnimationDelay();
		}

		public bool IsClosePathAnimationAddOn()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsClosePathAnimationAddOn();
		}
		
		public int GetTransitionID()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetTransitionID();
		}

		public int GetTransitionDirection()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetTransitionDirection();
		}

		public int GetTransitionDuration()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetTransitionDuration();
		}

		public int GetTransitionSoundIndex()
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetTransitionSoundIndex();
		}

		public bool GetTransitionIsSoundRepeat()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.GetTransitionIsSoundRepeat(); 
		}

		public bool GetTransitionIsMouseClick()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.GetTransitionIsMouseClick();
		}
	
		public bool GetTransitionIsDelayed()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.GetTransitionIsDelayed();
		}

		public int GetTransitionDelayedTime()
		{
			if (FrameProxy == null)
			{
				return -1;
			}
			return FrameProxy.GetTransitionDelayedTime();
		}

		public int GetAttributeType(int transitionID)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetAttributeType(transitionID);
		}

		public int GetAttributeCount(int transitionID)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetAttributeCount(transitionID);
		}

		public int GetAttributeID(int transitionID, int index)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.GetAttributeID(transitionID, index);
		}

		public int ConvertDirToAtt(int transitionID, int dir)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.ConvertDirToAtt(transitionID, dir);
		}

		public int ConvertAttToDir(int transitionID, int attributeID)
		{
			if (FrameProxy == null)
			{
				return -1;
			}

			return FrameProxy.ConvertAttToDir(transitionID, attributeID);
		}

		// IHslFrame
		public string GetOLEClientAppName()
		{
			if (FrameProxy == null)
            {
                return "";
            }
            return FrameProxy.GetOLEClientAppName();
        }

		// IHslFrame
		public bool IsTrialDaysOver()
		{
			if (FrameProxy == null)
            {
                return false;
            }

            return FrameProxy.IsTrialDaysOver();
        }

		public bool IsNetfficeExpired()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.IsNetfficeExpired();
		}

		// It uses in object combobox
		public int GetPageShapeCount()
		{
			if (FrameProxy == null)
			{
				return 0;
			}

			return FrameProxy.GetPageShapeCount();
		}

		public bool GetPageShapeNameAt(int index, ref string shapeName)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.GetPageShapeNameAt(index, ref shapeName);
		}

		public bool GetPageShapeIndexById(int shapeID, ref int comboIndex)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.GetPageShapeIndexById(shapeID, ref comboIndex);
		}

		public bool GetPageShapeIdAt(int index, ref int shapeID)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.GetPageShapeIdAt(index, ref shapeID);
		}

		// IHslFrame
		public bool StopPreviewShow()
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.StopPreviewShow();
		}

		// IHslFrame
		public void OnAnimationWorkspaceVisibleChanged()
		{
			if (FrameProxy == null)
			{
				return;
			}

			FrameProxy.OnAnimationWorkspaceVisibleChanged();
		}

		// IHslFrame
		// Called when document is closing
		public void ClearFindAllData()
		{
			if (FrameProxy == null)
            {
                return;
            }

            FrameProxy.ClearFindAllData();
        }

		// IHslFrame
		public void PreviewTts(string strTts, int index)
		{
			// Packs the text and the index into a TTS parameter set, runs the TTS action through
			// ExecuteSetAction and disposes the set afterwards.
			TalretecParameterSet pSet = new TalretecParameterSet((int)ACTION_SET_ID.TTS);
			pSet.SetString(ARGUMENT_ID.TTS_STR, strTts);
			pSet.SetInt(ARGUMENT_ID.TTS_PARAM2, Def.PIT_I4, index);
			ExecuteSetAction(ActionDefID.TTS, pSet); // 34827;
			pSet.Dispose(); pSet = null;
		}

		// IHslFrame	
		public bool ProcessOleCmdMsg(int actionID)
		{
			if (FrameProxy == null)
			{
				return false;
			}

			return FrameProxy.ProcessOleCmdMsg(actionID);
		}

		//////////////////////////////////////////////////////////////////////////
		// event
		private void RegisterEvent()
		{
			// Every subscription here has a matching removal in UnregisterEvent, and the two lists
			// must stay in step. A handler left attached keeps this frame reachable from the
			// window or from the shared context-menu manager.
			FrameWindow.Loaded += new FrameEventHandler(frameWindow_Loaded);
			FrameWindow.Activated += new FrameEventHandler(frameWindow_Activated);
			FrameWindow.Deactivated += new FrameEventHandler(FrameWindow_Deactivated);
			FrameWindow.KeyDown += new KeyEventHandler(frameWindow_KeyDown);
			FrameWindow.Drop += new DragEventHandler(frameWindow_Drop);
			FrameWindow.DocumentClosing += new RoutedEventHandler(frameWindow_DocumentClosing);
			FrameWindow.Closing += new System.ComponentModel.CancelEventHandler(frameWindow_Closing);
			FrameWindow.MenuTabClosed += new EventHandler<MenuTabClosingEventArgs>(frameWindow_MenuTabClosed);
			FrameWindow.WindowMessageProc += FrameWindow_WindowMessageProc;

			// 216005 Layout 재배치 이슈.
			FrameWindow.SizeChanged += new SizeChangedEventHandler(FrameWindow_SizeChanged);

			// 최근 문서 목록에서 문서 오픈 시, Thumbnail 선택 반복 호출 수정.
			FrameWindow.MenuTabChanged += new System.EventHandler(frameWindow_MenuTabChanged);

			FrameWindow.FocusedOnEditingView += new RoutedEventHandler(FrameWindow_FocusedOnEditingView);

			// 219992	 전체화면 보기 실행 후 문서 편집 시 비정상 종료
			FrameWindow.PreviewMouseDown += new System.Windows.Input.MouseEventHandler(FrameWindow_PreviewMouseDown);

			// 236350	[최근 문서 불러오기] 창 이동 시 하이퍼링크 팝업 버튼 이동 안됨
			FrameWindow.LocationChanged += new EventHandler(FrameWindow_LocationChanged);

            // 216119  찾기 목록 실행 시 다른 문서에 실행됨
            FrameWindow.SearchTextChanged += new ItemEventHandler<string>(FrameWindow_SearchTextChanged);

			// 빠른 실행 추가
			FrameWindow.ActiveOleInPlaceChanged += new ActiveOleInPlaceEventHandler(FrameWindow_ActiveOleInPlaceChanged);

			// 동영상 재생중일 때 PreviewShow 시 비정상 동작하는 문제 수정 (19-1 uxnative기반 수정)
			FrameWindow.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(FrameWindow_PreviewMouseMove);

			// 238598	 팀즈 시작 화면 - 온라인 - 릴리즈 : 한쇼 새문서로 열기 오류
			FrameWindow.PreviewKeyDown += new KeyEventHandler(FrameWindow_PreviewKeyDown);
            //한쇼 라이브러리 도형보기 기능 및 Virtual Keyboard정상동작
            FrameWindow.FramePostProcessInput += new InputEventHandler(FrameWindow_PostProcessInput);

			//CHslCommentWnd 에 대해서 nativeUI로직을 타지않도록 FrameHwnd에서 필터처리 224827
            FrameWindow.PostProcessInputWnd += new PostProcessInputWndHandler(FrameWindow_PostProcessInputWnd);
			
			// The context-menu manager belongs to the control engine rather than the window, so
			// this handler outlives the window unless UnregisterEvent removes it.
			HslApp.ControlEngine.ContextMenuManager.Closed += new RoutedEventHandler(ContextMenuManager_Closed);
		}

		/// <summary>
		/// A second instance posts UM_FILE_OPEN with its process id (0 when it had no files); the
		/// command line it left in shared memory is opened here.
		/// </summary>
		private void FrameWindow_WindowMessageProc(object sender, WindowMessageEventArgs e)
		{
			if (e.Msg == HslAppMain.UM_FILE_OPEN && HslApp.Instance.AppMain != null)
			{
				HslApp.Instance.AppMain.OpenFromOtherInstance(e.IParam == IntPtr.Zero ? 0 : e.IParam.ToInt64());
			}
		}

		private void UnregisterEvent()
		{
			// Removing a newly created delegate works because delegates compare equal by target
			// and method. Launcher_Closed is also removed here, although it is attached in
			// frameWindow_Loaded rather than in RegisterEvent.
			FrameWindow.Loaded -= new FrameEventHandler(frameWindow_Loaded);
			FrameWindow.Activated -= new FrameEventHandler(frameWindow_Activated);
			FrameWindow.Deactivated -= new FrameEventHandler(FrameWindow_Deactivated);
			FrameWindow.KeyDown -= new KeyEventHandler(frameWindow_KeyDown);
			FrameWindow.Drop -= new DragEventHandler(frameWindow_Drop);
			FrameWindow.DocumentClosing -= new RoutedEventHandler(frameWindow_DocumentClosing);
			FrameWindow.Closing -= new System.ComponentModel.CancelEventHandler(frameWindow_Closing);
			FrameWindow.MenuTabClosed -= new EventHandler<MenuTabClosingEventArgs>(frameWindow_MenuTabClosed);
			FrameWindow.WindowMessageProc -= FrameWindow_WindowMessageProc;
			// 216005 Layout 재배치 이슈.
			FrameWindow.SizeChanged -= new SizeChangedEventHandler(FrameWindow_SizeChanged);
			
			FrameWindow.MenuTabChanged -= new System.EventHandler(frameWindow_MenuTabChanged);
			FrameWindow.FocusedOnEditingView -= new RoutedEventHandler(FrameWindow_FocusedOnEditingView);

			// 219992	 전체화면 보기 실행 후 문서 편집 시 비정상 종료
			FrameWindow.PreviewMouseDown -= new System.Windows.Input.MouseEventHandler(FrameWindow_PreviewMouseDown);

			// 236350	[최근 문서 불러오기] 창 이동 시 하이퍼링크 팝업 버튼 이동 안됨
			FrameWindow.LocationChanged -= new EventHandler(FrameWindow_LocationChanged);

			// 216119  찾기 목록 실행 시 다른 문서에 실행됨
			FrameWindow.SearchTextChanged -= new ItemEventHandler<string>(FrameWindow_SearchTextChanged);

			// 빠른 실행 추가
			FrameWindow.ActiveOleInPlaceChanged -= new ActiveOleInPlaceEventHandler(FrameWindow_ActiveOleInPlaceChanged);

			// 동영상 재생중일 때 PreviewShow 시 비정상 동작하는 문제 수정 (19-1 uxnative기반 수정)
			FrameWindow.PreviewMouseMove -= new System.Windows.Input.MouseEventHandler(FrameWindow_PreviewMouseMove);

			// 238598	 팀즈 시작 화면 - 온라인 - 릴리즈 : 한쇼 새문서로 열기 오류
			FrameWindow.PreviewKeyDown -= new KeyEventHandler(FrameWindow_PreviewKeyDown);
            FrameWindow.FramePostProcessInput -= new InputEventHandler(FrameWindow_PostProcessInput);
			FrameWindow.PostProcessInputWnd -= new PostProcessInputWndHandler(FrameWindow_PostProcessInputWnd);
			if (FrameWindow.Launcher != null)
			{
				FrameWindow.Launcher.Closed -= Launcher_Closed;
			}

			HslApp.ControlEngine.ContextMenuManager.Closed -= new RoutedEventHandler(ContextMenuManager_Closed);
		}

		//242936 [Hcell][Melvanor]틔움메일을 두번째 실행 할 때 두번째 팝업에 이전 결과가 출력
        public void RegisterPluginModule()
        {
            // Needs the window, proxy and automation site. After the first registration, it runs
            // again only when the automation site reports IsExecutedModifyMethod.
            if (this.FrameWindow == null || this.FrameProxy == null || this.frameAutomationSite == null)
                return;

            if (hasRegisteredPlugin && (!this.frameAutomationSite.IsExecutedModifyMethod))
                return;

            //头一个新建页面时会因为当前激活的frame不对，导致modal的对象被挡住
            HslFrame previousFrame = HslApp.Instance.Current;
            if (previousFrame != this)
                this.FrameWindow.Activate();

            // This frame stays active for the two registrations, action modules first and
            // workspace modules second. The frame that was current before is activated again
            // afterwards.
            this.FrameProxy.RegisterStartPluginActionModule();
            this.FrameProxy.RegisterStartPluginWorkspaceModule();

            previousFrame.FrameWindow.Activate();

            this.hasRegisteredPlugin = true;
        }

        private void AttachLayout(int layoutType)
		{
			// Requires LayoutManager. The root layout becomes the window view only when no view is
			// set and OLE in-place editing is not active.
			LayoutManager.AttachLayout(layoutType);

			// set document view
			if (isOleInPlaceActive == false)
			{
				if (FrameWindow.View == null)
				{
					FrameWindow.View = LayoutManager.RootLayout;
				}
			}
		}


		private void DetachLayout(bool isClear)
		{
			// Detaches through the layout manager when there is one, and clears the window view in
			// every case.
			if (LayoutManager != null)
			{
				LayoutManager.DetachLayout(isClear);
			}

			if (FrameWindow.View != null)
			{
				FrameWindow.View = null;
			}
		}

		private void CloseDocument()
		{
			if (FrameProxy == null)
			{
				return;
			}

			DetachLayout(true);  // If current layout is "IDC_Outline" (outliner mode), detach is fail in OnDestroy

			FrameProxy.CloseDocument();
		}

		private bool hasRegisteredPlugin = false;

		private void CloseFrame()
		{
			// Nothing happens once the window is gone or while a user-initiated close is in
			// progress.
			if (FrameWindow == null)
			{
				return;
			}

			if (isClosing)
			{
				return;
			}

			// 236939 [창 닫기] 창 닫기를 했을 때 정상적으로 인식 못함
			try
			{
				// An InvalidOperationException from Close is written to the trace and the call
				// returns normally.
				FrameWindow.Close();
			}
			catch (InvalidOperationException exception)
			{
				Trace.WriteLine(exception.Message);
			}
		}
		
		// 이벤트 발생 빈도수 테스트 결과. 라이브러리 도형보기에서 2ms당 1회 발생하는 것을 확인함
		private void ExecuteRehearsalTimer()
		{
			//리허설에서 20ms마다 UPDATE_IDLE이 호출되어, Flicking이 발생하던 문제 해결
			//IdleEngine에서 실행해주므로 별도의 Dispatch없이 바로 실행해줌

			HslApp.Framework.Update(16384);
		}

		private void rehearsalToolbar_Closed(object sender, EventArgs e)
		{
			ExecuteAction(ActionDefID.SHOW_BROADCAST_FINISH);  // 34501;
		}

		private bool IsNullMarker(int actionID)
		{
			if (actionID == ActionDefID.SHOW_MARKER) //53791)
			{
				return true;
			}
			return false;
		}

		private bool IsFocusView(object source)
		{
			// True only for a non-null source that is an HslViewHost, HslThumbnailViewCtrl or
			// HslThumbnailTreeViewCtrl. frameWindow_KeyDown uses this to decide whether the proxy
			// picks the shortcut mode.
			if (source == null)
			{
				return false;
			}

			// limitation
			if (source is HslViewHost)
			{
				return true;
			}

			if (source is HslThumbnailViewCtrl)
			{
				return true;
			}

			if (source is HslThumbnailTreeViewCtrl)
			{
				return true;
			}

			return false;
		}

		#region 최근 문서 팝업 (test...)
		private void PopupLastPageInfo()
		{
			// Opens the popup only when the document has both a path and a modified time and a
			// recent-file entry matches both with a page index above 0. A missing path or time
			// closes the popup; a null list or no matching entry leaves it as it is.
			if (LayoutManager == null)
			{
				ClosePopupLastWorkingInfo();
				return;
			}

			string pathName = null;
			string lastModifiedTime = null;
			HslMarker marker = GetMarker();
            if (marker != null)
			{
				pathName = marker.GetDocumentFilePath();
				lastModifiedTime = marker.GetModifiedTime();
			}

			if (String.IsNullOrEmpty(pathName) || String.IsNullOrEmpty(lastModifiedTime))
			{
				ClosePopupLastWorkingInfo();
				return;
			}

			List<RecentFileData> fileData = new List<RecentFileData>();
			IniManager iniManager = HslApp.ControlEngine.RecentManager.IniManager;
			// The INI manager is locked around the read only while its cache is still incomplete;
			// a completed cache is read without the lock.
			bool isCachedCompleted = iniManager.IsCachedCompleted;
			if (!isCachedCompleted)
			{
				iniManager.Lock();
			}
			fileData = HslRecentManager.GetMelvaNorLastFileListInfos(iniManager);
			if (!isCachedCompleted)
			{
				iniManager.Unlock();
			}

			if (fileData == null)
            {
                return;
            }
            foreach (RecentFileData s in fileData)
			{
				// Index 0 never qualifies, so a document last worked on at its first page gets no
				// popup.
				if (s.LastPageIndex <= 0
					|| lastModifiedTime != s.LastModifiedTime
					|| pathName != s.PathName)
                {
                    continue;
                }
                    
                LastWorkingPageIndex = s.LastPageIndex;
                // The displayed number is one-based: index 4 gives the IDS_Slide string followed
                // by 5.
                LastWorkingInfoPopup.InfoCtrl.ViewModel.SlideName = HslApp.StringManager.GetString("IDS_Slide", false) + (LastWorkingPageIndex + 1).ToString();

                if (String.IsNullOrEmpty(s.LastModifiedTime) == false)
                {
                    // The time string is sliced at offsets 0 (four characters) and 4, 6, 8 and 10
                    // (two each) into a date-then-time text, so it needs at least 12 characters.
                    StringBuilder sb = new StringBuilder();
                    // 425547 Talretec.Foundation.UI.EditorDateTimeControl에 구현된 코드와 유사한 양식으로 수정
                    sb.AppendFormat("{0}-{1}-{2} - {3}:{4}", s.LastWorkingTime.Substring(0, 4), s.LastWorkingTime.Substring(4, 2), s.LastWorkingTime.Substring(6, 2),
                        s.LastWorkingTime.Substring(8, 2), s.LastWorkingTime.Substring(10, 2));
                    LastWorkingInfoPopup.InfoCtrl.ViewModel.LastWorkingDate = sb.ToString();
                }

                LastWorkingInfoPopup.AllowsTransparency = true;
                // Handlers are removed before being added, so repeated calls keep exactly one
                // subscription of each.
                LastWorkingInfoPopup.ChangePage -= new EventHandler(LastWorkingInfoPopup_ChangePage);
                LastWorkingInfoPopup.ChangeCursor -= new HslLastWorkingInfoPopup.ChangeCursorHandler(LastWorkingInfoPopup_ChangeCursor);
                LastWorkingInfoPopup.ChangePage += new EventHandler(LastWorkingInfoPopup_ChangePage);
                LastWorkingInfoPopup.ChangeCursor += new HslLastWorkingInfoPopup.ChangeCursorHandler(LastWorkingInfoPopup_ChangeCursor);

                // 페이지 정보의 위치를 강제로 수정
                Point pt2 = LayoutManager.GetScrollDevicePos(LastWorkingPageIndex);
                // A scroll position of (0, 0) is taken as nowhere to anchor, and the popup is not
                // opened.
                if (pt2.X == 0 && pt2.Y == 0)
                {
                    return;
                }

                // 페이지 정보가 표시될 경계 설정
                LastWorkingInfoPopup.PlacementRectangle = new System.Windows.Rect(pt2.X, pt2.Y, 1, 1);
                // The popup sits to the left of a 1 x 1 rectangle at the page position, raised by
                // 36 units.
                LastWorkingInfoPopup.VerticalOffset = -36;
                LastWorkingInfoPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Left;

                // popup이 다른 화면으로 감추어지지 않는 옵션 설정
                LastWorkingInfoPopup.StaysOpen = true;

                // 팝업 방향 조정
                if (IsRTLView())
                {
                    LastWorkingInfoPopup.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                }
                else
                {
                    LastWorkingInfoPopup.FlowDirection = System.Windows.FlowDirection.LeftToRight;
                }

                // 표시
                LastWorkingInfoPopup.IsOpen = true;
                IsLastWorkingInfoPopupOpen = true;
                break;
            }
		}

		public void ClosePopupLastWorkingInfo()
		{
			// Handlers are detached only when the popup is open, but the open-state flag is
			// cleared on every call.
			if (LastWorkingInfoPopup != null && LastWorkingInfoPopup.IsOpen)
			{
				LastWorkingInfoPopup.ChangePage -= new EventHandler(LastWorkingInfoPopup_ChangePage);
				LastWorkingInfoPopup.ChangeCursor -= new HslLastWorkingInfoPopup.ChangeCursorHandler(LastWorkingInfoPopup_ChangeCursor);
				LastWorkingInfoPopup.IsOpen = false;
			}

			IsLastWorkingInfoPopupOpen = false;
		}


		private void UpdateLastWorkingInfoPopupPosition()
		{
			// Re-anchors an open popup to its page after window moves and resizes; a (0, 0)
			// position keeps the previous anchor.
			if (LayoutManager != null && LastWorkingInfoPopup != null)
			{
				if (LastWorkingInfoPopup.IsOpen)
				{
					Point pt2 = LayoutManager.GetScrollDevicePos(LastWorkingPageIndex);
					if (pt2.X == 0 && pt2.Y == 0)
					{
						return;
					}
					LastWorkingInfoPopup.PlacementRectangle = new System.Windows.Rect(pt2.X, pt2.Y, 1, 1);
					LastWorkingInfoPopup.UpdateLayout();
				}
			}
		}

		#endregion

		// 216005	 도형 이동 시 시간이 오래 걸림
		bool OnEnterSizeMove(object sender)
		{
			if (LayoutManager == null)
            {
                return false;
            }

            return LayoutManager.OnEnterSizeMove();
		}

		// Layout 재배치 이슈.
		void ResizingStartedWindow(object sender)
		{
			// Resizing is marked as started only when a layout manager exists to be told.
			// FrameWindow_SizeChanged then forwards each later change as ResizingDelta.
			if (LayoutManager != null)
			{
				LayoutManager.ResizingStarted();
				isResizingStarted = true;
			}
		}

		// Layout 재배치 이슈.
		void ResizingCompletedWindow(object sender)
		{
			if (LayoutManager != null && isResizingStarted)
			{
				LayoutManager.ResizingCompleted();
				isResizingStarted = false;
			}
		}

		// Autosave
		private bool IsAvailableAutoSave()
		{
			if (FrameProxy.IsOLEServerMode())
            {
                return false;
            }

            return true;
		}

		/////////////////////////////////////////////////////////////////////
		// for NativeMenu

		// IHslFrame
		public bool OpenDocumentDlg()
		{
			// A return code of 1 from the open-document dialog action means success; any other
			// code closes the frame and returns false.
			if (GetMarker() == null)
			{
				return false;
			}

			int retCode = HslActionManager.GetInstance().DoAction(GetMarker(), ActionDefID.OPENDOCUMENT_DIALOG); // 53761;
			if (retCode != 1)
			{
				//No document to begin
				CloseFrame();
			}

			if (retCode != 1)
			{
				return false;
			}

			return true;
		}


		private void LastWorkingInfoPopup_ChangePage(object sender, EventArgs e)
		{
			// Selects the stored page when its index is above 0, then closes the popup in every
			// case.
			if (LastWorkingPageIndex != -1 && LastWorkingPageIndex > 0)
			{
				HslMarker marker = GetMarker();
				if (marker != null)
				{
					marker.ChangeSelectPage(LastWorkingPageIndex);
				}
			}

			ClosePopupLastWorkingInfo();
		}

		private void LastWorkingInfoPopup_ChangeCursor(object sender, HslChangeCursorEventArgs e)
		{
			// Only the HandFinger request is handled, and only when the sender is a
			// FrameworkElement.
			if (e.Name == "HandFinger")
			{
				FrameworkElement fe = sender as FrameworkElement;
				if (fe != null)
				{
					fe.Cursor = HslThumbnailViewCursor.GetCursor(HslThumbnailViewCursor.CursorType.HandFinger);
				}
			}
		}
	}
}
