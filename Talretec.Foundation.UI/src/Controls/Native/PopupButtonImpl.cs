/*
 * A templated control that hosts itself in a Popup it creates, and exposes that popup's open state
 * and placement settings as its own properties. When an Engine is given, the constructor places
 * the popup against the current frame's native element and sizes the border from a skin value.
 * While open, the popup tracks its window: opening subscribes to the window's move, resize and
 * deactivation, and closing unsubscribes. Deactivation closes the popup, and with IsAutoPosition
 * on, moves and resizes call Popup's non-public UpdatePosition through reflection. Opened, Closed
 * and BorderPreviewMouseUp re-raise popup and template events with this control as sender.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    public class PopupButtonImpl : ContentControl, IDisposable
    {

        /// <summary>
        /// Created in the constructor and set to null only by Dispose. The placement properties
        /// below use it without a null check, so they work only before disposal.
        /// </summary>
        private Popup parentPopup = null;
        private Engine Engine = null;
        private Border partBorder = null;
        public bool IsOpen
        {
            get
            {
                // Reports closed while the owning window is minimized, even if the popup itself is
                // still open, and also after disposal.
                if (parentWindow != null && parentWindow.WindowState == WindowState.Minimized)
                {
                    return false;
                }

                if (parentPopup == null)
                {
                    return false;
                }

                return parentPopup.IsOpen;
            }
            set
            {
                if (parentPopup != null)
                {
                    parentPopup.IsOpen = value;
                }
            }
        }

        public double VerticalOffset
        {
            get
            {
                return parentPopup.VerticalOffset;
            }
            set
            {
                parentPopup.VerticalOffset = value;
            }
        }

        public double HorizontalOffset
        {
            get
            {
                return parentPopup.HorizontalOffset;
            }
            set
            {
                parentPopup.HorizontalOffset = value;
            }
        }

        public UIElement PlacementTarget
        {
            get
            {
                return parentPopup.PlacementTarget;
            }
            set
            {
                parentPopup.PlacementTarget = value;
            }
        }

        public Rect PlacementRectangle
        {
            get
            {
                return parentPopup.PlacementRectangle;
            }
            set
            {
                parentPopup.PlacementRectangle = value;
            }
        }

        public PlacementMode Placement
        {
            get
            {
                return parentPopup.Placement;
            }
            set
            {
                parentPopup.Placement = value;

                // Changing the placement while open re-measures the popup and repositions it
                // through the same path as a window move. That path moves it only when
                // IsAutoPosition is true.
                if (parentPopup != null && parentPopup.IsOpen)
                {
                    parentPopup.UpdateLayout();
                    parentWindow_LocationChanged(null, null);
                }
            }
        }

        /// <summary>
        /// False by default. While false, window moves and resizes, Placement changes and
        /// UpdateLayoutPosition leave the popup where it is.
        /// </summary>
        public bool IsAutoPosition { get; set; }

        /// <summary>
        /// The ownership steps live in the CLR wrapper only; writes through SetValue or a binding
        /// skip them.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
           DependencyProperty.Register("Image", typeof(Image), typeof(PopupButtonImpl), new PropertyMetadata(null));

        public Image Image
        {
            get
            {
                return (Image)GetValue(ImageProperty);
            }
            set
            {
                // Assigning a different image calls Dispose on the one held and adds one to the
                // new image's RefCount. Assigning the same image changes nothing.
                if (Image != value)
                {
                    if (Image != null)
                    {
                        Image.Dispose();
                    }
                    SetValue(ImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount += 1;
                    }
                }
            }
        }

        public bool StaysOpen
        {
            get
            {
                return parentPopup.StaysOpen;
            }
            set
            {
                parentPopup.StaysOpen = value;
            }
        }

        /// <summary>
        /// Default is 0. When an Engine is passed, the constructor sets width and height to the
        /// same skin size.
        /// </summary>
        public static readonly DependencyProperty BorderWidthProperty =
           DependencyProperty.Register("BorderWidth", typeof(double), typeof(PopupButtonImpl), new PropertyMetadata(Convert.ToDouble(0)));

        public double BorderWidth
        {
            get
            {
                return (double)GetValue(BorderWidthProperty);
            }
            set
            {
                SetValue(BorderWidthProperty, value);
            }
        }

        public static readonly DependencyProperty BorderHeightProperty =
           DependencyProperty.Register("BorderHeight", typeof(double), typeof(PopupButtonImpl), new PropertyMetadata(Convert.ToDouble(0)));

        public double BorderHeight
        {
            get
            {
                return (double)GetValue(BorderHeightProperty);
            }
            set
            {
                SetValue(BorderHeightProperty, value);
            }
        }

        /// <summary>
        /// Set from Window.GetWindow each time the popup opens. It is kept after close so Dispose
        /// can detach from it.
        /// </summary>
        private Window parentWindow;

        public event EventHandler Opened;
        public event EventHandler Closed;
        public event EventHandler BorderPreviewMouseUp;

        static PopupButtonImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupButtonImpl), new FrameworkPropertyMetadata(typeof(PopupButtonImpl)));
        }

        public PopupButtonImpl(Engine engine)
        {
            this.Engine = engine;
            // The popup allows transparency, has no animation, closes on outside clicks because
            // StaysOpen is false, and opens to the right of its target until Placement is changed.
            parentPopup = new Popup()
            {
                Child = this,
                PopupAnimation = PopupAnimation.None,
                AllowsTransparency = true,
                StaysOpen = false,
                Placement = PlacementMode.Right,
            };
            parentPopup.Opened += ParentPopup_Opened;
            parentPopup.Closed += ParentPopup_Closed;

            if (this.Engine != null)
            {
                // Engine.FrameSite.CurrentFrame must be set at construction time, because its
                // native element becomes the placement target.
                parentPopup.PlacementTarget = this.Engine.FrameSite.CurrentFrame.GetNativeImpl();
                // Uses the skin dictionary entry "_PopupButton.Border.Size" when present,
                // otherwise 24. The entry is cast straight to double, so it has to hold a boxed
                // double.
                double BorderSize = (this.Engine != null && this.Engine.SkinManager.Dic.Contains("_PopupButton.Border.Size")) ? (double)this.Engine.SkinManager.Dic["_PopupButton.Border.Size"] : 24.0;
                BorderWidth = BorderSize;
                BorderHeight = BorderSize;
            }

        }


        private bool disposedValue = false;

        /// <summary>
        /// Runs its cleanup once. It releases the image through its setter, detaches the border and
        /// disposes a disposable border child, drops the popup's handlers and the popup itself, and
        /// detaches the window's move and resize handlers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    UnregisterEvent();
                    Engine = null;

                    if (Image != null)
                    {
                        Image = null;
                    }

                    if (partBorder != null)
                    {
                        partBorder.PreviewMouseLeftButtonUp -= Border_PreviewMouseLeftButtonUp;

                        // Only a child implementing IDisposable is disposed and removed; any other
                        // child stays on the border.
                        if (partBorder.Child is IDisposable)
                        {
                            (partBorder.Child as IDisposable).Dispose();
                            partBorder.Child = null;
                        }
                        partBorder = null;
                    }

                    parentPopup.Opened -= ParentPopup_Opened;
                    parentPopup.Closed -= ParentPopup_Closed;
                    parentPopup = null;

                    if (parentWindow != null)
                    {
                        parentWindow.LocationChanged -= parentWindow_LocationChanged;
                        parentWindow.SizeChanged -= ParentWindow_SizeChanged;
                    }
                    parentWindow = null;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void UnregisterEvent()
        {
            Opened.Dispose();
            Closed.Dispose();
            BorderPreviewMouseUp.Dispose();
        }

        private void PopupButtonImpl_Closed(object sender, EventArgs e)
        {
            Closed?.Invoke(this, e);
        }

        private void PopupButtonImpl_Opened(object sender, EventArgs e)
        {
            Opened?.Invoke(this, e);
        }

        private void Border_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            BorderPreviewMouseUp?.Invoke(this, e);
        }

        /// <summary>
        /// Closing detaches all three window handlers, so a closed popup ignores window changes;
        /// reopening attaches them again, possibly to a different window.
        /// </summary>
        private void ParentPopup_Closed(object sender, EventArgs e)
        {
            if (parentWindow != null)
            {
                parentWindow.LocationChanged -= parentWindow_LocationChanged;
                parentWindow.SizeChanged -= ParentWindow_SizeChanged;
                parentWindow.Deactivated -= ParentWindow_Deactivated;
            }
        }

        private void ParentPopup_Opened(object sender, EventArgs e)
        {
            parentWindow = Window.GetWindow(this);
            if (parentWindow != null)
            {
                parentWindow.LocationChanged += parentWindow_LocationChanged;
                parentWindow.SizeChanged += ParentWindow_SizeChanged;
                parentWindow.Deactivated += ParentWindow_Deactivated;
            }
        }

        private void parentWindow_LocationChanged(object sender, EventArgs e)
        {
            if (parentPopup != null && IsOpen && IsAutoPosition)
            {
                // Calls Popup's non-public UpdatePosition, looked up by reflection on every call,
                // so the open popup moves to follow its placement target.
                typeof(Popup).GetMethod("UpdatePosition", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(parentPopup, null);
            }
        }

        private void ParentWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (parentPopup != null && IsOpen && IsAutoPosition)
            {
                typeof(Popup).GetMethod("UpdatePosition", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(parentPopup, null);
            }
        }

        private void ParentWindow_Deactivated(object sender, EventArgs e)
        {
            // Switching away from the owning window closes the popup.
            if (parentPopup != null && IsOpen)
            {
                IsOpen = false;
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without PART_Border gets no border mouse-up forwarding.
            partBorder = Template.FindName("PART_Border", this) as Border;
            if (partBorder != null)
            {
                partBorder.PreviewMouseLeftButtonUp += Border_PreviewMouseLeftButtonUp;
            }

            if (parentPopup != null)
            {
                // The public Opened and Closed events are raised only after a template has been
                // applied.
                parentPopup.Opened += PopupButtonImpl_Opened;
                parentPopup.Closed += PopupButtonImpl_Closed;
            }
        }

        /// <summary>
        /// Lets callers reposition after the content changes size. The popup moves only when it is
        /// open and IsAutoPosition is true.
        /// </summary>
        public void UpdateLayoutPosition()
        {
            if (parentPopup != null)
            {
                parentPopup.UpdateLayout();
                parentWindow_LocationChanged(null, null);
            }
        }
    }
}
