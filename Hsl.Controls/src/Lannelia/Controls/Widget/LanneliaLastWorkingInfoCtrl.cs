/*
 * A templated Button that shows a last-working-info view model and turns mouse activity on its
 * template's PART_CONTENT presenter into two events: ClickChangePage on left-button release, and
 * EnterChangeCursor, carrying "HandFinger", on mouse enter. The constructor creates a fresh view
 * model, OnApplyTemplate attaches the mouse handlers, and Dispose disposes the model and drops
 * both references. Each event is marked handled only when it has a subscriber.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaLastWorkingInfoCtrl : 
        Button,
        IDisposable
    {
        /// <summary>
        /// Registered with no default value and no change callback; the constructor supplies the
        /// initial model.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
    DependencyProperty.Register(
    "ViewModel"
    , typeof(LanneliaLastWorkingInfoModel)
    , typeof(LanneliaLastWorkingInfoCtrl)
    , new PropertyMetadata(null, null)
    );
        public LanneliaLastWorkingInfoModel ViewModel
        {
            get
            {
                return (LanneliaLastWorkingInfoModel)GetValue(ViewModelProperty);
            }

            set
            {
                SetValue(ViewModelProperty, value);
            }
        }

        private ContentPresenter ChildContent;

        #region 改变当前页面的事件

        /// <summary>
        /// 单击改变窗口事件
        /// </summary>
        public event EventHandler ClickChangePage;

        #endregion

        #region 改变鼠标样式的事件
        public delegate void ChangeCursorHandler(object sender, LanneliaChangeCursorEventArgs e);

        public event ChangeCursorHandler EnterChangeCursor;
        #endregion

        static LanneliaLastWorkingInfoCtrl()
        {
            // Makes WPF look up this control's own default style and template, keyed by this type,
            // instead of Button's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaLastWorkingInfoCtrl), new FrameworkPropertyMetadata(typeof(LanneliaLastWorkingInfoCtrl)));
        }

        public LanneliaLastWorkingInfoCtrl()
        {
            // Building the model reads a string through LanneliaControlEngineSite, so this control
            // can only be constructed after that engine is set up.
            ViewModel = new LanneliaLastWorkingInfoModel();
            SnapsToDevicePixels = true;
            // Aliased edges, together with pixel snapping, keep the control's lines crisp.
            SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
        }

        #region IDispose

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes a repeated Dispose a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                ChildContent = null;
                ViewModel.Dispose();
                ViewModel = null;
            }

            disposed = true;
        }
        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // ForceCursor makes this control's Cursor win over any cursor set by its children.
            ForceCursor = true;
            // The template must provide a ContentPresenter named PART_CONTENT. The handlers are
            // attached to whichever presenter the current template supplies.
            ChildContent = this.GetTemplateChild("PART_CONTENT") as ContentPresenter;
            ChildContent.MouseEnter += ChildContent_MouseEnter;
            ChildContent.MouseLeftButtonDown += ChildContent_MouseDown;
            ChildContent.MouseLeftButtonUp += ChildContent_MouseUp;
        }

        private void ChildContent_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the press handled so that handlers further up the route which ignore handled
            // events do not act on it; the page change is raised on release instead.
            e.Handled = true;
        }

        private void ChildContent_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (ClickChangePage != null)
            {
                // The sender passed on is the presenter, not this control, and the arguments are
                // null.
                ClickChangePage(sender, null);
                e.Handled = true;
            }
        }

        private void ChildContent_MouseEnter(object sender, MouseEventArgs e)
        {
            if (EnterChangeCursor != null)
            {
                LanneliaChangeCursorEventArgs arg = new LanneliaChangeCursorEventArgs();
                // A fixed cursor key that subscribers translate into an actual cursor.
                arg.Name = "HandFinger";
                EnterChangeCursor(sender, arg);
                e.Handled = true;
            }
        }
    }
}
