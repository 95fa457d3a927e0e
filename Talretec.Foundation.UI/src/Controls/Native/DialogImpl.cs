/*
 * Builds a borderless, non-resizable, size-to-content dialog window in code. A DockPanel root
 * holds a title bar (caption, quick menu, help and close buttons), a thin progress strip, a
 * dialog-button area docked right or bottom, and the body filling the rest. On the first Loaded it
 * applies DefaultWidth and DefaultHeight, can take the laid-out size as the minimum, records that
 * size in FirstMeasureInfo and raises DefaultMeasured; it then centers itself and raises
 * MoveToCentering and ContentFocused. Drags and resizes made with the left mouse button set
 * IsLocationChanged and IsSizeChanged, and UpdateSize and UpdateHeight respect the size flag.
 * Help, context help, Esc and close are reported through events for the owner to handle, and
 * Dispose detaches every handler it attached.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Dialog 뷰의 창 구현: 제목 줄(도움말/닫기 단추), 진행 표시, 빠른 메뉴, 본문, 대화상자 단추 영역.
    /// 처음 크기가 정해지면(DefaultMeasured) 그 크기를 FirstMeasureInfo에 기록한다.
    /// </summary>
    public class DialogImpl : Window, IDisposable
    {
        /// <summary>
        /// 처음 잰 크기
        /// </summary>
        public sealed class MeasureInfo
        {
            /// <summary>
            /// Copied from ActualWidth, ActualHeight, MinWidth and MinHeight in DialogImpl_Loaded;
            /// until then all four are 0.
            /// </summary>
            public double Width { get; set; }
            public double Height { get; set; }
            public double MinWidth { get; set; }
            public double MinHeight { get; set; }
        }

        /// <summary>
        /// The title bar and progress strip dock at the top and the button area at the right or
        /// bottom. The body is added last and, with DockPanel's default LastChildFill, takes the
        /// remaining space.
        /// </summary>
        private readonly DockPanel partRoot = new DockPanel();
        private readonly DockPanel partTitleBar = new DockPanel();
        private readonly TextBlock partCaption = new TextBlock();
        private readonly TitleButtonImpl partHelp = new TitleButtonImpl();
        private readonly TitleButtonImpl partClose = new TitleButtonImpl();
        private readonly ContentPresenter partQuickMenu = new ContentPresenter();
        private readonly ProgressBar partProgress = new ProgressBar();
        private readonly ContentPresenter partButtonPanel = new ContentPresenter();
        private readonly ContentPresenter partContent = new ContentPresenter();
        /// <summary>
        /// Mirrors the dock side of partButtonPanel; false means right.
        /// </summary>
        private bool isBottomLayout = false;
        /// <summary>
        /// Makes DialogImpl_Loaded run its measuring, centering and focusing only on the first
        /// Loaded. It also keeps the location and size handlers from flagging changes before that
        /// point.
        /// </summary>
        private bool isLoadedOnce = false;
        private bool disposed = false;

        public DialogImpl(Engine engine)
        {
            this.Engine = engine;
            this.FirstMeasureInfo = new MeasureInfo();
            // Minimum sizes are taken from the first layout unless a caller clears these flags
            // before Loaded.
            this.IsNeedCalcMinWidth = true;
            this.IsNeedCalcMinHeight = true;
            // NaN means no default size, so the window keeps sizing to its content.
            this.DefaultWidth = double.NaN;
            this.DefaultHeight = double.NaN;
            this.ShowInTaskbar = false;
            this.WindowStyle = WindowStyle.None;
            this.ResizeMode = ResizeMode.NoResize;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            // A manual startup location leaves all placement to ResetDlgPos.
            this.WindowStartupLocation = WindowStartupLocation.Manual;

            this.partHelp.Content = "?";
            this.partHelp.Visibility = Visibility.Collapsed;
            // U+2715, an X-shaped mark, serves as the close glyph.
            this.partClose.Content = "\u2715";
            // Right-docked children line up from the right edge in the order added, so close is
            // outermost with help to its left. The quick menu docks at the left, and the caption,
            // added last, fills the middle.
            DockPanel.SetDock(this.partClose, Dock.Right);
            DockPanel.SetDock(this.partHelp, Dock.Right);
            DockPanel.SetDock(this.partQuickMenu, Dock.Left);
            this.partCaption.VerticalAlignment = VerticalAlignment.Center;
            this.partCaption.Margin = new Thickness(6, 0, 6, 0);
            this.partTitleBar.Children.Add(this.partClose);
            this.partTitleBar.Children.Add(this.partHelp);
            this.partTitleBar.Children.Add(this.partQuickMenu);
            this.partTitleBar.Children.Add(this.partCaption);

            // A 3-unit-high indeterminate bar, collapsed until IsVisibleProgress turns it on.
            this.partProgress.IsIndeterminate = true;
            this.partProgress.Height = 3;
            this.partProgress.Visibility = Visibility.Collapsed;

            DockPanel.SetDock(this.partTitleBar, Dock.Top);
            DockPanel.SetDock(this.partProgress, Dock.Top);
            // Starts on the right to match isBottomLayout being false.
            DockPanel.SetDock(this.partButtonPanel, Dock.Right);
            this.partRoot.Children.Add(this.partTitleBar);
            this.partRoot.Children.Add(this.partProgress);
            this.partRoot.Children.Add(this.partButtonPanel);
            this.partRoot.Children.Add(this.partContent);
            // base.Content is used here because this class hides Content with its own property,
            // which fills only the body presenter.
            base.Content = this.partRoot;

            // Each handler attached here is removed again in Dispose.
            this.partTitleBar.MouseLeftButtonDown += partTitleBar_MouseLeftButtonDown;
            this.partClose.Click += partClose_Click;
            this.partHelp.Click += partHelp_Click;
            this.Loaded += DialogImpl_Loaded;
            this.LocationChanged += DialogImpl_LocationChanged;
            this.SizeChanged += DialogImpl_SizeChanged;
        }

        #region Static

        /// <summary>
        /// 대화상자의 주인이 될 창: 활성 창, 없으면 주 창
        /// </summary>
        public static Window FindOwner()
        {
            // Returns null when no WPF Application object exists.
            if (Application.Current == null)
                return null;
            // A visible, active window of this app is preferred; otherwise MainWindow is used, and
            // it may itself be null.
            Window active = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w.IsVisible);
            return active ?? Application.Current.MainWindow;
        }

        /// <summary>
        /// 창 핸들에 해당하는 이 응용의 WPF 창. 없으면 null.
        /// </summary>
        public static Window FindWindow(IntPtr handle)
        {
            // A window that is not yet shown also reports a zero handle, so a zero argument is
            // rejected up front rather than matched to such a window.
            if (Application.Current == null || handle == IntPtr.Zero)
                return null;
            foreach (Window window in Application.Current.Windows)
            {
                if (new WindowInteropHelper(window).Handle == handle)
                    return window;
            }
            return null;
        }

        #endregion

        #region Events

        /// <summary>
        /// 처음 보일 때 본문이 초기 포커스를 잡을 차례
        /// </summary>
        public event RoutedEventHandler ContentFocused;

        public event EventHandler CloseButtonClicked;

        /// <summary>
        /// 도움말(F1 또는 도움말 단추)
        /// </summary>
        public event RoutedEventHandler Helped;

        /// <summary>
        /// 문맥 도움말 모드에서 요소를 눌렀을 때
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> ContextHelped;

        /// <summary>
        /// 처음 크기가 정해졌을 때 (IsDefaultMeasured가 이미 켜져 있으면 생기지 않는다)
        /// </summary>
        public event EventHandler DefaultMeasured;

        /// <summary>
        /// Esc: 떠 있는 문맥 도움말을 먼저 닫으라는 요청. 처리되면 대화상자는 닫히지 않는다.
        /// </summary>
        public event RoutedEventHandler RequestContextHelpClosing;

        /// <summary>
        /// 가운데에 놓을 차례 (저장된 위치/크기를 적용할 때)
        /// </summary>
        public event EventHandler MoveToCentering;

        /// <summary>
        /// Raised from OnPropertyChanged with the old and new Opacity values.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> OpacityChanged;

        #endregion

        #region Properties

        public Engine Engine { get; private set; }

        /// <summary>
        /// 위치와 크기를 저장하는 열쇠 (대화상자 형식 이름)
        /// </summary>
        public string DialogID { get; set; }

        /// <summary>
        /// Sets both the drawn title text and Window.Title, so the system title matches the one on
        /// screen.
        /// </summary>
        public string Caption
        {
            get { return this.partCaption.Text; }
            set
            {
                this.partCaption.Text = value;
                this.Title = value;
            }
        }

        /// <summary>
        /// 본문 (대화상자의 주 패널)
        /// </summary>
        public new object Content
        {
            get { return this.partContent.Content; }
            set { this.partContent.Content = value; }
        }

        public FrameworkElement QuickMenuPanel
        {
            get { return this.partQuickMenu.Content as FrameworkElement; }
            set { this.partQuickMenu.Content = value; }
        }

        public FrameworkElement DialogButtonPanel
        {
            get { return this.partButtonPanel.Content as FrameworkElement; }
            set { this.partButtonPanel.Content = value; }
        }

        public Visibility DialogButtonPanelVisibility
        {
            get { return this.partButtonPanel.Visibility; }
            set { this.partButtonPanel.Visibility = value; }
        }

        /// <summary>
        /// 단추 영역을 아래에 둘지 (아니면 오른쪽)
        /// </summary>
        public bool IsBottomLayout
        {
            get { return this.isBottomLayout; }
            set
            {
                this.isBottomLayout = value;
                // Only the dock side changes; the body, as the last child, reflows into whatever
                // space is left.
                DockPanel.SetDock(this.partButtonPanel, value ? Dock.Bottom : Dock.Right);
            }
        }

        /// <summary>
        /// 다른 대화상자의 쪽(탭)으로 쓰이는 대화상자
        /// </summary>
        public bool IsSheet { get; set; }

        public bool IsModeless { get; set; }

        /// <summary>
        /// 모델리스일 때 투명도를 바꿀 수 있는지
        /// </summary>
        public bool IsSupportOpacity { get; set; }

        public bool IsCacheable { get; set; }

        public bool IsResizable
        {
            // CanResizeWithGrip also reads as resizable, but setting true always picks CanResize.
            get { return this.ResizeMode == ResizeMode.CanResize || this.ResizeMode == ResizeMode.CanResizeWithGrip; }
            set { this.ResizeMode = value ? ResizeMode.CanResize : ResizeMode.NoResize; }
        }

        public bool IsNeedCalcMinWidth { get; set; }

        public bool IsNeedCalcMinHeight { get; set; }

        public double DefaultWidth { get; set; }

        public double DefaultHeight { get; set; }

        /// <summary>
        /// Left를 직접 정했는지 (가운데 놓기에서 빠진다)
        /// </summary>
        public bool IsForcedLeft { get; set; }

        public bool IsForcedTop { get; set; }

        public bool IsDefaultMeasured { get; set; }

        public MeasureInfo FirstMeasureInfo { get; private set; }

        /// <summary>
        /// 사용자가 크기를 바꾸었는지
        /// </summary>
        public bool IsSizeChanged { get; set; }

        /// <summary>
        /// 사용자가 옮겼는지
        /// </summary>
        public bool IsLocationChanged { get; set; }

        /// <summary>
        /// 도움말 열쇠
        /// </summary>
        public string Help { get; set; }

        public bool HelpVisibility
        {
            get { return this.partHelp.Visibility == Visibility.Visible; }
            set { this.partHelp.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool HasContextHelp { get; set; }

        /// <summary>
        /// 문맥 도움말 모드 (누른 요소의 도움말을 보인다)
        /// </summary>
        public bool IsContextHelpMode
        {
            // The mode is stored as the window cursor itself, so any other code that sets Cursor
            // changes this value too.
            get { return this.Cursor == Cursors.Help; }
            set { this.Cursor = value ? Cursors.Help : null; }
        }

        public string CloseButtonToolTip
        {
            get { return this.partClose.ToolTip as string; }
            set { this.partClose.ToolTip = value; }
        }

        public bool IsVisibleTitleBar
        {
            get { return this.partTitleBar.Visibility == Visibility.Visible; }
            set { this.partTitleBar.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsVisibleProgress
        {
            get { return this.partProgress.Visibility == Visibility.Visible; }
            set { this.partProgress.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool IsCloseButtonVisible
        {
            get { return this.partClose.Visibility == Visibility.Visible; }
            set { this.partClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// 본문이 웹 보기(HwndHost)인지. 웹 보기는 창 투명을 쓸 수 없다.
        /// </summary>
        public bool UsingWebView
        {
            // AllowsTransparency can only be changed before the window is shown, so the setter
            // does nothing once the window is loaded. Transparency is turned on only for a
            // borderless window that supports opacity and hosts no web view.
            get { return !this.AllowsTransparency; }
            set
            {
                if (!this.IsLoaded)
                    this.AllowsTransparency = !value && this.WindowStyle == WindowStyle.None && this.IsSupportOpacity;
            }
        }

        #endregion

        #region Methods

        public IntPtr GetHandle()
        {
            // Returns IntPtr.Zero until the native window has been created.
            return new WindowInteropHelper(this).Handle;
        }

        /// <summary>
        /// 크기를 저장하기 전에 보이기 효과로 바뀐 변형을 원래대로 돌린다.
        /// </summary>
        public void SetOriginTrans()
        {
            // Both transforms are reset so that any scale or offset left by a show effect does not
            // skew the size that gets saved.
            this.partRoot.RenderTransform = Transform.Identity;
            this.partRoot.LayoutTransform = Transform.Identity;
        }

        /// <summary>
        /// 본문의 첫 요소에 포커스를 준다.
        /// </summary>
        public void SetDefaultFocus()
        {
            FrameworkElement content = this.partContent.Content as FrameworkElement;
            // Skipped when focus is already inside the body, so a control that took focus on its
            // own keeps it; otherwise focus moves to the first focusable element.
            if (content != null && !content.IsKeyboardFocusWithin)
                content.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        /// <summary>
        /// 포커스를 가진 대화상자 단추를, 없으면 첫 단추를 기본 단추(Enter)로 한다.
        /// </summary>
        public void UpdateDefaultButton()
        {
            DialogButtonImpl first = null;
            DialogButtonImpl focused = null;
            // Every button is reset first, so at most one ends up as the default.
            foreach (DialogButtonImpl button in FindButtons(this.DialogButtonPanel))
            {
                if (first == null)
                    first = button;
                if (button.IsKeyboardFocused)
                    focused = button;
                button.IsDefault = false;
            }
            // Keyboard focus wins. With no focused button, the first one found in tree order
            // becomes the default, and with no buttons nothing changes.
            DialogButtonImpl target = focused ?? first;
            if (target != null)
                target.IsDefault = true;
        }

        /// <summary>
        /// Walks the logical tree depth first. The children of a DialogButtonImpl are not searched,
        /// and children that are not DependencyObjects, such as plain strings, are skipped.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<DialogButtonImpl> FindButtons(DependencyObject root)
        {
            if (root == null)
                yield break;
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                DialogButtonImpl button = child as DialogButtonImpl;
                if (button != null)
                {
                    yield return button;
                    continue;
                }
                DependencyObject element = child as DependencyObject;
                if (element != null)
                {
                    foreach (DialogButtonImpl inner in FindButtons(element))
                        yield return inner;
                }
            }
        }

        /// <summary>
        /// 직접 정한 위치가 아니면 주인 창(없으면 작업 영역)의 가운데에 놓는다.
        /// </summary>
        public void ResetDlgPos()
        {
            // The work area is the fallback rectangle. A maximized owner also uses it, and a
            // minimized owner is ignored.
            Rect area = SystemParameters.WorkArea;
            Window owner = this.Owner;
            if (owner != null && owner.WindowState != WindowState.Minimized)
                area = (owner.WindowState == WindowState.Maximized) ? area : new Rect(owner.Left, owner.Top, owner.ActualWidth, owner.ActualHeight);

            // Under SizeToContent, Width is NaN, so the measured ActualWidth is used instead.
            // Example: an owner at Left 100 that is 800 wide and a dialog 400 wide give Left = 100
            // + (800 - 400) / 2 = 300. Each forced axis is skipped on its own, so Top can still be
            // centered while Left is fixed.
            double width = double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
            double height = double.IsNaN(this.Height) ? this.ActualHeight : this.Height;
            if (!this.IsForcedLeft)
                this.Left = area.Left + (area.Width - width) / 2;
            if (!this.IsForcedTop)
                this.Top = area.Top + (area.Height - height) / 2;
        }

        /// <summary>
        /// 너비는 두고 높이만 내용에 맞춘다.
        /// </summary>
        public void UpdateHeight()
        {
            // A size the user set by dragging is kept.
            if (this.IsSizeChanged)
                return;
            // Height is cleared before switching to height-only sizing so the content decides it,
            // while the current Width stays as set.
            this.Height = double.NaN;
            this.SizeToContent = SizeToContent.Height;
        }

        /// <summary>
        /// 사용자가 크기를 바꾸지 않았으면 내용에 맞춘다.
        /// </summary>
        public void UpdateSize()
        {
            if (this.IsSizeChanged)
                return;
            this.Width = double.NaN;
            this.Height = double.NaN;
            this.SizeToContent = SizeToContent.WidthAndHeight;
        }

        #endregion

        #region Event handlers

        private void DialogImpl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the window is shown again; everything below runs only
            // once.
            if (this.isLoadedOnce)
                return;
            this.isLoadedOnce = true;

            // When IsDefaultMeasured is already true, default sizing and min-size capture are
            // skipped, but positioning and focusing below still run.
            if (!this.IsDefaultMeasured)
            {
                if (!double.IsNaN(this.DefaultWidth))
                    this.Width = this.DefaultWidth;
                if (!double.IsNaN(this.DefaultHeight))
                    this.Height = this.DefaultHeight;
                // UpdateLayout forces a synchronous measure and arrange, so ActualWidth and
                // ActualHeight reflect the defaults just applied before they become minimums and
                // are recorded.
                this.UpdateLayout();
                if (this.IsNeedCalcMinWidth)
                    this.MinWidth = this.ActualWidth;
                if (this.IsNeedCalcMinHeight)
                    this.MinHeight = this.ActualHeight;
                this.FirstMeasureInfo.Width = this.ActualWidth;
                this.FirstMeasureInfo.Height = this.ActualHeight;
                this.FirstMeasureInfo.MinWidth = this.MinWidth;
                this.FirstMeasureInfo.MinHeight = this.MinHeight;
                // Set before the event is raised, so a handler already sees the measured state.
                this.IsDefaultMeasured = true;
                EventHandler measured = this.DefaultMeasured;
                if (measured != null)
                    measured(this, EventArgs.Empty);
            }

            // Centering runs once the size is known; MoveToCentering then lets a handler apply a
            // saved position on top of it.
            this.ResetDlgPos();
            EventHandler centering = this.MoveToCentering;
            if (centering != null)
                centering(this, EventArgs.Empty);

            // Focus is requested last, after size and position are settled.
            RoutedEventHandler focused = this.ContentFocused;
            if (focused != null)
                focused(this, e);
        }

        private void DialogImpl_LocationChanged(object sender, EventArgs e)
        {
            // A move counts as the user's only after the first load, with the left button down and
            // the window not capturing the mouse. Moves made in code while the button is up do not
            // count.
            if (this.isLoadedOnce && this.IsMouseCaptured == false && Mouse.LeftButton == MouseButtonState.Pressed)
                this.IsLocationChanged = true;
        }

        private void DialogImpl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A resize counts as the user's only after the first load and while the left button is
            // down. The flag then makes UpdateSize and UpdateHeight return without change.
            if (this.isLoadedOnce && Mouse.LeftButton == MouseButtonState.Pressed)
                this.IsSizeChanged = true;
        }

        private void partTitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                // DragMove returns only when the button is released, so the flag is set after the
                // drag ends.
                this.DragMove();
                this.IsLocationChanged = true;
            }
        }

        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            EventHandler handler = this.CloseButtonClicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void partHelp_Click(object sender, RoutedEventArgs e)
        {
            // With context help, the button toggles the help-cursor mode instead of raising
            // Helped.
            if (this.HasContextHelp)
            {
                this.IsContextHelpMode = !this.IsContextHelpMode;
                return;
            }
            RoutedEventHandler handler = this.Helped;
            if (handler != null)
                handler(this, e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // In context help mode, a click outside the title bar ends the mode, is reported
            // through ContextHelped and is marked handled, so the element underneath does not act
            // on it. Clicks on the title bar pass through, so the help and close buttons still
            // work.
            if (this.IsContextHelpMode && !this.partTitleBar.IsMouseOver)
            {
                this.IsContextHelpMode = false;
                EventHandler<MouseButtonEventArgs> handler = this.ContextHelped;
                if (handler != null)
                    handler(this, e);
                e.Handled = true;
                return;
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // F1 without modifiers is consumed only when Helped has a subscriber; otherwise the
            // key goes on to base handling.
            if (e.Key == Key.F1 && Keyboard.Modifiers == ModifierKeys.None)
            {
                RoutedEventHandler handler = this.Helped;
                if (handler != null)
                {
                    handler(this, e);
                    e.Handled = true;
                    return;
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Esc is offered to RequestContextHelpClosing first. If a handler marks it handled
                // the key stops here; otherwise base handling continues.
                RoutedEventHandler handler = this.RequestContextHelpClosing;
                if (handler != null)
                {
                    handler(this, e);
                    if (e.Handled)
                        return;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Only Opacity changes are forwarded, with the boxed values cast back to double.
            if (e.Property == UIElement.OpacityProperty)
            {
                RoutedPropertyChangedEventHandler<double> handler = this.OpacityChanged;
                if (handler != null)
                    handler(this, new RoutedPropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue));
            }
        }

        #endregion

        public void Dispose()
        {
            if (this.disposed)
                return;
            // The flag is set first, so a repeated Dispose returns immediately.
            this.disposed = true;
            this.partTitleBar.MouseLeftButtonDown -= partTitleBar_MouseLeftButtonDown;
            this.partClose.Click -= partClose_Click;
            this.partHelp.Click -= partHelp_Click;
            this.Loaded -= DialogImpl_Loaded;
            this.LocationChanged -= DialogImpl_LocationChanged;
            this.SizeChanged -= DialogImpl_SizeChanged;
            // Clearing the presenters detaches the body, quick menu and button panel from this
            // window's tree.
            this.partContent.Content = null;
            this.partQuickMenu.Content = null;
            this.partButtonPanel.Content = null;
            this.partClose.Dispose();
            this.partHelp.Dispose();
            this.Engine = null;
        }
    }
}
