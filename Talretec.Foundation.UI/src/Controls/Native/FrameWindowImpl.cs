/*
 * Hosts the application's main frame in a WPF window with custom chrome. Callers assign the title
 * bar, menu, tool and status panels and the left, right and centre panels; `OnApplyTemplate` and
 * `AttachMainParts` place them into named template grids and a dock panel. A hook on the window's
 * `HwndSource` answers `WM_GETMINMAXINFO` so a maximised frame fits the monitor work area, and
 * passes every message on to `WindowMessageProc`. A thread-wide `PostProcessInput` handler resends
 * unhandled mouse input over the centre panel to hosted Win32 child windows. In full screen, a
 * low-level keyboard hook swallows Win+arrow keys until Win is released. `SetWorkspaceManager`
 * must run before the window is sized, toggles OLE mode or is disposed, because those paths use
 * the manager directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Automation.Peers;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Data;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using System.Windows.Shell;
using System.ComponentModel;

namespace Talretec.Controls.Native
{
	/// <summary>
	/// 문서 영역이 포함되는 프레임 윈도우
	/// </summary>
	/// <ingroup>Talretec.Framework.Controls</ingroup>
	[TemplatePart(Name = "PART_NotificationClose", Type = typeof(TitleButtonImpl))]
	[TemplatePart(Name = "PART_ToolExpander", Type = typeof(FrameworkElement))]
	public sealed class FrameWindowImpl : Window, IDisposable
	{
		#region Member Varaibles

		/// <summary>
		/// Win32 flag for `MonitorFromWindow`: when the window lies on no monitor, return the
		/// nearest one, so `SetMinMaxSize` always gets a monitor handle.
		/// </summary>
		private const int MONITOR_DEFAULTTONEAREST = 2;

		/// <summary>
		/// Assigned only through `SetWorkspaceManager`, which also subscribes the three edge-drag
		/// handlers; `UnregisterEvent`, `FrameWindowImpl_SizeChanged` and the `IsOleClient` setter
		/// dereference it without a check.
		/// </summary>
		private Talretec.Controls.Manager.WorkspaceManager m_Workspacemanager;
		/// <summary>
		/// Kept in a field so the exact delegate added in `FrameWindowImpl_SourceInitialized` can
		/// be removed in `OnClosed`, and so it stays referenced for as long as the `HwndSource` may
		/// call it. Null means no hook is installed.
		/// </summary>
		private HwndSourceHook sourceHook;

		/// <summary>
		/// Template parts resolved in `OnApplyTemplate`. The bar setters remove their old element
		/// from these grids, and `AttachMainParts` and `DetachMainParts` add and remove children
		/// here.
		/// </summary>
		public Grid partMainPanel;
		public DockPanel partWorkspacePanel;
		public Grid partTitleMenuBarPanel;
		FrameworkElement partOleZone;
		/// <summary>
		/// Preview line shown while a docked workspace edge is dragged. Its `RenderTransform` is
		/// `workspaceEdgeDragPosition`, so moving the line only means changing that transform's X.
		/// </summary>
		System.Windows.Controls.Border partWorkspaceEdgeDragBorder = null;
		private TranslateTransform workspaceEdgeDragPosition = new TranslateTransform();
		/// <summary>
		/// Border-relative X of the workspace edge, captured at drag start. Each drag step sets the
		/// transform to this value plus the workspace's current delta.
		/// </summary>
		private double workspaceOffset = 0;
		/// <summary>
		/// Hit-test delegates are created on first use in `InputManager_PostProcessInput` and
		/// reused. The result list is cleared before each hit test and filled by `HitTestCallback`.
		/// </summary>
		HitTestResultCallback hitTestCallback;
		HitTestFilterCallback hitTestFilterCallback;
		List<HitTestResult> hitTestResultList = new List<HitTestResult>();

		TitleButtonImpl partNotificationClose;
		FrameworkElement partNotificationPanel;
        public ContentControl partLauncherHolder;

		/// <summary>
		/// 창 최대화 상태.
		/// </summary>
		public static readonly DependencyProperty IsFullScreenProperty = DependencyProperty.Register("IsFullScreen", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false, OnFullScreenChanged));

		/// <summary>
		/// Chrome elements supplied from outside. Their setters make them unfocusable and, for most
		/// of them, bind `IsEnabled` to the window. `OnApplyTemplate` and `AttachMainParts` insert
		/// them into the template.
		/// </summary>
		FrameworkElement fullScreenTitleBar;
		FrameworkElement titleBar;
		FrameworkElement menuBar;
		FrameworkElement toolBoxPanel;
		FrameworkElement toolBarPanel;
		FrameworkElement statusBarPanel;
		FrameworkElement leftPanel;
		FrameworkElement rightPanel;
		FrameworkElement centerPanel;

		/// <summary>
		/// 확장 도구영역 표시 상태.
		/// </summary>
		public static readonly DependencyProperty ToolPanelIsExpandedProperty = DependencyProperty.Register("ToolPanelIsExpanded", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

		public static readonly DependencyProperty IsPressedExpanderProperty = DependencyProperty.Register("IsPressedExpander", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

		public static readonly DependencyProperty LauncherProperty = DependencyProperty.Register("Launcher", typeof(UIElement), typeof(FrameWindowImpl), new PropertyMetadata(null));

		public static readonly DependencyProperty NotificationProperty = DependencyProperty.Register("Notification", typeof(string), typeof(FrameWindowImpl), new PropertyMetadata(""));

		public static readonly DependencyProperty IsOleClientProperty = DependencyProperty.Register("IsOleClient", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

		public static readonly DependencyProperty OleInPlaceVisibilityProperty = DependencyProperty.Register("OleInPlaceVisibility", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

		public static readonly DependencyProperty IsMinimizeButtonProperty = DependencyProperty.Register("IsMinimizeButton", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

		public static readonly DependencyProperty IsMaximizeButtonProperty = DependencyProperty.Register("IsMaximizeButton", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

		public static readonly DependencyProperty IsEmptyStyleProperty = DependencyProperty.Register("IsEmptyStyle", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(false));

		/// <summary>
		/// Read once in `OnSourceInitialized`. When true and the window has a WPF or native owner,
		/// the window is set to Normal and centred.
		/// </summary>
		public bool isCenterFromOwner;

		AutomationPeer automationPeer;

		/// <summary>
		/// 창 크기 조절 가능 여부.
		/// </summary>
		public static readonly DependencyProperty IsResizableProperty = DependencyProperty.Register("IsResizable", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

		/// <summary>
		/// 프레임 테두리 표시 여부.
		/// </summary>
		public static readonly DependencyProperty HasResizeBorderProperty = DependencyProperty.Register("HasResizeBorder", typeof(bool), typeof(FrameWindowImpl), new PropertyMetadata(true));

		/// <summary>
		/// Set at the end of `Dispose(bool)`. Checked there to make a repeat call a no-op, and in
		/// `InputManager_PostProcessInput` before it touches `hitTestResultList`, which `Dispose`
		/// sets to null.
		/// </summary>
		private bool disposed;
		/// <summary>
		/// Gate used by `OnClosing`: while false, a close request on a live window is cancelled and
		/// `NotifyClose` is raised. The listener sets this to true and closes again; `OnClosing`
		/// resets it after that pass.
		/// </summary>
		public bool isReadyClose;
		/// <summary>
		/// Launcher visibility requested before the template supplied `PART_LauncherHolder`.
		/// `OnApplyTemplate` copies it onto the holder once that part exists.
		/// </summary>
		private Visibility launcherVisibility = Visibility.Collapsed;
		/// <summary>
		/// Cache filled by `GetHandle`. Once it is non-zero it is returned from then on without
		/// asking the window again.
		/// </summary>
		private IntPtr windowHandle = IntPtr.Zero;

		#endregion

		#region Events

		/// <summary>
		/// Raised from `partLauncherHolder_IsVisibleChanged` after `MinWidth` has been adjusted,
		/// passing the holder's `IsVisible` change arguments.
		/// </summary>
		public event DependencyPropertyChangedEventHandler LauncherVisibilityChanged;

		public event DependencyPropertyChangedEventHandler IsFullScreenChanged;

		public event EventHandler NotifyClose;

		public event RoutedEventHandler CloseDoc;

		/// <summary>
		/// Receives every message that reaches `WindowProc`, after the built-in `WM_GETMINMAXINFO`
		/// handling. The subscriber's `Handled` and `Result` become the hook's output.
		/// </summary>
		public event WindowMessageProcHandler WindowMessageProc;

		/// <summary>
		/// Gets the first look at each unhandled mouse move, down or up seen by
		/// `InputManager_PostProcessInput`. Setting `Handled` stops the forwarding to hosted Win32
		/// windows.
		/// </summary>
		public event InputEventHandler FramePostProcessInput;

		/// <summary>
		/// Asked with the window found under the cursor. Returning true makes that window, instead
		/// of the `HwndHost`'s own handle, the target of the forwarded mouse message.
		/// </summary>
		public event IsPostProcessInputWndHandler IsPostProcessInputWnd;

		public event RoutedEventHandler FocusedOnEditingView;

		#endregion

		#region Getter & Setter
		/// <summary>
		/// Supplies the managers this window calls: path, recent-state, log, frame site, compat and
		/// floating popup. It is set once by the constructor.
		/// </summary>
		private Engine Engine
		{
			get;
			set;
		}

		public FrameworkElement PartNotificationPanel
		{
			get
			{
				// Resolves the panel and its close button lazily on first read, and subscribes the
				// close handler at that point. While the template has no such panel, every read
				// repeats the lookup.
				if(this.partNotificationPanel == null)
				{
					this.partNotificationPanel = this.GetTemplateChild("Part_NotificationPanel") as FrameworkElement;
					this.partNotificationClose = this.GetTemplateChild("PART_NotificationClose") as TitleButtonImpl;
					if(this.partNotificationClose != null)
						this.partNotificationClose.Click += new RoutedEventHandler(partNotificationClose_Click);
				}
				return this.partNotificationPanel;
			}

			set { this.partNotificationPanel = value; }
		}

		public ContentControl PartLauncherHolder
		{
			get
			{
				// Returns null until the template has been applied. Launcher methods therefore
				// fall back to `launcherVisibility` when the holder field is still null.
				if(this.partLauncherHolder == null)
                {
                    this.partLauncherHolder = this.GetTemplateChild("PART_LauncherHolder") as ContentControl;
                }
				return this.partLauncherHolder;
			}

			set
			{
				this.partLauncherHolder = value;
			}
		}

		/// <summary>
		/// 플로팅 문서 창 목록 반환.
		/// </summary>
		public getFrameworkElement GetFloatingWorkspaces
		{
			get;
			set;
		}
		/// <summary>
		/// 플로팅 도구 창 목록 반환.
		/// </summary>
		public getFrameworkElement GetFloatingToolbars
		{
			get;
			set;
		}
		
		/// <summary>
		/// 이전 창 상태.
		/// </summary>
		public WindowState OldWindowState
		{
			// Updated in `OnStateChanged` to the new state whenever the window enters a state
			// other than Maximized. When this holds Minimized at the next state change,
			// `FocusedOnEditingView` is raised.
			get; set;
		}

		/// <summary>
		/// 창 최대화 상태.
		/// </summary>
		public bool IsFullScreen
		{
			get { return (bool)GetValue(IsFullScreenProperty); }
			set { SetValue(IsFullScreenProperty, value); }
		}

		internal FrameworkElement OleZone
		{
			get
			{
				if(this.partOleZone == null)
				{
					this.partOleZone = this.GetTemplateChild("OleZone") as FrameworkElement;
				}
				return this.partOleZone;
			}
		}

		/// <summary>
		/// 창 최대화 상태의 타이틀 바.
		/// </summary>
		public FrameworkElement FullScreenTitleBar
		{
			get { return fullScreenTitleBar; }
			set
			{
				// A null assignment is ignored, so an existing full-screen title bar can only be
				// replaced, never cleared. The element is added to row 0 of
				// `partTitleMenuBarPanel` only in `OnApplyTemplate`.
				if(value == null) return;

				fullScreenTitleBar = value;
				fullScreenTitleBar.Focusable = false;
				KeyboardNavigation.SetDirectionalNavigation(fullScreenTitleBar, KeyboardNavigationMode.None);
				KeyboardNavigation.SetTabNavigation(fullScreenTitleBar, KeyboardNavigationMode.None);
				KeyboardNavigation.SetControlTabNavigation(fullScreenTitleBar, KeyboardNavigationMode.None);
			}
		}

		public FrameworkElement TitleBar
		{
			get { return titleBar; }
			set
			{
				// The previous title bar is detached, with its bindings cleared, only when null is
				// assigned. Assigning another element just replaces the reference;
				// `AttachMainParts` later adds the new one if it is missing.
				if((value == null) && (titleBar != null))
				{
					if(partTitleMenuBarPanel != null && partTitleMenuBarPanel.Children.Contains(titleBar))
					{
						BindingOperations.ClearAllBindings(titleBar);
						partTitleMenuBarPanel.Children.Remove(titleBar);
					}
				}

				titleBar = value;

				if(titleBar != null)
				{
					// Taking the bar out of focus and all three keyboard navigation modes keeps
					// Tab, Ctrl+Tab and arrow keys from landing in the frame chrome.
					titleBar.Focusable = false;
					KeyboardNavigation.SetDirectionalNavigation(titleBar, KeyboardNavigationMode.None);
					KeyboardNavigation.SetTabNavigation(titleBar, KeyboardNavigationMode.None);
					KeyboardNavigation.SetControlTabNavigation(titleBar, KeyboardNavigationMode.None);
				}
			}
		}

		public FrameworkElement MenuBar
		{
			get { return menuBar; }
			set
			{
				// Follows the same detach-on-null rule as `TitleBar`, against
				// `partTitleMenuBarPanel`.
				if((value == null) && (menuBar != null))
				{
					if(partTitleMenuBarPanel != null && partTitleMenuBarPanel.Children.Contains(menuBar))
					{
						BindingOperations.ClearAllBindings(menuBar);
						partTitleMenuBarPanel.Children.Remove(menuBar);
					}
				}

				menuBar = value;

				if(menuBar != null)
				{
					// A one-way binding to the window's `IsEnabled` disables the menu whenever the
					// frame is disabled. `BindingOperations.ClearAllBindings` in the null path
					// undoes it.
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;

					menuBar.SetBinding(UIElement.IsEnabledProperty, bind);
					
                    menuBar.Focusable = false;

                    KeyboardNavigation.SetDirectionalNavigation(menuBar, KeyboardNavigationMode.None);
					KeyboardNavigation.SetTabNavigation(menuBar, KeyboardNavigationMode.None);
					KeyboardNavigation.SetControlTabNavigation(menuBar, KeyboardNavigationMode.None);
				}
			}
		}

		public FrameworkElement ToolBoxPanel
		{
			get { return toolBoxPanel; }
			set
			{
				// Same pattern as `MenuBar`, but the toolbox lives in `partMainPanel`.
				// `ToggleToolPanel` and `ShowToolBoxPanel` later show and hide it through
				// `AnimateToolBox`.
				if((value == null) && (toolBoxPanel != null))
				{
					if(partMainPanel != null && partMainPanel.Children.Contains(toolBoxPanel))
					{
						BindingOperations.ClearAllBindings(toolBoxPanel);
						partMainPanel.Children.Remove(toolBoxPanel);
					}
				}

				toolBoxPanel = value;

				if(toolBoxPanel != null)
				{
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;

					toolBoxPanel.SetBinding(UIElement.IsEnabledProperty, bind);

					toolBoxPanel.Focusable = false;
					KeyboardNavigation.SetDirectionalNavigation(toolBoxPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetTabNavigation(toolBoxPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetControlTabNavigation(toolBoxPanel, KeyboardNavigationMode.None);
				}
			}
		}

		public FrameworkElement ToolBarPanel
		{
			get { return toolBarPanel; }
			set
			{
				// Same detach-on-null, `IsEnabled` binding and navigation rules as the toolbox, in
				// `partMainPanel`.
				if((value == null) && (toolBarPanel != null))
				{
					if(partMainPanel != null && partMainPanel.Children.Contains(toolBarPanel))
					{
						BindingOperations.ClearAllBindings(toolBarPanel);
						partMainPanel.Children.Remove(toolBarPanel);
					}
				}

				toolBarPanel = value;

				if(toolBarPanel != null)
				{
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;

					toolBarPanel.SetBinding(UIElement.IsEnabledProperty, bind);
					
					toolBarPanel.Focusable = false;
					KeyboardNavigation.SetDirectionalNavigation(toolBarPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetTabNavigation(toolBarPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetControlTabNavigation(toolBarPanel, KeyboardNavigationMode.None);
				}
			}
		}

		public FrameworkElement StatusBarPanel
		{
			get { return statusBarPanel; }
			set
			{
				// Same rules again. `DetachMainParts` can be told to leave this one attached.
				if((value == null) && (statusBarPanel != null))
				{
					if(partMainPanel != null && partMainPanel.Children.Contains(statusBarPanel))
					{
						BindingOperations.ClearAllBindings(statusBarPanel);
						partMainPanel.Children.Remove(statusBarPanel);
					}
				}

				statusBarPanel = value;

				if(statusBarPanel != null)
				{
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;
					
					statusBarPanel.SetBinding(UIElement.IsEnabledProperty, bind);
					
					statusBarPanel.Focusable = false;
					KeyboardNavigation.SetDirectionalNavigation(statusBarPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetTabNavigation(statusBarPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetControlTabNavigation(statusBarPanel, KeyboardNavigationMode.None);
				}
			}
		}

		public FrameworkElement LeftPanel
		{
			get { return leftPanel; }
			set
			{
				// Side panels only get the `IsEnabled` binding; they stay focusable and navigable.
				// They are docked into `partWorkspacePanel` once, in `OnApplyTemplate`, and a null
				// assignment does not remove an already docked panel.
				leftPanel = value;

				if(leftPanel != null)
				{
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;

					leftPanel.SetBinding(UIElement.IsEnabledProperty, bind);
				}
			}
		}

		public FrameworkElement RightPanel
		{
			get { return rightPanel; }
			set
			{
				rightPanel = value;

				if(rightPanel != null)
				{
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;

					rightPanel.SetBinding(UIElement.IsEnabledProperty, bind);
				}
			}
		}

		public FrameworkElement CenterPanel
		{
			get { return centerPanel; }
			set
			{
				// The centre panel is bound and made unfocusable like the bars.
				// `InputManager_PostProcessInput` uses the current frame's `CenterPanel` as the
				// root for its hit test.
				centerPanel = value;

				if (centerPanel != null)
				{
					Binding bind = new Binding();
					bind.Source = this;
					bind.Path = new PropertyPath("IsEnabled");
					bind.Mode = BindingMode.OneWay;

					centerPanel.SetBinding(UIElement.IsEnabledProperty, bind);

					centerPanel.Focusable = false;
					KeyboardNavigation.SetDirectionalNavigation(centerPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetTabNavigation(centerPanel, KeyboardNavigationMode.None);
					KeyboardNavigation.SetControlTabNavigation(centerPanel, KeyboardNavigationMode.None);
				}
			}
		}

		/// <summary>
		/// 확장 도구영역 표시 상태.
		/// </summary>
		public bool ToolPanelIsExpanded
		{
			get { return (bool)GetValue(ToolPanelIsExpandedProperty); }
			set { SetValue(ToolPanelIsExpandedProperty, value); }
		}

		public bool IsPressedExpander
		{
			get { return (bool)GetValue(IsPressedExpanderProperty); }
			set { SetValue(IsPressedExpanderProperty, value); }
		}

		public UIElement Launcher
		{
			get { return (UIElement)GetValue(LauncherProperty); }
			set { SetValue(LauncherProperty, value); }
		}

		public string Notification
		{
			get { return (string)GetValue(NotificationProperty); }
			set
			{
				// Only this CLR setter toggles the panel. A value set through `SetValue` or a
				// binding changes the property but leaves the panel's visibility as it was. Empty
				// or null collapses the panel, and any other text shows it.
				SetValue(NotificationProperty, value);

				FrameworkElement panel = PartNotificationPanel;
				if (panel == null) return;

				if (string.IsNullOrEmpty(value))
				{
					panel.Visibility = Visibility.Collapsed;
				}
				else
				{
					panel.Visibility = Visibility.Visible;
				}
			}
		}

		public bool IsOleClient
		{
			get { return (bool)GetValue(IsOleClientProperty); }
			// Switching OLE-client mode on hides every frame bar, and clearing `WindowChrome` lets
			// the window take a plain non-chrome frame. Switching it off restores the bars unless
			// the frame is in full screen, and recreates the chrome only if none is attached.
			set
			{
				SetValue(IsOleClientProperty, value);
				
				if(value == true)
				{
					if(TitleBar != null) TitleBar.Visibility = Visibility.Collapsed;
                    if (MenuBar != null) MenuBar.Visibility = Visibility.Collapsed;
					if(ToolBoxPanel != null) ToolBoxPanel.Visibility = Visibility.Collapsed;
					if(ToolBarPanel != null) ToolBarPanel.Visibility = Visibility.Collapsed;
					if(StatusBarPanel != null) StatusBarPanel.Visibility = Visibility.Collapsed;

					// Adding `WS_EX_APPWINDOW` puts the window on the taskbar as its own
					// application while it serves as an OLE client. The other branch and
					// `OnApplyTemplate` clear the bit again.
					IntPtr hwnd = GetHandle(true);
					NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE, NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE) | NativeMethods.WS_EX_APPWINDOW);

					WindowChrome.SetWindowChrome(this, null);
					WindowStyle = WindowStyle.None;

					// Icon source, in order: an already set `Icon`, then the file at
					// `OleClientAppIconPath` under the resource directory if it exists on disk,
					// then the icon associated with the executable `ExeDir` + `AppName` + `.exe`.
					if (Icon == null)
					{
						if (this.OleClientAppIconPath != null)
						{
							Uri theUri = new Uri(this.Engine.PathManager.ResourceAppDir + this.OleClientAppIconPath);
							if (System.IO.File.Exists(theUri.LocalPath) == true)
								Icon = BitmapFrame.Create(theUri);
						}
						
						if (Icon == null)
						{
							string fileName = string.Format("{0}{1}.exe", Talretec.Controls.Manager.PathManager.ExeDir, this.Engine.PathManager.AppName);
							System.Drawing.Icon ic = System.Drawing.Icon.ExtractAssociatedIcon(fileName);
							// Converts the GDI icon handle into a WPF `BitmapSource` at the icon's
							// own width and height.
							Icon = Imaging.CreateBitmapSourceFromHIcon(ic.Handle, new Int32Rect(0, 0, ic.Width, ic.Height), BitmapSizeOptions.FromEmptyOptions());
						}
					}

                    // The ids of the open workspaces are saved before they are all closed, so that
                    // `OpenSavedWorkspace` in the other branch can reopen them when OLE mode ends.
                    m_Workspacemanager.SaveOpeningWorkspacesId();
                    m_Workspacemanager.CloseAllWorkspaces();

				}
				else
				{
					if(this.IsFullScreen == false)
					{
						if(TitleBar != null) TitleBar.Visibility = Visibility.Visible;
                        if (MenuBar != null) MenuBar.Visibility = Visibility.Visible;
						if(ToolBoxPanel != null) ToolBoxPanel.Visibility = Visibility.Visible;
						if(ToolBarPanel != null) ToolBarPanel.Visibility = Visibility.Visible;
						if(StatusBarPanel != null) StatusBarPanel.Visibility = Visibility.Visible;
					}

					if(WindowChrome.GetWindowChrome(this) == null)
					{
						// Rebuilt chrome uses square corners and no glass frame. The 7-unit resize
						// border is set only for a resizable window; `SetChromeCaptionHeight`
						// recomputes border and caption on each state change.
						var wc = new WindowChrome();
						WindowChrome.SetWindowChrome(this, wc);

						WindowStyle = WindowStyle.None;
						ResizeMode = ResizeMode.CanResize;

						wc.CornerRadius = new CornerRadius(0);
						wc.GlassFrameThickness = new Thickness(0.0d);
						if (this.IsResizable == true)
							wc.ResizeBorderThickness = new Thickness(7);
					}
					
					IntPtr hwnd = GetHandle(true);
					NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE, NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE) & (~NativeMethods.WS_EX_APPWINDOW));

					// Clearing the icon undoes the icon chosen when OLE mode was entered, so the
					// next entry picks it again.
					Icon = null;

                    m_Workspacemanager.OpenSavedWorkspace();
				}
			}
		}
		
		/// <summary>
		/// OLE 크라이언트가 프레임 외부에 존재하는지 여부.
		/// </summary>
		public bool IsOleClientOutPlace
		{
			get;
			set;
		}

		/// <summary>
		/// IOleInPlace 인터페이스에 아직 진입하지 않았는지 여부.
		/// </summary>
		public bool IsOleOutPlace
		{
			get;
			set;
		}

		internal string OleClientAppIconPath
		{
			get;
			set;
		}

		public bool OleInPlaceVisibility
		{
			get { return (bool)GetValue(OleInPlaceVisibilityProperty); }
			set { SetValue(OleInPlaceVisibilityProperty, value); }
		}

		/// <summary>
		/// 메뉴 창.
		/// </summary>
		public FramePopupImpl FramePopup
		{
			get;
			set;
		}

		/// <summary>
		/// 타이틀 바 최소화 버튼 표시.
		/// </summary>
		public bool IsMinimizeButton
		{
			get { return (bool)GetValue(IsMinimizeButtonProperty); }
			set { SetValue(IsMinimizeButtonProperty, value); }
		}

		/// <summary>
		/// 타이틀 바 최대화 버튼 표시.
		/// </summary>
		public bool IsMaximizeButton
		{
			get { return (bool)GetValue(IsMaximizeButtonProperty); }
			set { SetValue(IsMaximizeButtonProperty, value); }
		}

		/// <summary>
		/// 마법사 스타일 여부.
		/// </summary>
		public bool IsEmptyStyle
		{
			get { return (bool)GetValue(IsEmptyStyleProperty); }
			set { SetValue(IsEmptyStyleProperty, value); }
		}

		/// <summary>
		/// 기본 실행 모드가 최대화 상태인지 여부.
		/// </summary>
		public bool IsDefaultMaximize { get; set; }

		/// <summary>
		/// 서브 프레임 모드 여부.
		/// </summary>
		public bool IsSubModalFrame
		{
			get;
			set;
		}


		/// <summary>
		/// 창 크기 조절 가능 여부.
		/// </summary>
		public bool IsResizable
		{
			get { return (bool)GetValue(IsResizableProperty); }
			set
			{
				// `ResizeMode` is kept in step only by this CLR setter, before the property value
				// is stored. `SetChromeCaptionHeight` and the `IsOleClient` setter read the stored
				// value to choose the resize border.
				if(value == true) this.ResizeMode = ResizeMode.CanResize;
				else this.ResizeMode = ResizeMode.NoResize;

				SetValue(IsResizableProperty, value);
			}
		}

		/// <summary>
		/// 프레임 테두리 표시 여부.
		/// </summary>
		public bool HasResizeBorder
		{
			get { return (bool)GetValue(HasResizeBorderProperty); }
			set { SetValue(HasResizeBorderProperty, value); }
		}

		public bool IsEmbeddingStyle
		{
			get; set;
		}

		#endregion
		
		#region Constructors
		
		static FrameWindowImpl()
		{
			// Points the default style key at this type, so the theme style for `FrameWindowImpl`
			// supplies the template that holds the `PART_` elements looked up in
			// `OnApplyTemplate`.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FrameWindowImpl), new FrameworkPropertyMetadata(typeof(FrameWindowImpl)));
		}

		/// <summary>
		/// 기본 생성자.
		/// </summary>
		public FrameWindowImpl(Engine engine)
		{
			// The window starts borderless and resizable, and is marked to open maximised by
			// default. `InputManager.Current` is shared by every window on the UI thread, so the
			// handler registered here sees all of their input and filters for this frame itself.
			this.Engine = engine;
			this.WindowStyle = WindowStyle.None;
			this.ResizeMode = ResizeMode.CanResize;
			this.IsDefaultMaximize = true;

			this.SourceInitialized += new EventHandler(FrameWindowImpl_SourceInitialized);
			this.SizeChanged += new SizeChangedEventHandler(FrameWindowImpl_SizeChanged);
			this.LocationChanged += new EventHandler(FrameWindowImpl_LocationChanged);

			this.PreviewDragOver += new DragEventHandler(FrameWindowImpl_PreviewDragOver);
			this.PreviewKeyDown += new KeyEventHandler(FrameWindowImpl_PreviewKeyDown);			
			this.PreviewMouseMove += new MouseEventHandler(FrameWindowImpl_PreviewMouseMove);

			InputManager.Current.PostProcessInput += new ProcessInputEventHandler(InputManager_PostProcessInput);
		}

		void Workspacemanager_EdgeDrag(object sender, MouseEventArgs e)
		{
			// Each drag step sets X to the start offset plus the workspace's delta. For example,
			// an offset of 240 and a delta of -30 puts the preview line at 210.
			Workspace ws = sender as Workspace;
			workspaceEdgeDragPosition.X = workspaceOffset + ws.GetDelta();

		}

		void Workspacemanager_EdgeDragStart(object sender, MouseEventArgs e)
		{

			Workspace ws = sender as Workspace;

			// The border is aligned to the side the workspace docks on, then shown. `UpdateLayout`
			// on both elements brings `ActualWidth` and `TranslatePoint` up to date before they
			// are read.
			if (ws.IsLeftDocking())
				partWorkspaceEdgeDragBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			else
				partWorkspaceEdgeDragBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;


			partWorkspaceEdgeDragBorder.Visibility = Visibility.Visible;
			partWorkspaceEdgeDragBorder.UpdateLayout();
			ws.GetNativeImpl().UpdateLayout();

			Point workspaceTopLeft = new Point(0, 0);
			// For a left-docked workspace, the reference point is its right edge less the border's
			// width. For example, with an actual width of 300 and a border width of 4 it is (296,
			// 0); otherwise it is the top-left corner.
			if (ws.IsLeftDocking())
			{
				workspaceTopLeft.X = ws.GetNativeImpl().ActualWidth - partWorkspaceEdgeDragBorder.Width;
			}

			// The point is mapped into the border's own coordinates. Its X becomes both the stored
			// offset and the line's initial position.
			Point borderPoint = ws.GetNativeImpl().TranslatePoint(workspaceTopLeft, partWorkspaceEdgeDragBorder);

			workspaceOffset = borderPoint.X;
			workspaceEdgeDragPosition.X = workspaceOffset;
		}

		void Workspacemanager_EdgeDragEnd(object sender, MouseEventArgs e)
		{
			// Hides the line and resets the transform, so the next drag start begins from a clean
			// position.
			partWorkspaceEdgeDragBorder.Visibility = Visibility.Collapsed;
			workspaceEdgeDragPosition.X = 0;
		}

		private void FrameWindowImpl_PreviewDragOver(object sender, DragEventArgs e)
		{
			// While a modal dialog runs on this thread, `ComponentDispatcher.IsThreadModal` is
			// true and every drag over the frame is refused.
			if(ComponentDispatcher.IsThreadModal == true)
			{
				e.Effects = DragDropEffects.None;
				e.Handled = true;
			}
			
			this.CancelDragDropText(e);
		}
		
		protected override void OnPreviewDragLeave(DragEventArgs e)
		{
			base.OnPreviewDragLeave(e);
			this.CancelDragDropText(e);
		}

		/// <summary>
		/// While a mouse button is down, any drag payload that converts to a string is refused. It
		/// is called on both drag-over and drag-leave, so text cannot be dropped anywhere on the
		/// frame through these routes.
		/// </summary>
		private void CancelDragDropText(DragEventArgs e)
		{
			if (Talretec.Util.MouseUtil.IsMouseButtonDown() == true)
			{
				var data = e.Data.GetData(typeof(string)) as string;
				if (data != null)
				{
					e.Effects = DragDropEffects.None;
					e.Handled = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// There is no finalizer, so cleanup happens only through this explicit call.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		/// <summary>
		/// A repeat call returns at once. The first call detaches every handler, drops references
		/// to parts, chrome elements and callbacks, clears the `Launcher` property and removes the
		/// keyboard hook.
		/// </summary>
		void Dispose(bool disposing)
		{
			if(this.disposed == true) return;

			if(disposing == true)
			{
				this.UnregisterEvent();
				this.partNotificationClose = null;
				this.partMainPanel = null;
				this.partWorkspacePanel = null;
				this.partTitleMenuBarPanel = null;
				this.partOleZone = null;
				this.PartLauncherHolder = null;

				this.GetFloatingToolbars = null;
				this.GetFloatingWorkspaces = null;

				this.fullScreenTitleBar = null;
				this.titleBar = null;
				this.menuBar = null;
				this.toolBoxPanel = null;
				this.toolBarPanel = null;
				this.statusBarPanel = null;
				this.leftPanel = null;
				this.rightPanel = null;
				this.centerPanel = null;
				this.Launcher = null;

				this.FramePopup = null;

				this.automationPeer = null;
				
				this.hitTestResultList.Clear();
				this.hitTestResultList = null;
				hitTestCallback = null;
				hitTestFilterCallback = null;

				this.Icon = null;
				this.m_Workspacemanager = null;

                this.SetWinKeyUnHook();
			}

			this.disposed = true;
		}

		/// <summary>
		/// 이벤트 등록 해제.
		/// </summary>
		private void UnregisterEvent()
		{
			this.SourceInitialized -= new EventHandler(FrameWindowImpl_SourceInitialized);
			this.SizeChanged -= new SizeChangedEventHandler(FrameWindowImpl_SizeChanged);
			this.LocationChanged -= new EventHandler(FrameWindowImpl_LocationChanged);

			this.PreviewDragOver -= new DragEventHandler(FrameWindowImpl_PreviewDragOver);
			this.PreviewKeyDown -= new KeyEventHandler(FrameWindowImpl_PreviewKeyDown);
			this.PreviewMouseMove -= new MouseEventHandler(FrameWindowImpl_PreviewMouseMove);

			if (IgnoreTaskbarOnMaximize)
				this.StateChanged -= FrameWindowImpl_StateChanged;

			if(this.partLauncherHolder != null)
			{
				this.partLauncherHolder.IsVisibleChanged -= partLauncherHolder_IsVisibleChanged;
			}
			if(this.partNotificationClose != null)
			{
				this.partNotificationClose.Click -= new RoutedEventHandler(partNotificationClose_Click);
			}

			if(this.partTitleMenuBarPanel != null)
			{
				partTitleMenuBarPanel.SizeChanged -= new SizeChangedEventHandler(partTitleMenuBarPanel_SizeChanged);

				if (IgnoreTaskbarOnMaximize)
					this.partTitleMenuBarPanel.MouseLeftButtonDown -= PartTitleMenuBarPanel_MouseLeftButtonDown;
			}

			InputManager.Current.PostProcessInput -= new ProcessInputEventHandler(InputManager_PostProcessInput);

			this.LauncherVisibilityChanged.Dispose();
			this.IsFullScreenChanged.Dispose();
			this.CloseDoc.Dispose();
			this.WindowMessageProc.Dispose();
			this.FocusedOnEditingView.Dispose();
            this.FramePostProcessInput.Dispose();
            this.IsPostProcessInputWnd.Dispose();

			// Needs the manager set by `SetWorkspaceManager`.
			m_Workspacemanager.EdgeDrag -= Workspacemanager_EdgeDrag;
			m_Workspacemanager.EdgeDragStart -= Workspacemanager_EdgeDragStart;
			m_Workspacemanager.EdgeDragEnd -= Workspacemanager_EdgeDragEnd;

		}

		private void partTitleMenuBarPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The caption height follows the title bar's measured height, so it is recomputed
			// whenever the title/menu panel resizes. In full screen and embedding mode the caption
			// is left alone here.
			if(this.IsFullScreen == false && this.IsEmbeddingStyle == false) this.SetChromeCaptionHeight(this.WindowState);
		}

		#region Overrides

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			// The peer is created once with the engine and then reused for every request.
			if(this.automationPeer == null)
				this.automationPeer = new FrameWindowImplAutomationPeer(this, this.Engine);

			return this.automationPeer;
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			// `base.OnSourceInitialized` raises `SourceInitialized`, so
			// `FrameWindowImpl_SourceInitialized` has already installed the message hook before
			// the code below runs.
			base.OnSourceInitialized(e);

			var windowHandle = this.GetHandle(true);
			var windowHandleOwner = IntPtr.Zero;

			// With no WPF owner, the native owner is read through `GW_OWNER`. This covers frames
			// owned by a non-WPF window through interop.
			if(this.Owner == null)
			{
				windowHandleOwner = NativeMethods.GetWindow(windowHandle, NativeMethods.GW_OWNER);
			}

			if(this.Owner != null || windowHandleOwner != IntPtr.Zero)
			{
				if(this.isCenterFromOwner == true)
				{
					this.WindowState = WindowState.Normal;
					CoordinateUtil.MoveToCenter(this);
				}
			}

			// Only a saved Maximized state for the key "Frame" is restored. Any other saved state
			// leaves the window's current state untouched.
			WindowState? st = this.Engine.RecentManager.GetFrameState("Frame");
			if(st.HasValue == true && st.Value == WindowState.Maximized)
			{
				this.WindowState = st.Value;
			}
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			WindowInteropHelper window = new WindowInteropHelper(this);
			// When a title button is disabled, its system-menu entry is removed by position:
			// position 4 for the maximise flag, position 3 for the minimise flag.
			IntPtr systemMenuHandle = NativeMethods.GetSystemMenu(window.Handle, false);
			if(!IsMaximizeButton)
			{
				NativeMethods.RemoveMenu(systemMenuHandle, 4, NativeMethods.MF_BYPOSITION);
			}

			if(!IsMinimizeButton)
			{
				NativeMethods.RemoveMenu(systemMenuHandle, 3, NativeMethods.MF_BYPOSITION);
			}

            var hwnd = this.GetHandle(true);
            // Clears `WS_EX_APPWINDOW` so the frame does not force its own taskbar button in
            // normal mode. The `IsOleClient` setter sets the bit again when OLE mode is entered.
            NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE, NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_EXSTYLE) & (~NativeMethods.WS_EX_APPWINDOW));

			partOleZone = this.GetTemplateChild("OleZone") as FrameworkElement;

			partMainPanel = this.GetTemplateChild("PART_MainPanel") as Grid;
			partWorkspacePanel = this.GetTemplateChild("PART_WorkspacePanel") as DockPanel;

			// The side and centre panels are added in the order left, right, centre, each with its
			// dock side, and only here. Applying the template again would add them to the new dock
			// panel.
			if(partWorkspacePanel != null)
			{
				if(LeftPanel != null)
				{
					DockPanel.SetDock(LeftPanel, Dock.Left);
					partWorkspacePanel.Children.Add(LeftPanel);
				}
				if(RightPanel != null)
				{
					DockPanel.SetDock(RightPanel, Dock.Right);
					partWorkspacePanel.Children.Add(RightPanel);
				}
				if(CenterPanel != null)
				{
					DockPanel.SetDock(CenterPanel, Dock.Top);
					partWorkspacePanel.Children.Add(CenterPanel);
				}
			}

			partTitleMenuBarPanel = this.GetTemplateChild("PART_TitleMenuBarPanel") as Grid;
			if(partTitleMenuBarPanel != null)
			{
				partTitleMenuBarPanel.SizeChanged += new SizeChangedEventHandler(partTitleMenuBarPanel_SizeChanged);

				if(FullScreenTitleBar != null)
				{
					Grid.SetRow(FullScreenTitleBar, 0);
					partTitleMenuBarPanel.Children.Add(FullScreenTitleBar);
				}
			}

			// Runs after both template grids are resolved, because `AttachMainParts` returns
			// without doing anything if either is null.
			AttachMainParts();

			this.partLauncherHolder = this.GetTemplateChild("PART_LauncherHolder") as ContentControl;

			// The handler is subscribed before the buffered visibility is applied, so the
			// `MinWidth` adjustment and `LauncherVisibilityChanged` follow the launcher's state
			// from the start.
			this.partLauncherHolder.IsVisibleChanged += new DependencyPropertyChangedEventHandler(partLauncherHolder_IsVisibleChanged);
			this.partLauncherHolder.Visibility = this.launcherVisibility;
			this.PartLauncherHolder = this.GetTemplateChild("PART_LauncherHolder") as ContentControl;

			this.partNotificationClose = this.GetTemplateChild("PART_NotificationClose") as TitleButtonImpl;
			if(this.partNotificationClose != null)
				this.partNotificationClose.Click += new RoutedEventHandler(partNotificationClose_Click);

			// `PART_WSResizePreviewLine` starts collapsed and never takes hit tests, so it does
			// not intercept the mouse during an edge drag. It is driven only through
			// `workspaceEdgeDragPosition`.
			partWorkspaceEdgeDragBorder = this.Template.FindName("PART_WSResizePreviewLine", this) as System.Windows.Controls.Border;
			
			if(this.workspaceEdgeDragPosition != null)
			{
				partWorkspaceEdgeDragBorder.Visibility = Visibility.Collapsed;
				partWorkspaceEdgeDragBorder.RenderTransform = this.workspaceEdgeDragPosition;
				partWorkspaceEdgeDragBorder.IsHitTestVisible = false;
			}

            // The maximise-without-chrome behaviour is wired here. That is why
            // `IgnoreTaskbarOnMaximize` must be set before the template is applied for it to take
            // effect.
            if (IgnoreTaskbarOnMaximize)
			{
				StateChanged += FrameWindowImpl_StateChanged;
				if (partTitleMenuBarPanel != null)
					this.partTitleMenuBarPanel.MouseLeftButtonDown += PartTitleMenuBarPanel_MouseLeftButtonDown;
            }
		}

		/// <summary>
		/// 주요 컴포넌트들을 부착한다.
		/// </summary>
		public void AttachMainParts()
		{
			// Each element is added only when it is non-null and not already a child, so repeat
			// calls and calls after `DetachMainParts` do not add duplicates. Title bar and menu go
			// into rows 1 and 2 of the title grid. Toolbox, toolbar and status bar go into rows 1,
			// 2 and 7 of the main grid, spanning five columns from column 0.
			if(this.partMainPanel == null || this.partTitleMenuBarPanel == null) return;

			if(this.TitleBar != null && this.partTitleMenuBarPanel.Children.Contains(this.TitleBar) == false)
			{
				Grid.SetRow(this.TitleBar, 1);
				this.partTitleMenuBarPanel.Children.Add(this.TitleBar);
			}

			if(this.MenuBar != null && this.partTitleMenuBarPanel.Children.Contains(this.MenuBar) == false)
			{
				Grid.SetRow(this.MenuBar, 2);
				this.partTitleMenuBarPanel.Children.Add(this.MenuBar);
			}

			if(this.ToolBoxPanel != null && this.partMainPanel.Children.Contains(this.ToolBoxPanel) == false)
			{
				Grid.SetRow(this.ToolBoxPanel, 1);
				Grid.SetColumn(this.ToolBoxPanel, 0);
				Grid.SetColumnSpan(this.ToolBoxPanel, 5);
				this.partMainPanel.Children.Add(this.ToolBoxPanel);
			}

			if(this.ToolBarPanel != null && this.partMainPanel.Children.Contains(this.ToolBarPanel) == false)
			{
				Grid.SetRow(this.ToolBarPanel, 2);
				Grid.SetColumn(this.ToolBarPanel, 0);
				Grid.SetColumnSpan(this.ToolBarPanel, 5);
				this.partMainPanel.Children.Add(this.ToolBarPanel);
			}

			if (this.StatusBarPanel != null && this.partMainPanel.Children.Contains(this.StatusBarPanel) == false)
			{
				Grid.SetRow(this.StatusBarPanel, 7);
				Grid.SetColumn(this.StatusBarPanel, 0);
				Grid.SetColumnSpan(this.StatusBarPanel, 5);
				this.partMainPanel.Children.Add(this.StatusBarPanel);
			}
		}

		/// <summary>
		/// 주요 컴포넌트들의 부작을 해제한다.
		/// </summary>
		public void DetachMainParts(bool excludeStatusBarPanel=false)
		{
			// Only removes the elements from their grids. Properties, bindings and navigation
			// settings are kept, so `AttachMainParts` can put the same elements back. The
			// full-screen title bar and the dock panels are untouched.
			if(this.partTitleMenuBarPanel != null)
			{
				if(this.TitleBar != null && this.partTitleMenuBarPanel.Children.Contains(this.TitleBar))
				{
					this.partTitleMenuBarPanel.Children.Remove(this.TitleBar);
				}

				if(this.MenuBar != null && this.partTitleMenuBarPanel.Children.Contains(this.MenuBar))
				{
					this.partTitleMenuBarPanel.Children.Remove(this.MenuBar);
				}
			}

			if(this.partMainPanel != null)
			{
				if(this.ToolBoxPanel != null && this.partMainPanel.Children.Contains(this.ToolBoxPanel))
				{
					this.partMainPanel.Children.Remove(this.ToolBoxPanel);
				}

				if(this.ToolBarPanel != null && this.partMainPanel.Children.Contains(this.ToolBarPanel))
				{
					this.partMainPanel.Children.Remove(this.ToolBarPanel);
				}

				if (excludeStatusBarPanel == false &&
					this.StatusBarPanel != null && this.partMainPanel.Children.Contains(this.StatusBarPanel))
				{
					this.partMainPanel.Children.Remove(this.StatusBarPanel);
				}
			}
		}

		protected override void OnStateChanged(EventArgs e)
		{
			base.OnStateChanged(e);

			// Coming out of a minimised state, the editing view is asked to take focus again
			// through `FocusedOnEditingView`, with null arguments.
			if(this.OldWindowState == WindowState.Minimized)
			{
				if(this.FocusedOnEditingView != null)
				{
					this.FocusedOnEditingView(this, null);
				}
			}

			// Leaving Maximized for any state also clears `IsFullScreen`, so full screen can only
			// persist while the window is maximised. Both paths recompute the chrome for the new
			// state.
			if(this.WindowState == WindowState.Maximized)
			{
				this.SetChromeCaptionHeight(this.WindowState);
			}
			else
			{
				this.OldWindowState = this.WindowState;
				this.IsFullScreen = false;
				this.SetChromeCaptionHeight(this.WindowState);
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// `GetHandle(false)` does not create a handle, so a window that was never shown closes
			// directly. A live window closes in two passes: the first is cancelled and raises
			// `NotifyClose`, and the second happens once `isReadyClose` has been set.
			bool handleValid = this.GetHandle(false) != IntPtr.Zero;
			if(handleValid && !this.isReadyClose)
			{
				e.Cancel = true;
				this.OnNotifyClose(this);
			}
			else
			{
				// The flag is reset before the base call, so any later close again goes through
				// the notification first.
				this.isReadyClose = false;
				base.OnClosing(e);

				// The global input handler is detached only when no Closing handler cancelled.
				if(!e.Cancel)
					InputManager.Current.PostProcessInput -= new ProcessInputEventHandler(InputManager_PostProcessInput);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			if(this.sourceHook != null)
			{
				// `GetHandle` returns the cached handle here. The hook is removed only if the
				// `HwndSource` still exists, and the field is cleared so the hook is not removed
				// twice.
				var windowHandle = this.GetHandle(true);
				var source = HwndSource.FromHwnd(windowHandle);
				if(source != null) source.RemoveHook(sourceHook);
				this.sourceHook = null;
			}
			base.OnClosed(e);
		}

		#endregion

		private void OnNotifyClose(FrameWindowImpl frameWindowImpl)
		{
			var handler = this.NotifyClose;
			if(handler != null)
				handler(frameWindowImpl, EventArgs.Empty);
		}

		private static void OnFullScreenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// WPF calls this only when the value actually changes, so `IsFullScreenChanged` fires
			// once per real transition.
			FrameWindowImpl frameWindow = (FrameWindowImpl)d;

			var handler = frameWindow.IsFullScreenChanged;
			if(handler != null)
			{
				handler(frameWindow, e);
			}
		}

		private void FrameWindowImpl_LocationChanged(object sender, EventArgs e)
		{
			// Moving or resizing the frame closes the error tooltip of the focused editor and, for
			// a compat window, all of that window's tooltips, since they sit at fixed screen
			// positions.
			this.CheckToolTipClosed();

            if (this.Engine.FrameSite.CurrentFrame != null && this.Engine.CompatManager.IsCompatWindow(this.Engine.FrameSite.CurrentFrame) == true)
            {
                this.Engine.CompatManager.CloseAllToolTip(this.Engine.FrameSite.CurrentFrame);
            }
		}

		private void FrameWindowImpl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			this.CheckToolTipClosed();
            if (this.Engine.FrameSite.CurrentFrame != null && this.Engine.CompatManager.IsCompatWindow(this.Engine.FrameSite.CurrentFrame) == true)
            {
                this.Engine.CompatManager.CloseAllToolTip(this.Engine.FrameSite.CurrentFrame);
            }

            // Passes the size change to the workspace manager. The manager must already be set.
            m_Workspacemanager.ResizeWorkspace(e);
		}

		private void FrameWindowImpl_SourceInitialized(object sender, EventArgs e)
		{
			// The hook is installed once per window, even if the event were raised again.
			if(this.sourceHook == null)
			{
				this.sourceHook = new HwndSourceHook(this.WindowProc);

				var hwnd = this.GetHandle(true);
				var source = HwndSource.FromHwnd(hwnd);
				source.AddHook(sourceHook);
			}
		}

		#region Commands Event Handlers
				
		private void partLauncherHolder_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var handler = this.LauncherVisibilityChanged;

			// `MinWidth` is 300 with the launcher collapsed and 600 with it visible. A Hidden
			// holder leaves the current value. The holder's `Visibility`, not the `IsVisible`
			// value passed in, decides.
			if(partLauncherHolder.Visibility == System.Windows.Visibility.Collapsed)
			{
				this.MinWidth = 300;
			}
			else if(partLauncherHolder.Visibility == System.Windows.Visibility.Visible)
			{
				this.MinWidth = 600;
			}

			if(handler != null) handler(this, e);
		}

		private void partNotificationClose_Click(object sender, RoutedEventArgs e)
		{
			// Goes through the CLR setter, so the empty string also collapses the notification
			// panel.
			this.Notification = "";
		}

		private void FrameWindowImpl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Any key resets the user-input idle timer in the log manager.
			this.Engine.LogManager.RestartUserInputCheckingTimer();

			if(this.IsFullScreen == true)
			{
				// In full screen, Escape closes an open frame popup and is consumed. A Win key
				// press installs the low-level hook, which removes itself when Win is released.
				// `FramePopup` must be non-null in full screen.
				if(e.Key == Key.Escape && this.FramePopup.IsOpen == true)
				{
					this.ToggleFramePopup();
					e.Handled = true;
					return;
				}
				else if(e.Key == Key.LWin || e.Key == Key.RWin)
				{
					SetWinKeyHook();
				}
			}
		}

		private void FrameWindowImpl_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			this.Engine.LogManager.RestartUserInputCheckingTimer();
		}

		#endregion

		#region Private Methods

		#region Public Methods

		/// <summary>
		/// 프레임 매니저 등록.
		/// </summary>
        public void SetWorkspaceManager(Talretec.Controls.Manager.WorkspaceManager workspaceManager)
		{
            // Each call subscribes the edge-drag handlers on the manager passed in.
            // `UnregisterEvent` removes them only from the manager held at that time.
            m_Workspacemanager = workspaceManager;
			m_Workspacemanager.EdgeDrag += Workspacemanager_EdgeDrag;
			m_Workspacemanager.EdgeDragStart += Workspacemanager_EdgeDragStart;
			m_Workspacemanager.EdgeDragEnd += Workspacemanager_EdgeDragEnd;
			
		}

		/// <summary>
		/// 윈도우 핸들 반환.
		/// </summary>
		public IntPtr GetHandle(bool ensureHandle = true)
		{
			// A handle is asked for only while the cache is zero. With `ensureHandle` false and no
			// window yet, zero is returned and also cached, so the next call asks again.
			// `EnsureHandle` creates the window handle without showing the window.
			if(this.windowHandle == IntPtr.Zero)
			{
				var windowHandle = new WindowInteropHelper(this).Handle;
				if(windowHandle == IntPtr.Zero)
				{
					if(ensureHandle == true)
						windowHandle = new WindowInteropHelper(this).EnsureHandle();
				}

				this.windowHandle = windowHandle;
			}

			return this.windowHandle;
		}

		/// <summary>
		/// 도구 패널 표시 상태 반환.
		/// </summary>
		public bool ToggleToolPanel()
		{
			// Flips the expanded flag and applies it to the popup's toolbox in full screen, or to
			// the frame's own toolbox otherwise. The result is saved through `RecentManager` and
			// returned; for example, expanded true becomes false, the box collapses, and false is
			// saved and returned.
			this.ToolPanelIsExpanded = !this.ToolPanelIsExpanded;

			if(this.IsFullScreen == true)
			{
				this.AnimateToolBox(this.FramePopup.ToolBoxPanel, this.ToolPanelIsExpanded);
			}
			else
			{
				this.AnimateToolBox(this.ToolBoxPanel, this.ToolPanelIsExpanded);
			}

            this.Engine.RecentManager.SetToolBoxPanelVisibility(this.ToolPanelIsExpanded);
			return this.ToolPanelIsExpanded;
		}

		public void ShowToolBoxPanel(bool visible)
		{
			// Same as `ToggleToolPanel` with an explicit state, but the choice is not saved
			// through `RecentManager`.
			if(visible == true) this.ToolPanelIsExpanded = true;
			else this.ToolPanelIsExpanded = false;

			if(this.IsFullScreen == true)
			{
				this.AnimateToolBox(this.FramePopup.ToolBoxPanel, visible);
			}
			else
			{
				this.AnimateToolBox(this.ToolBoxPanel, visible);
			}
		}
		
		/// <summary>
		/// 에디터 뷰 포커싱.
		/// </summary>
		public void FocusEditingView(RoutedEventArgs args)
		{
			// Raises `FocusedOnEditingView` on demand, passing the caller's arguments.
			if(this.FocusedOnEditingView != null)
				this.FocusedOnEditingView(this, args);
		}

		public void DocumentClose()
		{
			// Raises `CloseDoc` with null event arguments, so handlers must not read them.
			if(this.CloseDoc != null)
				this.CloseDoc(this, null);
		}

		/// <summary>
		/// 창을 최소화 한다.
		/// </summary>
		public void Minimize()
		{
            this.WindowState = WindowState.Minimized;
		}
		
		/// <summary>
		/// 창을 일반 상태로 한다.
		/// </summary>
		public void Normalize()
		{
			// From a minimised state the window is set to Normal; every path ends in Normal, which
			// `OnStateChanged` then handles.
			if(this.WindowState == WindowState.Minimized)
				this.WindowState = WindowState.Normal;
			this.WindowState = WindowState.Normal;
		}

		/// <summary>
		/// 창을 원 상태로 되돌린다. (복원)
		/// </summary>
		public void RestoreState()
		{
			this.WindowState = WindowState.Normal;
		}

		/// <summary>
		/// 창을 최대화 한다.
		/// </summary>
		public void Maximize()
		{
			this.WindowState = WindowState.Maximized;
		}

		/// <summary>
		/// 창 상태 변경.
		/// </summary>
		public void ToggleWindowState()
		{
			// Switches only between Maximized and Normal; a minimised window is left as it is.
			if(this.WindowState == WindowState.Maximized)
			{
				this.WindowState = WindowState.Normal;
			}
			else if(this.WindowState == WindowState.Normal)
			{
				this.WindowState = WindowState.Maximized;
			}
		}

		public void ToggleFramePopup()
		{
			// A second call closes the popup. Opening puts it at the top-left of the working area
			// when maximised, otherwise at the window's `Left`/`Top`, as wide as the window.
			// `StaysOpen` false lets the popup close itself when the user clicks outside it.
			if(this.FramePopup.IsOpen == true)
			{
				this.FramePopup.IsOpen = false;
				return;
			}

			double x = 0;
			double y = 0;

			if(this.WindowState == WindowState.Maximized)
			{
				Rect bounds = CoordinateUtil.GetWorkingRect(this);
				x = bounds.Left;
				y = bounds.Top;

				this.FramePopup.Width = this.ActualWidth;
			}
			else
			{
				x = this.Left;
				y = this.Top;

				this.FramePopup.Width = this.ActualWidth;
			}

			this.FramePopup.HorizontalOffset = x;
			this.FramePopup.VerticalOffset = y;

			this.FramePopup.IsOpen = true;
			this.FramePopup.StaysOpen = false;
		}

		public void OpenFramePopup()
		{
			// Acts only in full screen with a popup present, and opens it only when its `IsShow`
			// is false.
			if(this.IsFullScreen == false) return;
			if(this.FramePopup == null) return;

			if(this.FramePopup.IsShow == false)
			{
				this.ToggleFramePopup();
			}
		}

		public void CloseFramePopup()
		{
			// Acts only in full screen, and closes the popup only when it is open.
			if(this.IsFullScreen == false) return;
			if(this.FramePopup == null) return;

			if(this.FramePopup.IsOpen == true)
			{
				this.ToggleFramePopup();
			}
		}

		public void SetOleInPlace(bool set)
		{
			// While in place, the fold and close-document items of a `MenuBarImpl` menu are
			// hidden. Any other kind of menu only gets the flag set.
			this.OleInPlaceVisibility = set;

			if(this.MenuBar is MenuBarImpl)
			{
				if(set == true)
				{
                    ((MenuBarImpl)this.MenuBar).FoldVisibility = Visibility.Collapsed;
					((MenuBarImpl)this.MenuBar).CloseDocVisibility = Visibility.Collapsed;
                }
                else
				{
                    ((MenuBarImpl)this.MenuBar).FoldVisibility = Visibility.Visible;
                    ((MenuBarImpl)this.MenuBar).CloseDocVisibility = Visibility.Visible;
				}
			}
		}

		public void SetChromeCaptionHeight(WindowState windowState)
		{
			// Nothing happens without chrome, for example in OLE-client mode. Maximised removes
			// the resize border. The caption is zero in full screen or embedding style, otherwise
			// the title bar's height once it has been measured.
			WindowChrome chrome = WindowChrome.GetWindowChrome(this);

			if(chrome != null)
			{
				if(windowState == WindowState.Maximized)
				{
					chrome.ResizeBorderThickness = new Thickness(0, 0, 0, 0);
					if(this.IsFullScreen == true || this.IsEmbeddingStyle == true)
					{
						chrome.CaptionHeight = 0;
					}
					else
					{
						if(this.TitleBar != null && TitleBar.ActualHeight > 0)
							chrome.CaptionHeight = TitleBar.ActualHeight;
					}
				}
				else
				{
					// In a non-maximised state the resize border is 7 on each side if resizable,
					// else 0. The caption is the title bar height minus the top border converted
					// from pixels; for example, a 32-unit bar whose border converts to 7 gives 25.
					// A zero or negative result leaves the caption unchanged.
					chrome.ResizeBorderThickness = new Thickness(0, 0, 0, 0);
					if(this.IsResizable == true)
						chrome.ResizeBorderThickness = new Thickness(7, 7, 7, 7);

					if(this.TitleBar != null && TitleBar.ActualHeight != 0.0)
					{
						if(0 < TitleBar.ActualHeight - CoordinateUtil.PixelToDip(chrome.ResizeBorderThickness.Top, false))
							chrome.CaptionHeight = TitleBar.ActualHeight - CoordinateUtil.PixelToDip(chrome.ResizeBorderThickness.Top, false);
					}
				}
			}		
		}

        public bool IgnoreTaskbarOnMaximize
        {
			// Setting is ignored once the window has loaded, because the handlers it controls are
			// subscribed in `OnApplyTemplate`. While true, `WindowProc` leaves `WM_GETMINMAXINFO`
			// to default processing.
			private get { return ignoreTaskbarOnMaximize; }
            set
            {
                if (this.IsLoaded == false)
                    ignoreTaskbarOnMaximize = value;
            }
        }

		void FrameWindowImpl_StateChanged(object sender, EventArgs e)
		{
			// On maximise the current chrome is stashed and removed. On any other state, including
			// Minimized, the stashed chrome is restored if there is one.
			if(WindowState == WindowState.Maximized)
			{
				this.prevMaximzeChrome = WindowChrome.GetWindowChrome(this);
				WindowChrome.SetWindowChrome(this, null);
			}
            else if (this.prevMaximzeChrome != null)
			{
				WindowChrome.SetWindowChrome(this, this.prevMaximzeChrome);
			}
		}

		void PartTitleMenuBarPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
            // With the chrome removed there is no caption area to restore on double-click, so a
            // double-click on the title/menu panel of a maximised window calls `Normalize`.
            if (WindowState == WindowState.Maximized && e.ClickCount == 2)
            {
                Normalize();
            }
		}

        /// <summary>
        /// Chrome stashed by `FrameWindowImpl_StateChanged` while maximised; it is kept after
        /// restore and overwritten at the next maximise.
        /// </summary>
        private WindowChrome prevMaximzeChrome;
		private bool ignoreTaskbarOnMaximize = false;

		void SetMinMaxSize(IntPtr hwnd, IntPtr lParam)
		{
			// Maximised position and size come from the nearest monitor's work area, relative to
			// the monitor's origin. For example, a 1920×1080 monitor with a 40-pixel bottom
			// taskbar gives position (0,0) and size 1920×1040; a 60-pixel left taskbar gives
			// (60,0) and 1860×1080.
			IntPtr monitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

			MONITORINFO monitorInfo = new MONITORINFO();
			NativeMethods.GetMonitorInfo(monitor, monitorInfo);

			MINMAXINFO minMaxInfo = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));


			RECT rcWorkArea = monitorInfo.rcWork;
			RECT rcMonitorArea = monitorInfo.rcMonitor;
			minMaxInfo.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
			minMaxInfo.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
			minMaxInfo.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
			minMaxInfo.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);

			// The minimum tracking size is `MinWidth`/`MinHeight` converted from
			// device-independent units to pixels. This lets Windows enforce the launcher-dependent
			// `MinWidth` during resizing.
			minMaxInfo.ptMinTrackSize.x = (int)CoordinateUtil.DipToPixel(MinWidth, true);
			minMaxInfo.ptMinTrackSize.y = (int)CoordinateUtil.DipToPixel(MinHeight, false);


			// The taskbar rectangle is checked only when it lies entirely within this monitor. An
			// auto-hidden taskbar then has one pixel taken off the maximised area on its edge,
			// leaving a one-pixel strip there uncovered.
			IntPtr taskBarWindow = NativeMethods.FindWindow("Shell_TrayWnd", null);
			APPBARDATA data = new APPBARDATA();

			data.cbSize = Marshal.SizeOf(data);
			data.hWnd = taskBarWindow;

			NativeMethods.SHAppBarMessage(NativeMethods.ABM_GETTASKBARPOS, ref data);

      
			if (rcMonitorArea.left <= data.rc.left && data.rc.right <= rcMonitorArea.right &&
				rcMonitorArea.top <= data.rc.top && data.rc.bottom <= rcMonitorArea.bottom)
			{
				bool taskbarHasAutoHide = System.Convert.ToBoolean(NativeMethods.SHAppBarMessage(NativeMethods.ABM_GETSTATE, ref data));
				if (taskbarHasAutoHide)
				{
                    switch (data.uEdge)
                    {
                        case (int)NativeMethods.ABE_LEFT:
                            minMaxInfo.ptMaxPosition.x += 1;
                            minMaxInfo.ptMaxSize.x -= 1;
                            break;
                        case (int)NativeMethods.ABE_RIGHT:
                            minMaxInfo.ptMaxSize.x -= 1;
                            break;
                        case (int)NativeMethods.ABE_BOTTOM:
                            minMaxInfo.ptMaxSize.y -= 1;
                            break;
                        case (int)NativeMethods.ABE_TOP:
                            minMaxInfo.ptMaxPosition.y += 1;
                            minMaxInfo.ptMaxSize.y -= 1;
                            break;
                    }
                }
			}

			// Setting the maximum tracking size equal to the maximised size stops a drag-resize
			// from growing the window past the work area. The changed structure is then written
			// back into `lParam`.
			minMaxInfo.ptMaxTrackSize.x = minMaxInfo.ptMaxSize.x;
			minMaxInfo.ptMaxTrackSize.y = minMaxInfo.ptMaxSize.y;

			Marshal.StructureToPtr(minMaxInfo, lParam, true);
		}

		/// <summary>
		/// 윈도우 메시지 처리.
		/// 닷넷에서 아직 지원되지 않는 메시지 핸들링에 사용..
		/// </summary>
		IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			switch (msg)
			{
				// `WM_GETMINMAXINFO` is answered here unless `IgnoreTaskbarOnMaximize` is set. It
				// is then still passed on to `WindowMessageProc`.
				case NativeMethods.WM_GETMINMAXINFO:
					if (!IgnoreTaskbarOnMaximize)
					{
						this.SetMinMaxSize(hwnd, lParam);
						handled = true;
					}
					break;
			}

			// With a subscriber, its `Handled` and `Result` are returned for every message.
			// Without one, the hook returns zero, and `handled` is true only after the min/max
			// handling.
			if(this.WindowMessageProc != null)
			{
				WindowMessageEventArgs args = new WindowMessageEventArgs(hwnd, msg, wParam, lParam, ref handled);
				this.WindowMessageProc(this, args);
				handled = args.Handled;
				return (IntPtr)args.Result;
			}

			return IntPtr.Zero;
		}

		void CheckToolTipClosed()
		{
			// Closes the error tooltip of the `IErrorToolTip` ancestor of the focused editor, if
			// the focused element is an `EditImplBase` and has one.
			if(Keyboard.FocusedElement as EditImplBase != null)
			{
				IErrorToolTip errorToolTip = Talretec.Controls.Views.Util.FindParent<IErrorToolTip>((Keyboard.FocusedElement as DependencyObject));
				if(errorToolTip != null)
				{
					errorToolTip.CloseToolTip();
				}
			}
		}

		#endregion

		#region Launcher Methods

		/// <summary>
		/// 시작 화면을 표시한다.
		/// </summary>		
		public void ShowLauncher()
		{
			// With no launcher assigned this does nothing. Before the template is applied, the
			// request is only stored in `launcherVisibility`.
			if(this.Launcher == null) return;

			if(this.partLauncherHolder == null)
			{
				// XAML 로직이 완료되기 전에 PartLauncherHolder 프로퍼티를 사용할 경우 null값이 반환됨.
				launcherVisibility = Visibility.Visible;
				return;
			}
			this.partLauncherHolder.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// 시작 화면을 숨긴다.
		/// </summary>
		public void CloseLauncher()
		{
			// Mirrors `ShowLauncher`: with no launcher it does nothing, and before the template it
			// only stores Collapsed.
			if(this.Launcher == null)
				return;
			if(this.partLauncherHolder == null)
			{
				// XAML 로직이 완료되기 전에 PartLauncherHolder 프로퍼티를 사용할 경우 null값이 반환됨.
				launcherVisibility = Visibility.Collapsed;
				return;
			}
			this.partLauncherHolder.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// 시작 화면의 상태 반환.
		/// </summary>
		public bool IsShowLauncher()
		{
			// With no launcher, the answer is false. Before the template, the buffered value
			// decides. Afterwards only Visible counts as shown, and Hidden counts as not shown.
			if(this.Launcher == null) return false;

			if(this.partLauncherHolder == null)
			{
				// XAML 로직이 완료되기 전에 PartLauncherHolder 프로퍼티를 사용할 경우 null값이 반환됨.
				if(launcherVisibility == Visibility.Visible)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			if(this.partLauncherHolder.Visibility == Visibility.Visible)
			{
				return true;
			}

			return false;
		}

		#endregion

		private void AnimateToolBox(FrameworkElement element, bool expand)
		{
			// Replaces any other layout transform with a `ScaleTransform`, then shows or collapses
			// the element. `element` must be non-null.
			if(!(element.LayoutTransform is ScaleTransform))
			{
				element.LayoutTransform = new ScaleTransform();
			}

			ScaleTransform transform = (ScaleTransform)element.LayoutTransform;
			
			if(expand)
			{
				element.Visibility = Visibility.Visible;
			}
			else
			{
				element.Visibility = Visibility.Collapsed;

			}
		}



		void InputManager_PostProcessInput(object sender, ProcessInputEventArgs e)
		{
			// Only mouse move, down and up events that WPF left unhandled are considered.
			// `FramePostProcessInput` can claim them first.
			RoutedEvent evt = e.StagingItem.Input.RoutedEvent;
			
			if(evt != Mouse.MouseMoveEvent && evt != Mouse.MouseDownEvent && evt != Mouse.MouseUpEvent)
				return;

			InputEventArgs arg = e.StagingItem.Input;
			if(arg.Handled == true) return;

			if(this.FramePostProcessInput != null)
			{
				this.FramePostProcessInput(sender, arg);
				if(arg.Handled == true) return;
			}

			// Continues only for the current, active frame when that frame is this window, not
			// disposed and not showing the launcher. Every window on the thread raises this
			// handler.
			if(this.Engine == null) return;

			if(this.disposed == true) return;
			if(this.Engine.FrameSite.CurrentFrame == null) return;
			if(this.Engine.FrameSite.CurrentFrame.IsActive == false) return;
			if(this.Engine.FrameSite.CurrentFrame.GetNativeImpl() != this) return;
			if(this.IsShowLauncher() == true) return;

			// Returns unless the source is null, a `MenuBarImpl`, a `ContextMenu`, a `Popup` or an
			// element whose parent is a `Popup`. Any other source, including one that is not a
			// `FrameworkElement`, ends processing here.
			FrameworkElement element = arg.OriginalSource as FrameworkElement;
			if(arg.OriginalSource != null && (element is MenuBarImpl) == false
				 && (element is System.Windows.Controls.ContextMenu) == false
				 && (element is System.Windows.Controls.Primitives.Popup) == false
				 && ((element == null)
					|| (element.Parent is System.Windows.Controls.Primitives.Popup == false))
				 )
			{
				return;
			}

			FrameworkElement targetElement = this.Engine.FrameSite.CurrentFrame.CenterPanel as FrameworkElement;
			if(targetElement == null) return;

			// 프레임이 축소된 상태이면 리턴.
			if(PresentationSource.FromVisual(targetElement) == null) return;

			// The screen point is used to skip input over floating workspaces and floating popups.
			// Input over a `DialogImpl` is skipped too, as is a mouse move while some element
			// holds capture.
			Point pt = Mouse.GetPosition(targetElement);
			Point sp = CoordinateUtil.GetScreenPoint(targetElement, pt);

			if(this.Engine.FrameSite.CurrentFrame.WorkspaceManager.IsFloatingWorkspace(sp) == true)
					return;

			if(this.Engine.FloatingPopupManager.IsFloatingPopup(sp) == true)
				return;

			FrameworkElement directlyOver = Mouse.DirectlyOver as FrameworkElement;
			if(directlyOver != null)
			{
                DialogImpl owner = Talretec.Controls.Views.Util.FindParent<DialogImpl>(directlyOver);
				if(owner != null) return;
			}

			if(Mouse.Captured != null
				&& arg.RoutedEvent == Mouse.MouseMoveEvent)
			{
				return;
			}

			// The hit test runs from the centre panel at the mouse position. It skips hidden
			// subtrees and non-hit-testable elements, and collects every hit into
			// `hitTestResultList`.
			hitTestResultList.Clear();

			if(hitTestFilterCallback == null)
				this.hitTestFilterCallback = new HitTestFilterCallback(this.HitTestFilterInvisible);
			
			if(hitTestCallback == null)
				this.hitTestCallback = new HitTestResultCallback(this.HitTestCallback);
			
			VisualTreeHelper.HitTest(
				targetElement,
				this.hitTestFilterCallback,
				this.hitTestCallback,
				new PointHitTestParameters(pt));
			
			foreach(var item in hitTestResultList)
			{
				// Only the first hit that contains an `HwndHost` is used; the loop breaks after
				// it.
				HwndHost hwndHost = Talretec.Controls.Views.Util.FindChild<HwndHost>(item.VisualHit);
				
				if(hwndHost != null)
				{
					// Mapping to messages: a move becomes `WM_MOUSEMOVE` unless the right button
					// is held; left or right down and up become the matching button messages. Any
					// other button leaves 0 and stops the loop.
					int msg = 0;

					if(arg.RoutedEvent == Mouse.MouseMoveEvent)
					{
						if(Mouse.RightButton != MouseButtonState.Pressed)
							msg = NativeMethods.WM_MOUSEMOVE;
					}
					else if(arg.RoutedEvent == Mouse.MouseDownEvent)
					{
						if(((arg as MouseButtonEventArgs).ChangedButton) == MouseButton.Left)
							msg = NativeMethods.WM_LBUTTONDOWN;
						else if(((arg as MouseButtonEventArgs).ChangedButton) == MouseButton.Right)
							msg = NativeMethods.WM_RBUTTONDOWN;
					}
					else if(arg.RoutedEvent == Mouse.MouseUpEvent)
					{
						if(((arg as MouseButtonEventArgs).ChangedButton) == MouseButton.Left)
							msg = NativeMethods.WM_LBUTTONUP;
						else if(((arg as MouseButtonEventArgs).ChangedButton) == MouseButton.Right)
							msg = NativeMethods.WM_RBUTTONUP;
					}

					if(msg == 0) break;
					

					// The position relative to the host is converted to pixels, then its screen
					// point is checked with `WindowFromPoint`. If `IsPostProcessInputWnd` accepts
					// the window found there, it becomes the target instead of the host's handle.
					Point point = Mouse.GetPosition(hwndHost);
					point.X = CoordinateUtil.DipToPixel(point.X, true);
					point.Y = CoordinateUtil.DipToPixel(point.Y, false);

					var hwnd = hwndHost.Handle;

					POINT screenPoint = new POINT();
					screenPoint.x = (int)point.X;
					screenPoint.y = (int)point.Y;
					NativeMethods.ClientToScreen(hwnd, out screenPoint);
					var realhwnd = NativeMethods.WindowFromPoint(screenPoint);
					if(realhwnd != IntPtr.Zero && this.IsPostProcessInputWnd != null)
					{
						if(this.IsPostProcessInputWnd(realhwnd) == true)
							hwnd = realhwnd;
					}

					// Button presses are preceded by `WM_MOUSEACTIVATE`, so the child window gets
					// the chance to activate before it receives the click.
					if(msg == NativeMethods.WM_LBUTTONDOWN || msg == NativeMethods.WM_RBUTTONDOWN)
						NativeMethods.SendMessage(hwnd, NativeMethods.WM_MOUSEACTIVATE, 0, 0);

					// The lParam packs y into the high word and x into the low 16 bits; for
					// example, x 100 and y 20 give (20 << 16) | 100 = 1310820.
					NativeMethods.SendMessage(hwnd, msg, 0, ((((int)point.Y) << 16) | (((int)point.X) & 0xffff)));
					break;			
				}
			}
		}
		
		HitTestFilterBehavior HitTestFilterInvisible(DependencyObject potentialHitTestTarget)
		{
			// A visible, hit-testable element is tested along with its children. A visible element
			// that is not hit-testable is skipped but its children are tested. A hidden element,
			// or a visual that is neither `UIElement` nor `UIElement3D`, is skipped together with
			// its children.
			bool potentialHitTestTargetVisible = false;
			bool potentialHitTestTargetStatus = false;

			UIElement uIElement = potentialHitTestTarget as UIElement;

			if(uIElement != null)
			{
				potentialHitTestTargetVisible = uIElement.IsVisible;

				if(potentialHitTestTargetVisible)
				{
					potentialHitTestTargetStatus = uIElement.IsHitTestVisible;
				}

			}
			else
			{
				UIElement3D uIElement3D = potentialHitTestTarget as UIElement3D;
				if(uIElement3D != null)
				{
					potentialHitTestTargetVisible = uIElement3D.IsVisible;

					if(potentialHitTestTargetVisible)
					{
						potentialHitTestTargetStatus = uIElement3D.IsHitTestVisible;
					}
				}
			}

			if(potentialHitTestTargetVisible)
			{
				if(!potentialHitTestTargetStatus)
				{
					return HitTestFilterBehavior.ContinueSkipSelf;
				}
				else
				{
					return HitTestFilterBehavior.Continue;
				}
			}
			else
			{
				return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
			}

		}

		HitTestResultBehavior HitTestCallback(HitTestResult result)
		{
			// Returning `Continue` collects every hit under the point, not just the topmost, so
			// the loop over the list can search them in hit-test order.
			this.hitTestResultList.Add(result);
			return HitTestResultBehavior.Continue;
		}
        #endregion

		#region WM_KEYBOARD hook

		/// <summary>
		/// Holding the delegate in a field keeps it referenced for as long as the native hook may
		/// call it.
		/// </summary>
		private event NativeMethods.HookProc hookProc;
		/// <summary>
		/// Zero means no hook is installed. `SetWinKeyHook` installs only while it is zero, and
		/// `SetWinKeyUnHook` resets it after unhooking.
		/// </summary>
		private System.IntPtr hookId = System.IntPtr.Zero;

		private System.IntPtr KeyboardHookProc(int nCode, System.IntPtr wParam, System.IntPtr lParam)
		{
			//nCode가 음수일 때, CallNextHook에 제어권을 넘김.
            if (nCode >= 0)
            {
                // `lParam` points to the low-level keyboard structure, whose first field is the
                // virtual-key code. While a Win key is held, returning 1 for an arrow key-down
                // swallows it, so Win+arrow never reaches the system.
                if ((int)wParam == NativeMethods.WM_KEYDOWN)
				{
					if (Keyboard.IsKeyDown(Key.LWin) || Keyboard.IsKeyDown(Key.RWin))
					{
						int vkCode = Marshal.ReadInt32(lParam);

						Key key = KeyInterop.KeyFromVirtualKey(vkCode);
						
						switch(key)
						{
							case Key.Left:
							case Key.Right:
							case Key.Up:
							case Key.Down:
								return new System.IntPtr(1);
						}
                        
					}
				}
				else if((int)wParam == NativeMethods.WM_KEYUP)
				{
					// Releasing either Win key removes the hook, so it stays installed only
					// between a Win press in full screen and its release. The key-up itself is
					// still passed on.
					int vkCode = Marshal.ReadInt32(lParam);
					Key key = KeyInterop.KeyFromVirtualKey(vkCode);
					if(key == Key.LWin || key == Key.RWin)
					{
						this.SetWinKeyUnHook();
					}
				}
            }

			return NativeMethods.CallNextHookEx(this.hookId, nCode, wParam, lParam);
		}

		public void SetWinKeyHook()
        {
            //hookProc 이 Disposing 됨을 방지한다.
			if (this.hookProc == null)
			{
				this.hookProc = new NativeMethods.HookProc(KeyboardHookProc);
			}
			
			// `WH_KEYBOARD_LL` is a global hook: thread id 0, with the module handle of the
			// process's main module. The hook is installed only when none is present.
			using(Process curProcess = Process.GetCurrentProcess())
			using(ProcessModule curModule = curProcess.MainModule)
			{
				if (this.hookId == System.IntPtr.Zero)
				{
					//Win Hook 등록
					this.hookId = NativeMethods.SetWindowsHookEx(NativeMethods.WH_KEYBOARD_LL, this.hookProc, NativeMethods.GetModuleHandle(curModule.ModuleName), 0);
				}
			}
		}

		private void SetWinKeyUnHook()
		{
			// Does nothing when no hook is installed. It is called from the hook itself on Win
			// key-up and from `Dispose`.
			if (this.hookId != System.IntPtr.Zero)
			{
				NativeMethods.UnhookWindowsHookEx(this.hookId);
				this.hookId = System.IntPtr.Zero;
			}
		}

		#endregion

        #region Nested Types

        /// <summary>
        /// Signature of `GetFloatingWorkspaces` and `GetFloatingToolbars`: each returns the current
        /// list of floating elements on demand.
        /// </summary>
        public delegate List<FrameworkElement> getFrameworkElement();

        #endregion
    }
}
