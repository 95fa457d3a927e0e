/*
 * Wraps a lazily created native WPF window (FrameWindowImpl) and assembles the application frame
 * inside it: title bar, menu bar, toolbox and toolbar panels, status bar, left and right workspace
 * panels, and a central document space. Most properties pass straight through to that window. Its
 * events are re-raised as this class's own events, with extra work such as popup activation,
 * position saving, auto-collapsing bars on short windows and custom system-menu entries. The class
 * also runs Alt-key mnemonic mode and shortcut dispatch, moves the main parts into a popup in full
 * screen, switches the layout for OLE in-place hosting, and batches child Update calls through the
 * dispatcher until the window has loaded.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.ComponentModel;
using System.Windows.Media;
using DrataBex.Host.Contract.Base;

using Talretec.Foundation.Interface;
using Talretec.Util;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;

namespace Talretec.Controls.Views
{
	/// <summary>
	/// Owns the frame's child views and disposes them. It keeps the native window's parts in step
	/// whenever a part property is assigned.
	/// </summary>
	public sealed class FrameWindow : View, IMnemonicContainer
	{
		/// <summary>
		/// Every part is handed to the native window as soon as it exists, so the window can lay
		/// them out before Show. The skin dictionary supplies the initial size.
		/// </summary>
		public FrameWindow(Engine engine, string id,
			ShortCutManager shortCutManager)
			: base(engine)
		{
			this.Id = id;
			this.LastMenuTabId = "";
			this.IsSubModalFrame = false;
			this.HasToolContextMenu = true;
			this.IsEmptyStyle = false;
			this.IsResizable = true;
			this.IsUpdateLock = false;
			
			// The first GetImpl call creates the native window and subscribes to all its events.
			// Every later property setter relies on that window already existing.
			leftPanel = new WorkspacePanel(this.Engine);
			leftPanel.Dock = System.Windows.Controls.Dock.Left;
			this.GetImpl().LeftPanel = leftPanel.GetNativeImpl();
			rightPanel = new WorkspacePanel(this.Engine);
			rightPanel.Dock = System.Windows.Controls.Dock.Right;
			this.GetImpl().RightPanel = rightPanel.GetNativeImpl();
			
			// The right panel is told not to use right-to-left layout. The frame's own flow
			// direction is chosen a few lines below from FrameSite.
			rightPanel.UseRtlLayout(false);
			
			this.documentSpace = new DocumentSpace(this.Engine);
			this.GetImpl().CenterPanel = this.documentSpace.GetNativeImpl();
			this.WorkspaceManager = new WorkspaceManager(this);
			this.shortCutManager = shortCutManager;
			this.mnemonicManager = new FrameMnemonicManager(engine, this, GetImpl());
			mnemonicManager.IsEnableChanged
				+= new Talretec.Controls.Native.BoolEventHandler(mnemonicManager_IsEnableChanged);
			GetImpl().GetFloatingWorkspaces
				= new Talretec.Controls.Native.FrameWindowImpl.getFrameworkElement(this.WorkspaceManager.GetFloatingWorkspaces);
			GetImpl().GetFloatingToolbars
				= new Talretec.Controls.Native.FrameWindowImpl.getFrameworkElement(this.GetFloatingToolBars);
			this.FullScreenTitleBar = new TitleBar(this.Engine, this);
			this.FullScreenTitleBar.IsFullScreen = true;
			this.FullScreenTitleBar.Visibility = AttrType.Visibility.Collapse;
			// The skin entries are unboxed with a (double) cast, so both keys must hold boxed
			// doubles. An int or a missing value would throw here during construction.
			this.Width = (double)this.Engine.SkinManager.Dic["_FrameWindow.Width"];
			this.Height = (double)this.Engine.SkinManager.Dic["_FrameWindow.Height"];
			// Flow direction comes from FrameSite.IsRtlLayout at construction. UseRtlLayout can
			// change it later and also passes the choice on to the WorkspaceManager.
			if (engine.FrameSite.IsRtlLayout)
				GetImpl().FlowDirection = FlowDirection.RightToLeft;
			else
				GetImpl().FlowDirection = FlowDirection.LeftToRight;
			
			AllowDrop = true;
			// Centering on the owner stays off unless LoadPosition finds no usable saved location,
			// or finds a size but no point.
			GetImpl().isCenterFromOwner = false;
			GetImpl().Topmost = false;
			if(this.smartTags != null){
				this.smartTags.Clear();
				this.smartTags = null;
			}
		}

		~FrameWindow()
		{
		}

		/// <summary>
		/// Runs at most once, guarded by the disposed flag. Event handlers are detached before any
		/// child is disposed, and the native window is disposed last, after every part that was
		/// attached to it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
				return;
			if (disposing)
			{
				// Detaching first stops native events from reaching handlers while the fields they
				// read are being set to null below.
				this.UnregisterEvent();

				if (this.titleBar != null)
				{
					this.titleBar.Dispose();
					this.titleBar = null;
				}
				if (this.fullScreenTitleBar != null)
				{
					this.fullScreenTitleBar.Dispose();
					this.fullScreenTitleBar = null;
				}
				if (this.menuBar != null)
				{
					this.menuBar.Dispose();
					this.menuBar = null;
				}
				if (this.toolBoxPanel != null)
				{
					this.toolBoxPanel.Dispose();
					this.toolBoxPanel = null;
				}
				if (this.toolBarPanel != null)
				{
					this.toolBarPanel.Dispose();
					this.toolBarPanel = null;
				}
				if (this.statusBarPanel != null)
				{
					this.statusBarPanel.Dispose();
					this.statusBarPanel = null;
				}
				if (this.documentSpace != null)
				{
					this.documentSpace.Dispose();
					this.documentSpace = null;
				}
				if (this.WorkspaceManager != null)
				{
					this.WorkspaceManager.Dispose();
					this.WorkspaceManager = null;
				}
				if (this.leftPanel != null)
				{
					this.leftPanel.Dispose();
					this.leftPanel = null;
				}
				if (this.rightPanel != null)
				{
					this.rightPanel.Dispose();
					this.rightPanel = null;
				}
				if (this.floatingToolBars != null)
				{
					foreach (FloatingToolBar floatingToolBar in this.floatingToolBars)
					{
						floatingToolBar.Dispose();
					}
					this.floatingToolBars.Clear();
					this.floatingToolBars = null;
				}
				if (this.progress != null)
				{
					this.progress.Dispose();
					this.progress = null;
				}
				if (this.mnemonicItems != null)
				{
					this.mnemonicItems.Dispose();
					this.mnemonicItems = null;
				}
				if (this.appendedMnemonicItems != null)
				{
					this.appendedMnemonicItems.Clear();
					this.appendedMnemonicItems = null;
				}
				if (this.mnemonicManager != null)
				{
					this.mnemonicManager.Dispose();
					this.mnemonicManager = null;
				}
				if (this.toast != null)
				{
					this.toast.Dispose();
					this.toast = null;
				}
				if (this.Launcher != null)
				{
					this.Launcher.Dispose();
					this.Launcher = null;
				}
				if (this.oleInPlaceView != null)
				{
					this.oleInPlaceView.Dispose();
					this.oleInPlaceView = null;
				}
				if (this.smartTags != null)
				{
					foreach (SmartTag smartTag in this.smartTags.Values)
					{
						smartTag.Dispose();
					}
					this.smartTags.Clear();
					this.smartTags = null;
				}
				this.shortCutManager = null;
				this.thisLock = null;
				this.Dic = null;
				this.FramePopup = null;
				this.Owner = null;
				this.CurrentToolBox = null;
				this.oldCursor = null;
				this.oldCaptured = null;
				this.updateAction = null;
				this.prevChrome = null;

				// impl is cleared last. Once it is null, any later call that goes through GetImpl
				// would build and wire a new native window, so members must not be used after
				// disposal.
				if (this.impl != null)
				{
					this.impl.Dispose();
					this.impl = null;
				}
			}
			// disposed is set only after the base class has finished. SetReadyClose and
			// UpdateUsingPriority check this flag.
			base.Dispose(disposing);
			disposed = true;
		}

		/// <summary>
		/// The impl section must mirror the subscriptions made in GetImpl one for one. A handler
		/// added there but left out here stays attached to the native window after disposal.
		/// </summary>
		private void UnregisterEvent()
		{
			if (this.menuBar != null)
			{
				this.menuBar.PreviewMouseWheel -= new System.Windows.Input.MouseWheelEventHandler(toolBoxArea_PreviewMouseWheel);
				this.menuBar.SearchTextChanged -= new Talretec.Controls.Native.StringEventHandler(menuBar_SearchTextChanged);
			}
			if (this.toolBoxPanel != null)
			{
				this.toolBoxPanel.ToolBoxChanged -= new System.EventHandler(toolBoxPanel_ToolBoxChanged);
				this.toolBoxPanel.PreviewMouseWheel -= new System.Windows.Input.MouseWheelEventHandler(toolBoxArea_PreviewMouseWheel);
			}
			if (this.mnemonicManager != null)
			{
				this.mnemonicManager.IsEnableChanged -= new Talretec.Controls.Native.BoolEventHandler(mnemonicManager_IsEnableChanged);
			}
			if (this.impl != null)
			{
				impl.SourceInitialized -= new System.EventHandler(this.impl_SourceInitialized);
				impl.Activated -= new System.EventHandler(this.impl_Activated);
				impl.NotifyClose -= new System.EventHandler(this.impl_NotifyClose);
				impl.Closed -= new System.EventHandler(this.impl_Closed);
				impl.CloseDoc -= new System.Windows.RoutedEventHandler(this.impl_DocumentClosing);
				impl.Closing -= new System.ComponentModel.CancelEventHandler(this.impl_Closing);
				impl.Deactivated -= new System.EventHandler(this.impl_Deactivated);
				impl.Drop -= new System.Windows.DragEventHandler(this.impl_Drop);
				impl.IsFullScreenChanged
					-= new System.Windows.DependencyPropertyChangedEventHandler(this.impl_IsFullScreenChanged);
				impl.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(this.impl_PreviewKeyDown);
				impl.PreviewKeyUp -= new System.Windows.Input.KeyEventHandler(this.impl_PreviewKeyUp);
				impl.KeyDown -= new System.Windows.Input.KeyEventHandler(this.impl_KeyDown);
				impl.KeyUp -= new System.Windows.Input.KeyEventHandler(this.impl_KeyUp);
				impl.LauncherVisibilityChanged
					-= new System.Windows.DependencyPropertyChangedEventHandler(this.impl_LauncherVisibilityChanged);
				impl.Loaded -= new System.Windows.RoutedEventHandler(this.impl_Loaded);
				impl.LocationChanged -= new System.EventHandler(this.impl_LocationChanged);
				impl.PreviewMouseMove -= new System.Windows.Input.MouseEventHandler(this.impl_PreviewMouseMove);
				impl.PreviewMouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.impl_PreviewMouseDown);
				impl.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.impl_MouseDown);
				impl.MouseWheel -= new System.Windows.Input.MouseWheelEventHandler(this.impl_MouseWheel);
				impl.SizeChanged -= new System.Windows.SizeChangedEventHandler(this.impl_SizeChanged);
				impl.StateChanged -= new System.EventHandler(this.impl_StateChanged);
				impl.WindowMessageProc
					-= new WindowMessageProcHandler(this.impl_WindowMessage);
				impl.FocusedOnEditingView -= new System.Windows.RoutedEventHandler(this.impl_FocusedOnEditingView);
				impl.ContextMenuOpening -= new System.Windows.Controls.ContextMenuEventHandler(this.impl_ContextMenuOpening);
				impl.FramePostProcessInput -= new System.Windows.Input.InputEventHandler(this.impl_FramePostProcessInput);
				impl.IsPostProcessInputWnd -= new IsPostProcessInputWndHandler(this.impl_IsPostProcessInputWnd);
			}
			// Each public event's current delegate is handed to ExtensionMethods.Dispose. The
			// field-like events are left as they are.
			ExtensionMethods.Dispose(this.Loaded);
			ExtensionMethods.Dispose(this.Activated);
			ExtensionMethods.Dispose(this.Deactivated);
			ExtensionMethods.Dispose(this.Closing);
			ExtensionMethods.Dispose(this.Closed);
			ExtensionMethods.Dispose(this.DocumentClosing);
			ExtensionMethods.Dispose(this.ToolBoxChanged);
			ExtensionMethods.Dispose(this.MenuTabChanged);
			ExtensionMethods.Dispose(this.MenuTabClosed);
			ExtensionMethods.Dispose(this.PreviewMouseMove);
			ExtensionMethods.Dispose(this.PreviewMouseDown);
			ExtensionMethods.Dispose(this.MouseDown);
			ExtensionMethods.Dispose(this.MouseWheel);
			ExtensionMethods.Dispose(this.Drop);
			ExtensionMethods.Dispose(this.PreviewKeyDown);
			ExtensionMethods.Dispose(this.PreviewKeyUp);
			ExtensionMethods.Dispose(this.KeyDown);
			ExtensionMethods.Dispose(this.SizeChanged);
			ExtensionMethods.Dispose(this.LocationChanged);
			ExtensionMethods.Dispose(this.SearchTextChanged);
			ExtensionMethods.Dispose(this.LauncherVisibilityChanged);
			ExtensionMethods.Dispose(this.WindowMessageProc);
			ExtensionMethods.Dispose(this.ActiveOleInPlaceChanged);
			ExtensionMethods.Dispose(this.WindowMessageClose);
			ExtensionMethods.Dispose(this.StateChanged);
			ExtensionMethods.Dispose(this.FocusedOnEditingView);
			ExtensionMethods.Dispose(this.RequestTargetShortCutMode);
			ExtensionMethods.Dispose(this.UpdateMenuTabRequested);
			ExtensionMethods.Dispose(this.MnemonicEnabledChanged);
			ExtensionMethods.Dispose(this.IsFullScreenChanged);
			ExtensionMethods.Dispose(this.FramePostProcessInput);
			ExtensionMethods.Dispose(this.IsPostProcessInputWnd);
			ExtensionMethods.Dispose(this.PostProcessInputWnd);
			ExtensionMethods.Dispose(this.AlreadyActivated);
		}

		private object thisLock = new object();
		public bool disposed = false;

		/// <summary>
		/// These flags are true only while impl_SizeChanged (or ShowToolBarPanel) has hidden the
		/// bar because the window is shorter than 250. They tell the resize handler which bars to
		/// show again and which ones the user hid.
		/// </summary>
		private bool isAutoCollapseMenuBar;
		private bool isAutoCollapseToolBoxPanel;
		private bool isAutoCollapseToolBarPanel;
		/// <summary>
		/// Set from the constructor argument and cleared in Dispose. The ProcessShortCut overloads
		/// dereference it without a null check.
		/// </summary>
		private ShortCutManager shortCutManager;
		private FrameMnemonicManager mnemonicManager;
		private MnemonicItems mnemonicItems;
		private Toast toast;
		/// <summary>
		/// Holds the WindowChrome taken off by IsEmbeddingStyle = true, so that setting it back to
		/// false can restore it.
		/// </summary>
		private System.Windows.Shell.WindowChrome prevChrome;
		/// <summary>
		/// oldCursor and oldCaptured are filled by WaitCursor and used once by RestoreCursor, so
		/// the two calls must come in pairs.
		/// </summary>
		private System.Windows.Input.Cursor oldCursor;
		private IInputElement oldCaptured;

		/// <summary>
		/// While true, UpdateUsingPriority still ORs incoming flags into updateFlag but schedules
		/// nothing. The next unlocked Update then delivers everything that piled up.
		/// </summary>
		public bool IsUpdateLock
		{
			get;
			set;
		}

		public WorkspaceManager WorkspaceManager
		{
			get;
			private set;
		}
	
		
		/// <summary>
		/// Write-only; assigning replaces the native window's Resources dictionary.
		/// </summary>
		public ResourceDictionary Dic
		{
			set
			{
				GetImpl().Resources = value;
			}
		}

		private TitleBar fullScreenTitleBar;
		/// <summary>
		/// Assigning null also detaches the native title bar from the window. Any non-null value is
		/// hooked in through its native element.
		/// </summary>
		public TitleBar FullScreenTitleBar
		{
			get
			{
				return fullScreenTitleBar;
			}
			set
			{
				this.fullScreenTitleBar = value;
				if (fullScreenTitleBar != null)
				{
					GetImpl().FullScreenTitleBar = fullScreenTitleBar.GetNativeImpl();
				}
				else
				{
					GetImpl().FullScreenTitleBar = null;
				}
			}
		}

		private TitleBar titleBar;
		public TitleBar TitleBar
		{
			get
			{
				return this.titleBar;
			}
			set
			{
				this.titleBar = value;
				if (titleBar != null)
				{
					GetImpl().TitleBar = titleBar.GetNativeImpl();
				}
				else
				{
					GetImpl().TitleBar = null;
				}
			}
		}

		private MenuBar menuBar;
		/// <summary>
		/// Besides handing over the native element, the setter hooks the Ctrl+Shift+wheel tab
		/// switching, which toolBoxArea_PreviewMouseWheel implements.
		/// </summary>
		public MenuBar MenuBar
		{
			get
			{
				return menuBar;
			}
			set
			{
				this.menuBar = value;
				if (menuBar != null)
				{
					GetImpl().MenuBar = menuBar.GetNativeImpl();
					menuBar.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(toolBoxArea_PreviewMouseWheel);
				}
				else
				{
					GetImpl().MenuBar = null;
				}
			}
		}
		private ToolBoxPanel toolBoxPanel;
		/// <summary>
		/// The handlers are removed before they are added, so assigning the same panel twice leaves
		/// exactly one subscription of each. The panel also gets a back-reference to this frame.
		/// </summary>
		public ToolBoxPanel ToolBoxPanel
		{
			get
			{
				return toolBoxPanel;
			}
			set
			{
				this.toolBoxPanel = value;
				if (toolBoxPanel != null)
				{
					toolBoxPanel.FrameWindow = this;
					GetImpl().ToolBoxPanel = toolBoxPanel.GetNativeImpl();
					toolBoxPanel.ToolBoxChanged -= new System.EventHandler(toolBoxPanel_ToolBoxChanged);
					toolBoxPanel.ToolBoxChanged += new System.EventHandler(toolBoxPanel_ToolBoxChanged);
					toolBoxPanel.PreviewMouseWheel -= new System.Windows.Input.MouseWheelEventHandler(toolBoxArea_PreviewMouseWheel);
					toolBoxPanel.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(toolBoxArea_PreviewMouseWheel);
				}
				else
				{
					GetImpl().ToolBoxPanel = null;
				}
			}
		}

		private ToolBarPanel toolBarPanel;
		public ToolBarPanel ToolBarPanel
		{
			get
			{
				return toolBarPanel;
			}
			set
			{
				this.toolBarPanel = value;
				if (toolBarPanel != null)
				{
					GetImpl().ToolBarPanel = toolBarPanel.GetNativeImpl();
				}
				else
				{
					GetImpl().ToolBarPanel = null;
				}
			}
		}

		private StatusBarPanel statusBarPanel;
		public StatusBarPanel StatusBarPanel
		{
			get
			{
				return statusBarPanel;
			}
			set
			{
				this.statusBarPanel = value;
				if (statusBarPanel != null)
				{
					GetImpl().StatusBarPanel = statusBarPanel.GetNativeImpl();
				}
				else
				{
					GetImpl().StatusBarPanel = null;
				}
			}
		}

		private WorkspacePanel leftPanel;
		public WorkspacePanel LeftPanel
		{
			get
			{
				return this.leftPanel;
			}
			set
			{
				this.leftPanel = value;
				if (this.leftPanel != null)
				{
					GetImpl().LeftPanel = leftPanel.GetNativeImpl();
				}
				else
				{
					GetImpl().LeftPanel = null;
				}
			}
		}

		private WorkspacePanel rightPanel;
		public WorkspacePanel RightPanel
		{
			get
			{
				return this.rightPanel;
			}
			set
			{
				this.rightPanel = value;
				if (this.rightPanel != null)
				{
					GetImpl().RightPanel = rightPanel.GetNativeImpl();
				}
				else
				{
					GetImpl().RightPanel = null;
				}
			}
		}


		private DocumentSpace documentSpace;

		private List<FloatingToolBar> floatingToolBars;

		private Talretec.Controls.Native.Launcher launcher;
		public Talretec.Controls.Native.Launcher Launcher
		{
			get
			{
				return launcher;
			}
			set
			{
				launcher = value;
			}
		}

		public WindowState WindowState
		{
			get
			{
				return GetImpl().WindowState;
			}
			set
			{
				GetImpl().WindowState = value;
			}
		}

		/// <summary>
		/// Created on first read and cached on the native window, with its Closed event routed to
		/// ToolBoxPopupClosed. Setting null makes the next read build a fresh popup.
		/// </summary>
		public Talretec.Controls.Native.FramePopupImpl FramePopup
		{
			get
			{
				if (GetImpl().FramePopup == null)
				{
					GetImpl().FramePopup = new Talretec.Controls.Native.FramePopupImpl(this.Engine, this);
					GetImpl().FramePopup.Closed += new System.EventHandler(FramePopup_Closed);
				}
				return GetImpl().FramePopup;
			}
			set
			{
				GetImpl().FramePopup = value;
			}
		}

		public double Width
		{
			get
			{
				return GetImpl().Width;
			}
			set
			{
				GetImpl().Width = value;
			}
		}

		public double Height
		{
			get
			{
				return GetImpl().Height;
			}
			set
			{
				GetImpl().Height = value;
			}
		}

		public double Left
		{
			get { return GetImpl().Left; }
			set { GetImpl().Left = value; }
		}

		public double Top
		{
			get { return GetImpl().Top; }
			set { GetImpl().Top = value; }
		}

		public bool IsSavePosition
		{
			get;
			set;
		}

		public bool IsActive
		{
			get
			{
				return GetImpl().IsActive;
			}
		}

		public bool IsLoaded
		{
			get
			{
				return GetImpl().IsLoaded;
			}
		}

		public bool IsEmptyStyle
		{
			get
			{
				return GetImpl().IsEmptyStyle;
			}
			set
			{
				GetImpl().IsEmptyStyle = value;
			}
		}

		public bool IgnoreTaskbarOnMaximize
		{
			set
			{
				GetImpl().IgnoreTaskbarOnMaximize = value;
			}
		}

		public bool IsChangingUxXml
		{
			get;
			set;
		}

		public bool AllowDrop
		{
			get
			{
				return GetImpl().AllowDrop;
			}
			set
			{
				GetImpl().AllowDrop = value;
			}
		}

		/// <summary>
		/// Reads false and ignores writes once the mnemonic manager has been released in Dispose.
		/// </summary>
		public bool IsMnemonicMode
		{
			get
			{
				return (this.mnemonicManager != null && this.mnemonicManager.IsEnabled);
			}
			set
			{
				if (this.mnemonicManager != null)
				{
					this.mnemonicManager.IsEnabled = value;
				}
			}
		}

		/// <summary>
		/// Null until Topmost is assigned through this property. impl_Activated does its topmost
		/// toggle only while this stays null.
		/// </summary>
		private bool? topmost = null;
		public bool Topmost
		{
			get
			{
				return GetImpl().Topmost;
			}
			set
			{
				topmost = value;
				GetImpl().Topmost = value;
			}
		}

		/// <summary>
		/// Write-only, and null is ignored, so an owner once set cannot be cleared through this
		/// setter.
		/// </summary>
		public Window Owner
		{
			set
			{
				if (value != null)
					GetImpl().Owner = value;
			}
		}

		/// <summary>
		/// The open frame whose window owns this one (set through Owner), or null.
		/// </summary>
		public FrameWindow OwnerFrameRef
		{
			get
			{
				Window owner = GetImpl().Owner;
				if (owner == null || this.Engine == null || this.Engine.FrameSite == null)
					return null;
				foreach (FrameWindow frame in this.Engine.FrameSite.Frames.Values)
				{
					if (frame != this && frame.GetNativeImpl() == owner)
						return frame;
				}
				return null;
			}
		}

		/// <summary>
		/// Sets a Win32 owner by handle through WindowInteropHelper, for owner windows that are not
		/// WPF Window objects.
		/// </summary>
		public void SetOwnerFromHandle(IntPtr ownerHandle)
		{
			WindowInteropHelper helper = new WindowInteropHelper(GetImpl());
			helper.Owner = ownerHandle;
		}

		

		/// <summary>
		/// Proxies the document space's view. It reads null and ignores writes after Dispose has
		/// cleared documentSpace.
		/// </summary>
		public FrameworkElement View
		{
			get
			{
				if (this.documentSpace == null)
					return null;
				return this.documentSpace.View;
			}
			set
			{
				if (this.documentSpace == null)
					return;
				this.documentSpace.View = value;
			}
		}

		public UIElement CenterPanel
		{
			get
			{
				return this.GetImpl().CenterPanel;
			}
		}

		public System.Windows.Media.FontFamily FontFamily
		{
			get
			{
				return GetImpl().FontFamily;
			}
			set
			{
				if (value != null)
					GetImpl().FontFamily = value;
			}
		}


		public ToolBox CurrentToolBox
		{
			get;
			private set;
		}

		/// <summary>
		/// Casts the menu bar's native element to MenuBarImpl. The cast throws if the menu bar's
		/// native element is some other type.
		/// </summary>
		public MenuBarImpl CurrentMenuBar
		{
			get
			{
				if (this.menuBar == null)
					return null;
				return (MenuBarImpl)MenuBar.GetNativeImpl();
			}
		}

		public string SelectedMenuTabId
		{
			get;
			set;
		}

		/// <summary>
		/// Holds the last menu tab the user chose. SelectMenuTab leaves it unchanged when the tab
		/// was picked automatically (isAuto).
		/// </summary>
		public string LastMenuTabId
		{
			get;
			set;
		}



		public Dispatcher Dispatcher
		{
			get
			{
				return GetImpl().Dispatcher;
			}
		}

		public string Notification
		{
			get
			{
				return GetImpl().Notification;
			}
			set
			{
				GetImpl().Notification = value;
			}
		}

		/// <summary>
		/// Puts message up in the notice bar; CloseNotification takes it down. Only the Default
		/// kind of notice exists.
		/// </summary>
		public void ShowNotification(string message, NotificationPanel.NotificationType type)
		{
			Notification = message;
		}

		public void CloseNotification()
		{
			Notification = "";
		}

		/// <summary>
		/// Title is the title bar's caption, not the native window title; that is AppTitle. Without
		/// a title bar it reads null and writes are dropped.
		/// </summary>
		public string Title
		{
			get
			{
				if (this.TitleBar != null)
					return this.TitleBar.Caption;
				return null;
			}
			set
			{
				if (this.TitleBar != null)
					this.TitleBar.Caption = value;
			}
		}

		public bool IsSubModalFrame { set { GetImpl().IsSubModalFrame = value; } }

		/// <summary>
		/// Raises IsFullScreenChanged only when the value really changes. The parts are rearranged
		/// by impl_IsFullScreenChanged when the native window reports the change.
		/// </summary>
		public bool IsFullScreen
		{
			get
			{
				return GetImpl().IsFullScreen;
			}
			set
			{
				if (this.IsFullScreen != value)
				{
					GetImpl().IsFullScreen = value;

					if (IsFullScreenChanged != null)
						IsFullScreenChanged(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// The native window's title. Null is ignored, and OccurLoadedEvent fills it from Title
		/// when it is empty.
		/// </summary>
		public string AppTitle
		{
			get { return GetImpl().Title; }
			set
			{
				if (value != null)
				{
					GetImpl().Title = value;
				}
			}
		}

		public bool IsMinimizeButton { get { return GetImpl().IsMinimizeButton; } set { GetImpl().IsMinimizeButton = value; } }
		public bool IsMaximizeButton { get { return GetImpl().IsMaximizeButton; } set { GetImpl().IsMaximizeButton = value; } }
		public bool IsDefaultMaximize { get { return GetImpl().IsDefaultMaximize; } set { GetImpl().IsDefaultMaximize = value; } }
		public double MinWidth { set { GetImpl().MinWidth = value; } }
		public double MinHeight { set { GetImpl().MinHeight = value; } }


		/// <summary>
		/// While the frame is in OLE in-place mode, Close does nothing until this has been set
		/// true.
		/// </summary>
		public void SetReadyClose(bool readyClose)
		{
			if (this.disposed)
				return;
			GetImpl().isReadyClose = readyClose;
		}

		public bool HasResizeBorder
		{
			get
			{
				return GetImpl().HasResizeBorder;
			}
			set
			{
				GetImpl().HasResizeBorder = value;
			}
		}

		public bool IsResizable
		{
			get
			{
				return GetImpl().IsResizable;
			}
			set
			{
				GetImpl().IsResizable = value;
			}
		}

		public bool HasToolContextMenu { private get; set; }

		public bool IsOleOutPlace
		{
			get
			{
				return GetImpl().IsOleOutPlace;
			}
			set
			{
				GetImpl().IsOleOutPlace = value;
			}
		}

		public bool IsClosing
		{
			get;
			set;
		}

		public bool IsOleInPlace
		{
			get
			{
				if (impl == null)
					return false;
				return impl.OleInPlaceVisibility;
			}
		}

		private bool enableOleInPlaceDialog = true;
		/// <summary>
		/// Reads true whenever in-place view is not showing, or there is no native window. The
		/// stored setting only matters while in-place view is visible.
		/// </summary>
		public bool IsEnableOleInPlaceDialog
		{
			get
			{
				return (impl == null || !impl.OleInPlaceVisibility || enableOleInPlaceDialog);
			}
			set
			{
				enableOleInPlaceDialog = value;
			}
		}

		/// <summary>
		/// Starts false and is set true only by UpdateLayout. IsEnableInitOleInPlace reports it.
		/// </summary>
		private bool isEnableInitOleInPlace
		{
			get;
			set;
		}

		public bool IsOleClient
		{
			get
			{
				if (impl == null)
					return false;
				return impl.IsOleClient;
			}
			set
			{
				if (impl != null)
				{
					impl.IsOleClient = value;
				}
			}
		}

		public bool IsOleClientOutPlace
		{
			get
			{
				return GetImpl().IsOleClientOutPlace;
			}
			set
			{
				GetImpl().IsOleClientOutPlace = value;
			}
		}

		/// <summary>
		/// Before the window has loaded, the value is parked in preLoaded_IsEmbeddingStyle and
		/// applied by impl_Loaded. Turning it on hides the title bar, fixes the size, strips the
		/// WindowChrome and hides the menu bar's close-document button. Turning it off reverses
		/// these steps and restores the saved chrome if there is one.
		/// </summary>
		public bool IsEmbeddingStyle
		{
			get { return GetImpl().IsEmbeddingStyle; }
			set
			{
				if (isLoaded)
				{
					GetImpl().IsEmbeddingStyle = value;
					if (value)
					{
						this.TitleBar.Visibility = AttrType.Visibility.Collapse;
						this.IsResizable = false;
						// The current chrome is saved before it is removed, so turning embedding
						// off can put it back.
						this.prevChrome = System.Windows.Shell.WindowChrome.GetWindowChrome(GetImpl());
						System.Windows.Shell.WindowChrome.SetWindowChrome(GetImpl(), null);
						GetImpl().WindowStyle = WindowStyle.None;
						if (this.MenuBar != null)
							this.MenuBar.CloseDocVisibility = false;

					}
					else
					{
						this.TitleBar.Visibility = AttrType.Visibility.Show;
						this.IsResizable = true;
						if (this.prevChrome != null)
						{
							System.Windows.Shell.WindowChrome.SetWindowChrome(GetImpl(), this.prevChrome);
						}
						GetImpl().WindowStyle = WindowStyle.None;
						if (this.MenuBar != null)
							this.MenuBar.CloseDocVisibility = true;
					}
					
				}
				else
				{
					// Only the last value set before loading survives; impl_Loaded applies it once
					// and then clears it.
					this.preLoaded_IsEmbeddingStyle = value;
				}
			}
		}
	
		private bool? preLoaded_IsEmbeddingStyle = null;
		
		/// <summary>
		/// A height of 0 collapses the OLE zone, and reading a collapsed zone gives 0. So 0 means
		/// hidden in both directions, and any other value both shows the zone and sizes it.
		/// </summary>
		public double OleZoneHeight
		{
			get
			{
				if (impl == null)
					return 0;
				if (impl.OleZone.Visibility == System.Windows.Visibility.Collapsed)
					return 0;
				return impl.OleZone.Height;
			}
			set
			{
				if (impl != null)
				{
					if (value == 0)
						impl.OleZone.Visibility = System.Windows.Visibility.Collapsed;
					else
						impl.OleZone.Visibility = System.Windows.Visibility.Visible;
					impl.OleZone.Height = value;
				}
			}
		}


		public string OleClientAppIconPath
		{
			set
			{
				if (impl != null)
				{
					impl.OleClientAppIconPath = value;
				}
			}
		}

		/// <summary>
		/// false zeroes the chrome's resize border and caption height, so no part of the window
		/// acts as a caption or sizing edge. true asks the native window to recompute the caption
		/// height for the current WindowState. Nothing happens when no WindowChrome is attached.
		/// </summary>
		public bool IsHitTestWindowChrome
		{
			set
			{
				var chrome = System.Windows.Shell.WindowChrome.GetWindowChrome(GetImpl());
				if (chrome == null)
					return;

				if (value == false)
				{
					chrome.ResizeBorderThickness = new Thickness(0, 0, 0, 0);
					chrome.CaptionHeight = 0;
				}
				else
				{
					GetImpl().SetChromeCaptionHeight(GetImpl().WindowState);
				}
			}
		}

		private IDictionary<string, SmartTag> smartTags;
		/// <summary>
		/// Loaded from FrameSite on first access. Dispose disposes every tag and clears the
		/// dictionary.
		/// </summary>
		public IDictionary<string, SmartTag> SmartTags
		{
			get
			{
				// lazy construction
				if(this.smartTags == null){
					this.smartTags = this.Engine.FrameSite.LoadSmartTags();
				}
				return this.smartTags;
			}
		}

		public bool IsAutomated { get; set; }

		/// <summary>
		/// Write-only: true sizes the window to its content in both directions, false goes back to
		/// manual sizing.
		/// </summary>
		public bool IsSizeToContent
		{
			set
			{
				if (value)
				{
					GetImpl().SizeToContent = SizeToContent.WidthAndHeight;
				}
				else
				{
					GetImpl().SizeToContent = SizeToContent.Manual;
				}
			}
		}

		public event FrameEventHandler Loaded;
		public event FrameEventHandler SourceInitialized;
		public event FrameEventHandler Activated;
		public event FrameEventHandler Deactivated;
		public event CancelEventHandler Closing;
		public event CancelEventHandler TestClosing;
		public event FrameEventHandler Closed;
		public event RoutedEventHandler DocumentClosing;
		public event EventHandler ToolBoxChanged;
		public event EventHandler MenuTabChanged;
		public event EventHandler<MenuTabClosingEventArgs> MenuTabClosed;
		public event MouseEventHandler PreviewMouseMove;
		public event MouseEventHandler PreviewMouseDown;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseWheel;
		public event DragEventHandler Drop;
		public event KeyEventHandler PreviewKeyDown;
		public event KeyEventHandler PreviewKeyUp;
		public event KeyEventHandler KeyDown;
		public event SizeChangedEventHandler SizeChanged;
		public event Talretec.Controls.Native.ItemEventHandler<string> SearchTextChanged;
		public event DependencyPropertyChangedEventHandler LauncherVisibilityChanged;
		public event EventHandler NotifyClose;
		public event RoutedEventHandler FocusedOnEditingView;
		public event EventHandler<RequestTargetShortCutModeArgs> RequestTargetShortCutMode;
		public event EventHandler UpdateMenuTabRequested;
		public event Talretec.Controls.Native.BoolEventHandler MnemonicEnabledChanged;
		public event InputEventHandler FramePostProcessInput;
		public event IsPostProcessInputWndHandler IsPostProcessInputWnd;
		public event PostProcessInputWndHandler PostProcessInputWnd;
		/// <summary>
		/// Raised when Activate is asked of a frame that is already the active window, where the
		/// window itself raises no Activated.
		/// </summary>
		public event EventHandler AlreadyActivated;

		/// <summary>
		/// Searches in a fixed order: the fixed bars, then the WorkspaceManager, then each floating
		/// toolbar. It returns the first non-null match, or null if none matches.
		/// </summary>
		public override ITalretecView Find(string id, bool descendant)
		{
			ITalretecView found = Find(id, descendant, new View[] { this.titleBar, this.menuBar, this.toolBoxPanel, this.toolBarPanel, this.statusBarPanel });
			if (found != null)
				return found;

			if (this.WorkspaceManager != null)
			{
				found = this.WorkspaceManager.Find(id, descendant);
				if (found != null)
					return found;
			}

			if (this.floatingToolBars != null)
			{
				foreach (FloatingToolBar floatingToolBar in this.floatingToolBars)
				{
					found = floatingToolBar.Find(id, descendant);
					if (found != null)
						return found;
				}
			}
			return found;
		}

		/// <summary>
		/// Loaded and Send schedule the update on the dispatcher at that priority. Sync runs it
		/// inside the call.
		/// </summary>
		public enum UpdatePriority
		{
			Loaded,
			Send,
			Sync
		}

		public override void Update(int flag)
		{
			UpdateUsingPriority(flag, UpdatePriority.Loaded);
		}

		/// <summary>
		/// Flags from every call are ORed together and sent to the children in one pass, so several
		/// updates made before the dispatcher runs cost a single pass. Nothing is scheduled until
		/// the window has loaded and is shown.
		/// </summary>
		public void UpdateUsingPriority(int flag, UpdatePriority updatePriority)
		{
			// The flag is merged before any early return, so updates requested before loading are
			// not lost. impl_Loaded's Update(-1) then delivers all of them.
			updateFlag |= flag;
			if (IsUpdateLock) return;
			if (this.isLoaded == false)
				return;
			if (this.Engine == null || this.Engine.FrameSite == null || this.disposed)
				return;
			if (this.Visibility != AttrType.Visibility.Show)
				return;

			// The closure is built once and reads updateFlag when it runs, not when it is queued.
			// For example, Update(1) and Update(4) before the dispatcher runs give updateFlag 5:
			// the first queued run sends 5 and resets it to 0, and the second returns at the zero
			// check.
			if (this.updateAction == null)
			{
				this.updateAction = () =>
				{
					if (this.updateFlag == 0)
						return;
					// Floating toolbars are updated before the current-frame check, so they
					// refresh even when this frame is not current. In that case the method returns
					// without resetting updateFlag, and the flags carry over to the next run.
					if (this.floatingToolBars != null)
					{
						foreach (var floatingToolBar in floatingToolBars)
						{
							floatingToolBar.Update(updateFlag);
						}
					}
					if (this.Engine == null || this.Engine.FrameSite == null || this.disposed)
						return;
					// Only the current frame pushes updates to the shared FloatingPopupManager and
					// ContextMenuManager and to its own bars.
					if (this.Engine.FrameSite.CurrentFrame != this)
						return;
					if (this.Engine.FloatingPopupManager != null)
						this.Engine.FloatingPopupManager.Update(updateFlag);
					if (this.titleBar != null)
					{
						this.titleBar.Update(updateFlag);
					}
					if (this.fullScreenTitleBar != null)
					{
						this.fullScreenTitleBar.Update(updateFlag);
					}
					if (this.menuBar != null)
					{
						this.menuBar.Update(updateFlag);
					}
					if (this.toolBoxPanel != null)
					{
						this.toolBoxPanel.Update(updateFlag);
					}
					if (this.toolBarPanel != null)
					{
						this.toolBarPanel.Update(updateFlag);
					}
					if (this.statusBarPanel != null)
					{
						this.statusBarPanel.Update(updateFlag);
					}
					if (this.documentSpace != null)
					{
						this.documentSpace.Update(updateFlag);
					}
					if (this.WorkspaceManager != null)
					{
						this.WorkspaceManager.Update(updateFlag);
					}
					if (this.Engine != null && this.Engine.ContextMenuManager != null)
						this.Engine.ContextMenuManager.Update(updateFlag);
					// The flag is reset only after a full pass, which marks all pending work as
					// delivered.
					updateFlag = 0;
				};
			}
			// Sync runs in the caller's stack; the other two priorities return at once and the
			// work happens later.
			if (updatePriority == UpdatePriority.Sync)
				updateAction();
			else
			{
				DispatcherPriority priority = (updatePriority == UpdatePriority.Loaded ? DispatcherPriority.Loaded : DispatcherPriority.Send);
				GetNativeImpl().Dispatcher.BeginInvoke(priority, updateAction);
			}
		}
		/// <summary>
		/// Bit set of pending update kinds, shared between UpdateUsingPriority and the queued
		/// closure. -1 sets every bit.
		/// </summary>
		private int updateFlag = 0;

		private Action updateAction;

		/// <summary>
		/// Set in impl_Loaded after the Loaded handlers have run. It gates updates and decides
		/// whether IsEmbeddingStyle applies now or later.
		/// </summary>
		bool isLoaded = false;


		/// <summary>
		/// The original source of the latest Alt press. PreviewKeyDown clears it on every key, so
		/// any key pressed between Alt down and Alt up breaks the match checked at Alt up.
		/// </summary>
		object keyDownSource = null;
		/// <summary>
		/// When true, the next Alt release does not enter mnemonic mode. It is set by mouse clicks
		/// in child windows, a mouse button held at Alt down, or a shortcut that fired.
		/// </summary>
		bool cancelMnemonic = false;

		public override FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}

		private OleInPlaceViewWindow oleInPlaceView;
		private List<View> appendedMnemonicItems;

		/// <summary>
		/// Adds extra views to the mnemonic set. Null and duplicates are ignored, and the items are
		/// appended after the built-in ones in GetMnemonicItems.
		/// </summary>
		public void AppendMnemonicItem(View item)
		{
			if (item == null)
				return;

			if (this.appendedMnemonicItems == null)
				this.appendedMnemonicItems = new List<View>();

			if (!this.appendedMnemonicItems.Contains(item))
				this.appendedMnemonicItems.Add(item);
		}

		/// <summary>
		/// With reset, the list is rebuilt in this order: children of each shown toolbar, the title
		/// bar's quick menu panel, menu tabs or toolbox controls, then appended items. Mnemonics
		/// are then reassigned. Without reset, the cached list is returned as it is.
		/// </summary>
		public MnemonicItems GetMnemonicItems(bool reset = true)
		{
			if (mnemonicItems == null)
			{
				mnemonicItems = new MnemonicItems(false);
			}
			if (reset)
			{
				mnemonicItems.Clear();

				if (this.toolBarPanel != null && this.toolBarPanel.Visibility == AttrType.Visibility.Show)
				{
					foreach (ToolBar toolBar in this.toolBarPanel.Children)
					{
						if (toolBar.Visibility == AttrType.Visibility.Show)
							mnemonicItems.AddRange(toolBar.Children);
					}
				}
				if (this.titleBar != null && this.titleBar.Visibility == AttrType.Visibility.Show)
				{
					Panel quickMenuPanel = this.titleBar.GetQuickMenuPanel();
					if (quickMenuPanel != null && quickMenuPanel.Visibility == AttrType.Visibility.Show)
						mnemonicItems.Add(quickMenuPanel);
				}

				if (this.menuBar != null)
				{
					var showingMenuItems = MenuBar.Children.Where(m => m.Visibility == AttrType.Visibility.Show);

					// When only one menu tab is visible and a toolbox is showing, the tab is
					// skipped and the toolbox's controls get the mnemonics directly.
					if (showingMenuItems.Count() == 1
						&& this.ToolBoxPanel != null && this.ToolBoxPanel.Visibility == AttrType.Visibility.Show
						&& this.ToolBoxPanel.CurrentShowingToolBox != null)
					{
						// 대메뉴가 1개이고 툴박스가 1개면 대메뉴를 무시하고 툴박스 컨트롤을 선택할 수 있게
						mnemonicItems.AddRange(this.ToolBoxPanel.CurrentShowingToolBox.Children);
					}
					else
					{
						foreach (MenuItemBase menu in showingMenuItems)
						{
							mnemonicItems.Add(menu);
						}

						// When the panel holds exactly one toolbox, its controls get mnemonics
						// alongside the menu tabs.
						if (this.ToolBoxPanel != null && this.ToolBoxPanel.Children.Count == 1 && this.ToolBoxPanel.CurrentShowingToolBox != null)
						{
							mnemonicItems.AddRange(this.ToolBoxPanel.CurrentShowingToolBox.Children);
						}
					}
				}
				else if (this.ToolBoxPanel != null && this.ToolBoxPanel.CurrentShowingToolBox != null)
				{
					mnemonicItems.AddRange(this.ToolBoxPanel.CurrentShowingToolBox.Children);
				}

				if (this.appendedMnemonicItems != null && this.appendedMnemonicItems.Count > 0)
					mnemonicItems.AddRange(this.appendedMnemonicItems);

				mnemonicItems.UpdateMnemonics(false);
			}
			return mnemonicItems;
		}

		/// <summary>
		/// Expects MenuBar to be set. It returns to the last normal menu tab if one is recorded,
		/// otherwise to the first selectable tab, then raises MenuTabClosed with a null sender.
		/// </summary>
		public void OnMainMenuItemClosed(string[] toolBoxIds)
		{
			if (!String.IsNullOrEmpty(menuBar.LastSelectedNormalMenuId))
			{
				SelectMenuTab(menuBar.LastSelectedNormalMenuId);
			}
			else
			{
				SelectFirstToolBoxTab();
			}

			if (MenuTabClosed != null)
			{
				MenuTabClosingEventArgs e = new MenuTabClosingEventArgs(toolBoxIds);
				MenuTabClosed(null, e);
			}
		}

		/// <summary>
		/// Re-initialises the skin when Windows high-contrast mode changes; other static property
		/// changes are ignored.
		/// </summary>
		private void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("HighContrast"))
			{
				this.Engine.SkinManager.Init(false);
			}
		}

		/// <summary>
		/// Subscribers see the key before mnemonic handling. The keyDownSource reset in
		/// ProcessMnemonicForPreviewKeyDown must come before KeyDown records a new Alt source.
		/// </summary>
		private void impl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (PreviewKeyDown != null)
				PreviewKeyDown(sender, e);

			// Any fresh key press clears the smart-tag access key flag. ProcessMnemonicForKeyDown
			// sets it again only for Ctrl, so it stays true only while Ctrl is the latest key
			// pressed.
			if (!e.IsRepeat)
			{
				Engine.SmartTagManager.IsAccessKey = false;
			}

			ProcessMnemonicForPreviewKeyDown(sender, e);
		}

		private void impl_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (PreviewKeyUp != null)
				PreviewKeyUp(sender, e);
		}

		private void impl_KeyDown(object sender, KeyEventArgs e)
		{
			ProcessMnemonicForKeyDown(sender, e);
		}

		private void impl_KeyUp(object sender, KeyEventArgs e)
		{
			ProcessMnemonicForKeyUp(sender, e);
		}

		private void mnemonicManager_IsEnableChanged(object sender, bool value)
		{
			if (MnemonicEnabledChanged != null)
				MnemonicEnabledChanged(this, value);
		}

		/// <summary>
		/// The order matters. Subscribers run first, then isLoaded opens the update gate and
		/// Update(-1) delivers all accumulated flags, then any embedding style set before loading
		/// is applied.
		/// </summary>
		private void impl_Loaded(object sender, RoutedEventArgs e)
		{
			OccurLoadedEvent();

			if (FocusedOnEditingView != null)
				FocusedOnEditingView(this, e);

			isLoaded = true;
			Update(-1);

			if (this.preLoaded_IsEmbeddingStyle != null)
			{
				this.IsEmbeddingStyle = (bool)this.preLoaded_IsEmbeddingStyle;
				this.preLoaded_IsEmbeddingStyle = null;
			}
		}

		private void impl_SourceInitialized(object sender, EventArgs e)
		{
			if (SourceInitialized != null)
				SourceInitialized(this, EventArgs.Empty);
		}

		/// <summary>
		/// If FrameSite moves activation to another enabled window, this activation is dropped and
		/// nothing else runs. Setting Topmost true then false raises the window in the z-order
		/// without leaving it topmost. This is skipped for out-of-place OLE clients and once
		/// Topmost has been set explicitly.
		/// </summary>
		private void impl_Activated(object sender, EventArgs e)
		{
			if (this.Engine.FrameSite.ActivateEnabledWindow(this))
				return;
			if (IsOleClientOutPlace == false && topmost == null)
			{
				GetImpl().Topmost = true;
				GetImpl().Topmost = false;
			}

			if (GetImpl().IsShowLauncher() == false)
				ActivatePopupView();
			else
				DeactivatePopupView();

			if (Activated != null)
				Activated(this, EventArgs.Empty);

			this.Engine.DlgManager.UpdateModelessOwner();
		}

		/// <summary>
		/// In full screen the frame popup is closed unless it is the one taking focus. Workspace
		/// and floating popups are deactivated unless focus moved to a floating workspace.
		/// </summary>
		private void impl_Deactivated(object sender, EventArgs e)
		{
			if (IsFullScreen)
			{
				if (FramePopup.CallSetFocus == false)
				{
					GetImpl().CloseFramePopup();
				}
			}

			if (WorkspaceManager.IsActiveFloatingWorkspace() == false)
				DeactivatePopupView();

			if (Deactivated != null)
				Deactivated(this, EventArgs.Empty);
		}

		/// <summary>
		/// Saves the position, then adjusts bar visibility, then raises SizeChanged. In in-place
		/// mode the bars are forced visible and the title bar hidden, whatever the height.
		/// </summary>
		private void impl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			SavePosition();

			if (impl.OleInPlaceVisibility == true)
			{
				if (this.TitleBar.Visibility != AttrType.Visibility.Collapse)
					this.TitleBar.Visibility = AttrType.Visibility.Collapse;
				if (this.MenuBar.Visibility != AttrType.Visibility.Show)
					this.MenuBar.Visibility = AttrType.Visibility.Show;
				if (this.ToolBoxPanel.Visibility != AttrType.Visibility.Show)
					this.ToolBoxPanel.Visibility = AttrType.Visibility.Show;
				if (this.ToolBarPanel.Visibility != AttrType.Visibility.Show)
					this.ToolBarPanel.Visibility = AttrType.Visibility.Show;
			}
			else
			{
				// For example, shrinking to height 200 collapses the visible menu, toolbox and
				// toolbar panels and marks each as auto-collapsed. Growing back to 300 shows only
				// those marked ones, so a bar the user had hidden stays hidden.
				if (e.NewSize.Height < 250)
				{
					if (this.MenuBar != null && this.MenuBar.Visibility != AttrType.Visibility.Collapse)
					{
						this.MenuBar.Visibility = AttrType.Visibility.Collapse;
						this.isAutoCollapseMenuBar = true;
					}
					if (this.ToolBoxPanel != null && this.ToolBoxPanel.Visibility != AttrType.Visibility.Collapse)
					{
						this.ToolBoxPanel.Visibility = AttrType.Visibility.Collapse;
						this.isAutoCollapseToolBoxPanel = true;
					}
					if (this.ToolBarPanel != null && this.ToolBarPanel.Visibility != AttrType.Visibility.Collapse)
					{
						this.ToolBarPanel.Visibility = AttrType.Visibility.Collapse;
						this.isAutoCollapseToolBarPanel = true;
					}
				}
				else
				{
					if (this.isAutoCollapseMenuBar)
					{
						this.MenuBar.Visibility = AttrType.Visibility.Show;
						this.isAutoCollapseMenuBar = false;
					}
					if (this.isAutoCollapseToolBoxPanel)
					{
						this.ToolBoxPanel.Visibility = AttrType.Visibility.Show;
						this.isAutoCollapseToolBoxPanel = false;
					}
					if (this.isAutoCollapseToolBarPanel)
					{
						this.ToolBarPanel.Visibility = AttrType.Visibility.Show;
						this.isAutoCollapseToolBarPanel = false;
					}
				}
			}

			// PreviousOleClientNewSize holds the new size only while SizeChanged subscribers run.
			// A GetOleFrameRect call from inside those subscribers then uses the new width.
			if (SizeChanged != null)
			{
				if (IsOleClient)
				{
					PreviousOleClientNewSize = e.NewSize;
				}

				SizeChanged(sender, e);

				PreviousOleClientNewSize = Size.Empty;
			}
		}

		/// <summary>
		/// Size.Empty outside a SizeChanged dispatch, and also when the frame is not an OLE client.
		/// </summary>
		private Size PreviousOleClientNewSize = Size.Empty;

		private void impl_LocationChanged(object sender, EventArgs e)
		{
			SavePosition();

			if (LocationChanged != null)
				LocationChanged(sender, e);
		}

		private void impl_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (PreviewMouseMove != null)
				PreviewMouseMove(sender, e);
		}

		private void impl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (PreviewMouseDown != null)
				PreviewMouseDown(sender, e);
		}

		private void impl_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(sender, e);
		}

		private void impl_MouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (MouseWheel != null)
				MouseWheel(sender, e);
		}

		/// <summary>
		/// Modeless dialog state and workspace layout are saved before subscribers can cancel.
		/// IsClosing is already true when Closing subscribers run.
		/// </summary>
		private void impl_Closing(object sender, CancelEventArgs e)
		{
			this.Engine.DlgManager.SaveModaless();
			if (this.WorkspaceManager != null)
			{
				this.WorkspaceManager.SaveSerializableWorkspaceInfo();
			}
			IsClosing = true;
			if (Closing != null)
				Closing(this, e);
		}

		/// <summary>
		/// Toggled on every WM_CLOSE, so WindowMessageClose fires on the first, third, fifth
		/// message, and so on.
		/// </summary>
		bool isFirstCloseMessage = true;
		/// <summary>
		/// The frame is removed from CompatManager before Closed subscribers run.
		/// </summary>
		private void impl_Closed(object sender, EventArgs e)
		{
			this.Engine.CompatManager.RemoveFrame(this);

			if (Closed != null)
				Closed(this, EventArgs.Empty);
		}

		private void impl_Drop(object sender, DragEventArgs e)
		{
			if (Drop != null)
				Drop(sender, e);
		}

		/// <summary>
		/// Tooltips belonging to this frame are closed before DocumentClosing subscribers run.
		/// </summary>
		private void impl_DocumentClosing(object sender, RoutedEventArgs e)
		{
			this.Engine.CompatManager.CloseAllToolTip(this);
			if (DocumentClosing != null)
				DocumentClosing(this, e);
		}

		/// <summary>
		/// Minimizing deactivates workspace and floating popups. Any other state reactivates them,
		/// unless the launcher is showing (ActivatePopupView checks for that).
		/// </summary>
		private void impl_StateChanged(object sender, EventArgs e)
		{
			if (GetImpl().WindowState == WindowState.Minimized)
			{
				DeactivatePopupView();
			}
			else
			{
				ActivatePopupView();
			}

			EventHandler handler = this.StateChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		private void impl_NotifyClose(object sender, EventArgs e)
		{
			this.NotifyClose(this, EventArgs.Empty);
		}

		private void impl_FramePostProcessInput(object sender, InputEventArgs e)
		{
			if (this.FramePostProcessInput != null)
				this.FramePostProcessInput(sender, e);
		}

		private bool impl_IsPostProcessInputWnd(IntPtr hWnd)
		{
			// False when no one subscribes. A PostProcessInputWnd handler accepts the window by
			// setting Result.
			if (this.PostProcessInputWnd != null)
			{
				PostProcessInpuArgs args = new PostProcessInpuArgs(hWnd, false);
				this.PostProcessInputWnd(this, args);
				if (args.Result)
					return true;
			}
			return (this.IsPostProcessInputWnd != null && this.IsPostProcessInputWnd(hWnd));
		}

		public event EventHandler IsFullScreenChanged;
		/// <summary>
		/// Entering full screen moves title, menu, toolbox and toolbar into the frame popup, shows
		/// the full-screen title bar, stores the window state in OldWindowState, maximizes and
		/// hides the status bar. Leaving reverses each step and restores the stored state.
		/// </summary>
		private void impl_IsFullScreenChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			ArrangeMainParts(IsFullScreen, true);

			if (IsFullScreen)
			{
				if(this.fullScreenTitleBar.GetNativeImpl() != null)
					this.fullScreenTitleBar.GetNativeImpl().Visibility = System.Windows.Visibility.Visible;
				GetImpl().OldWindowState = GetImpl().WindowState;
				GetImpl().WindowState = WindowState.Maximized;
				this.StatusBarPanel.Visibility = AttrType.Visibility.Collapse;
			}
			else
			{
				FramePopup.IsOpen = false;
				if(this.fullScreenTitleBar.GetNativeImpl() != null)
					this.fullScreenTitleBar.GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;
				GetImpl().WindowState = GetImpl().OldWindowState;
				this.StatusBarPanel.Visibility = AttrType.Visibility.Show;
			}
		}

		/// <summary>
		/// Closing the frame popup returns the toolbox panel to where it belongs.
		/// </summary>
		void FramePopup_Closed(object sender, EventArgs e)
		{
			ToolBoxPopupClosed();
		}

		/// <summary>
		/// While the launcher is showing, popups are deactivated and the frame popup closed. Hiding
		/// the launcher activates popups again.
		/// </summary>
		private void impl_LauncherVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if ((bool)e.NewValue == true)
			{
				DeactivatePopupView();
				GetImpl().CloseFramePopup();
			}
			else
			{
				ActivatePopupView();
			}

			if (LauncherVisibilityChanged != null)
				LauncherVisibilityChanged(this, e);
		}

		/// <summary>
		/// Standard Win32 message, hit-test and menu-flag values used by the message hook and the
		/// system-menu code. HTLEFT to HTBOTTOMRIGHT covers the sizing-border hit codes.
		/// </summary>
		private const int WM_CLOSE = 0x0010;
		private const int WM_SETCURSOR = 0x0020;
		private const int WM_KEYUP = 0x0101;
		private const int WM_SYSCOMMAND = 0x0112;
		private const int WM_INITMENU = 0x0116;
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_RBUTTONDOWN = 0x0204;
		private const int WM_MBUTTONDOWN = 0x0207;
		private const int WM_PARENTNOTIFY = 0x0210;
		private const int HTLEFT = 10;
		private const int HTBOTTOMRIGHT = 17;
		private const int MF_STRING = 0x0000;
		private const int MF_BYPOSITION = 0x0400;
		private const int MF_SEPARATOR = 0x0800;
		private const uint MAPVK_VSC_TO_VK_EX = 3;

		/// <summary>
		/// Frame-specific handling runs first, then WindowMessageProc subscribers get the final
		/// word on Handled and the result. The two in-place cases that return early never reach the
		/// subscribers. Without subscribers the result is 0.
		/// </summary>
		private IntPtr impl_WindowMessageProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			if (impl != null)
			{
				// In in-place mode the host controls sizing. Resize cursors on the border are
				// suppressed and every system command is swallowed.
				if(impl.OleInPlaceVisibility == true){
					switch (msg)
					{
						case WM_SETCURSOR:
							// HitTestDef.GetHitTest extracts the hit-test code from lParam, and
							// any code in 10..17 (a sizing edge or corner) is treated as handled
							// with no cursor.
							int lWordHit = HitTestDef.GetHitTest(lParam);
							// size에 대한 커서는 제외
							if (lWordHit >= HTLEFT && lWordHit <= HTBOTTOMRIGHT)
							{
								impl.Cursor = null;

								// size에 대한 커서는 처리하지 않는다.
								handled = true;
								return IntPtr.Zero;
							}
							break;

						case WM_SYSCOMMAND:
							handled = true;
							return IntPtr.Zero;
					}
				}
				else
				{
					switch (msg)
					{
						// A mouse button pressed in a child window ends mnemonic mode and cancels
						// a pending Alt. It also closes the menu bar's toolbox popup.
						case WM_PARENTNOTIFY:
							{
								int childMessage = wParam.ToInt32();
								if (childMessage == WM_LBUTTONDOWN
									|| childMessage == WM_RBUTTONDOWN || childMessage == WM_MBUTTONDOWN
									)
								{
									this.IsMnemonicMode = false;
									this.cancelMnemonic = true;
									if (CurrentMenuBar != null && CurrentMenuBar.ToolBoxPopup != null)
									{
										CurrentMenuBar.ToolBoxPopup.IsOpen = false;
									}
								}
							}
							break;
						case WM_CLOSE:
							// 한번은 호출안되고 두번은 호출이 되는 현상이 있어 Handled에 대한 처리를 index로 판단한다.
							if (this.isFirstCloseMessage)
							{
								if (this.WindowMessageClose != null)
								{
									this.WindowMessageClose(this, null);
								}
							}
							// Example: the first WM_CLOSE raises the event and sets the flag to
							// false, the second only resets it to true, and the third raises it
							// again.
							this.isFirstCloseMessage = !this.isFirstCloseMessage;
							break;
							
						// handled stays false, so the default system-command processing still runs
						// after the custom menu ids are checked.
						case WM_SYSCOMMAND:
							int menuId = wParam.ToInt32();
							this.OnCustomSystemMenuItemClicked(menuId);
							break;

						// The custom path entries are rebuilt each time the system menu opens, so
						// they follow the current title.
						case WM_INITMENU:
							this.UpdateSystemMenu();
							break;
					}
				}
			}

			// Subscribers receive the current handled value and may replace both it and the
			// result.
			if (this.WindowMessageProc != null)
			{
				WindowMessageEventArgs args = new WindowMessageEventArgs(hwnd, msg, wParam, lParam, ref handled);
				this.WindowMessageProc(this, args);
				handled = args.Handled;
				return (IntPtr)args.Result;
			}

			return (IntPtr)0;
		}

		/// <summary>
		/// Adapts the native window's event-args form of the hook to impl_WindowMessageProc and
		/// copies Handled and Result back.
		/// </summary>
		private void impl_WindowMessage(object sender, WindowMessageEventArgs e)
		{
			bool handled = e.Handled;
			e.Result = impl_WindowMessageProc(e.Hwnd, e.Msg, e.WParam, e.IParam, ref handled).ToInt32();
			e.Handled = handled;
		}

		/// <summary>
		/// The routed event is marked handled only when a subscriber exists to take the focus.
		/// </summary>
		private void impl_FocusedOnEditingView(object sender, RoutedEventArgs e)
		{
			if (FocusedOnEditingView != null)
			{
				FocusedOnEditingView(this, e);
				if (e != null)
					e.Handled = true;
			}
		}

		/// <summary>
		/// Opening a context menu anywhere in the frame activates it first.
		/// </summary>
		private void impl_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
		{
			Activate();
		}

		private void menuBar_SearchTextChanged(object sender, string e)
		{
			if (SearchTextChanged != null)
				SearchTextChanged(sender, new ItemEventArgs<string>(e));
		}

		/// <summary>
		/// CurrentToolBox is updated only when the sender is a ToolBox; other senders just pass
		/// through to ToolBoxChanged.
		/// </summary>
		private void toolBoxPanel_ToolBoxChanged(object sender, EventArgs e)
		{
			if (sender is ToolBox)
				CurrentToolBox = sender as ToolBox;

			if (ToolBoxChanged != null)
				ToolBoxChanged(sender, e);
		}

		/// <summary>
		/// Ctrl+Shift with the wheel moves through the menu tabs. Wheel up goes to the nearest
		/// earlier tab that is visible and enabled, wheel down to the nearest later one, with no
		/// wrap at either end.
		/// </summary>
		private void toolBoxArea_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			if (!(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
				return;
			if (!(Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift)))
				return;

			List<MenuItemBase> menuItems = this.MenuBar.MenuItems;
			MenuItemBase selectedItem = menuItems.Find(i => i.Id == this.MenuBar.SelectedMenuId);
			if (selectedItem == null)
				return;

			int index = this.MenuBar.MenuItems.IndexOf(selectedItem);
			if (index < 0)
				return;

			// For example, with tabs A, B (hidden) and C and C selected, wheel up skips B and
			// selects A. The event is marked handled only when a tab was chosen.
			if (e.Delta > 0)
			{
				while (0 < index)
				{
					index--;
					if (this.MenuBar.MenuItems[index].Visibility == AttrType.Visibility.Show && this.MenuBar.MenuItems[index].IsEnabled)
					{
						SelectMenuTab(this.MenuBar.MenuItems[index].Id);
						e.Handled = true;
						return;
					}
				}
			}
			else if (e.Delta < 0)
			{
				while (index < this.MenuBar.MenuItems.Count - 1)
				{
					index++;
					if (this.MenuBar.MenuItems[index].Visibility == AttrType.Visibility.Show && this.MenuBar.MenuItems[index].IsEnabled)
					{
						SelectMenuTab(this.MenuBar.MenuItems[index].Id);
						e.Handled = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// The launcher shows, closes and queries itself through these delegates on the native
		/// window. Closing also runs UpdateLayout.
		/// </summary>
		public void CreateLauncher(Talretec.Controls.Native.Launcher newLauncher)
		{
			this.launcher = newLauncher;
			this.launcher.OwnerFrameRef = this;
			this.launcher.DelegateShow = new Talretec.Controls.Native.Launcher.delegateVoid(() =>
			{
				GetImpl().ShowLauncher();
			});
			this.launcher.DelegateClose = new Talretec.Controls.Native.Launcher.delegateVoid(() =>
			{
				GetImpl().CloseLauncher();
				UpdateLayout();
			});
			this.launcher.DelegateIsShow = new Talretec.Controls.Native.Launcher.delegateBool(() =>
			{
				return GetImpl().IsShowLauncher();
			});
			GetImpl().Launcher = this.launcher.GetNativeImpl();
		}

		public void SetWorkspaceManager(WorkspaceManager workspaceManager)
		{
			GetImpl().SetWorkspaceManager(workspaceManager);
		}

		/// <summary>
		/// Activation follows the native Show. Automated sessions are then forced to the normal
		/// window state.
		/// </summary>
		public void Show()
		{
			ProfileUtil.Current("프레임 출력 호출 직전");
			ProfileUtil.Begin("FrameWindow::Show - impl.show");
			GetImpl().Show();
			ProfileUtil.End("FrameWindow::Show - impl.show");
			Activate();
			if (IsAutomated)
				Normalize();
		}

		public void Hide()
		{
			GetImpl().Hide();
		}

		public bool IsVisible()
		{
			return GetImpl().IsVisible;
		}

		public void ShowDialog()
		{
			GetImpl().ShowDialog();
		}

		/// <summary>
		/// In OLE in-place mode the call is ignored until SetReadyClose(true) has been made.
		/// </summary>
		public void Close()
		{
			if (IsOleInPlace && !GetImpl().isReadyClose)
				return;
			GetImpl().Close();
		}

		public void CloseTest(CancelEventArgs e)
		{
			this.TestClosing(this, e);
		}

		public void Minimize()
		{
			GetImpl().Minimize();
		}

		public void Normalize()
		{
			GetImpl().Normalize();
		}

		public void RestoreState()
		{
			GetImpl().RestoreState();
		}

		public void Maximize()
		{
			GetImpl().Maximize();
		}

		public void ToggleWindowState()
		{
			GetImpl().ToggleWindowState();
		}

		public void UseRtlLayout(bool use)
		{
			GetImpl().FlowDirection = (use ? FlowDirection.RightToLeft : FlowDirection.LeftToRight);
			if (this.WorkspaceManager != null)
				this.WorkspaceManager.UseRtlLayout(use);
		}

		public void ToggleToolArea()
		{
			GetImpl().ToggleToolPanel();
		}

		public bool ToolAreaExpanded
		{
			get
			{
				return GetImpl().ToolPanelIsExpanded;
			}
		}

		public WindowState GetWindowState()
		{
			return GetImpl().WindowState;
		}

		/// <summary>
		/// The return value comes from WindowUtil.TryActivate on the native window.
		/// </summary>
		public bool Activate()
		{
			if (GetImpl().IsActive && this.AlreadyActivated != null)
				this.AlreadyActivated(this, EventArgs.Empty);
			return WindowUtil.TryActivate(GetImpl());
		}

		/// <summary>
		/// A minimized frame is first restored to the state recorded under "Frame". If nothing is
		/// recorded it is maximized when it has a maximize button, and otherwise shown normally.
		/// </summary>
		public bool ActivateFrame()
		{
			if (WindowState == WindowState.Minimized)
			{
				System.Windows.WindowState? state = this.Engine.RecentManager.GetFrameState("Frame");
				if (!state.HasValue)
				{
					if (IsMaximizeButton)
						state = System.Windows.WindowState.Maximized;
					else
						state = System.Windows.WindowState.Normal;
				}
				WindowState = state.Value;
			}
			return Activate();
		}

		/// <summary>
		/// Nothing is activated while the launcher is showing, so popups stay hidden behind it.
		/// </summary>
		public void ActivatePopupView()
		{
			if (!GetImpl().IsShowLauncher())
			{
				this.WorkspaceManager.Activated();
				this.Engine.FloatingPopupManager.Activated();
			}
		}

		public void DeactivatePopupView()
		{
			this.WorkspaceManager.Deactivated();
			this.Engine.FloatingPopupManager.Deactivated();
		}

		public Size GetDocumentSpaceSize()
		{
			if (this.documentSpace == null)
				return Size.Empty;
			return new Size(this.documentSpace.GetNativeImpl().ActualWidth, this.documentSpace.GetNativeImpl().ActualHeight);
		}

		/// <summary>
		/// A fixed prefix followed by the frame Id.
		/// </summary>
		public string GetDocumentPath()
		{
			return "빈문서 " + Id.ToString();
		}

		public IntPtr GetWindowHandle(bool ensureHandle = true)
		{
			return GetImpl().GetHandle(ensureHandle);
		}

		public void AddFloatingToolBar(FloatingToolBar floatingToolBar)
		{
			if (this.floatingToolBars == null)
				this.floatingToolBars = new List<FloatingToolBar>();
			this.floatingToolBars.Add(floatingToolBar);
		}

		public void OccurUpdateMenuTabEvent()
		{
			if (UpdateMenuTabRequested != null)
				UpdateMenuTabRequested(this, EventArgs.Empty);
		}

		/// <summary>
		/// Returns null, not an empty list, when there are no floating toolbars. Entries whose
		/// native element is null are skipped.
		/// </summary>
		public List<FrameworkElement> GetFloatingToolBars()
		{
			if (this.floatingToolBars == null || this.floatingToolBars.Count < 1)
				return null;

			List<FrameworkElement> elements = new List<FrameworkElement>();
			foreach (FloatingToolBar floatingToolBar in this.floatingToolBars)
			{
				FrameworkElement element = floatingToolBar.GetNativeImpl();
				if (element != null)
					elements.Add(element);
			}
			return elements;
		}

		/// <summary>
		/// Disposes each toolbar and drops the list; AddFloatingToolBar recreates it when needed.
		/// </summary>
		public void ClearFloatingToolBars()
		{
			if (this.floatingToolBars != null)
			{
				foreach (FloatingToolBar floatingToolBar in this.floatingToolBars)
				{
					floatingToolBar.Dispose();
				}
				this.floatingToolBars.Clear();
				this.floatingToolBars = null;
			}
		}

		/// <summary>
		/// Returns the toolbox that ends up shown, or null. A tab that cannot be selected is
		/// replaced by the first one that can, and the change then counts as automatic, so
		/// LastMenuTabId keeps its value.
		/// </summary>
		public ToolBox SelectMenuTab(string menuId, bool isAuto = false, bool isForced = false)
		{
			if (this.MenuBar == null)
				return null;

			if (!IsEnableSelectMenuItem(menuId))
			{
				menuId = GetFirstEnableMenuTabId();
				if (menuId == null)
					return null;
				isAuto = true;
			}

			// The menu bar highlights the tab before the same-tab check. Reselecting the current
			// tab therefore still updates the bar and returns CurrentToolBox without raising
			// MenuTabChanged, unless isForced.
			MainMenuItem menuItem = this.MenuBar.SelectMenuItem(menuId);
			if (!isForced && menuId == SelectedMenuTabId)
				return CurrentToolBox;

			// The toolbox is switched when none is current or the tab points to a different one.
			// When the tab's toolbox is already current, this branch is skipped and the loop below
			// runs.
			if (CurrentToolBox == null || (menuItem != null && !String.IsNullOrEmpty(menuItem.ToolBoxId) && menuItem.ToolBoxId != CurrentToolBox.Id))
			{
				ToolBox toolBox = this.ToolBoxPanel.Show(menuItem.ToolBoxId);
				if (toolBox != null)
				{
					SelectedMenuTabId = menuId;
					if (!isAuto)
						LastMenuTabId = menuId;
					if (MenuTabChanged != null)
						MenuTabChanged(menuItem, null);
					return toolBox;
				}
			}

			// Falls back to the first selectable tab whose toolbox can be shown. This path updates
			// SelectedMenuTabId but not LastMenuTabId.
			foreach (MenuItemBase item in this.MenuBar.Children)
			{
				MainMenuItem mainMenuItem = item as MainMenuItem;
				if (mainMenuItem != null && IsEnableSelectMenuItem(mainMenuItem) && !String.IsNullOrEmpty(mainMenuItem.ToolBoxId))
				{
					ToolBox toolBox = this.ToolBoxPanel.Show(mainMenuItem.ToolBoxId);
					if (toolBox != null)
					{
						SelectedMenuTabId = mainMenuItem.Id;
						if (MenuTabChanged != null)
							MenuTabChanged(mainMenuItem, null);
						return toolBox;
					}
				}
			}
			return null;
		}

		public void MenuTabDown()
		{
		}

		public void MenuTabDoubleClick()
		{
			GetImpl().ToggleToolPanel();
		}

		/// <summary>
		/// Runs only when the menu bar's toolbox popup holds a panel. The panel is detached from
		/// the popup, collapsed, and returned to the frame popup in full screen or to the window
		/// otherwise.
		/// </summary>
		public void ToolBoxPopupClosed()
		{
			if (this.toolBoxPanel != null && CurrentMenuBar != null && CurrentMenuBar.ToolBoxPopup != null && CurrentMenuBar.ToolBoxPopup.ToolBoxPanel != null)
			{
				CurrentMenuBar.ToolBoxPopup.SetPanel(null);
				this.toolBoxPanel.GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;
				if (IsFullScreen && FramePopup != null)
					FramePopup.ToolBoxPanel = this.toolBoxPanel.GetNativeImpl();
				else
					GetImpl().ToolBoxPanel = this.toolBoxPanel.GetNativeImpl();
			}
		}

		/// <summary>
		/// Picks the first selectable tab with the given style. If none matches, Object is retried
		/// as ObjectLeft, and ObjectLeft or ObjectRight as Object. After that it falls back to the
		/// first selectable tab. Example: ObjectRight with no such tab is retried as Object.
		/// </summary>
		public void SelectMenuTab(MainMenuItemStyle itemStyle, bool isAuto)
		{
			if (this.MenuBar == null)
				return;

			foreach (MenuItemBase item in this.MenuBar.Children)
			{
				MainMenuItem mainMenuItem = item as MainMenuItem;
				if (mainMenuItem != null && IsEnableSelectMenuItem(mainMenuItem) && mainMenuItem.ItemStyle == itemStyle)
				{
					SelectMenuTab(mainMenuItem.Id, isAuto);
					return;
				}
			}

			if (itemStyle == MainMenuItemStyle.Object)
				itemStyle = MainMenuItemStyle.ObjectLeft;
			else if (itemStyle == MainMenuItemStyle.ObjectLeft || itemStyle == MainMenuItemStyle.ObjectRight)
				itemStyle = MainMenuItemStyle.Object;

			foreach (MenuItemBase item in this.MenuBar.Children)
			{
				MainMenuItem mainMenuItem = item as MainMenuItem;
				if (mainMenuItem != null && IsEnableSelectMenuItem(mainMenuItem) && mainMenuItem.ItemStyle == itemStyle)
				{
					SelectMenuTab(mainMenuItem.Id, isAuto);
					return;
				}
			}

			SelectMenuTab(GetFirstEnableMenuTabId(), isAuto);
		}

		public string GetFirstEnableMenuTabId()
		{
			if (this.MenuBar != null && this.MenuBar.Children != null)
			{
				foreach (MenuItemBase item in this.MenuBar.Children)
				{
					MainMenuItem mainMenuItem = item as MainMenuItem;
					if (mainMenuItem != null && IsEnableSelectMenuItem(mainMenuItem))
						return item.Id;
				}
			}
			return null;
		}

		public bool IsEnableSelectMenuItem(string menuId)
		{
			if (this.MenuBar == null)
				return false;
			MainMenuItem menuItem = FindMenuItem(menuId);
			if (menuItem == null)
				return false;
			return IsEnableSelectMenuItem(menuItem);
		}

		/// <summary>
		/// A tab can be selected only when it is enabled, shown, and linked to a toolbox id.
		/// </summary>
		public bool IsEnableSelectMenuItem(MainMenuItem target)
		{
			return target.IsEnabled && target.Visibility == AttrType.Visibility.Show && !String.IsNullOrEmpty(target.ToolBoxId);
		}

		public void SelectFirstToolBoxTab()
		{
			if (this.MenuBar == null)
				return;

			foreach (MenuItemBase item in this.MenuBar.Children)
			{
				MainMenuItem mainMenuItem = item as MainMenuItem;
				if (mainMenuItem != null && IsEnableSelectMenuItem(mainMenuItem))
				{
					SelectMenuTab(mainMenuItem.Id, true);
					return;
				}
			}
		}

		public void ShowToolBoxTab(string id)
		{
			if (this.ToolBoxPanel != null)
				this.ToolBoxPanel.Show(id);
		}

		public void EnableMainMenuItem(string key, bool isEnabled)
		{
			if (this.MenuBar == null)
				return;
			this.MenuBar.EnableMainMenuItem(key, isEnabled);
		}

		/// <summary>
		/// True if any key names a menu item of an Object, ObjectLeft or ObjectRight style. Unknown
		/// keys count as false.
		/// </summary>
		public bool ContainsObjectMainMenuItem(List<string> list)
		{
			foreach (string key in list)
			{
				if (IsObjectMainMenuItem(key))
					return true;
			}
			return false;
		}

		private bool IsObjectMainMenuItem(string key)
		{
			MainMenuItem menuItem = FindMenuItem(key);
			if (menuItem != null)
			{
				if (menuItem.ItemStyle == MainMenuItemStyle.Object
					|| menuItem.ItemStyle == MainMenuItemStyle.ObjectLeft
					|| menuItem.ItemStyle == MainMenuItemStyle.ObjectRight)
					return true;
			}
			return false;
		}

		public MainMenuItem FindMenuItem(string key)
		{
			if (this.MenuBar == null)
				return null;
			return this.MenuBar.FindMenuItem(key);
		}

		public void ShowMenuTabs(string[] menuIds, bool forceCollapse = false)
		{
			if (menuIds == null || menuIds.Length == 0)
				return;
			if (this.MenuBar == null)
				return;
			this.MenuBar.ShowMenuItems(menuIds, forceCollapse);
		}

		public void ShowUserMenuTabs(bool isShow)
		{
			if (this.MenuBar == null)
				return;
			this.MenuBar.ShowUserMenuItems(isShow);
		}

		public void HideMenuTabsExcludeNormal()
		{
			if (this.MenuBar == null)
				return;
			this.MenuBar.HideMenuItemsExcludeNormal();
		}

		public void ShowToolBar(bool isShow)
		{
			if (this.ToolBarPanel == null)
				return;
			ShowToolBarPanel(isShow);
		}

		/// <summary>
		/// Showing while the window is under 250 high keeps the bar collapsed but marks it
		/// auto-collapsed, so impl_SizeChanged shows it once the window grows. Hiding clears that
		/// mark, so growth never brings it back.
		/// </summary>
		public void ShowToolBarPanel(bool isShow)
		{
			if (isShow)
			{
				if (GetImpl().ActualHeight < 250)
				{
					this.isAutoCollapseToolBarPanel = true;
					this.ToolBarPanel.Visibility = AttrType.Visibility.Collapse;
				}
				else
				{
					this.isAutoCollapseToolBarPanel = false;
					this.ToolBarPanel.Visibility = AttrType.Visibility.Show;
				}
			}
			else
			{
				this.isAutoCollapseToolBarPanel = false;
				this.ToolBarPanel.Visibility = AttrType.Visibility.Collapse;
			}
		}

		public void ShowStatusBar(bool isShow)
		{
			if (this.StatusBarPanel == null)
				return;
			if (isShow)
				this.StatusBarPanel.Visibility = AttrType.Visibility.Show;
			else
				this.StatusBarPanel.Visibility = AttrType.Visibility.Collapse;
		}

		public AttrType.Visibility GetStatusBarVisibility()
		{
			if (this.statusBarPanel != null)
				return this.statusBarPanel.Visibility;
			return AttrType.Visibility.None;
		}

		public void ChangeStatusBar(string id)
		{
			this.StatusBarPanel.CurrentStatusBarId = id;
		}

		public void UpdateTitleBar()
		{
			if (this.TitleBar != null)
				this.TitleBar.Update(-1);
			if (this.FullScreenTitleBar != null)
				this.FullScreenTitleBar.Update(-1);
		}

		public void ShowToast(string message, bool hasClose = false)
		{
			ShowToastInternal(Rect.Empty, message, hasClose);
		}

		public void ShowToastUsingRect(Rect workingRect, string message, bool hasClose = false)
		{
			ShowToastInternal(workingRect, message, hasClose);
		}

		/// <summary>
		/// Does nothing when FrameSite disables toast tips or the frame is in in-place mode. With
		/// hasClose the message goes to the notification bar instead, where an empty or null
		/// message clears it. Otherwise a Toast is shown over the document space, and an empty rect
		/// comes from ShowToast.
		/// </summary>
		private void ShowToastInternal(Rect workingRect, string message, bool hasClose)
		{
			if (!this.Engine.FrameSite.IsShowToastTip)
				return;
			if (GetImpl() != null && GetImpl().OleInPlaceVisibility)
				return;

			if (hasClose)
			{
				if (String.IsNullOrEmpty(message))
					Notification = "";
				else
					Notification = message;
				return;
			}

			if (this.toast == null)
				this.toast = new Toast(this.Engine);
			this.toast.ShowUsingRect(this.documentSpace.GetNativeImpl(), message, workingRect);
		}

		/// <summary>
		/// Full screen needs title bar, menu bar, toolbox panel and toolbar panel all set, because
		/// their native elements are passed to the popup. The title bars are refreshed after either
		/// move.
		/// </summary>
		public void ArrangeMainParts(bool isFullScreen, bool excludeStatusBarPanel)
		{
			if (isFullScreen)
			{
				GetImpl().DetachMainParts(excludeStatusBarPanel);
				FramePopup.AttachParts(this.titleBar.GetNativeImpl(), this.menuBar.GetNativeImpl(), this.toolBoxPanel.GetNativeImpl(), this.toolBarPanel.GetNativeImpl());
			}
			else
			{
				FramePopup.DetachParts();
				GetImpl().AttachMainParts();
			}
			UpdateTitleBar();
		}

		public HwndHost GetMainView()
		{
			return Util.FindChild<HwndHost>(GetNativeImpl());
		}

		/// <summary>
		/// Captures the mouse to the window so the wait cursor shows everywhere. A second call
		/// before RestoreCursor overwrites the saved cursor and capture.
		/// </summary>
		public void WaitCursor()
		{
			this.oldCursor = GetImpl().Cursor;
			this.oldCaptured = Mouse.Captured;
			Mouse.Capture(GetImpl());
			GetImpl().Cursor = Cursors.Wait;
		}

		/// <summary>
		/// Passing the saved element back to Mouse.Capture restores the earlier capture. When
		/// nothing had capture, null releases it.
		/// </summary>
		public void RestoreCursor()
		{
			GetImpl().Cursor = this.oldCursor;
			Mouse.Capture(this.oldCaptured, CaptureMode.None);
			this.oldCursor = null;
			this.oldCaptured = null;
		}

		/// <summary>
		/// The shared FloatingPopupManager gets the font only when this is the current frame.
		/// </summary>
		public void SetFontFamily(System.Windows.Media.FontFamily fontFamily)
		{
			FontFamily = fontFamily;
			this.WorkspaceManager.SetFontFamily(fontFamily);
			if (this.floatingToolBars != null)
			{
				foreach (FloatingToolBar floatingToolBar in this.floatingToolBars)
				{
					floatingToolBar.SetFontFamily(fontFamily);
				}
			}
			if (this.Engine.FrameSite.CurrentFrame == this)
				this.Engine.FloatingPopupManager.SetFontFamily(fontFamily);
		}

		/// <summary>
		/// Called from impl_Loaded. It tags the document tab with this frame's Id, defaults
		/// AppTitle to Title, selects the first tab, and subscribes to search text. It also sets
		/// the fold button and context menus, then raises Loaded.
		/// </summary>
		public void OccurLoadedEvent()
		{
			if (this.View != null)
			{
				DocumentTabImpl documentTab = (this.View is DocumentTabImpl)
					? this.View as DocumentTabImpl
					: Util.FindChild<DocumentTabImpl>(this.View);
				if (documentTab != null)
					documentTab.OwnerFrameId = Id;
			}

			if (String.IsNullOrEmpty(AppTitle))
				AppTitle = Title;

			if (this.MenuBar != null)
			{
				SelectFirstToolBoxTab();
				this.menuBar.SearchTextChanged += new Talretec.Controls.Native.StringEventHandler(menuBar_SearchTextChanged);
				// The fold button is shown only when there is a toolbox or a toolbar to fold.
				if ((this.ToolBoxPanel != null && this.ToolBoxPanel.IsExistToolBox())
					|| (this.ToolBarPanel != null && this.ToolBarPanel.IsExistToolBar()))
					this.MenuBar.FoldVisibility = true;
				else
					this.MenuBar.FoldVisibility = false;
			}

			if (HasToolContextMenu)
			{
				if (this.MenuBar != null)
					this.MenuBar.SetContextMenu();
				if (this.ToolBoxPanel != null)
					this.ToolBoxPanel.SetContextMenu();
				if (this.ToolBarPanel != null)
					this.ToolBarPanel.SetContextMenu();
			}

			if (Loaded != null)
				Loaded(this, EventArgs.Empty);
		}

		public string GetFirstShortCutString(string commandName)
		{
			if (this.shortCutManager != null)
				return this.shortCutManager.GetFirstShortCutString(commandName);
			return null;
		}

		/// <summary>
		/// A shortcut that fires ends mnemonic mode and cancels a pending Alt, so releasing Alt
		/// afterwards does not start mnemonic navigation.
		/// </summary>
		public bool? ProcessShortCut(KeyEventArgs e, ShortCutMode targetMode = ShortCutMode.Default, bool useDefaultMode = true)
		{
			bool? result = this.shortCutManager.ProcessShortCut(this.Engine.FrameSite, e, targetMode, useDefaultMode);
			if (result == true)
			{
				if (IsMnemonicMode)
					IsMnemonicMode = false;
				this.cancelMnemonic = true;
			}
			return result;
		}

		/// <summary>
		/// Subscribers to RequestTargetShortCutMode choose the shortcut mode for contextId, and
		/// Default is used if there are none. Key-up messages return false. Navigation and editing
		/// keys under IME composition return null without reaching the shortcut manager.
		/// </summary>
		public bool? ProcessShortCut(MSG msg, int contextId = 0, bool useDefaultMode = true)
		{
			ShortCutMode targetMode = ShortCutMode.Default;
			if (RequestTargetShortCutMode != null)
			{
				RequestTargetShortCutModeArgs args = new RequestTargetShortCutModeArgs(contextId);
				RequestTargetShortCutMode(this, args);
				targetMode = args.TargetMode;
			}

			Key key = KeyInterop.KeyFromVirtualKey(msg.wParam.ToInt32());
			ModifierKeys modifiers = Keyboard.Modifiers;
			// During IME processing the virtual key is only ImeProcessed, so the real key is
			// recovered from the scan code in the message.
			if (key == Key.ImeProcessed)
			{
				// The scan code sits in bits 16 to 23 of lParam: for lParam 0x00AB0001, shifting
				// by 16 and masking with 0xFF gives 0xAB.
				int scanCode = (msg.lParam.ToInt32() >> 16) & 0xFF;
				int virtualKey = NativeMethods.MapVirtualKey((uint)scanCode, MAPVK_VSC_TO_VK_EX);
				key = KeyInterop.KeyFromVirtualKey(virtualKey);
				if (key == Key.Enter || key == Key.Escape || key == Key.Back
					|| key == Key.Insert || key == Key.Delete || key == Key.Home || key == Key.End
					|| key == Key.PageUp || key == Key.PageDown
					|| key == Key.Left || key == Key.Right || key == Key.Down || key == Key.Up
					|| key == Key.Tab)
					return null;
			}

			if (msg.message == WM_KEYUP)
				return false;

			bool? result = this.shortCutManager.ProcessShortCut(this.Engine.FrameSite, modifiers, key, targetMode, useDefaultMode);
			if (result == true)
			{
				if (IsMnemonicMode)
					IsMnemonicMode = false;
				this.cancelMnemonic = true;
			}
			return result;
		}

		/// <summary>
		/// Handles a key as a mnemonic only with no modifiers while mnemonic mode is on.
		/// </summary>
		public bool ProcessMnemonic(KeyEventArgs e)
		{
			ModifierKeys modifiers = e.KeyboardDevice.Modifiers;
			Key key = e.GetRealKey();
			return modifiers == ModifierKeys.None && IsMnemonicMode && this.mnemonicManager.ProcessMnemonicKey(key, null);
		}

		/// <summary>
		/// Clearing the source on every key press is what lets ProcessMnemonicForKeyUp tell a lone
		/// Alt tap from Alt used with another key.
		/// </summary>
		public void ProcessMnemonicForPreviewKeyDown(object sender, KeyEventArgs e)
		{
			this.keyDownSource = null;
		}

		/// <summary>
		/// KeyDown subscribers are skipped while the manager is navigating a sub-container, a
		/// submenu is open, or the key came from an edit control. If a subscriber handles the key,
		/// mnemonic mode ends and nothing else runs.
		/// </summary>
		public void ProcessMnemonicForKeyDown(object sender, KeyEventArgs e)
		{
			if (KeyDown != null && !this.mnemonicManager.IsNavigatingSubContainer && !IsSubmenuOpened() && !(e.OriginalSource is EditImplBase))
			{
				KeyDown(sender, e);
				if (this.mnemonicManager == null)
					return;
				if (e.Handled)
				{
					IsMnemonicMode = false;
					return;
				}
			}

			ModifierKeys modifiers = e.KeyboardDevice.Modifiers;
			Key key = e.GetRealKey();
			// A fresh lone Alt press starts a possible mnemonic activation. Example: for Alt+X,
			// X's preview clears keyDownSource, so at Alt up null does not match the source and
			// mnemonic mode stays off.
			if (modifiers == ModifierKeys.Alt && (key == Key.LeftAlt || key == Key.RightAlt) && !IsMnemonicMode && !e.IsRepeat)
			{
				this.cancelMnemonic = false;
				// No source is recorded while the launcher is showing, or in full screen with the
				// popup closed. Alt with a mouse button held is cancelled outright.
				if (!(GetImpl().IsShowLauncher() || (IsFullScreen && !FramePopup.IsOpen)))
				{
					if (MouseUtil.IsMouseButtonDown())
						this.cancelMnemonic = true;
					else
						this.keyDownSource = e.OriginalSource;
				}
			}
			else if (modifiers == ModifierKeys.None && key == Key.F10)
			{
				if (this.menuBar != null)
				{
					this.menuBar.OpenLastOpendMenu();
					e.Handled = true;
				}
			}
			else if (modifiers == ModifierKeys.Alt && key == Key.F4)
			{
				GetImpl().Close();
				e.Handled = true;
			}
			else if (!e.IsRepeat && IsMnemonicMode)
			{
				e.Handled = this.mnemonicManager.ProcessMnemonicKey(key, e);
			}

			Key realKey = e.GetRealKey();
			// Only a fresh Ctrl press sets the access-key flag that the Ctrl release in
			// ProcessMnemonicForKeyUp acts on.
			if (realKey == Key.LeftCtrl || realKey == Key.RightCtrl)
			{
				if (!e.IsRepeat)
					this.Engine.SmartTagManager.IsAccessKey = true;
			}
		}

		/// <summary>
		/// Alt up enters mnemonic mode only when it matches the recorded Alt-down source and was
		/// not cancelled. Focus then moves to the editing view if a workspace had it, and to the
		/// selected menu tab, or the first one if that fails.
		/// </summary>
		public void ProcessMnemonicForKeyUp(object sender, KeyEventArgs e)
		{
			Key key = e.GetRealKey();
			if ((key == Key.LeftAlt || key == Key.RightAlt) && !IsMnemonicMode)
			{
				// cancelMnemonic is cleared on every Alt release, so a cancellation applies to
				// just one press.
				if (!this.cancelMnemonic && this.keyDownSource == e.OriginalSource)
				{
					IsMnemonicMode = true;
					if (this.WorkspaceManager.IsFocusedWorkspace())
						FocusEditingView();
					if (this.MenuBar != null && IsMnemonicMode && !this.mnemonicManager.IsNavigatingSubContainer && !this.MenuBar.FocusSelectedMenuTab())
						this.MenuBar.FocusFirstMenuTab();
				}
				else if (IsFullScreen && !FramePopup.IsOpen)
				{
					e.Handled = true;
				}
				this.cancelMnemonic = false;
				return;
			}

			// Releasing Ctrl with no modifiers left (modifiers != Control) can open the smart-tag
			// submenu, which marks the key handled.
			if (key == Key.LeftCtrl || key == Key.RightCtrl)
			{
				if (e.KeyboardDevice.Modifiers != ModifierKeys.Control && this.Engine.SmartTagManager.OpenSubMenu(this))
					e.Handled = true;
			}
		}

		public void MoveFocusQuickSearchEdit()
		{
			if (this.MenuBar != null)
				this.MenuBar.MoveFocusQuickSearchEdit();
		}

		public View FindFrameMenu(string id)
		{
			if (this.TitleBar != null)
			{
				Panel frameMenuPanel = this.TitleBar.GetFrameMenuPanel();
				if (frameMenuPanel != null)
					return (View)frameMenuPanel.Find(id, true);
			}
			return null;
		}

		public void SetWinKeyHook()
		{
			GetImpl().SetWinKeyHook();
		}

		public void ActiveOleInPlaceOK(bool activeOK)
		{
			ActiveOleInPlaceEventHandler handler = this.ActiveOleInPlaceChanged;
			if (handler != null)
				handler(this, new ItemEventArgs<bool>(activeOK));
		}

		public event WindowMessageProcHandler WindowMessageProc;

		public event ActiveOleInPlaceEventHandler ActiveOleInPlaceChanged;

		public event EventHandler WindowMessageClose;

		/// <summary>
		/// The native in-place switch is made only while SetOleInPlaceUIElement has not turned
		/// in-place on. Title bar visibility follows that stored state, not the argument. The bars
		/// are always shown and the result is always true.
		/// </summary>
		public bool InitializingOleInPlace(bool initializing)
		{
			// Frame의 상태를 InPlace 모드와 그렇지 않은 오피스 상태를 바꾸어 준다.
			if (this.setOleInPlace == false)
			{
				impl.SetOleInPlace(initializing);
			}

			AttrType.Visibility titleBarVisibility = (this.setOleInPlace ? AttrType.Visibility.Collapse : AttrType.Visibility.Show);
			if (this.TitleBar.Visibility != titleBarVisibility)
				this.TitleBar.Visibility = titleBarVisibility;
			if (this.Visibility == AttrType.Visibility.Hide)
				this.Visibility = AttrType.Visibility.Show;
			this.MenuBar.Visibility = AttrType.Visibility.Show;
			this.ToolBoxPanel.Visibility = AttrType.Visibility.Show;
			this.ToolBarPanel.Visibility = AttrType.Visibility.Show;
			return true;
		}

		public bool IsEnableInitOleInPlace()
		{
			return this.isEnableInitOleInPlace;
		}

		/// <summary>
		/// Adds the three bars' heights plus a 4.5 DIP margin and converts the sum to pixels,
		/// truncating to int. A total of 0 skips the margin and gives 0.
		/// </summary>
		public int GetOleInPlaceToolbarHeight()
		{
			double height = this.MenuBar.Impl.ActualHeight + this.ToolBoxPanel.Impl.ActualHeight + this.ToolBarPanel.Impl.ActualHeight;
			if (0 < height)
			{
				height += 4.5;
				height = CoordinateUtil.DipToPixel(height, false);
			}
			return (int)height;
		}

		/// <summary>
		/// Records the in-place state and passes the element to the in-place view window, closing
		/// that window when set is false. The native switch is skipped only when turning off while
		/// in-place view is showing and the view window still holds an element.
		/// </summary>
		public void SetOleInPlaceUIElement(bool set, FrameworkElement docTabImpl)
		{
			// Frame의 상태를 InPlace 모드와 그렇지 않은 오피스 상태를 바꾸어 준다.
			this.setOleInPlace = set;
			if (impl.OleInPlaceVisibility == false || set == true || this.oleInPlaceView == null || this.oleInPlaceView.GetUIElement() == null)
				impl.SetOleInPlace(set);

			AttrType.Visibility titleBarVisibility = (set ? AttrType.Visibility.Collapse : AttrType.Visibility.Show);
			if (this.TitleBar.Visibility != titleBarVisibility)
				this.TitleBar.Visibility = titleBarVisibility;

			if (this.oleInPlaceView != null)
			{
				oleInPlaceView.SetUIElement(docTabImpl);

				if (set == false)
				{
					this.oleInPlaceView.Close();
				}
			}
		}

		public FrameworkElement GetOleInPlaceUIElement()
		{
			if (this.oleInPlaceView != null)
				return this.oleInPlaceView.GetUIElement();
			return null;
		}

		bool setOleInPlace = false;
		
		/// <summary>
		/// Creates and shows the in-place view window on first call and returns its native handle.
		/// </summary>
		public IntPtr GetInPlaceViewHandle()
		{
			if (this.oleInPlaceView == null)
			{
				this.oleInPlaceView = new OleInPlaceViewWindow();
				this.oleInPlaceView.Show();
			}
			return this.oleInPlaceView.GetWindowHandle();
		}

		/// <summary>
		/// A minimum of 300 by 150 DIPs, converted to device pixels for each axis.
		/// </summary>
		public Size GetInPlaceViewMinSize()
		{
			return new System.Windows.Size() { Width = CoordinateUtil.DipToPixel(300, true), Height = CoordinateUtil.DipToPixel(150, false) };
		}

		/// <summary>
		/// The rect is moved to the origin, keeping the document space's screen height. Its width
		/// is taken from the size being applied during SizeChanged, or from the window width
		/// otherwise. That width is converted to pixels and a border on each side is subtracted.
		/// </summary>
		public Rect GetOleFrameRect()
		{
			if (this.documentSpace == null)
				return Rect.Empty;

			// 화면의 실제 크기를 구한다
			Rect rect = CoordinateUtil.GetScreenRect(this.documentSpace.GetNativeImpl());
			// 원하는 좌표로 조정한다.
			rect.Offset(0 - rect.Left, 0 - rect.Top);

			// Sums the system's vertical frame border widths, which are converted to pixels on the
			// next line.
			double borderSize = SystemParameters.ResizeFrameVerticalBorderWidth + SystemParameters.FixedFrameVerticalBorderWidth + SystemParameters.BorderWidth;
			borderSize = Talretec.Controls.CoordinateUtil.DipToPixel(borderSize, true);

			if(PreviousOleClientNewSize.IsEmpty || PreviousOleClientNewSize.Width == 0)
				rect.Width = GetImpl().Width;
			else 
				rect.Width = PreviousOleClientNewSize.Width;

			rect.Width = CoordinateUtil.DipToPixel(rect.Width, true);
			rect.Width -= borderSize * 2;

			return rect;
		}

		/// <summary>
		/// A submenu counts as open when the focused element is a main menu item or button with an
		/// open submenu, or any context menu.
		/// </summary>
		private bool IsSubmenuOpened()
		{
			IInputElement focusInput = Keyboard.FocusedElement;
			if (focusInput == null)
				return false;

			if (focusInput is MainMenuItemImpl)
			{
				MainMenuItemImpl mainMenuItem = focusInput as MainMenuItemImpl;
				return mainMenuItem.IsSubmenuOpen;
			}
			else if (focusInput is ButtonImpl)
			{
				ButtonImpl button = focusInput as ButtonImpl;
				return button.IsSubmenuOpen;
			}
			else if (focusInput is Talretec.Controls.Native.ContextMenuImpl)
			{
				return true;
			}
			return false;
		}

		public void SetProgress(string msg,double val)
		{
			// do nothing
		}

		/// <summary>
		/// Values from -1 to 100 update or create the status progress, and -1 means indeterminate.
		/// Anything outside that range removes it.
		/// </summary>
		private void SetProgressInternal(double val,string msg)
		{
			if (val < -1.0f || 100.0f < val)
			{
				try
				{
					RemoveStatusProgress(msg, val);
				}
				catch (InvalidOperationException eo)
				{
					// TRACE is defined at the top of the file, so these Trace.WriteLine calls are
					// compiled in.
					System.Diagnostics.Trace.WriteLine(eo.Message);
				}
			}
			else
			{
				try
				{
					SetStatusProgress(msg, val);
				}
				catch (InvalidOperationException eo)
				{
					System.Diagnostics.Trace.WriteLine(eo.Message);
				}
			}
		}

		/// <summary>
		/// Whether the document view has been loaded into the window.
		/// </summary>
		public bool IsViewLoaded
		{
			get { return this.View != null && this.View.IsLoaded; }
		}

		/// <summary>
		/// Whether the application runs as an in-place OLE server.
		/// </summary>
		public bool IsOleInPlaceServer
		{
			get { return this.Engine.Framework != null && this.Engine.Framework.IsOleInPlaceServerMode(); }
		}

		/// <summary>
		/// Whether a screen point (device pixels) lies on the document area.
		/// </summary>
		public bool HitTestDocumentSpace(POINT pt)
		{
			FrameworkElement space = (this.documentSpace != null) ? this.documentSpace.GetNativeImpl() : null;
			if (space == null || space.IsVisible == false)
				return false;
			Point point = space.PointFromScreen(new Point(pt.x, pt.y));
			return point.X >= 0 && point.Y >= 0 && point.X <= space.ActualWidth && point.Y <= space.ActualHeight;
		}

		public void EnableNativeViews(bool enable)
		{
			if(this.View != null)
			{
				INativeHostedView nativeHostedView = (INativeHostedView)Util.FindChildByType<INativeHostedView>(this.View);
				if (nativeHostedView != null)
					nativeHostedView.EnableNativeViews(enable);
			}
		}

		/// <summary>
		/// The view is added as the status bar's temporary view and hidden at once. Nothing happens
		/// if a temporary view is already attached.
		/// </summary>
		public void AttachStatusProgressBar(View view)
		{
			if (view == null)
				return;
			if (this.statusBarPanel == null || this.statusBarPanel.IsAttachTempView)
				return;
			this.statusBarPanel.AddTempView(view);
			this.statusBarPanel.HideTempView();
		}

		/// <summary>
		/// Acts only while the progress is attached. It shows a final value, 0 for values below -1
		/// and 100 otherwise, then detaches and disposes the progress and restores the cursor saved
		/// by SetStatusProgress.
		/// </summary>
		private void RemoveStatusProgress(string msg, double val)
		{
			if (this.statusBarPanel == null)
				return;
			
			if (this.statusBarPanel.IsAttachTempView && this.progress != null)
			{
				this.progress.Text = msg;
				this.progress.Cur = (val < -1.0f ? 0 : 100);
				this.progress.IsIndeterminate = false;
				this.statusBarPanel.RemoveTempView();
				this.progress.Dispose();
				this.progress = null;

				// 기본 커서 원복 처리.
				this.RestoreCursor();
			}
		}

		/// <summary>
		/// The first call while no temporary view is attached creates the progress, attaches it and
		/// switches to the wait cursor. RemoveStatusProgress undoes the cursor change.
		/// </summary>
		private void SetStatusProgress(string msg, double val)
		{
			if (this.statusBarPanel == null)
				return;

			if (this.statusBarPanel.IsAttachTempView == false)
			{
				if (this.progress == null)
				{
					this.progress = new Talretec.Controls.Widgets.Progress(this.Engine);
					this.progress.Height = -2d;
					this.progress.ContainerType = ContainerType.StatusBar;
				}
				// Exactly -1 shows a moving bar with no value instead of a percentage.
				this.progress.IsIndeterminate = (val == -1.0f);
				this.statusBarPanel.AddTempView(this.progress);

				// 프로그레스바 생성시 커서 변경
				this.WaitCursor();
			}
			// An unchanged value leaves the text as it is.
			if (this.progress.Cur == val)
				return;
			this.progress.Text = msg;
			this.progress.Cur = val;
		}

		private Talretec.Controls.Widgets.Progress progress;

		/// <summary>
		/// The ids match the entries UpdateSystemMenu inserts. 1001 copies the full path, 1002
		/// copies the folder, and 1003 opens Explorer with the file selected. Each needs the path
		/// parsed from Title.
		/// </summary>
		private void OnCustomSystemMenuItemClicked(int menuId)
		{
			switch (menuId)
			{
				case 1001:
					string path1 = String.Empty;
					string fileName1 = String.Empty;
					this.SplitCaptionText(this.Title, ref path1, ref fileName1);
					if (!String.IsNullOrEmpty(path1) && !String.IsNullOrEmpty(fileName1))
					{
						System.Windows.Forms.Clipboard.Clear();
						System.Windows.Forms.Clipboard.SetText(String.Format("{0}\\{1}", path1, fileName1));
					}
					break;
				case 1002:
					string path2 = String.Empty;
					string fileName2 = String.Empty;
					this.SplitCaptionText(this.Title, ref path2, ref fileName2);
					if (!String.IsNullOrEmpty(path2))
					{
						System.Windows.Forms.Clipboard.Clear();
						System.Windows.Forms.Clipboard.SetText(path2);
					}
					break;
				case 1003:
					string path3 = String.Empty;
					string fileName3 = String.Empty;
					this.SplitCaptionText(this.Title, ref path3, ref fileName3);
					if (!String.IsNullOrEmpty(path3))
					{
						System.Diagnostics.Process.Start("explorer", String.Format("/select,{0}\\{1}", path3, fileName3));
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Removes any earlier custom entries, then re-inserts them only when the title holds a
		/// folder that is valid and exists and StringManager is available.
		/// </summary>
		private void UpdateSystemMenu()
		{
			string dirPath = String.Empty;
			string fileName = String.Empty;
			this.SplitCaptionText(this.Title, ref dirPath, ref fileName);
			// The entries go into the system menu of FrameSite's current frame, while the path is
			// read from this frame's Title.
			IntPtr handle = this.Engine.FrameSite.CurrentFrame.GetWindowHandle(true);
			IntPtr menu = NativeMethods.GetSystemMenu(handle, false);
			this.DeleteAllCustomSystemMenu(menu);
			if (!String.IsNullOrEmpty(dirPath))
			{
				if ((dirPath.IndexOfAny(Path.GetInvalidPathChars()) == -1) &&
				    Directory.Exists(dirPath) && this.Engine.StringManager != null)
				{
					int positionOfClose = NativeMethods.GetMenuItemCount(menu);
					if (1 < positionOfClose)
					{
						// The separator and three entries go above the last two existing items.
						// For example, with 7 items they land at positions 5 to 8, pushing the old
						// 5 and 6 to 9 and 10.
						var position = positionOfClose - 2;
						NativeMethods.InsertMenu(menu, position, MF_BYPOSITION | MF_SEPARATOR, 1000, String.Empty);
						NativeMethods.InsertMenu(menu, position + 1, MF_BYPOSITION | MF_STRING, 1001, this.Engine.StringManager.GetString("IDS_CAPTION_PATH_COPY_PATH", false));
						NativeMethods.InsertMenu(menu, position + 2, MF_BYPOSITION | MF_STRING, 1002, this.Engine.StringManager.GetString("IDS_CAPTION_PATH_COPY_DIR", false));
						NativeMethods.InsertMenu(menu, position + 3, MF_BYPOSITION | MF_STRING, 1003, this.Engine.StringManager.GetString("IDS_CAPTION_PATH_OPEN_PATH", false));
					}
				}
			}
		}

		/// <summary>
		/// Fills dirPath with the text between "[" and the closing marker, and fileName with
		/// everything before the "[". Example: "a.txt [C:\d\] - App" gives dirPath "C:\d". Both
		/// outputs stay unchanged when no bracketed path is found.
		/// </summary>
		private void SplitCaptionText(string caption,ref string dirPath,ref string fileName)
		{
			int fromIndex = caption.IndexOf('\\');
			if(fromIndex == -1)
				fromIndex = 0;
			// LastIndexOf searches backwards from the first backslash, finding the "[" that opens
			// the path. With no backslash, fromIndex is 0 and only a "[" at the very start
			// matches.
			int index = caption.LastIndexOf("[", fromIndex);
			if (index != -1)
			{
				int startIndex = index + 1;
				string pathPart = caption.Substring(startIndex, caption.Length - startIndex);
				if(this.IsPathStart(pathPart))
				{
					string targetString = pathPart;
					string temp = this.FindPathEnd(pathPart);
					if( temp != String.Empty)
					{
						int endIndex = targetString.LastIndexOf(temp);
						dirPath = targetString.Substring(0, endIndex);
						
						fileName = caption.Substring(0, index);
					}
				}
			}
		}

		/// <summary>
		/// A path starts with a drive letter and colon such as "C:", or with a backslash.
		/// </summary>
		private bool IsPathStart(string path)
		{
			if (path.Length < 2)
				return false;

			char first = path[0];
			bool firstAlphabet = System.Text.RegularExpressions.Regex.IsMatch(first.ToString(), "[a-z]", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

			if ((firstAlphabet && path[1] == ':')  || (path.IndexOf('\\') == 0))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the tail starting at the last marker, trying "\] -", "\] ", "/] -" and "/] " in
		/// that order. With no marker, found stays 0 and the whole string comes back, which gives
		/// the caller an empty dirPath.
		/// </summary>
		private string FindPathEnd(string path)
		{
			int found = 0;
			string value = string.Empty;
			if (path.Contains("\\] -"))
			{
				found = path.LastIndexOf("\\] -");
			}
			else if (path.Contains("\\] "))
			{
				found = path.LastIndexOf("\\] ");
			}
			else if (path.Contains("/] -"))
			{
				found = path.LastIndexOf("/] -");
			}
			else if (path.Contains("/] "))
			{
				found = path.LastIndexOf("/] ");
			}
			if (found != -1)
			{
				value = path.Substring(found, path.Length - found);
			}
			return value;
		}

		private void DeleteAllCustomSystemMenu(IntPtr systemMenuHandle)
		{
			this.DeleteSystemMenu(systemMenuHandle, 1000);
			this.DeleteSystemMenu(systemMenuHandle, 1001);
			this.DeleteSystemMenu(systemMenuHandle, 1002);
			this.DeleteSystemMenu(systemMenuHandle, 1003);
		}

		/// <summary>
		/// Removes only the first item with this id, found by position.
		/// </summary>
		private void DeleteSystemMenu(IntPtr systemMenuHandle,int menuId)
		{
			int count = NativeMethods.GetMenuItemCount(systemMenuHandle);
			for (int index = 0; index < count; ++index)
			{
				if (NativeMethods.GetMenuItemID(systemMenuHandle, index) == menuId)
				{
					NativeMethods.RemoveMenu(systemMenuHandle, index, MF_BYPOSITION);
					break;
				}
			}
		}

		private FrameWindowImpl impl = null;

		/// <summary>
		/// Creates the native window on first use and subscribes every handler that UnregisterEvent
		/// later removes. The constructor's first call makes the window exist from construction on.
		/// </summary>
		private FrameWindowImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new Talretec.Controls.Native.FrameWindowImpl(this.Engine);
				impl.SourceInitialized += new System.EventHandler(this.impl_SourceInitialized);
				impl.Activated += new System.EventHandler(this.impl_Activated);
				impl.NotifyClose += new System.EventHandler(this.impl_NotifyClose);
				impl.Closed += new System.EventHandler(this.impl_Closed);
				impl.CloseDoc += new System.Windows.RoutedEventHandler(this.impl_DocumentClosing);
				impl.Closing += new System.ComponentModel.CancelEventHandler(this.impl_Closing);
				impl.Deactivated += new System.EventHandler(this.impl_Deactivated);
				impl.Drop += new System.Windows.DragEventHandler(this.impl_Drop);
				impl.IsFullScreenChanged
					+= new System.Windows.DependencyPropertyChangedEventHandler(this.impl_IsFullScreenChanged);
				impl.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.impl_PreviewKeyDown);
				impl.PreviewKeyUp += new System.Windows.Input.KeyEventHandler(this.impl_PreviewKeyUp);
				impl.KeyDown += new System.Windows.Input.KeyEventHandler(this.impl_KeyDown);
				impl.KeyUp += new System.Windows.Input.KeyEventHandler(this.impl_KeyUp);
				impl.LauncherVisibilityChanged
					+= new System.Windows.DependencyPropertyChangedEventHandler(this.impl_LauncherVisibilityChanged);
				impl.Loaded += new System.Windows.RoutedEventHandler(this.impl_Loaded);
				impl.LocationChanged += new System.EventHandler(this.impl_LocationChanged);
				impl.PreviewMouseMove += new System.Windows.Input.MouseEventHandler(this.impl_PreviewMouseMove);
				impl.PreviewMouseDown += new System.Windows.Input.MouseButtonEventHandler(this.impl_PreviewMouseDown);
				impl.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.impl_MouseDown);
				impl.MouseWheel += new System.Windows.Input.MouseWheelEventHandler(this.impl_MouseWheel);
				impl.SizeChanged += new System.Windows.SizeChangedEventHandler(this.impl_SizeChanged);
				impl.StateChanged += new System.EventHandler(this.impl_StateChanged);
				impl.WindowMessageProc
					+= new WindowMessageProcHandler(this.impl_WindowMessage);
				impl.FocusedOnEditingView += new System.Windows.RoutedEventHandler(this.impl_FocusedOnEditingView);
				impl.ContextMenuOpening += new System.Windows.Controls.ContextMenuEventHandler(this.impl_ContextMenuOpening);
				impl.FramePostProcessInput += new System.Windows.Input.InputEventHandler(this.impl_FramePostProcessInput);
				impl.IsPostProcessInputWnd += new IsPostProcessInputWndHandler(this.impl_IsPostProcessInputWnd);

			}
			return impl;
		}

		/// <summary>
		/// Only the restore bounds are stored under "Frame", so a maximized window saves its normal
		/// size and place. Nothing is saved while the position is unwanted, hidden, minimized or
		/// in-place.
		/// </summary>
		public void SavePosition()
		{
			if (IsSavePosition == false)
				return;

			// 출력상태가 아니거나,최소화시에는 저장하지 않는다.
			if (Visibility != AttrType.Visibility.Show || WindowState == WindowState.Minimized)
				return;

			// OleInPlace상태는 저장하지 않는다.
			if(GetImpl().OleInPlaceVisibility)
				return;

			Rect rectRestore = GetImpl().RestoreBounds;
			this.Engine.RecentManager.SetPositionInfo("Frame", rectRestore.Size, rectRestore.TopLeft,true);
		}

		/// <summary>
		/// With a saved size but no point, the window keeps the size and centers on its owner. With
		/// both, the rect may be shifted relative to the current frame and is then fitted to the
		/// monitors. Without saved data it centers on the owner, and maximizes when it is the only
		/// frame and both maximize flags are set.
		/// </summary>
		public void LoadPosition()
		{
			System.Windows.Size size = new System.Windows.Size();
			System.Windows.Point point = new System.Windows.Point();
			if (this.Engine.RecentManager.GetPositionInfo("Frame", ref size, ref point, true) &&
				double.IsNaN(size.Width) == false &&
				double.IsNaN(size.Height) == false)
			{
				if (double.IsNaN(point.X) || double.IsNaN(point.Y))
				{
					GetImpl().isCenterFromOwner = true;
					Width = size.Width;
					Height = size.Height;
				}
				else
				{
					// The offsets apply only when FrameSite reports more than one frame. A
					// maximized current frame places the new one at its top-left, and any other
					// state falls through to the 25 DIP shifts below.
					Rect rect = new Rect(point, size);
					
					// 2개이상의 문서창이 떠있을 때
					if (this.Engine.FrameSite.GetFrames().Count > 1)
					{
						// 부모 창이 최대화인 경우
						if (this.Engine.FrameSite.CurrentFrame.WindowState == System.Windows.WindowState.Maximized)
						{
							// 꾸미기 모드에 저장된 창 위치를 무시하고 부모 창과 최대한 붙게 생성
							rect.X = this.Engine.FrameSite.CurrentFrame.Left;
							rect.Y = this.Engine.FrameSite.CurrentFrame.Top;
						}
						// 부모 창이 일반인 경우
						else if(this.Engine.FrameSite.CurrentFrame.WindowState == System.Windows.WindowState.Normal)
						{
							// 꾸미기 모드에 저장된 창 위치를 무시하고 부모 창 위치에서 조금 바깥쪽에 생성
							System.Windows.Point prev = new System.Windows.Point(this.Engine.FrameSite.CurrentFrame.Left, this.Engine.FrameSite.CurrentFrame.Top);
							System.Windows.Size prevSize = new System.Windows.Size(this.Engine.FrameSite.CurrentFrame.Width, this.Engine.FrameSite.CurrentFrame.Height);
							rect = new Rect(prev, prevSize);
							// Example: a current frame at (100, 80) sized 800x600 gives a new
							// window at (125, 105) with the same 800x600 size.
							rect.X += 25;
							rect.Y += 25;
						}
						// 부모 창이 default인 경우
						else
						{
							// 꾸미기 모드에 저장된 창 위치에서 창이 조금 더 바깥쪽으로 생성시킨다.
							rect.X += 25;
							rect.Y += 25;
						}
					}

					// The final rect goes through CoordinateUtil.AdjustMonitorsRect before it is
					// applied.
					rect = CoordinateUtil.AdjustMonitorsRect(rect);
					Left = rect.Left;
					Top = rect.Top;
					Width = rect.Width;
					Height = rect.Height;
				}
			}
			else
			{
				GetImpl().isCenterFromOwner = true;
				if (this.Engine.FrameSite.GetFrames().Count <= 1 && IsMaximizeButton && IsDefaultMaximize)
					this.WindowState = WindowState.Maximized;
			}
		}

		public event EventHandler StateChanged;
		public event EventHandler LocationChanged;

		public void FocusEditingView()
		{
			if (FocusedOnEditingView != null)
				FocusedOnEditingView(this, null);
		}

		/// <summary>
		/// Also marks in-place initialisation as allowed, which IsEnableInitOleInPlace reports.
		/// </summary>
		public void UpdateLayout()
		{
			this.isEnableInitOleInPlace = true;
			GetImpl().UpdateLayout();
			// A synchronous empty Invoke at ContextIdle returns only after the dispatcher has run
			// all queued work of higher priority, so layout and rendering have caught up.
			GetImpl().Dispatcher.Invoke(new Action(() => { }), System.Windows.Threading.DispatcherPriority.ContextIdle, null);
		}
	}
}
