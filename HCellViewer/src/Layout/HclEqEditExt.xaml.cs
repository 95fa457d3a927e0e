/*
 * Hosts the equation editor's border in a separate topmost window, laid over the frame's equation
 * panel, so the editor can be dragged taller than the panel. The constructor finds the toggle and
 * opacity-slider template parts of the resizer. It then hooks the frame window's move, size, state
 * and native-message events so the overlay follows the panel. ShowWindow moves the editor border
 * into this window's popupPanel and sizes it, while HideWindow moves it back and sets Opacity to
 * zero instead of closing. Resizer drags run through StartDragResizer, NotifyMouseMove and
 * EndDragResizer, which share the mouse anchor and the starting height. The focus flags exposed as
 * properties are set from native messages and activation and cleared in OnActivated and
 * ShowWindow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using HclAppModule;
using Talretec.Controls.Views;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hcl.Layout
{
    /// <summary>
    /// HclEqEditExt.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class HclEqEditExt : Window, IDisposable
    {
        /// <summary>
        /// The caller must pass a non-null eqView and frame, because the handlers below use both
        /// without checking.
        /// </summary>
        public HclEqEditExt(HclEqView eqView, HclFrame frame)
        {
            InitializeComponent();
            this.mEqView = eqView;
            // mFrame has to be set before the frameWindow property is read a few lines down, since
            // that property returns null while mFrame is null.
            this.mFrame = frame;

            this.PreviewMouseDown += new MouseButtonEventHandler(HclEqEditExt_PreviewMouseDown);
            this.EqResizer.DragStarted += new System.Windows.Controls.Primitives.DragStartedEventHandler(EqResizer_DragStarted);
            this.EqResizer.DragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(EqResizer_DragCompleted);
            this.EqResizer.PreviewMouseMove += new MouseEventHandler(EqResizer_PreviewMouseMove);
            this.EqResizer.MouseLeave += new MouseEventHandler(EqResizer_MouseLeave);
            this.EqResizer.SizeChanged += new SizeChangedEventHandler(EqResizer_SizeChanged);
            // The template has to be applied here, because the FindName calls below look up parts
            // of the resizer's template and would return null until it exists.
            this.EqResizer.ApplyTemplate();

            // The upper resizer shares the drag and mouse handlers with the lower one but not the
            // SizeChanged handler, because only the lower template holds the toggle label whose
            // width is limited.
            this.EqResizerUp.DragStarted += new System.Windows.Controls.Primitives.DragStartedEventHandler(EqResizer_DragStarted);
            this.EqResizerUp.DragCompleted += new System.Windows.Controls.Primitives.DragCompletedEventHandler(EqResizer_DragCompleted);
            this.EqResizerUp.PreviewMouseMove += new MouseEventHandler(EqResizer_PreviewMouseMove);
            this.EqResizerUp.MouseLeave += new MouseEventHandler(EqResizer_MouseLeave);
            this.EqResizerUp.ApplyTemplate();

            this.mEqToggleSwitchName = (TextBlock)this.EqResizer.Template.FindName("EqToggleSwitchName", this.EqResizer);
            this.mEqToggleSwitchName.Text = HclApp.StringManager.GetString("IDS_LineBreakEnter", false);
            this.mEqEditorModeToggleSwitch = (System.Windows.Controls.CheckBox)this.EqResizer.Template.FindName("EqToggleSwitch", this.EqResizer);
            this.mEqEditorModeToggleSwitch.ToolTip = HclApp.StringManager.GetString("IDS_LineBreakEnter", false);
            // Both Checked and Unchecked go to one handler, which reads IsChecked to set the
            // editor mode.
            this.mEqEditorModeToggleSwitch.Checked += new RoutedEventHandler(EqEditorModeToggleSwitch_Click);
            this.mEqEditorModeToggleSwitch.Unchecked += new RoutedEventHandler(EqEditorModeToggleSwitch_Click);

            this.mEqOpacitySliderName = (TextBlock)this.EqResizer.Template.FindName("EqOpacitySliderName", this.EqResizer);
            this.mEqOpacitySliderName.Text = HclApp.StringManager.GetString("IDS_Transparency", false);
            this.mEqOpacitySlider = (SliderImpl)this.EqResizer.Template.FindName("EqOpacitySlider", this.EqResizer);
            this.mEqOpacitySlider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(EqOpacitySlider_ValueChanged);
            this.mEqOpacitySlider.ToolTip = HclApp.StringManager.GetString("IDS_Transparency", false);

            // Relies on the frame window's native implementation being a FrameWindowImpl, because
            // the message hook below needs its WindowMessageProc event.
            this.mWindow = frameWindow.GetNativeImpl() as FrameWindowImpl;
            this.mWindow.LocationChanged += new EventHandler(mWindow_LocationChanged);
            this.mWindow.SizeChanged += new SizeChangedEventHandler(mWindow_SizeChanged);
            this.mWindow.StateChanged += new EventHandler(mWindow_StateChanged);
            (this.mWindow as FrameWindowImpl).WindowMessageProc += new WindowMessageProcHandler(HclEqEditExt_WindowMessageProc);
            // Making the frame window the owner keeps this window above it and ties it to the
            // owner's lifetime, as WPF owned windows do.
            this.Owner = this.mWindow;
            // The state is recorded so that UpdateEqEditExt can compare it with the current state
            // when it picks a width.
            oldWindowState = this.mWindow.WindowState;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// A second call is a no-op because of the disposed flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Events are removed before the references are dropped, because UnregisterEvent
                // checks mWindow and the template parts for null and would skip them once they are
                // cleared.
                UnregisterEvent();

                if (this.mWindow != null)
                {
                    this.mWindow = null;
                }

                if (this.mEqView != null)
                {
                    this.mEqView = null;
                }

                if (mFrame != null)
                {
                    mFrame = null;
                }

                if (this.mEqToggleSwitchName != null)
                {
                    this.mEqToggleSwitchName = null;
                }
                if (this.mEqEditorModeToggleSwitch != null)
                {
                    this.mEqEditorModeToggleSwitch = null;
                }

                if (this.mEqOpacitySliderName != null)
                {
                    this.mEqOpacitySliderName = null;
                }
                if (this.mEqOpacitySlider != null)
                {
                    this.mEqOpacitySlider = null;
                }
            }

            disposed = true;
        }
        /// <summary>
        /// Undoes every subscription made in the constructor, using fresh delegates that compare
        /// equal to the ones added, so this window no longer receives frame-window or template-part
        /// events.
        /// </summary>
        void UnregisterEvent()
        {
            EqResizer.DragStarted -= new System.Windows.Controls.Primitives.DragStartedEventHandler(EqResizer_DragStarted);
            EqResizer.DragCompleted -= new System.Windows.Controls.Primitives.DragCompletedEventHandler(EqResizer_DragCompleted);
            EqResizer.PreviewMouseMove -= new MouseEventHandler(EqResizer_PreviewMouseMove);
            EqResizer.MouseLeave -= new MouseEventHandler(EqResizer_MouseLeave);
            EqResizer.SizeChanged -= new SizeChangedEventHandler(EqResizer_SizeChanged);

            EqResizerUp.DragStarted -= new System.Windows.Controls.Primitives.DragStartedEventHandler(EqResizer_DragStarted);
            EqResizerUp.DragCompleted -= new System.Windows.Controls.Primitives.DragCompletedEventHandler(EqResizer_DragCompleted);
            EqResizerUp.PreviewMouseMove -= new MouseEventHandler(EqResizer_PreviewMouseMove);
            EqResizerUp.MouseLeave -= new MouseEventHandler(EqResizer_MouseLeave);

            this.PreviewMouseDown -= new MouseButtonEventHandler(HclEqEditExt_PreviewMouseDown);

            if (this.mWindow != null)
            {
                mWindow.LocationChanged -= new EventHandler(mWindow_LocationChanged);
                mWindow.SizeChanged -= new SizeChangedEventHandler(mWindow_SizeChanged);
                mWindow.StateChanged -= new EventHandler(mWindow_StateChanged);
                (this.mWindow as FrameWindowImpl).WindowMessageProc -= new WindowMessageProcHandler(HclEqEditExt_WindowMessageProc);
            }

            if (mEqEditorModeToggleSwitch != null)
            {
                mEqEditorModeToggleSwitch.Checked -= new RoutedEventHandler(EqEditorModeToggleSwitch_Click);
                mEqEditorModeToggleSwitch.Unchecked -= new RoutedEventHandler(EqEditorModeToggleSwitch_Click);
            }

            if (mEqOpacitySlider != null)
            {
                mEqOpacitySlider.ValueChanged -= new RoutedPropertyChangedEventHandler<double>(EqOpacitySlider_ValueChanged);
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// These are Win32 hit-test codes, SetWindowPos flags and message ids, used by the native
        /// message hook and by UpdateEqEditExt.
        /// </summary>
        const int HTNOWHERE = 0;
        const int HTCAPTION = 2;
        const int SWP_NOSIZE = 0x0001;
        const int SWP_NOMOVE = 0x0002;
        const int SWP_NOACTIVATE = 0x0010;
        // Message value
        const int WM_ERASEBKGND = 0x14;
        const int WM_SETCURSOR = 0x20;
        const int WM_MOUSEMOVE = 0x200;
        const int WM_SETFOCUS = 0x0007;
        const int WM_MOUSEACTIVATE = 0x21;
        const int WM_PARENTNOTIFY = 0x210;
        const int WM_CAPTURECHANGED = 0x0215;

        /// <summary>
        /// Frame-relative mouse Y at the start of a drag; NotifyMouseMove measures the drag from
        /// here.
        /// </summary>
        double mStartMouseY;

        /// <summary>
        /// Window height at the start of a drag; the new height is this value plus the mouse's
        /// vertical travel.
        /// </summary>
        double mOldHeight;
        /// <summary>
        /// Grid cell of the editor border inside EqPanel, saved by ResetControls so RestoreControls
        /// can put the border back in the same place.
        /// </summary>
        int mOldRowEqBorder;
        int mOldColEqBorder;

        private TextBlock mEqToggleSwitchName;
        private System.Windows.Controls.CheckBox mEqEditorModeToggleSwitch;
        private TextBlock mEqOpacitySliderName;
        private SliderImpl mEqOpacitySlider;

        public HclEqView mEqView;
        private Window mWindow;
        private HclFrame mFrame;

        /// <summary>
        /// Set by any mouse move over a resizer and cleared when the mouse leaves it; while it is
        /// set, OnActivated ignores activation.
        /// </summary>
        private bool mResizerMouseDown;
        private bool isDragStarted;
        /// <summary>
        /// State of the frame window before its latest StateChanged.
        /// </summary>
        private WindowState oldWindowState;

        #region contents that are different from TalretecEqEditExt
        private bool mSubmenuOpened;
        private bool mFrameWindowFocusing;
        private bool mFrameWindowFocused;
        private bool mIsFocusedView;
        /// <summary>
        /// Cleared by CanFocusEqEditExt once it has let focus through.
        /// </summary>
        public bool SubmenuOpened
        {
            get { return mSubmenuOpened; }
            set { mSubmenuOpened = value; }
        }
        /// <summary>
        /// Set by the native hook when the frame gets a mouse-activate outside its caption or a
        /// parent-notify; cleared on activation and in ShowWindow.
        /// </summary>
        public bool FrameWindowFocusing
        {
            get { return mFrameWindowFocusing; }
            set { mFrameWindowFocusing = value; }
        }
        /// <summary>
        /// Set by the native hook when the frame window gets a set-focus message.
        /// </summary>
        public bool FrameWindowFocused
        {
            get { return mFrameWindowFocused; }
            set { mFrameWindowFocused = value; }
        }
        /// <summary>
        /// Recomputed by CheckFocusedView each time this window handles activation.
        /// </summary>
        public bool IsFocusedView
        {
            get { return this.mIsFocusedView; }
            set { this.mIsFocusedView = value; }
        }

        /// <summary>
        /// Height used when auto-size mode is on, the line count is one and the view is already
        /// expanded.
        /// </summary>
        private double mDefaultExpandedHeight = 88.0;
        /// <summary>
        /// Collapsed height: the drag never goes below it, and a window at or below it counts as
        /// not expanded and is hidden at the end of a drag.
        /// </summary>
        private double mDefaultHeight = 65.0;
        /// <summary>
        /// Added into the maximum-height formula used in NotifyMouseMove, UpdateEqEditExt and
        /// GetExpandedHeight.
        /// </summary>
        private double mSplitHeight = 3.0;
        /// <summary>
        /// Opacity chosen on the slider; it is kept across hides, since HideWindow resets the
        /// panels to 1.0 without changing this field.
        /// </summary>
        private double mOpacitySliderValue = 1.0;

        private HclAppModule.HclFrameProxy FrameProxy
        {
            get
            {
                if (this.mFrame == null)
                    return null;
                else
                    return this.mFrame.FrameProxy;
            }
        }

        private HclAppModule.HclDocProxy DocProxy
        {
            get
            {
                if (this.mFrame == null)
                    return null;
                else
                    return this.mFrame.DocProxy;
            }
        }

        private FrameWindow frameWindow
        {
            get
            {
                if (this.mFrame == null)
                    return null;
                else
                    return this.mFrame.FrameWindow;
            }
        }
        #endregion contents that are different from TalretecEqEditExt
        bool disposed;
        #endregion

        /// <summary>
        /// While the pointer is over a resizer or the expand button is pressed, activation is not
        /// passed to the base class, so the Activated event is not raised and the focus flags stay
        /// as they are.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (!mResizerMouseDown && !mEqView.ExpandButtonDown)
            {
                base.OnActivated(e);
                mFrameWindowFocusing = false;
                mFrameWindowFocused = false;

                CheckFocusedView();
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the result is true as soon as any of the four
        /// sheet panes is an HclViewHost whose native handle is the one that has keyboard focus;
        /// panes that are missing or of another type count as false.
        /// </summary>
        private void CheckFocusedView()
        {
            mIsFocusedView = (mEqView.NormalLayout.SheetTabView.GetView(Talretec.Controls.Views.DocumentTabItem.ViewPos.LeftTop) as Hcl.View.HclViewHost) is Hcl.View.HclViewHost view &&
                             view.Handle == NativeMethods.GetFocus() ||
                            (this.mEqView.NormalLayout.SheetTabView.GetView(Talretec.Controls.Views.DocumentTabItem.ViewPos.LeftBottom) as Hcl.View.HclViewHost) is Hcl.View.HclViewHost view1 &&
                             view1.Handle == NativeMethods.GetFocus() ||
                            (this.mEqView.NormalLayout.SheetTabView.GetView(Talretec.Controls.Views.DocumentTabItem.ViewPos.RightTop) as Hcl.View.HclViewHost) is Hcl.View.HclViewHost view2 &&
                             view2.Handle == NativeMethods.GetFocus() ||
                            (this.mEqView.NormalLayout.SheetTabView.GetView(Talretec.Controls.Views.DocumentTabItem.ViewPos.RightBottom) as Hcl.View.HclViewHost) is Hcl.View.HclViewHost view3 &&
                             view3.Handle == NativeMethods.GetFocus();
        }

        private void EqEditorModeToggleSwitch_Click(object sender, RoutedEventArgs e)
        {
            if (this.mEqEditorModeToggleSwitch.IsChecked == true)
            {
                this.mEqView.EqEdit.EditorMode = true;
            }
            else
            {
                this.mEqView.EqEdit.EditorMode = false;
            }
        }


        private void EqOpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            mOpacitySliderValue = mEqOpacitySlider.Value;
            SetOpacitySliderValue(mOpacitySliderValue);
        }

        /// <summary>
        /// Also shows the vertical-resize cursor on both resizers and forwards the move so that a
        /// drag in progress updates the height.
        /// </summary>
        private void EqResizer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            mResizerMouseDown = true;
            EqResizer.Cursor = System.Windows.Input.Cursors.SizeNS;
            EqResizerUp.Cursor = System.Windows.Input.Cursors.SizeNS;

            NotifyMouseMove();
        }

        private void EqResizer_MouseLeave(object sender, MouseEventArgs e)
        {
            mResizerMouseDown = false;
        }

        /// <summary>
        /// Keeps the toggle label no wider than the resizer minus the label's left margin; when the
        /// resizer is narrower than that margin the old limit is kept.
        /// </summary>
        private void EqResizer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double curWidth = EqResizer.ActualWidth - mEqToggleSwitchName.Margin.Left;
            if (curWidth >= 0.0)
            {
                mEqToggleSwitchName.MaxWidth = curWidth;
            }
        }

        /// <summary>
        /// Records the frame-relative Y of every press so that a drag starting from it has an
        /// anchor.
        /// </summary>
        private void HclEqEditExt_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            mStartMouseY = Mouse.GetPosition(frameWindow.Impl).Y;
        }

        private void HclEqEditExt_WindowMessageProc(object sender, WindowMessageEventArgs e)
        {
            // Because && binds tighter than ||, this matches a mouse-activate whose hit-test code
            // is not the caption, or any parent-notify message.
            if (HitTestDef.GetHitTest(e.IParam) != HTCAPTION && e.Msg == WM_MOUSEACTIVATE 
                || e.Msg == WM_PARENTNOTIFY)
            {
                mFrameWindowFocusing = true;
            }

            if (e.Msg == WM_SETFOCUS)
            {
                mFrameWindowFocused = true;
            }
        }

        /// <summary>
        /// UpdateEqEditExt runs before oldWindowState is updated, so it still sees the previous
        /// state when it chooses a width.
        /// </summary>
        private void mWindow_StateChanged(object sender, EventArgs e)
        {
            UpdateEqEditExt();
            oldWindowState = mWindow.WindowState;
        }

        private void mWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateEqEditExt();

            // After a resize, an expanded editor is made visible again if the equation view is
            // shown; it takes activation back only while a document is being edited outside a
            // cell.
            if (mEqView.Expanded )
            {
                if (mEqView.IsVisible && this.Visibility != Visibility.Visible)
                {
                    this.Visibility = Visibility.Visible;
                }

                if (!this.IsActive && this.DocProxy.IsEditing() && !DocProxy.IsEditingInCell() && this.Visibility == Visibility.Visible)
                {
                    this.Activate();
                }
            }
        }

        private void mWindow_LocationChanged(object sender, EventArgs e)
        {
            UpdateEqEditExt();

            if (mEqView.Expanded && this.Visibility == Visibility.Visible && !this.IsActive && this.DocProxy.IsEditing() && !DocProxy.IsEditingInCell())
            {
                this.Activate();
            }
        }

        private void EqResizer_DragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            this.StartDragResizer(false);
        }

        private void EqResizer_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            this.EndDragResizer();
        }

        /// <summary>
        /// Activates the frame first when the editor allows it, then turns off auto-size so later
        /// ShowWindow calls use the default height. It then sets the starting height, which is the
        /// default when the height is still unset (NaN) or init is true, and records the mouse
        /// anchor and that height for NotifyMouseMove.
        /// </summary>
        public void StartDragResizer(bool init)
        {
            if (this.mEqView.EqEdit.CanMainFrameActivate())
            {
                frameWindow.Activate();
            }

            isDragStarted = true;

            mEqView.AutoSizeMode = false;

            if (double.IsNaN(this.Height) || init)
            {
                this.Height = mDefaultHeight;
            }

            mStartMouseY = Mouse.GetPosition(frameWindow.Impl).Y;
            mOldHeight = this.Height;
            this.SetOpacitySliderValue(mOpacitySliderValue);
        }

        /// <summary>
        /// Ends a drag; a window dragged down to the default height or lower is hidden, which also
        /// moves the editor border back into the panel.
        /// </summary>
        public void EndDragResizer()
        {
            isDragStarted = false;

            if (this.Height <= mDefaultHeight)
            {
                HideWindow();
                return;
            }

            UpdateEQExpandButton();
        }

        /// <summary>
        /// Does nothing unless a drag is in progress. The candidate height is the start height plus
        /// the mouse's travel, and it is applied only when it differs from the current height by
        /// more than one expand level, or when the mouse is below the bottom of the view panes.
        /// </summary>
        public void NotifyMouseMove()
        {
            if (isDragStarted)
            {
                double curMousePosY = Mouse.GetPosition(frameWindow.Impl).Y;
                // Bottom edge of the view panes in frame coordinates; dragging past it pins the
                // height to the maximum.
                Point margi = mEqView.TranslatePoint(new Point(0, this.mEqView.NormalLayout.SheetTabView.ViewPanesHeight), frameWindow.Impl);

                if (Math.Abs(this.Height - (mOldHeight + curMousePosY - mStartMouseY)) > mEqView.EqEdit.ExpandLevelHeight || curMousePosY > margi.Y)
                {
                    // The result is snapped down so that the height minus the lower resizer's
                    // height is a whole number of expand levels. Example: start height 65, mouse
                    // travel 50, level 20, resizer 5 gives a candidate of 115, and (115 - 5) % 20
                    // = 10, so Height = 105.
                    if (mOldHeight + curMousePosY - mStartMouseY > mDefaultHeight)
                    {
                        if (curMousePosY > margi.Y)
                        {
                            double height = this.mEqView.NormalLayout.SheetTabView.ViewPanesHeight + mDefaultHeight - EqResizer.ActualHeight - EqResizerUp.ActualHeight + mSplitHeight;
                            this.Height = height - (height - EqResizer.ActualHeight) % mEqView.EqEdit.ExpandLevelHeight;
                        }
                        else
                        {
                            double height = mOldHeight + curMousePosY - mStartMouseY;
                            this.Height = height - (height - EqResizer.ActualHeight) % mEqView.EqEdit.ExpandLevelHeight;
                        }
                    }
                    else
                    {
                        // A candidate at or below the default height leaves the window at the
                        // default height.
                        this.Height = mDefaultHeight;
                    }
                }

                UpdateEQExpandButton();

                // A moved window edge means the document's autocomplete list is repositioned.
                if (this.DocProxy != null)
                {
                    DocProxy.MoveAutoCompleteList();
                }
            }
        }

        /// <summary>
        /// Does nothing unless the equation view is visible. It registers this window with the
        /// editor, moves the editor border in if the window was hidden, places the window at the
        /// panel's screen position, then sets height, width and opacity and shows or unhides it.
        /// </summary>
        public void ShowWindow()
        {
            if (mEqView.IsVisible)
            {
                this.mEqView.EqEdit.SetEqEditExt(this);
                int lineCount = this.mEqView.EqEdit.LineCount;

                // A hidden window still has the border in EqPanel, so the border is moved here
                // before the window is shown.
                if (this.Opacity == 0.0 || this.Visibility != Visibility.Visible)
                {
                    ResetControls();
                }

                Point pt = CoordinateUtil.GetScreenPoint(mEqView.EqPanel);
                this.Left = pt.X;
                this.Top = pt.Y;

                // With auto-size on, one line in an expanded view uses the expanded default
                // height; other cases use the line-based height, but only once the window is
                // loaded, since the resizer heights that cap it are not yet known.
                if (mEqView.AutoSizeMode)
                {
                    if (lineCount == 1 && mEqView.Expanded)
                    {
                        this.Height = mDefaultExpandedHeight;
                    }
                    else if (this.IsLoaded)
                    {
                        this.Height = GetExpandedHeight(lineCount);
                    }
                }
                else
                {
                    this.Height = mDefaultHeight;
                }

                if (mEqView.EqPanel.ActualWidth >= 0.0)
                {
                    this.Width = mEqView.EqPanel.ActualWidth;
                }

                SetOpacitySliderValue(mOpacitySliderValue);

                if (this.IsLoaded == false)
                {
                    // The first Show loads the window; the line-based height skipped above is
                    // applied afterwards, now that the resizers have been laid out.
                    Show();

                    if (mEqView.AutoSizeMode)
                    {
                        if (lineCount != 1)
                        {
                            this.Height = GetExpandedHeight(lineCount);
                        }
                    }
                }
                else
                {
                    // A loaded window is hidden by zero opacity, so making it opaque again is what
                    // shows it.
                    this.Opacity = 1.0;
                }

                UpdateEQExpandButton();

                // Focus moves into the editor only while a document is being edited outside a
                // cell, with the editing view focused first and this window activated.
                if (!IsActive)
                {
                    if (this.DocProxy != null && this.DocProxy.IsEditing() && !DocProxy.IsEditingInCell())
                    {
                        this.frameWindow.FocusEditingView();
                        this.Activate();
                        mEqView.EqEdit.Focus();
                    }
                }

                mFrameWindowFocusing = false;
                mFrameWindowFocused = false;
            }
        }

        /// <summary>
        /// Does nothing before the window has been loaded. The window stays open but goes fully
        /// transparent, so Expanded becomes false and the next ShowWindow only has to restore
        /// opacity.
        /// </summary>
        public void HideWindow()
        {
            if (this.IsLoaded)
            {
                RestoreControls();
                this.Opacity = 0.0;
                SetOpacitySliderValue(1.0);
                UpdateEQExpandButton();

                // When editing outside a cell and the frame window is not active, activation and
                // focus return to the frame.
                if (this.frameWindow != null && !this.frameWindow.IsActive)
                {
                    if (this.DocProxy != null && this.DocProxy.IsEditing() && !DocProxy.IsEditingInCell())
                    {
                        this.frameWindow.Activate();
                        this.frameWindow.Focus();
                    }
                }
            }
        }
        /// <summary>
        /// Applies the value to the popup content and the resizer grid, not to the window, whose
        /// own Opacity serves as the shown/hidden state.
        /// </summary>
        public void SetOpacitySliderValue(double opacitySliderValue)
        {
            popupPanel.Opacity = opacitySliderValue;
            EqResizerGrid.Opacity = opacitySliderValue;
        }
        /// <summary>
        /// Only runs once loaded and while the equation view is visible. It pins the window topmost
        /// at the panel's screen origin without resizing or activating it, then recomputes its
        /// width and its maximum height.
        /// </summary>
        public void UpdateEqEditExt()
        {
            if (this.IsLoaded && mEqView.IsVisible)
            {
                WindowInteropHelper helper = new WindowInteropHelper(this);
                if (helper != null)
                {
                    IntPtr hHclEqEditExt = helper.Handle;
                    Point pt = mEqView.EqPanel.PointToScreen(new Point(0, 0));
                    mEqView.ExpandButton.PointToScreen(new Point(0, 0));
                    NativeMethods.SetWindowPos(hHclEqEditExt, new IntPtr(HWNDPosDef.HWND_TOPMOST), (int)pt.X, (int)pt.Y, 0, 0, (uint)(SWP_NOSIZE | SWP_NOACTIVATE));

                    double maxWidth = 0;
                    // In the normal state, when the frame sits at its restore position, the width
                    // is the restore width minus the frame's space outside the panel. If the frame
                    // was also normal before and that would be wider than this window, the panel
                    // width is used instead. A moved normal frame uses its current width minus
                    // that space, and any other state uses the panel width.
                    if (mWindow.WindowState == WindowState.Normal)
                    {
                        if ((mWindow as FrameWindowImpl).Left == mWindow.RestoreBounds.Left)
                        {
                            maxWidth = mWindow.RestoreBounds.Width - (mWindow.ActualWidth - mEqView.EqPanel.ActualWidth);
                            if (oldWindowState == WindowState.Normal && maxWidth > this.Width)
                            {
                                maxWidth = mEqView.EqPanel.ActualWidth;
                            }
                        }
                        else
                        {
                            maxWidth = mWindow.Width - (mWindow.ActualWidth - mEqView.EqPanel.ActualWidth);
                        }
                    }
                    else
                    {
                        maxWidth = mEqView.EqPanel.ActualWidth;
                    }

                    // A negative width, possible when the panel is wider than the frame's bounds,
                    // is not applied.
                    if (maxWidth >= 0)
                    {
                        this.Width = maxWidth;
                    }

                    // Tallest height that keeps the editor inside the view panes: their height
                    // plus the default height, minus both resizers, plus the split height; it is
                    // applied only when it is at least the default height.
                    double maxHeight = mEqView.NormalLayout.SheetTabView.ViewPanesHeight + mDefaultHeight - EqResizer.ActualHeight - EqResizerUp.ActualHeight + mSplitHeight;

                    if (maxHeight >= mDefaultHeight)
                    {
                        if (this.MaxHeight != maxHeight)
                        {
                            this.MaxHeight = maxHeight;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The view counts as expanded only when this window is loaded, taller than the default and
        /// not transparent.
        /// </summary>
        private void UpdateEQExpandButton()
        {
            if (this.IsLoaded)
            {
                mEqView.Expanded = this.Height > mDefaultHeight && this.Opacity > 0.0;
            }
            else
            {
                mEqView.Expanded = false;
            }
        }

        /// <summary>
        /// One line gives the default height and each extra line adds one expand level, capped at
        /// the pane-bound maximum snapped like a drag. Example: 3 lines at level 20 gives 65 + 40 =
        /// 105, unless the cap is lower; if the resizers or the sheet view are missing, the cap is
        /// the default height.
        /// </summary>
        private double GetExpandedHeight(int nLineCount)
        {
            double height = mDefaultHeight + (nLineCount - 1) * mEqView.EqEdit.ExpandLevelHeight;

            double heightMax = mDefaultHeight;
            if (this.EqResizer != null && this.EqResizerUp != null && this.mEqView != null && this.mEqView.NormalLayout != null && this.mEqView.NormalLayout.SheetTabView != null)
            {
                heightMax = this.mEqView.NormalLayout.SheetTabView.ViewPanesHeight + mDefaultHeight - EqResizer.ActualHeight - EqResizerUp.ActualHeight + mSplitHeight;
                heightMax -= (heightMax - EqResizer.ActualHeight) % this.mEqView.EqEdit.ExpandLevelHeight;
            }

            return Math.Min(height, heightMax);
        }

        /// <summary>
        /// Moves the editor border from EqPanel into this window's popupPanel at its first cell,
        /// after saving its row and column for RestoreControls.
        /// </summary>
        private void ResetControls()
        {
            mOldRowEqBorder = Grid.GetRow(mEqView.EQBorder);
            mOldColEqBorder = Grid.GetColumn(mEqView.EQBorder);
            mEqView.EqPanel.Children.Remove(mEqView.EQBorder);
            popupPanel.Children.Add(mEqView.EQBorder);
            Grid.SetRow(mEqView.EQBorder, 0);
            Grid.SetColumn(mEqView.EQBorder, 0);
            Grid.SetColumnSpan(mEqView.EQBorder, 1);
            mEqView.UpdateEqBorder(false);
        }

        /// <summary>
        /// The border goes back only when EqPanel is empty, so a second call while the border is
        /// already home does nothing.
        /// </summary>
        private void RestoreControls()
        {
            if (mEqView.EqPanel.Children.Count == 0)
            {
                popupPanel.Children.Remove(mEqView.EQBorder);
                mEqView.EqPanel.Children.Add(mEqView.EQBorder);
                Grid.SetRow(mEqView.EQBorder, mOldRowEqBorder);
                Grid.SetColumn(mEqView.EQBorder, mOldColEqBorder);
                mEqView.UpdateEqBorder(true);
            }
        }

        /// <summary>
        /// Returns false only when the mouse is over the menu bar, nothing inside it holds capture,
        /// and no submenu was flagged open; a set submenu flag lets focus through once and is then
        /// cleared.
        /// </summary>
        public bool CanFocusEqEditExt()
        {
            bool bFocus = false;
            UIElement uIElement = frameWindow.MenuBar.GetNativeImpl();

            if (uIElement.IsMouseOver)
            {
                if (uIElement.IsMouseCaptureWithin)
                {
                    bFocus = true;
                }
                else if (mSubmenuOpened)
                {
                    bFocus = true;
                    mSubmenuOpened = false;
                }
            }
            else
            {
                bFocus = true;
            }

            return bFocus;
        }
    }
}
