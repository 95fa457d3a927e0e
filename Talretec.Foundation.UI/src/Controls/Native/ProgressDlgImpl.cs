/*
 * Borderless progress window showing a message, a value and an optional cancel button, centred
 * once its window source exists. Every cancel path (Escape, Alt+F4, the close button and the
 * cancel button) goes through OnCancel, which stops the delayed-show timer and raises Canceled
 * without closing the window itself. With delayed show, the window starts minimized and a
 * one-second DispatcherTimer restores it, so it appears at normal size only after that second
 * unless cancelled first. The template parts are wired in OnApplyTemplate and are unwired and
 * disposed in Dispose.
 */
namespace Talretec.Controls.Native
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Progress dialog.
    /// </summary>
    [TemplatePart(Name = "PART_Cancel", Type = typeof(ButtonImpl))]
    [TemplatePart(Name = "PART_Close", Type = typeof(TitleButtonImpl))]
    internal sealed class ProgressDlgImpl : Window, IDisposable
    {
        #region = Engine =
        /// <summary>
        /// Engine.
        /// </summary>
        public Engine Engine { get; private set; }
        #endregion

        #region = DefaultStyleKey =
        static ProgressDlgImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressDlgImpl), new FrameworkPropertyMetadata(typeof(ProgressDlgImpl)));
        }
        #endregion

        #region = Message =

        /// <summary>
        /// Message dependency property.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(ProgressDlgImpl), new PropertyMetadata(null));

        /// <summary>
        /// Message.
        /// </summary>
        public string Message
        {
            get { return (string)this.GetValue(MessageProperty); }
            set { this.SetValue(MessageProperty, value); }
        }
        #endregion

        #region = Value =

        /// <summary>
        /// Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(ProgressDlgImpl), new PropertyMetadata((double)0));

        /// <summary>
        /// Value.
        /// </summary>
        public double Value
        {
            get { return (double)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }
        #endregion

        #region = HasCancel =

        /// <summary>
        /// HasCancel dependency property.
        /// </summary>
        public static readonly DependencyProperty HasCancelProperty = DependencyProperty.Register("HasCancel", typeof(bool), typeof(ProgressDlgImpl), new PropertyMetadata(false));

        /// <summary>
        /// HasCancel.
        /// </summary>
        public bool HasCancel
        {
            get { return (bool)this.GetValue(HasCancelProperty); }
            set { this.SetValue(HasCancelProperty, value); }
        }
        #endregion

        /// <summary>
        /// Template parts. They stay null until OnApplyTemplate runs, which is why Dispose and
        /// UnregisterEvent check them first.
        /// </summary>
        private TitleButtonImpl partClose;
        private DialogButtonImpl partCancel;

        /// <summary>
        /// The 'Canceled' event.
        /// </summary>
        public event RoutedEventHandler Canceled;

        #region = Ctor =
        /// <summary>
        /// Non-null only while a delayed show is pending. Every path that stops it (tick, cancel,
        /// close and dispose) also sets it to null, so a null field means nothing is pending.
        /// </summary>
        private DispatcherTimer delayShowTimer;

        /// <summary>
        /// ProgressDlgImpl.
        /// </summary>
        /// <param name="engine">Engine.</param>
        /// <param name="isDelayShow">Is delay show.</param>
        public ProgressDlgImpl(Engine engine, bool isDelayShow)
        {
            this.Engine = engine;

            this.WindowStyle = WindowStyle.None;
            // The owner comes from DialogImpl.FindOwner. When one is found, its Resources
            // dictionary is assigned to this window so the same resources resolve here.
            this.Owner = DialogImpl.FindOwner();

            if (this.Owner != null)
            {
                this.Resources = this.Owner.Resources;
            }

            if (engine.FrameSite.CurrentFontFamily != null)
            {
                this.FontFamily = engine.FrameSite.CurrentFontFamily;
            }
            // Font and flow direction follow the frame site. The font is taken only when one is
            // set; the layout is right-to-left only when IsRtlLayout is true and left-to-right
            // otherwise.
            this.FlowDirection = (engine.FrameSite.IsRtlLayout == true ? FlowDirection.RightToLeft : FlowDirection.LeftToRight);

            if (isDelayShow == true)
            {
                // Starting minimized keeps the window out of normal view until the first tick, one
                // second later, sets it back to Normal.
                this.WindowState = WindowState.Minimized;
                this.delayShowTimer = new DispatcherTimer();
                this.delayShowTimer.Interval = new TimeSpan(0, 0, 1);
                this.delayShowTimer.Tick += delayShowTimer_Tick;
                this.delayShowTimer.Start();
            }
        }
        #endregion

        #region = Dispose =
        private bool disposed;
        /// <summary>
        /// Dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Events are removed before the parts are disposed and nulled, because
                // UnregisterEvent needs the part references to detach from.
                this.UnregisterEvent();

                this.Engine = null;

                if (this.partClose != null)
                {
                    this.partClose.Dispose();
                    this.partClose = null;
                }
                if (this.partCancel != null)
                {
                    this.partCancel.Dispose();
                    this.partCancel = null;
                }
                if (this.delayShowTimer != null)
                {
                    this.delayShowTimer.Stop();
                    this.delayShowTimer = null;
                }
                this.Message = null;
            }
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (this.partClose != null)
            {
                //.Unregist event.
                this.partClose.Click -= partClose_Click;
            }
            if (this.partCancel != null)
            {
                this.partCancel.Commanding -= partCancel_Commanding;
            }
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Tick -= delayShowTimer_Tick;
            }
            this.Canceled.Dispose();
        }
        #endregion
        /// <summary>
        /// OnSourceInitialized.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Centering runs in OnSourceInitialized, after the window's native handle has been
            // created.
            CoordinateUtil.MoveToCenter(this);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Both parts are required: the template must supply PART_Close as a TitleButtonImpl
            // and PART_Cancel as a DialogButtonImpl.
            this.partClose = this.GetTemplateChild("PART_Close") as TitleButtonImpl;
            this.partClose.Click += partClose_Click;

            this.partCancel = this.GetTemplateChild("PART_Cancel") as DialogButtonImpl;
            this.partCancel.ContainerType = ContainerType.DialogButton;
            this.partCancel.Commanding += partCancel_Commanding;
            // The cancel caption is read from the engine's strings under IDS_Cancel and is also
            // used as the rendered caption. The button shows text only, with its image collapsed
            // and its border shown.
            this.partCancel.Caption = this.Engine.StringManager.GetString("IDS_Cancel", false);
            this.partCancel.RenderCaption = this.partCancel.Caption;
            this.partCancel.ImageVisibility = Visibility.Collapsed;
            this.partCancel.CaptionVisibility = Visibility.Visible;
            this.partCancel.BorderVisibility = true;
        }



        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Escape and Alt+F4 both request cancellation. Handled stays false, so the key keeps
            // routing after OnCancel.
            if(e.Key == Key.Escape)
            {
                this.OnCancel();
                e.Handled = false;

            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.GetRealKey() == Key.F4)
            {
                this.OnCancel();
                e.Handled = false;
            }

        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Closing stops any pending delayed show, so the tick handler finds a null timer and
            // does nothing. Focus is then handed back to the owner.
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }
            if (this.Owner != null)
            {
                this.Owner.Focus();
            }
        }

        #region Private Methods.
        private void partClose_Click(object sender, RoutedEventArgs e)
        {
            this.OnCancel();
        }
        private void partCancel_Commanding(object sender, EventArgs e)
        {
            this.OnCancel();
        }
        private void OnCancel()
        {
            // stop timer if exist.
            if (this.delayShowTimer != null)
            {
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }

            // fire.
            var h = this.Canceled;
            // The handler is copied to a local first, so a subscriber removed between the check
            // and the call cannot lead to a call on null. The event args passed are null.
            if (h != null)
            {
                h(this, null);
            }
        }
        private void delayShowTimer_Tick(object sender, EventArgs e)
        {
            // Runs only once. It restores the window only if it is still minimized, so a state set
            // in the meantime is kept, and then stops and drops the timer.
            if (this.delayShowTimer != null)
            {
                if (this.WindowState == WindowState.Minimized)
                {
                    this.WindowState = WindowState.Normal;
                }
                this.delayShowTimer.Stop();
                this.delayShowTimer = null;
            }
        }
        #endregion
    }

}
