/*
 * Wraps a native WPF dialog window (DialogImpl) with an engine-level dialog object that loads its
 * content from UX XML and routes keyboard, focus and help behaviour. GetImpl creates the window on
 * first use and subscribes to all of its events, and nearly every property forwards to that
 * window. On Show or ShowDialog, OnInitDialog loads the content once and reapplies size and
 * position records kept by Engine.RecentManager. SaveDialog writes those records back when the
 * window closes. Cacheable dialogs are hidden rather than closed or disposed, so later showings
 * reuse the same window and content.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
namespace Talretec.Controls.Views {
    /// <summary>
    /// Abstract base for engine dialogs: subclasses override the OnXxx hooks (OnOK, OnCancel,
    /// OnLoaded, OnInitFocus and others), and the native window raises the events that call them.
    /// </summary>
    public abstract class Dialog : View, IMnemonicContainer, ICompatListener, ITalretecDialog {
        /// <summary>
        /// Native window, created lazily by GetImpl. Members reach it through GetImpl so that the
        /// event subscriptions exist before first use; Dispose(true) disposes it and sets it back
        /// to null.
        /// </summary>
        private DialogImpl impl;
        /// <summary>
        /// Content panel set through MainPanel. Its children also belong to the mnemonic list, and
        /// Find, Update, HitTest and the F3/F4 check search all start from it.
        /// </summary>
        private Panel mainPanel;
        /// <summary>
        /// Horizontal strip created on demand by GetQuickMenuPanel and filled through AddQuickMenu.
        /// </summary>
        private Linear quickMenuPanel;
        private Linear dialogButtonPanel;
        private DialogButton okButton;
        private DialogButton cancelButton;
        private DialogButton hideButton;
        /// <summary>
        /// Switched on while only Alt is held (impl_KeyDown) and switched off when both Alt keys
        /// are released (impl_KeyUp).
        /// </summary>
        private DlgMnemonicManager mnemonicManager;
        /// <summary>
        /// Tooltip that shows a widget's Desc text in context-help mode; it is closed on
        /// deactivation, on window moves, on close and before each new context-help hit.
        /// </summary>
        private HelpToolTip descToolTip;
        private string caption;
        /// <summary>
        /// Plain delegate fields rather than events, so callers may assign them as well as add to
        /// them. Closing receives the native window as sender together with the CancelEventArgs, so
        /// a handler can cancel the close.
        /// </summary>
        public CancelEventHandler Closing;
        public DialogEventHandler Closed;
        public EventHandler StateChanged;
        public event RoutedPropertyChangedEventHandler<double> OpacityChanged;
        public event DRMEventHandler CheckDRMCommand;
        public event DialogEventHandler VisibleChanged;
        private bool disposed;
        public delegate void DRMEventHandler(object sender, DRMEventArgs e);
        public delegate void DialogEventHandler(Dialog dlg);
        /// <summary>
        /// Rebuilt on every F3/F4 press from the current main panel content, then used by CheckAll.
        /// </summary>
        private List<IInputCheckKeyEvent> checkingTargets = new List<IInputCheckKeyEvent>();
        private MnemonicItems mnemonicItems;
        /// <summary>
        /// Becomes true at the end of OnInitDialog, after the content is loaded and serialized size
        /// information has been applied.
        /// </summary>
        protected bool IsInit { get; set; }
        /// <summary>
        /// Guards OnInitDialog so the UX XML is loaded at most once per Dialog object; a cacheable
        /// dialog shown again keeps its existing content.
        /// </summary>
        private bool IsUxXmlLoaded { get; set; }
        public bool IsActive {
            get { return GetImpl().IsActive; }
        }
        public string UxXmlPath { get; private set; }
        /// <summary>
        /// The caption is stored locally as well as on the window, and Dispose(true) clears the
        /// local copy.
        /// </summary>
        public string Caption {
            get { return caption; }
            set {
                caption = value;
                GetImpl().Caption = caption;
            }
        }
        public double Width {
            get { return GetImpl().Width; }
            set { GetImpl().Width = value; }
        }
        public double Height {
            get { return GetImpl().Height; }
            set { GetImpl().Height = value; }
        }
        /// <summary>
        /// Setting MinWidth explicitly switches off the window's own minimum-width calculation
        /// first, so the assigned value is not replaced later; MinHeight below works the same way.
        /// </summary>
        public double MinWidth {
            get { return GetImpl().MinWidth; }
            set {
                GetImpl().IsNeedCalcMinWidth = false;
                GetImpl().MinWidth = value;
            }
        }
        public double MinHeight {
            get { return GetImpl().MinHeight; }
            set {
                GetImpl().IsNeedCalcMinHeight = false;
                GetImpl().MinHeight = value;
            }
        }
        public double MaxWidth {
            get { return GetImpl().MaxWidth; }
            set { GetImpl().MaxWidth = value; }
        }
        /// <summary>
        /// Write-only. Zero or negative values are ignored, so the window keeps its previous
        /// default width; DefaultHeight below does the same.
        /// </summary>
        public double DefaultWidth {
            set {
                if (value <= 0) {
                    return;
                }
                GetImpl().DefaultWidth = value;
            }
        }
        public double DefaultHeight {
            set {
                if (value <= 0) {
                    return;
                }
                GetImpl().DefaultHeight = value;
            }
        }
        /// <summary>
        /// Assigning Left or Top marks that coordinate as forced on the window; DoClosed clears
        /// both flags, so a forced position lasts for one showing only.
        /// </summary>
        public double Left {
            get { return GetImpl().Left; }
            set {
                GetImpl().IsForcedLeft = true;
                GetImpl().Left = value;
            }
        }
        public double Top {
            get { return GetImpl().Top; }
            set {
                GetImpl().IsForcedTop = true;
                GetImpl().Top = value;
            }
        }
        /// <summary>
        /// A null font family is ignored rather than passed to the window.
        /// </summary>
        public FontFamily FontFamily {
            get { return GetImpl().FontFamily; }
            set {
                if (value != null) {
                    GetImpl().FontFamily = value;
                }
            }
        }
        /// <summary>
        /// In bottom layout the button panel runs horizontally and is centred; otherwise it stacks
        /// vertically. The constructor sets false, so buttons start vertical. Setting false again
        /// does not undo a centred alignment applied earlier.
        /// </summary>
        public bool IsBottomLayout {
            get { return GetImpl().IsBottomLayout; }
            set {
                GetImpl().IsBottomLayout = value;
                GetDlgButtonPanel().Vert = IsBottomLayout ? false : true;
                if (value) {
                    GetDlgButtonPanel().HorizAlign = AttrType.HorizAlign.Center;
                }
            }
        }
        public FlowDirection FlowDirection {
            get { return GetImpl().FlowDirection; }
            set {
                GetImpl().FlowDirection = value;
            }
        }
        public bool IsSheet {
            get { return GetImpl().IsSheet; }
            set {
                GetImpl().IsSheet = value;
            }
        }
        /// <summary>
        /// Replacing the panel removes the old children from the mnemonic list and disposes the old
        /// panel before attaching the new one. The new panel's children join the mnemonic list, the
        /// dialog becomes its parent, its native element becomes the window content, and its focus
        /// hook redirects focus that leaves a dialog button.
        /// </summary>
        public Panel MainPanel {
            get { return mainPanel; }
            set {
                if (mainPanel != null) {
                    GetMnemonicItems(true).RemoveRange(mainPanel.Children);
                    mainPanel.Dispose();
                    mainPanel = null;
                }
                mainPanel = value;
                GetMnemonicItems(true).AddRange(mainPanel.Children);
                mainPanel.Parent = this;
                GetImpl().Content = mainPanel.GetNativeImpl();
                mainPanel.GetNativeImpl().PreviewGotKeyboardFocus += new KeyboardFocusChangedEventHandler(mainPanel_PreviewGotKeyboardFocus);
            }
        }
        /// <summary>
        /// The getter casts the window background to SolidColorBrush, while the setter always wraps
        /// the colour in a new SolidColorBrush.
        /// </summary>
        public System.Windows.Media.Color Background {
            get { return ((SolidColorBrush)GetImpl().Background).Color; }
            set { GetImpl().Background = new SolidColorBrush(value); }
        }
        public System.Windows.Visibility DialogButtonPanelVisibility {
            set {
                GetImpl().DialogButtonPanelVisibility = value;
            }
        }
        public bool EnableMnemonic { get; set; }
        public bool IsModeless {
            get { return GetImpl().IsModeless; }
            private set { GetImpl().IsModeless = value; }
        }
        public bool IsSupportOpacity {
            get { return GetImpl().IsSupportOpacity; }
            set { GetImpl().IsSupportOpacity = value; }
        }
        /// <summary>
        /// With the framework option DisableDialogHelp set, any assigned topic is replaced by an
        /// empty string; OnHelp checks the same option before opening help.
        /// </summary>
        public string Help {
            get { return GetImpl().Help; }
            set {
                if (Engine.Framework.IsOption("DisableDialogHelp")) {
                    GetImpl().Help = "";
                    return;
                }
                GetImpl().Help = value;
            }
        }
        public bool HelpVisibility {
            set {
                GetImpl().HelpVisibility = value;
            }
        }
        /// <summary>
        /// With the framework option DisableContextHelp set, context help is forced off whatever
        /// value is assigned.
        /// </summary>
        public bool HasContextHelp {
            get { return GetImpl().HasContextHelp; }
            set {
                if (Engine.Framework.IsOption("DisableContextHelp")) {
                    GetImpl().HasContextHelp = false;
                    return;
                }
                GetImpl().HasContextHelp = value;
            }
        }
        public bool IsContextHelpMode {
            get { return GetImpl().IsContextHelpMode; }
            set { GetImpl().IsContextHelpMode = value; }
        }
        public IntPtr GetHandle() {
            return GetImpl().GetHandle();
        }
        /// <summary>
        /// Set just before the window is shown and cleared in DoClosed. Update does nothing while
        /// it is false, and Show uses it to re-activate an open dialog instead of opening it again.
        /// </summary>
        public bool IsShow { get; set; }
        public bool IsResizable {
            get { return GetImpl().IsResizable; }
            set { GetImpl().IsResizable = value; }
        }
        public DialogSerializeStyle DialogSerializeStyle { get; set; }
        public DialogStyleType DialogStyleType { get; set; }
        public bool IsVisibleTitleBar {
            get { return GetImpl().IsVisibleTitleBar; }
            set { GetImpl().IsVisibleTitleBar = value; }
        }
        public bool IsVisibleProgress {
            get { return GetImpl().IsVisibleProgress; }
            set { GetImpl().IsVisibleProgress = value; }
        }
        public bool UsingWebView {
            get { return GetImpl().UsingWebView; }
            set { GetImpl().UsingWebView = value; }
        }
        public Window Owner {
            get { return GetImpl().Owner; }
            set { GetImpl().Owner = value; }
        }
        public void SetCloseButtonVisible(bool visible) {
            GetImpl().IsCloseButtonVisible = visible;
        }
        /// <summary>
        /// True once a close has gone through (not cancelled by Closing handlers or caching).
        /// </summary>
        protected bool isClosing;
        /// <summary>
        /// When true, Dispose does nothing, closing the window only hides it, and OK/Cancel hide
        /// the window and run DoClosed; one window and its content survive across showings.
        /// </summary>
        public bool IsCacheable {
            get { return GetImpl().IsCacheable; }
            set { GetImpl().IsCacheable = value; }
        }
        /// <summary>
        /// Read-only here; OnOK and OnCancel set it on the WPF window, and for a window opened with
        /// ShowDialog that ends the modal loop and becomes the value ShowDialog returns.
        /// </summary>
        public bool? DialogResult {
            get { return GetImpl().DialogResult; }
        }
        /// <summary>
        /// Comma- or space-separated widget ids that OnInitFocus reads: a single id, or a tab id
        /// followed by one id per tab page.
        /// </summary>
        public string DefaultTabStop { get; set; }
        public Double Opacity {
            get { return GetImpl().Opacity; }
            set { GetImpl().Opacity = value; }
        }
        /// <summary>
        /// Reads false and ignores writes when no mnemonic manager exists, for example after
        /// disposal.
        /// </summary>
        protected bool IsEnabledMnemonic {
            get { return mnemonicManager != null && mnemonicManager.IsEnabled; }
            set {
                if (mnemonicManager != null) {
                    mnemonicManager.IsEnabled = value;
                }
            }
        }
        public bool Topmost {
            get { return GetImpl().Topmost; }
            set { GetImpl().Topmost = value; }
        }
        /// <summary>
        /// A dialog built from a UX XML node (an add-in's embedded definition) instead of a
        /// dialog file name.
        /// </summary>
        public Dialog(Engine engine, System.Xml.XmlNode dialogNode)
            : this(engine, (string)null) {
            // The path constructor runs first with a null path; because dialogNode is set
            // afterwards, OnInitDialog loads from this node instead of calling
            // DlgManager.LoadDialog.
            this.dialogNode = dialogNode;
        }
        private System.Xml.XmlNode dialogNode;
        /// <summary>
        /// Raised once the dialog's UX XML has been loaded.
        /// </summary>
        public event EventHandler Initialized;
        public void SetCaption(string caption) {
            Caption = caption;
        }
        public string GetCaption() {
            return Caption;
        }
        /// <summary>
        /// The IsBottomLayout assignment is the first call to GetImpl, so it creates the window and
        /// the vertical button panel before the mnemonic manager, which takes the window, is built.
        /// </summary>
        public Dialog(Engine engine, string uxXmlPath)
            : base(engine) {
            IsBottomLayout = false;
            EnableMnemonic = true;
            UxXmlPath = uxXmlPath;
            mnemonicManager = new DlgMnemonicManager(engine, this, GetImpl());
            descToolTip = new HelpToolTip(engine);
            IsInit = false;
            IsShow = false;
            IsResizable = false;
            DialogSerializeStyle = DialogSerializeStyle.None;
            // DialogID is the runtime subclass name, so each dialog type has its own size,
            // position and opacity records in RecentManager. impl is not null here because the
            // IsBottomLayout assignment above already went through GetImpl.
            impl.DialogID = GetType().Name;
        }
        /// <summary>
        /// A cacheable dialog is left intact so it can be shown again; only non-cacheable dialogs
        /// go on to Dispose(true).
        /// </summary>
        public override void Dispose() {
            if (disposed) {
                return;
            }
            if (!IsCacheable) {
                Dispose(true);
            }
        }
        public bool IsDisposed {
            get { return disposed; }
        }
        /// <summary>
        /// Event handlers are removed first, while the buttons, panel and window are still
        /// referenced, so they can be detached. The children and helpers are disposed next, and the
        /// window last. A cacheable dialog returns before anything is released and is never marked
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (IsCacheable) {
                return;
            }
            if (disposed) {
                return;
            }
            if (disposing) {
                UnregisterEvent();
                if (mainPanel != null) {
                    mainPanel.Dispose();
                    mainPanel = null;
                }
                if (quickMenuPanel != null) {
                    quickMenuPanel.Dispose();
                    quickMenuPanel = null;
                }
                if (dialogButtonPanel != null) {
                    dialogButtonPanel.Dispose();
                    dialogButtonPanel = null;
                }
                okButton = null;
                cancelButton = null;
                hideButton = null;
                if (mnemonicManager != null) {
                    mnemonicManager.Dispose();
                    mnemonicManager = null;
                }
                if (mnemonicItems != null) {
                    mnemonicItems.Dispose();
                    mnemonicItems = null;
                }
                if (descToolTip != null) {
                    if (descToolTip.IsOpen) {
                        descToolTip.IsOpen = false;
                    }
                    descToolTip.Dispose();
                    descToolTip = null;
                }
                UxXmlPath = null;
                caption = null;
                if (checkingTargets != null) {
                    checkingTargets.Clear();
                    checkingTargets = null;
                }
                DefaultTabStop = null;
                if (impl != null) {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }
        /// <summary>
        /// Mirrors the subscriptions made in GetImpl and impl_Loaded. Removing with a newly created
        /// delegate works because delegates compare equal when they have the same target and
        /// method.
        /// </summary>
        private void UnregisterEvent() {
            if (okButton != null) {
                okButton.Commanding -= new EventHandler(okButton_Commanding);
            }
            if (cancelButton != null) {
                cancelButton.Commanding -= new EventHandler(cancelButton_Commanding);
            }
            if (hideButton != null) {
                hideButton.Commanding -= new EventHandler(hideButton_Commanding);
            }
            if (mainPanel != null) {
                mainPanel.GetNativeImpl().PreviewGotKeyboardFocus -= new KeyboardFocusChangedEventHandler(mainPanel_PreviewGotKeyboardFocus);
            }
            if (impl != null) {
                impl.Loaded -= new RoutedEventHandler(impl_Loaded);
                impl.ContentFocused -= new RoutedEventHandler(impl_ContentFocused);
                impl.CloseButtonClicked -= new EventHandler(impl_CloseButtonClicked);
                impl.Closing -= new CancelEventHandler(impl_Closing);
                impl.Closed -= new EventHandler(impl_Closed);
                impl.StateChanged -= new EventHandler(impl_StateChanged);
                impl.Activated -= new EventHandler(impl_Activated);
                impl.KeyDown -= new KeyEventHandler(impl_KeyDown);
                impl.KeyUp -= new KeyEventHandler(impl_KeyUp);
                impl.Deactivated -= new EventHandler(impl_Deactivated);
                impl.SizeChanged -= new SizeChangedEventHandler(impl_SizeChanged);
                impl.LocationChanged -= new EventHandler(impl_LocationChanged);
                impl.Helped -= new RoutedEventHandler(impl_Helped);
                impl.ContextHelped -= new EventHandler<MouseButtonEventArgs>(impl_ContextHelped);
                impl.DefaultMeasured -= new EventHandler(impl_DefaultMeasured);
                impl.RequestContextHelpClosing -= new RoutedEventHandler(impl_RequestContextHelpClosing);
                impl.MoveToCentering -= new EventHandler(impl_MoveToCentering);
                impl.OpacityChanged -= new RoutedPropertyChangedEventHandler<double>(impl_OpacityChanged);
                impl.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(impl_IsVisibleChanged);
            }
            // Clears the public handler fields and events so that subscribers are no longer
            // referenced by the dialog.
            Closing = null;
            Closed.Dispose();
            StateChanged = null;
            OpacityChanged = null;
            CheckDRMCommand = null;
            VisibleChanged = null;
        }
        /// <summary>
        /// Looks through all descendants.
        /// </summary>
        public ITalretecView Find(string id) {
            return Find(id, true);
        }
        /// <summary>
        /// Searches the main panel, then the quick menu strip, then the button panel, and returns
        /// the first match. An id that appears in the main panel therefore hides a button with the
        /// same id. The quick menu and button panels are created here if they do not exist yet.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant) {
            ITalretecView widget = null;
            if (mainPanel != null) {
                widget = mainPanel.Find(id, descendant);
                if (widget != null) {
                    return widget;
                }
            }
            widget = GetQuickMenuPanel().Find(id, descendant);
            if (widget != null) {
                return widget;
            }
            return GetDlgButtonPanel().Find(id, descendant);
        }
        /// <summary>
        /// Runs only for a shown dialog whose own visibility is Show, and refreshes the main panel
        /// and the button panel; the quick menu strip is not updated.
        /// </summary>
        public override void Update(int flag) {
            if (Visibility != AttrType.Visibility.Show) {
                return;
            }
            if (!IsShow) {
                return;
            }
            if (mainPanel != null) {
                mainPanel.Update(flag);
            }
            GetDlgButtonPanel().Update(flag);
        }
        public override FrameworkElement GetNativeImpl() {
            return GetImpl();
        }
        /// <summary>
        /// Creates the shared mnemonic list on first request; the main panel, quick menu and dialog
        /// button members are added to and removed from this single list.
        /// </summary>
        public MnemonicItems GetMnemonicItems(bool reset = true) {
            if (mnemonicItems == null) {
                mnemonicItems = new MnemonicItems(true);
            }
            return mnemonicItems;
        }
        /// <summary>
        /// Default compatibility hooks: every option counts as compatible, and checking takes place
        /// only when no dialog id is given (null or empty).
        /// </summary>
        public virtual bool IsCompat(string compatOption, Widget widget) {
            return true;
        }
        public virtual bool IsProcessCompatChecking(string dlgId, Widget widget) {
            if (dlgId == null || dlgId.Length == 0) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// On first use the content is loaded either from the XML node or from the path through
        /// DlgManager. Initialized is raised after that, and the first Tab found in the main panel
        /// is hooked for help switching and page validation. Saved size information is then applied
        /// according to DialogSerializeStyle.
        /// </summary>
        protected virtual void OnInitDialog() {
            if (IsUxXmlLoaded == false) {
                if (dialogNode != null)
                    Engine.FrameSite.LoadView(dialogNode, ContainerType.Dialog, this);
                else
                    Engine.DlgManager.LoadDialog(UxXmlPath, this);
                IsUxXmlLoaded = true;
                if (Initialized != null)
                    Initialized(this, EventArgs.Empty);
                // The tab is found after Initialized is raised, so a subscriber that sets or
                // changes MainPanel takes effect before the search.
                Tab tab = FindTab(MainPanel);
                if (tab != null) {
                    tab.Commanding += new EventHandler(tab_Commanding);
                    tab.CheckValid += new RoutedEventHandler(tab_ChangeTabItemChecked);
                }
            }
            // For a modeless dialog, Once is turned into PositionOnly. Both styles size the window
            // the same way below, but only PositionOnly restores the saved position in
            // impl_MoveToCentering.
            if(IsModeless==true && DialogSerializeStyle == DialogSerializeStyle.Once) {
                DialogSerializeStyle = DialogSerializeStyle.PositionOnly;
            }
            // 속성을 저장하고 있는 메니저에서 기존 정보 찾기
            Size serialSize = new Size();
            System.Windows.Point serialPos = new System.Windows.Point();
            double serialMinWidth = 0, serialMinHeight = 0, serialWidth = 0, serialHeight = 0, serialFirstMinWidth = 0, serialFirstMinHeight = 0;
            bool serialIsModifiedSize = false, serialIsModifiedPos = false;
            // When no record exists for this DialogID, nothing is applied, and the window keeps
            // its default measuring and its IsSizeChanged/IsLocationChanged flags.
            if (Engine.RecentManager.GetDlgSerialInfo(GetImpl().DialogID, ref serialPos, ref serialSize, ref serialMinWidth, ref serialMinHeight, ref serialWidth,
                                                                            ref serialHeight, ref serialFirstMinWidth, ref serialFirstMinHeight, ref serialIsModifiedSize, ref serialIsModifiedPos)) {
                bool defaultMeasureRequired = false;
                // None and Dynamic measure the window normally here. Once and PositionOnly reuse
                // the first measured size and minimum when all four values are positive.
                // PositionAndSize and SizeOnly restore the last saved size and minimum without
                // checking them.
                switch (DialogSerializeStyle) {
                    case DialogSerializeStyle.None:
                        defaultMeasureRequired = true;
                        break;
                    case DialogSerializeStyle.Once:
                        // Example: a record with first size 400 x 300 and first minimum 200 x 150
                        // opens the window at 400 x 300 with that minimum; if any of the four
                        // values is 0, the window is measured as usual instead.
                        if (IsValidSerializedInfo(serialWidth, serialHeight, serialFirstMinWidth, serialFirstMinHeight)) {
                            Width = serialWidth;
                            Height = serialHeight;
                            MinWidth = serialFirstMinWidth;
                            MinHeight = serialFirstMinHeight;
                        }
                        else {
                            defaultMeasureRequired = true;
                        }
                        break;
                    case DialogSerializeStyle.PositionAndSize:
                        Width = serialSize.Width;
                        Height = serialSize.Height;
                        MinWidth = serialMinWidth;
                        MinHeight = serialMinHeight;
                        break;
                    case DialogSerializeStyle.SizeOnly:
                        Width = serialSize.Width;
                        Height = serialSize.Height;
                        MinWidth = serialMinWidth;
                        MinHeight = serialMinHeight;
                        break;
                    case DialogSerializeStyle.PositionOnly:
                        if (IsValidSerializedInfo(serialWidth, serialHeight, serialFirstMinWidth, serialFirstMinHeight)) {
                            Width = serialWidth;
                            Height = serialHeight;
                            MinWidth = serialFirstMinWidth;
                            MinHeight = serialFirstMinHeight;
                        }
                        else {
                            defaultMeasureRequired = true;
                        }
                        break;
                    case DialogSerializeStyle.Dynamic:
                        defaultMeasureRequired = true;
                        break;
                }
                // Marking the window as already measured and switching SizeToContent to Manual
                // keeps the restored size from being replaced by content sizing.
                if (!defaultMeasureRequired) {
                    impl.IsDefaultMeasured = true;
                    impl.SizeToContent = SizeToContent.Manual;
                }
                // The user-modified flags are restored for every style, including None, because
                // impl_MoveToCentering relies on them to decide whether to restore the position.
                impl.IsSizeChanged = serialIsModifiedSize;
                impl.IsLocationChanged = serialIsModifiedPos;
            }
            IsInit = true;
        }
        /// <summary>
        /// Runs when the window raises MoveToCentering. It reads the saved record again and applies
        /// the saved rectangle, after it has passed through CoordinateUtil.AdjustMonitorsRect,
        /// according to DialogSerializeStyle.
        /// </summary>
        void impl_MoveToCentering(object sender, EventArgs e) {
            // 속성을 저장하고 있는 메니저에서 기존 정보 찾기
            Size serialSize = new Size();
            System.Windows.Point serialPos = new System.Windows.Point();
            double serialMinWidth = 0, serialMinHeight = 0, serialWidth = 0, serialHeight = 0, serialFirstMinWidth = 0, serialFirstMinHeight = 0;
            bool serialIsModifiedSize = false, serialIsModifiedPos = false;
            if (Engine.RecentManager.GetDlgSerialInfo(GetImpl().DialogID, ref serialPos, ref serialSize, ref serialMinWidth, ref serialMinHeight, ref serialWidth,
                                                                            ref serialHeight, ref serialFirstMinWidth, ref serialFirstMinHeight, ref serialIsModifiedSize, ref serialIsModifiedPos)) {
                Rect serialRect = new Rect(serialPos, serialSize);
                serialRect = CoordinateUtil.AdjustMonitorsRect(serialRect);

                // Size styles take the adjusted saved size. Dynamic also restores the saved
                // minimum before the size, so the new size is not checked against an older
                // minimum.
                if (DialogSerializeStyle == DialogSerializeStyle.PositionAndSize || DialogSerializeStyle == DialogSerializeStyle.SizeOnly) {
                    Width = serialRect.Width;
                    Height = serialRect.Height;
                }
                else if (DialogSerializeStyle == DialogSerializeStyle.Dynamic) {
                    MinWidth = serialMinWidth;
                    MinHeight = serialMinHeight;
                    Width = serialRect.Width;
                    Height = serialRect.Height;
                }
                // Position is restored only for position-bearing styles, and only if the saved
                // record shows that the user had resized or moved the dialog; otherwise the window
                // keeps its own placement.
                if (DialogSerializeStyle == DialogSerializeStyle.PositionAndSize || DialogSerializeStyle == DialogSerializeStyle.PositionOnly || DialogSerializeStyle == DialogSerializeStyle.Dynamic) {
                    if (GetImpl().IsSizeChanged || GetImpl().IsLocationChanged) {
                        Left = serialRect.Left;
                        Top = serialRect.Top;
                    }
                }
                if (DialogSerializeStyle == DialogSerializeStyle.Dynamic) {
                    UpdateHeight();
                }
            }
        }
        /// <summary>
        /// Validates every main panel child. A false result stops OnOK and blocks switching tab
        /// pages in tab_ChangeTabItemChecked.
        /// </summary>
        protected virtual bool OnCheckValidateValue() {
            return Util.CheckValidateValue(MainPanel.Children, true);
        }
        /// <summary>
        /// Gate used by Show and ShowDialog: returning false closes the dialog instead of showing
        /// it.
        /// </summary>
        protected virtual bool OnCheck() {
            return true;
        }
        /// <summary>
        /// After validation, a cacheable dialog is hidden and DoClosed runs. A modeless dialog is
        /// closed. A modal dialog sets DialogResult to true, which ends ShowDialog.
        /// </summary>
        protected virtual void OnOK() {
            if (OnCheckValidateValue() == false) {
                return;
            }
            if (IsCacheable) {
                Hide();
                DoClosed();
            }
            else if (IsModeless) {
                Close();
            }
            else {
                GetImpl().DialogResult = true;
            }
        }
        /// <summary>
        /// Follows the same three paths as OnOK, without validation. For a modal dialog,
        /// DialogResult is set only while the window is loaded and the dialog is not disposed;
        /// otherwise the call does nothing.
        /// </summary>
        protected virtual void OnCancel() {
            if (IsCacheable) {
                Hide();
                DoClosed();
                return;
            }
            if (IsModeless) {
                Close();
                return;
            }
            if (GetImpl().IsLoaded == false) {
                return;
            }
            if (IsDisposed) {
                return;
            }
            GetImpl().DialogResult = false;
        }
        protected virtual void OnClosing() {
        }
        protected virtual void OnClosed() {
        }
        protected virtual void OnLoaded() {
        }
        protected virtual void OnActivated() {
        }
        protected virtual void OnDeactivated() {
        }
        protected virtual void OnSizeChanged() {
        }
        protected virtual void OnLocationChanged() {
        }
        /// <summary>
        /// Opens help for the current Help topic unless the framework option DisableDialogHelp is
        /// set.
        /// </summary>
        protected virtual void OnHelp() {
            if (!Engine.Framework.IsOption("DisableDialogHelp")) {
                HelpUtil.DoDlgHelp(Engine, Help, null, null);
            }
        }
        private void okButton_Commanding(object sender, EventArgs e) {
            OnOK();
        }
        private void cancelButton_Commanding(object sender, EventArgs e) {
            OnCancel();
        }
        /// <summary>
        /// Only hides the window: unlike a cacheable OK or Cancel, DoClosed is not run and no
        /// Closed handler is called.
        /// </summary>
        private void hideButton_Commanding(object sender, EventArgs e) {
            Hide();
        }
        private void impl_StateChanged(object sender, EventArgs e) {
            if (StateChanged != null) {
                StateChanged(this, e);
            }
        }
        /// <summary>
        /// Saves placement first, while the window is still loaded. Then the OnClosing hook runs,
        /// then the Closing handlers, any of which may cancel.
        /// </summary>
        private void impl_Closing(object sender, CancelEventArgs e) {
            if (GetImpl().IsLoaded) {
                SaveDialog();
            }
            OnClosing();
            if (Closing != null) {
                Closing(sender, e);
            }
            // A cacheable dialog never really closes: it is hidden unless a handler cancelled, and
            // the close is always cancelled. Because of this, the window's Closed event does not
            // follow, so closing it through Close or Alt+F4 only hides it.
            if (IsCacheable) {
                if (e.Cancel == false) {
                    Hide();
                }
                e.Cancel = true;
            }
            // Example: a non-cacheable dialog that no handler cancels gives true; a cacheable one
            // always gives false.
            isClosing = !e.Cancel;
        }
        /// <summary>
        /// The window's SetOriginTrans call runs before the values are read. The record stores the
        /// current position, size and minimum, the first measured size and minimum, and the
        /// user-modified flags; OnInitDialog and impl_MoveToCentering read it back.
        /// </summary>
        public void SaveDialog() {
            GetImpl().SetOriginTrans();
            if (GetImpl().DialogID != null) {
                Engine.RecentManager.SetDlgSerialInfo(GetImpl().DialogID, new Point(Left, Top), new Size(Width, Height), MinWidth, MinHeight,
                                                                                GetImpl().FirstMeasureInfo.Width, GetImpl().FirstMeasureInfo.Height, GetImpl().FirstMeasureInfo.MinWidth, GetImpl().FirstMeasureInfo.MinHeight,
                                                                                GetImpl().IsSizeChanged,GetImpl().IsLocationChanged);
            }
            // Opacity is kept only for modeless dialogs and is read back in impl_Loaded.
            if (IsModeless) {
                Engine.RecentManager.SetDlgInfo(GetImpl().DialogID, "opacity", GetImpl().Opacity.ToString());
            }
        }
        /// <summary>
        /// The title-bar close button goes through OnCancel, so it behaves exactly like the Cancel
        /// button.
        /// </summary>
        private void impl_CloseButtonClicked(object sender, EventArgs e) {
            OnCancel();
        }
        private void impl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            if (VisibleChanged != null)
                VisibleChanged(this);
        }
        private void impl_Closed(object sender, EventArgs e) {
            DoClosed();
        }
        /// <summary>
        /// Shared end-of-dialog path for real closes and for cacheable OK/Cancel. It closes the
        /// help tooltip, clears IsShow so the next Show takes the full path, and drops forced
        /// Left/Top so the next showing can use restored or centred placement.
        /// </summary>
        private void DoClosed() {
            if (descToolTip != null) {
                if (descToolTip.IsOpen) {
                    descToolTip.IsOpen = false;
                }
            }
            IsShow = false;
            GetImpl().IsForcedLeft = false;
            GetImpl().IsForcedTop = false;
            OnClosed();
            if (Closed != null) {
                Closed(this);
            }           
        }
        /// <summary>
        /// Each activation refreshes the widgets. A modeless dialog also registers itself with
        /// DlgManager under its key name if it is not registered already, so a second registration
        /// is avoided.
        /// </summary>
        private void impl_Activated(object sender, EventArgs e) {
            Update(-1);
            if (IsModeless) {
                if(Engine.DlgManager.GetModeless(DlgManager.GetDlgKeyName(this))==null) {
                    Engine.DlgManager.RegisterModeless(this);
                }
            }
            OnActivated();
        }
        /// <summary>
        /// Buttons are looked up by their fixed ids once the window is loaded, so content loaded
        /// from UX XML is found. Then tab help is applied, widgets are refreshed, the OnLoaded hook
        /// runs, and the default mnemonic is assigned before the mnemonics are redrawn.
        /// </summary>
        private void impl_Loaded(object sender, RoutedEventArgs e) {
            okButton = Find("IDC_Ok", false) as DialogButton;
            if (okButton != null) {
                okButton.Commanding += new EventHandler(okButton_Commanding);
            }
            cancelButton = Find("IDC_Cancel", false) as DialogButton;
            if (cancelButton != null) {
                cancelButton.Commanding += new EventHandler(cancelButton_Commanding);
            }
            hideButton = Find("IDC_Hide", false) as DialogButton;
            if (hideButton != null) {
                hideButton.Commanding += new EventHandler(hideButton_Commanding);
            }
            Tab tab = FindTab(MainPanel);
            if (tab != null) {
                ApplyTabHelp(tab);
            }
            Update(-1);
            OnLoaded();
            UpdateDlgButtonMnemonic();
            GetMnemonicItems(true).UpdateMnemonics(false);
            // A saved opacity string is parsed with Double.Parse, the counterpart of the ToString
            // call in SaveDialog; an empty record leaves the opacity unchanged.
            if (IsModeless) {
                string dlgInfo = Engine.RecentManager.GetDlgInfo(GetImpl().DialogID, "opacity");
                if (string.IsNullOrEmpty(dlgInfo) == false) {
                    GetImpl().Opacity = Double.Parse(dlgInfo);
                }
            }
        }
        private void impl_ContentFocused(object sender, RoutedEventArgs e) {
            OnInitFocus();
        }
        private void impl_DefaultMeasured(object sender, EventArgs e) {
            OnDefaultMeasured();
        }
        protected virtual void OnDefaultMeasured() {
        }
        /// <summary>
        /// The description tooltip is closed here, and in impl_LocationChanged below, so it never
        /// stays open after the dialog loses focus or moves.
        /// </summary>
        private void impl_Deactivated(object sender, EventArgs e) {
            if (descToolTip != null) {
                if (descToolTip.IsOpen) {
                    descToolTip.IsOpen = false;
                }
            }
            OnDeactivated();
        }
        private void impl_SizeChanged(object sender, SizeChangedEventArgs e) {
            OnSizeChanged();
        }
        private void impl_LocationChanged(object sender, EventArgs e) {
            if (descToolTip != null) {
                if (descToolTip.IsOpen) {
                    descToolTip.IsOpen = false;
                }
            }
            OnLocationChanged();
        }
        /// <summary>
        /// Keys are handled in a fixed order: mnemonics, then Alt+F4, then Ctrl+digit tab
        /// shortcuts, then Ctrl+Tab, then the unmodified F1, F3, F4, Enter and Escape. Each step
        /// that handles the key returns, so later steps do not see it.
        /// </summary>
        private void impl_KeyDown(object sender, KeyEventArgs e) {
            if (disposed) {
                return;
            }
            ModifierKeys modifiers = e.KeyboardDevice.Modifiers;
            Key key = e.GetRealKey();
            // Mnemonic mode turns on only when Alt is the sole modifier and a physical Alt key is
            // down; any other key state turns it off.
            if (EnableMnemonic && modifiers == ModifierKeys.Alt && (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))) {
                mnemonicManager.IsEnabled = true;
            }
            else {
                mnemonicManager.IsEnabled = false;
            }
            // In mnemonic mode the manager gets the key first, and the key falls through to the
            // later steps only if the manager does not handle it.
            if (mnemonicManager.IsEnabled) {
                e.Handled = mnemonicManager.ProcessMnemonicKey(key, null);
                if (e.Handled) {
                    return;
                }
            }
            else {
                // Outside mnemonic mode, a plain key may trigger a dialog button's mnemonic,
                // except when it comes from the text, password, combo, list or list view items
                // named here, or from an open or submenu button. Those controls keep their own
                // typing and navigation.
                if (e.OriginalSource.ToString() != "Hcl.Native.HclRichEditImpl" && !(e.OriginalSource is EditImplBase) &&
                        !(e.OriginalSource is System.Windows.Controls.PasswordBox) && !(e.OriginalSource is ComboImpl) && !(e.OriginalSource is ComboBoxItemImpl) && !(e.OriginalSource is ListBoxItemImpl)) {
                    if (!(e.OriginalSource is ButtonImpl) || ((e.OriginalSource as ButtonImpl).ContainerType != ContainerType.Submenu)) {
                        if (!(e.OriginalSource is ListViewImpl) && !(e.OriginalSource is System.Windows.Controls.ListViewItem)) {
                            if (!((e.OriginalSource is ButtonImpl) && (e.OriginalSource as ButtonImpl).IsSubmenuOpen)) {
                                e.Handled = ProcessDialogButtonMnemonic(MnemonicManager.ToMnemonicChar(key));
                                if (e.Handled) {
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            if (modifiers == ModifierKeys.Alt && key == Key.F4) {
                Close();
                e.Handled = true;
                return;
            }
            // Ctrl+1 to Ctrl+9, main row or numeric pad, go to the first Tab in the main panel;
            // for example, Ctrl+2 passes Key.D2 to ProcessShortCut. The method returns even when
            // there is no tab or the key is not handled.
            if (modifiers == ModifierKeys.Control) {
                if ((key >= Key.D1 && key <= Key.D9) || (key >= Key.NumPad1 && key <= Key.NumPad9)) {
                    Tab tab = FindTab(MainPanel);
                    if(tab != null) {
                        e.Handled = tab.ProcessShortCut(key);
                    }                    
                    return;
                }
            }
            // The mask test also matches Ctrl+Shift+Tab. The key event is raised again on the
            // tab's native element and is marked handled even if the dialog has no tab.
            if ((modifiers & ModifierKeys.Control) == ModifierKeys.Control && key == Key.Tab) {
                Tab tab = FindTab(MainPanel);
                if (tab != null) {
                    tab.GetNativeImpl().RaiseEvent(e);
                }
                e.Handled = true;
                return;
            }
            if (modifiers == ModifierKeys.None) {
                if (key == Key.F1) {
                    OnHelp();
                    e.Handled = true;
                }
                else if (key == Key.F3) {
                    // F3 checks and F4 unchecks every checkable widget on the visible content; the
                    // target list is rebuilt each time so that it follows the current tab page.
                    checkingTargets.Clear();
                    SearchIInputCheckKeyEventImpl(mainPanel);
                    CheckAll(true);
                    e.Handled = true;
                }
                else if (key == Key.F4) {
                    checkingTargets.Clear();
                    SearchIInputCheckKeyEventImpl(mainPanel);
                    CheckAll(false);
                    e.Handled = true;
                }
                else if (key == Key.Return) {
                    // Enter triggers the first button in panel order whose IsDefault is true; if
                    // none is default, the key is left unhandled.
                    foreach (Widget widget in GetDlgButtonPanel().Children) {
                        DialogButton button = widget as DialogButton;
                        if (button != null && button.IsDefault == true) {
                            button.OccurCommanding();
                            e.Handled = true;
                            break;
                        }
                    }
                }
                else if (key == Key.Escape) {
                    OnCancel();
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Mnemonic mode ends only once both Alt keys are released, so releasing one of two held
        /// Alt keys keeps it on.
        /// </summary>
        private void impl_KeyUp(object sender, KeyEventArgs e) {
            if (mnemonicManager.IsEnabled) {
                ModifierKeys modifiers = e.KeyboardDevice.Modifiers;
                if (Keyboard.IsKeyDown(Key.LeftAlt) == false && Keyboard.IsKeyDown(Key.RightAlt) == false) {
                    mnemonicManager.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// When keyboard focus moves from a dialog button into the main panel, the old button's
        /// focus scope records the default dialog button as its focused element, or no element if
        /// there is no default button. Moves that do not start on a dialog button are ignored.
        /// </summary>
        private void mainPanel_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            if (e.OldFocus == null || e.NewFocus == null || !(e.OldFocus is DialogButtonImpl)) {
                return;
            }
            if (!(e.OldFocus is DialogButtonImpl)) {
                return;
            }
            foreach (Widget widget in GetDlgButtonPanel().Children) {
                DialogButton button = widget as DialogButton;
                if (button != null && button.IsDefault) {
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(e.OldFocus as FrameworkElement), button.GetNativeImpl());
                    return;
                }
            }
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(e.OldFocus as FrameworkElement), null);
        }
        /// <summary>
        /// Marking the event handled when main panel validation fails prevents the tab page change.
        /// </summary>
        private void tab_ChangeTabItemChecked(object sender, RoutedEventArgs e) {
            if (OnCheckValidateValue() == false)
                e.Handled = true;
        }
        private void tab_Commanding(object sender, EventArgs e) {
            Tab tab = sender as Tab;
            ApplyTabHelp(tab);
        }
        /// <summary>
        /// The selected page's help topic replaces the dialog's Help; a page with no topic keeps
        /// the one set before.
        /// </summary>
        private void ApplyTabHelp(Tab tab) {
            if (tab == null || tab.SelectedTabItem == null) {
                return;
            }
            if (string.IsNullOrEmpty(tab.SelectedTabItem.Help) == false) {
                Help = tab.SelectedTabItem.Help;
            }
        }
        private void impl_Helped(object sender, RoutedEventArgs e) {
            OnHelp();
        }
        /// <summary>
        /// A single id in DefaultTabStop is searched across the whole dialog. With several ids, the
        /// first names a Tab and the rest give one target per page. For example,
        /// "tabs,nameEdit,sizeCombo" with page 1 selected focuses sizeCombo, looked up first in the
        /// tab and then in the whole dialog. A page index without a matching id focuses nothing.
        /// </summary>
        protected virtual void OnInitFocus() {
            if (GetImpl().Content != null) {
                if (string.IsNullOrEmpty(DefaultTabStop) == false) {
                    char[] splitChars = { ',', ' ' };
                    string[] ids = DefaultTabStop.Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
                    ITalretecView targetView = null;
                    if (ids.Length == 1) {
                        targetView = this.Find(this.DefaultTabStop, true);
                    }
                    else if (2 <= ids.Length) {
                        ITalretecView targetParent = this.Find(ids[0], true);
                        if (targetParent is Tab) {
                            int currentTabIndex = (targetParent as Tab).SelectedIndex;
                            if (0 <= currentTabIndex && currentTabIndex + 1 < ids.Length) {
                                targetView = targetParent.Find(ids[currentTabIndex + 1], true);
                                if (targetView == null) {
                                    targetView = this.Find(ids[currentTabIndex + 1], true);
                                }
                            }
                        }
                    }
                    // A List receives focus directly; any other target moves focus to its first
                    // focusable element.
                    if (targetView is List) {
                        (targetView as List).Focus();
                    }
                    else if (targetView != null) {
                        targetView.GetNativeImpl().MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                    }
                }
                else {
                    (GetImpl().Content as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                // Whatever control ends up focused, an edit box has its text selected so that
                // typing replaces it.
                IInputElement focusControl = FocusManager.GetFocusedElement(GetImpl());
                if (focusControl is EditImpl) {
                    (focusControl as EditImpl).SelectAll();
                }
            }
        }
        public void SetDefaultFocus() {
            GetImpl().SetDefaultFocus();
        }
        public void UpdateDefaultButton() {
            GetImpl().UpdateDefaultButton();
        }
        /// <summary>
        /// The click position is converted to screen coordinates because HitTest works in screen
        /// space. The event counts as handled only when a tooltip was shown.
        /// </summary>
        private void impl_ContextHelped(object sender, MouseButtonEventArgs e) {
            Point pt = GetImpl().PointToScreen(e.GetPosition(GetImpl()));
            e.Handled = OnContextHelp(pt);
        }
        /// <summary>
        /// Any open tooltip is closed first, and a widget is found under the point, checking dialog
        /// buttons before the main panel. Only a widget with Desc text gets the tooltip. For a
        /// group box, check or radio it is anchored below the caption or inner button rather than
        /// the whole control. Returning false lets the click go on.
        /// </summary>
        private bool OnContextHelp(Point screen) {
            if (descToolTip.IsOpen) {
                descToolTip.IsOpen = false;
            }
            Talretec.Controls.Widgets.Widget widget = HitTest(screen) as Talretec.Controls.Widgets.Widget;
            if (widget == null || string.IsNullOrEmpty(widget.Desc)) {
                return false;
            }
            if (string.IsNullOrEmpty(widget.Desc) == false) {
                descToolTip.Description = widget.Desc;
                if (widget is GroupBox) {
                    descToolTip.PlacementTarget = (((widget as GroupBox).GetNativeImpl() as GroupBoxImpl)).PartCaption;
                }
                else if (widget is Check) {
                    descToolTip.PlacementTarget = ((widget as Check).GetNativeImpl() as CheckImpl).InnerCheckButton;
                }
                else if (widget is Talretec.Controls.Widgets.Radio) {
                    descToolTip.PlacementTarget = ((widget as Talretec.Controls.Widgets.Radio).GetNativeImpl() as RadioImpl).InnerRadioButton;
                }
                else {
                    descToolTip.PlacementTarget = widget.GetNativeImpl();
                }
                descToolTip.Placement = PlacementMode.Bottom;
                descToolTip.HelpText = Engine.StringManager.GetString("IDS_HelpText", ContainerType.HelpToolTip, false);
                descToolTip.IsOpen = true;
            }
            return true;
        }
        /// <summary>
        /// The request counts as handled only when a tooltip was actually open and has been closed.
        /// </summary>
        private void impl_RequestContextHelpClosing(object sender, RoutedEventArgs e) {
            if (descToolTip != null) {
                if (descToolTip.IsOpen) {
                    descToolTip.IsOpen = false;
                    e.Handled = true;
                }
            }
        }
        void impl_OpacityChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (OpacityChanged != null) {
                OpacityChanged(this, e);
            }            
        }
        /// <summary>
        /// All four values must be greater than zero; a record that has 0 for any of them is
        /// treated as never measured.
        /// </summary>
        private bool IsValidSerializedInfo(double serialWidth, double serialHeight, double serialMinWidth, double serialMinHeight) {
            if (0<serialWidth && 0<serialHeight && 0<serialMinWidth && 0<serialMinHeight) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null widget is ignored. The mnemonic popup is offset for the strip's layout, and the
        /// widget joins both the strip and the mnemonic list.
        /// </summary>
        public void AddQuickMenu(Widget widget) {
            if (widget == null) {
                return;
            }
            widget.GetMnemonicPopup().HorizontalOffset = -2;
            widget.GetMnemonicPopup().VerticalOffset = 4;
            GetQuickMenuPanel().Add(widget);
            GetMnemonicItems(true).Add(widget);
        }
        /// <summary>
        /// In the default vertical layout, buttons fill the panel width so that they stack at equal
        /// width.
        /// </summary>
        public void AddDialogButton(Widget button) {
            if (IsBottomLayout == false) {
                button.Width = AttrType.s_Fill;
            }
            GetDlgButtonPanel().Add(button);
            GetMnemonicItems(true).Add(button);
        }
        /// <summary>
        /// Among shown buttons, the first with no mnemonic or "D", other than a cancel id, gets "D"
        /// as the default mnemonic. Cancel ids met while looking, or at any point after, lose
        /// mnemonic support. Example: shown OK, Apply and Cancel, none with a mnemonic: OK gets
        /// "D", Apply is left alone, and Cancel is unsupported.
        /// </summary>
        private void UpdateDlgButtonMnemonic() {
            bool bDefaultActivated = false;
            foreach (Widget widget in GetDlgButtonPanel().Children) {
                if (bDefaultActivated == false && widget.Visibility == AttrType.Visibility.Show) {
                    if (widget.Mnemonic == null || widget.Mnemonic == "D") {
                        if (widget.Id == "IDC_Cancel" || widget.Id == "IDCANCEL") {
                            widget.IsSupportMnemonic = false;
                        }
                        else {
                            widget.Mnemonic = "D";
                            bDefaultActivated = true;
                        }
                    }
                }
                else {
                    if (widget.Id != null) {
                        if (widget.Id == "IDC_Cancel" || widget.Id == "IDCANCEL") {
                            widget.IsSupportMnemonic = false;
                        }
                    }
                }
            }
        }
        public void ClearQuickMenu() {
            // The panel's children are removed from the mnemonic list before the panel is cleared.
            GetMnemonicItems(true).RemoveRange(GetQuickMenuPanel().Children);
            GetQuickMenuPanel().Clear();
        }
        public void ClearDialogButton() {
            GetMnemonicItems(true).RemoveRange(GetDlgButtonPanel().Children);
            GetDlgButtonPanel().Clear();
        }
        /// <summary>
        /// If the dialog is already showing, it is re-owned by the current frame, raised and
        /// activated. Otherwise the method returns without showing when the current frame disallows
        /// in-place dialogs.
        /// </summary>
        public virtual void Show() {
            if (IsShow) {
                UpdateOwner();
                BringToTop();
                GetImpl().Activate();
                return;
            }
            if (OnCheck() == false) {
                Close();
                return;
            }
            if (Engine.FrameSite.CurrentFrame != null && !Engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog) {
                return;
            }
            if (Engine.DlgManager.IsSubDlgMonitoring) {
                Engine.DlgManager.IsUsedSubDlg = true;
            }
            if (Engine != null && Engine.ActiveXMode) {
                WindowInteropHelper wih = new WindowInteropHelper(impl);
                wih.Owner = Engine.Owner;
            }
            // IsModeless must be set before OnInitDialog, because the switch from Once to
            // PositionOnly and SaveDialog depend on it; IsShow is set before the window is shown.
            IsModeless = true;
            OnInitDialog();
            IsShow = true;
            GetImpl().Show();
        }
        /// <summary>
        /// Modal version of Show. It returns false without showing when OnCheck fails, in which
        /// case the dialog is also closed, or when the current frame disallows in-place dialogs.
        /// </summary>
        public bool? ShowDialog() {
            if (OnCheck() == false) {
                Close();
                return false;
            }
            if (Engine.FrameSite.CurrentFrame != null && !Engine.FrameSite.CurrentFrame.IsEnableOleInPlaceDialog) {
                return false;
            }
            if (Engine.DlgManager.IsSubDlgMonitoring) {
                Engine.DlgManager.IsUsedSubDlg = true;
            }
            if (Engine != null && Engine.FrameSite != null && Engine.FrameSite.CurrentFrame != null) {
                WindowInteropHelper wih = new WindowInteropHelper(impl);
                // The current frame is activated first when it is visible but inactive, the dialog
                // has no owner of either kind, and the frame has no system dialog open.
                if (GetImpl().Owner == null && wih.Owner == IntPtr.Zero && Engine.FrameSite.CurrentFrame.IsActive == false
                    && Engine.FrameSite.GetSystemDialogHandle(Engine.FrameSite.CurrentFrame) == IntPtr.Zero && Engine.FrameSite.CurrentFrame.IsVisible()) {
                    Engine.FrameSite.CurrentFrame.Activate();
                }
            }
            if (Engine != null && Engine.ActiveXMode) {
                WindowInteropHelper wih = new WindowInteropHelper(impl);
                wih.Owner = Engine.Owner;
                // In ActiveX mode the host window is disabled for the duration of the modal loop
                // and re-enabled after it returns.
                NativeMethods.EnableWindow(Engine.Owner, false);
            }
            IsModeless = false;
            // Computed before OnInitDialog sets IsUxXmlLoaded. Example: a cacheable dialog on its
            // second showing gives false, so its position is reset below; a first showing, or any
            // non-cacheable dialog, gives true.
            bool isReloadDirecty = !IsCacheable || !IsUxXmlLoaded;//캐쉬일 경우에는 로드되어있으면 다이얼로그를 재로딩하지 않아야 한다.
            OnInitDialog(); // Dialog가 Show되기 전에 처리해야 한다.
            IsShow = true; // 비동기적이라 Show전에 설정.
            // 현재 마우스 캡쳐 상태를 강제로 해제한다.
            IntPtr ptr = NativeMethods.GetCapture();
            if (ptr != IntPtr.Zero) {
                NativeMethods.SendMessage(ptr, 0x001F, 0, 0); // WM_CANCELMODE
            }
            if (isReloadDirecty == false) {
                GetImpl().ResetDlgPos();
            }

            bool? result = false;
            // If the window's ShowDialog throws, the result stays false.
            try {
                result = GetImpl().ShowDialog();
            }
            catch (Exception) {
            }
            if (Engine != null && Engine.ActiveXMode) {
                NativeMethods.EnableWindow(Engine.Owner, true);
            }
            // After a modal result, keyboard focus goes to the current frame's system dialog, if
            // it has one.
            if(result!=null) {
                IntPtr handle = Engine.FrameSite.GetSystemDialogHandle(Engine.FrameSite.CurrentFrame);
                if (handle!=IntPtr.Zero) {
                    NativeMethods.SetFocus(handle);
                }
            }
            return result;
        }
        /// <summary>
        /// Starts the window's close, which runs impl_Closing and, unless the close is cancelled or
        /// the dialog is cacheable, impl_Closed.
        /// </summary>
        public void Close() {
            GetImpl().Close();
        }
        /// <summary>
        /// Hides the native window only; no closing logic or handlers run.
        /// </summary>
        public virtual void Hide() {
            GetImpl().Hide();
        }
        protected void ShowWindow() {
            IntPtr handle = GetHandle();
            if (handle != IntPtr.Zero) {
                NativeMethods.ShowWindow(handle, 8); // SW_SHOWNA
            }
        }
        /// <summary>
        /// The synchronous form waits for the window to be hidden; the default ShowWindowAsync form
        /// posts the request and returns at once.
        /// </summary>
        protected void HideWindow(bool isHideSync = false) {
            IntPtr handle = GetHandle();
            if (handle != IntPtr.Zero) {
                if (isHideSync) {
                    NativeMethods.ShowWindow(handle, NativeMethods.SW_HIDE);
                }
                else {
                    NativeMethods.ShowWindowAsync(handle, NativeMethods.SW_HIDE);
                }
            }
        }
        public virtual void UpdateOwner() {
            if (this.Engine.FrameSite.CurrentFrame != null) {
                GetImpl().Owner = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as Window;
            }
        }
        /// <summary>
        /// Setting Topmost and clearing it in a queued dispatcher call brings the window to the
        /// front without leaving it topmost. By default only modeless dialogs are raised.
        /// </summary>
        public virtual void BringToTop(bool onlyModeless = true) {
            if (onlyModeless && !this.IsModeless) {
                return;
            }
            Window window = this.GetNativeImpl() as Window;
            window.Topmost = true;
            Application.Current.Dispatcher.BeginInvoke((Action)delegate {
                window.Topmost = false;
            });
        }
        /// <summary>
        /// A null owner is ignored. Otherwise the dialog is centred on the owner dialog's window
        /// when it opens.
        /// </summary>
        public void SetOwner(Dialog ownerDialog) {
            if (ownerDialog != null) {
                GetImpl().Owner = ownerDialog.GetImpl();
                GetImpl().WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }
        public void UpdateHeight() {
            GetImpl().UpdateHeight();
        }
        public void UpdateSize() {
            GetImpl().UpdateSize();
        }
        /// <summary>
        /// The list is reversed in place, so widgets found later are set first. Because F3/F4
        /// rebuild the list before each call, the reversal does not build up across presses.
        /// </summary>
        private void CheckAll(bool isChecked) {
            if (checkingTargets.Count == 0) {
                return;
            }
            checkingTargets.Reverse();
            foreach (IInputCheckKeyEvent checkState in checkingTargets) {
                checkState.SetCheckState(isChecked);
            }
        }
        /// <summary>
        /// Walks the content recursively and collects every widget that implements
        /// IInputCheckKeyEvent. It descends through radio sub-panels, border content, expander
        /// children, panel children and the selected tab page only. A widget that is itself
        /// checkable is collected, and its children are not searched.
        /// </summary>
        private void SearchIInputCheckKeyEventImpl(View target) {
            if (target is IInputCheckKeyEvent) {
                checkingTargets.Add(target as IInputCheckKeyEvent);
            }
            else if (target is Radio) {
                SearchIInputCheckKeyEventImpl((target as Radio).SubPanel);
            }
            else if (target is Border) {
                SearchIInputCheckKeyEventImpl((target as Border).Content);
            }
            else if (target is Expander) {
                SearchIInputCheckKeyEventImpl((target as Expander).Child);
            }
            else if (target is Tab) {
                Tab tab = target as Tab;
                if (tab.SelectedTabItem != null && tab.SelectedTabItem.Panel != null && tab.SelectedTabItem.Panel.Children != null) {
                    foreach (View widget in tab.SelectedTabItem.Panel.Children) {
                        SearchIInputCheckKeyEventImpl(widget);
                    }
                }
            }
            else if (target is Panel) {
                Panel panel = target as Panel;
                if (panel.Children != null) {
                    foreach (View widget in panel.Children) {
                        SearchIInputCheckKeyEventImpl(widget);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true after running the mnemonic of the first shown DialogButton whose mnemonic
        /// equals the key exactly, and false for a null key or no match.
        /// </summary>
        private bool ProcessDialogButtonMnemonic(string key) {
            if (key == null) {
                return false;
            }
            if (GetDlgButtonPanel().Children != null) {
                foreach (Widget widget in GetDlgButtonPanel().Children) {
                    if (widget is DialogButton && widget.Visibility == AttrType.Visibility.Show) {
                        DialogButton button = widget as DialogButton;
                        if (button.Mnemonic != null && button.Mnemonic == key) {
                            button.DoMnemonic();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The single place where the window is created. All of its events are wired here once, and
        /// UnregisterEvent removes the same set.
        /// </summary>
        private DialogImpl GetImpl() {
            if (impl == null) {
                impl = new DialogImpl(Engine);
                impl.Loaded += new RoutedEventHandler(impl_Loaded);
                impl.ContentFocused += new RoutedEventHandler(impl_ContentFocused);
                impl.CloseButtonClicked += new EventHandler(impl_CloseButtonClicked);
                impl.Closing += new CancelEventHandler(impl_Closing);
                impl.Closed += new EventHandler(impl_Closed);
                impl.StateChanged += new EventHandler(impl_StateChanged);
                impl.Activated += new EventHandler(impl_Activated);
                impl.KeyDown += new KeyEventHandler(impl_KeyDown);
                impl.KeyUp += new KeyEventHandler(impl_KeyUp);
                impl.Deactivated += new EventHandler(impl_Deactivated);
                impl.SizeChanged += new SizeChangedEventHandler(impl_SizeChanged);
                impl.LocationChanged += new EventHandler(impl_LocationChanged);
                impl.Helped += new RoutedEventHandler(impl_Helped);
                impl.ContextHelped += new EventHandler<MouseButtonEventArgs>(impl_ContextHelped);
                impl.DefaultMeasured += new EventHandler(impl_DefaultMeasured);
                impl.RequestContextHelpClosing += new RoutedEventHandler(impl_RequestContextHelpClosing);
                impl.MoveToCentering += new EventHandler(impl_MoveToCentering);
                impl.OpacityChanged += new RoutedPropertyChangedEventHandler<double>(impl_OpacityChanged);
                impl.IsVisibleChanged += new DependencyPropertyChangedEventHandler(impl_IsVisibleChanged);
            }
            return impl;
        }
        /// <summary>
        /// Created on first request as a horizontal Linear and attached to the window's quick menu
        /// slot at the same time.
        /// </summary>
        public Linear GetQuickMenuPanel() {
            if (quickMenuPanel == null) {
                quickMenuPanel = new Linear(Engine);
                quickMenuPanel.Vert = false;
                GetImpl().QuickMenuPanel = quickMenuPanel.GetNativeImpl();
            }
            return quickMenuPanel;
        }
        /// <summary>
        /// Created on first request and attached to the window's button slot; its direction is then
        /// controlled by IsBottomLayout.
        /// </summary>
        public Linear GetDlgButtonPanel() {
            if (dialogButtonPanel == null) {
                dialogButtonPanel = new Linear(Engine);
                GetImpl().DialogButtonPanel = dialogButtonPanel.GetNativeImpl();
            }
            return dialogButtonPanel;
        }
        /// <summary>
        /// Dialog buttons are tested before the main panel, so a button wins where the two overlap.
        /// </summary>
        private ITalretecWidget HitTest(Point screen) {
            ITalretecWidget widget = GetDlgButtonPanel().HitTest(screen);
            if (widget != null) {
                return widget;
            }
            return mainPanel.HitTest(screen);
        }
        /// <summary>
        /// Without subscribers the command is allowed (true); otherwise the result is the Handled
        /// flag left by the handlers, which defaults to false for a new DRMEventArgs.
        /// </summary>
        protected bool OnCheckDRMCommand(Object sender) {
            DRMEventHandler handler = CheckDRMCommand;
            if (handler != null) {
                DRMEventArgs e_ = new DRMEventArgs();
                handler(sender, e_);
                return e_.Handled;
            }
            return true;
        }
        /// <summary>
        /// Depth-first search that returns the first Tab in child order. It descends only into
        /// views that are Panels with children and does not look inside a Tab it has found.
        /// </summary>
        private static Tab FindTab(View view) {
            if (view == null) {
                return null;
            }
            if (view is Panel && (view as Panel).Children != null) {
                foreach (Widget widget in (view as Panel).Children) {
                    Tab tab = FindTab(widget);
                    if (tab != null) {
                        return tab;
                    }
                }
            }
            else if (view is Tab) {
                return view as Tab;
            }
            return null;
        }
    }
}
