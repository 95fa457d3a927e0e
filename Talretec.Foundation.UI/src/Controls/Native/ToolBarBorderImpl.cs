/*
 * Draws a caption bar and close button from its template around arbitrary content, and turns mouse
 * drags on the caption into CaptionDrag events. A left press over the caption, but not over the
 * close button, records the pointer's screen position and captures the mouse. Each captured move
 * raises CaptionDrag with the previous screen point and then stores the new one, and releasing the
 * button ends the capture. Clicks on the close button raise Close. The template must provide a
 * caption element named PART_Caption or PART_TitleBar and a Button named PART_Close, because the
 * mouse handlers use both without null checks.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    ///     可拖拽的自定义标题栏内部控件实现
    /// </summary>
    [TemplatePart(Name = "PART_Caption", Type = typeof (FrameworkElement))]
    [TemplatePart(Name = "PART_Close", Type = typeof (Button))]
    public sealed class ToolBarBorderImpl : ContentControl, IDisposable
    {
        /// <summary>
        ///     标题值依赖属性
        /// </summary>
        public static readonly DependencyProperty CaptionProperty;

        /// <summary>
        ///     标题显示依赖属性
        /// </summary>
        public static readonly DependencyProperty TitleVisibilityProperty;

        /// <summary>
        ///     标题
        /// </summary>
        public FrameworkElement captionLabel;

        /// <summary>
        ///     上个鼠标位置
        /// </summary>
        private Point lastMousePoint;

        /// <summary>
        ///     关闭按钮
        /// </summary>
        private Button closeButton;

        /// <summary>
        /// Turns repeated Dispose calls into no-ops.
        /// </summary>
        private bool disposed;

        static ToolBarBorderImpl()
        {
            // Caption defaults to an empty string and TitleVisibility to Visible.
            CaptionProperty = DependencyProperty.Register("Caption", typeof (string), typeof (ToolBarBorderImpl),
                                                          new PropertyMetadata(string.Empty));

            TitleVisibilityProperty = DependencyProperty.Register("TitleVisibility", typeof (Visibility),
                                                                  typeof (ToolBarBorderImpl),
                                                                  new PropertyMetadata(Visibility.Visible));

            DefaultStyleKeyProperty.OverrideMetadata(typeof (ToolBarBorderImpl),
                                                     new FrameworkPropertyMetadata(typeof (ToolBarBorderImpl)));
        }

        #region IDispose Support

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if(disposed)
                return;

            if (disposing)
            {
                // Handlers are removed before closeButton is nulled, because UnregisterEvent skips
                // the Click unsubscription when the field is null.
                UnregisterEvent();
                captionLabel = null;
                closeButton = null;
                Caption = null;
            }
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (closeButton != null)
                closeButton.Click -= closeButton_Click;

            CaptionDrag = null;
            Close = null;
        }

        #endregion

        #region  依赖属性

        /// <summary>
        ///     Gets or sets the caption.
        /// </summary>
        /// <value>The caption.</value>
        public string Caption
        {
            get { return (string) GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        ///     是否显示标题
        /// </summary>
        public Visibility TitleVisibility
        {
            get { return (Visibility) GetValue(TitleVisibilityProperty); }
            set { SetValue(TitleVisibilityProperty, value); }
        }

        #endregion

        #region  附加事件

        /// <summary>
        ///     拖动事件实现
        /// </summary>
        public event WindowMoveEventHandler CaptionDrag;

        /// <summary>
        ///     点击关闭按钮事件实现
        /// </summary>
        public event EventHandler Close;

        #endregion

        #region  Control Override

        /// <summary>
        ///     模板应用
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // PART_Caption is tried first; the PART_TitleBar name is used only when the template
            // has no PART_Caption.
            captionLabel = (GetTemplateChild("PART_Caption") ?? GetTemplateChild(CaptionName)) as FrameworkElement;
            closeButton = GetTemplateChild("PART_Close") as Button;

            // 订阅按钮事件
            closeButton.Click += closeButton_Click;
        }

        /// <summary>
        ///     鼠标在鼠标显示区域点击拖动效果实现
        /// </summary>
        /// <param name="e">附加事件信息</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Only a press over the caption and outside the close button starts a drag; other
            // presses reset the cursor and return without capturing, so clicks on the content or
            // on the button are not taken over.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                Cursor = null;
                return;
            }
            if (captionLabel.IsMouseOver && !closeButton.IsMouseOver)
            {
                Cursor = Cursors.SizeAll;
            }
            else
            {
                Cursor = null;
                return;
            }

            // The start point is kept in screen coordinates, so it stays comparable with later
            // points after the window has moved under the pointer.
            lastMousePoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            // Capture routes later mouse moves and the button release to this control even when
            // the pointer leaves it.
            CaptureMouse();
        }

        /// <summary>
        ///     鼠标到窗口控制区域拖动控制区域
        /// </summary>
        /// <param name="e">附加事件</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Entering the control with the left button already held over the caption starts a
            // drag the same way a press does.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                Cursor = null;
                return;
            }
            if (captionLabel.IsMouseOver && !closeButton.IsMouseOver)
            {
                Cursor = Cursors.SizeAll;
            }
            else
            {
                Cursor = null;
                return;
            }

            lastMousePoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            CaptureMouse();
        }

        /// <summary>
        ///     拖动动作
        /// </summary>
        /// <param name="e">附加事件</param>
        public void MouseDrag(MouseButtonEventArgs e)
        {
            // Unlike the press handler, this starts a drag from any position, without checking
            // whether the pointer is over the caption or the close button.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                Cursor = null;
                return;
            }
            Cursor = Cursors.SizeAll;

            lastMousePoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));
            CaptureMouse();
        }

        /// <summary>
        ///     当附加鼠标按下和移动情况下采用窗体拖动方式
        /// </summary>
        /// <param name="e">附加事件</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Without capture, moves only update the cursor: SizeAll over the caption, the default
            // cursor elsewhere.
            if (!IsMouseCaptured)
            {
                if (captionLabel.IsMouseOver && !closeButton.IsMouseOver)
                {
                    Cursor = Cursors.SizeAll;
                }
                else
                {
                    Cursor = null;
                }
            }
            else
            {
                Point currentPoint = CoordinateUtil.GetScreenPoint(this, e.GetPosition(this));

                // The handler gets the previous point and works out the current one from e;
                // updating lastMousePoint afterwards makes each event cover only the movement
                // since the last one. Example: a press at (200, 60), then moves to (205, 60) and
                // (212, 63), raise events with last points (200, 60) and then (205, 60).
                if (CaptionDrag != null)
                    CaptionDrag(this, lastMousePoint, e);

                lastMousePoint = currentPoint;
            }
        }

        /// <summary>
        ///     设置可拖动状态
        /// </summary>
        /// <param name="e">附加事件</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsMouseCaptured)
            {
                // Releasing capture ends the drag; later moves only update the cursor.
                ReleaseMouseCapture();
            }
        }

        #endregion

        #region   Event

        /// <summary>
        ///     关闭按钮点击事件
        /// </summary>
        /// <param name="sender">订阅者</param>
        /// <param name="e">附加事件</param>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            if (Close != null)
                Close(sender, null);
        }

        #endregion

        #region  Const String

        //标题栏
        private const string CaptionName = "PART_TitleBar";

        #endregion
    }
}
