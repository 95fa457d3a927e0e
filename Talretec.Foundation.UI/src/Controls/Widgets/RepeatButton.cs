/*
 * Makes a button auto-repeat. Pressing the left mouse button on the native item starts a
 * DispatcherTimer, and each tick calls OnClick as a normal click would. The first tick waits for
 * the system keyboard delay, and every tick then sets the interval to the keyboard repeat rate.
 * Releasing the button or moving the mouse off it stops the timer, and Dispose stops and unhooks
 * it.
 */
using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A button that keeps running its command while it is held down.
    /// </summary>
    public class RepeatButton : Button
    {
        /// <summary>
        /// Created on the first press and reused for later ones.
        /// </summary>
        private DispatcherTimer timer;
        private bool disposed;

        public RepeatButton(Engine engine)
            : base(engine)
        {
        }

        protected override Native.MenuItemBaseImpl CreateImpl()
        {
            Native.MenuItemBaseImpl impl = base.CreateImpl();
            impl.PreviewMouseLeftButtonDown += impl_PreviewMouseLeftButtonDown;
            impl.PreviewMouseLeftButtonUp += impl_PreviewMouseLeftButtonUp;
            impl.MouseLeave += impl_MouseLeave;
            return impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.timer != null)
            {
                this.timer.Stop();
                this.timer.Tick -= timer_Tick;
                this.timer = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// The first repeat comes after the system keyboard delay, the next ones at its speed.
        /// </summary>
        private void impl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.timer == null)
            {
                this.timer = new DispatcherTimer();
                this.timer.Tick += timer_Tick;
            }
            // KeyboardDelay runs from 0 to 3, giving 250 to 1000 ms, so a delay of 1 waits 500 ms.
            // The interval is reset on each press, so every hold starts with the long wait.
            this.timer.Interval = TimeSpan.FromMilliseconds(System.Windows.SystemParameters.KeyboardDelay * 250 + 250);
            this.timer.Start();
        }

        private void impl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.timer != null) this.timer.Stop();
        }

        private void impl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.timer != null) this.timer.Stop();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // KeyboardSpeed runs from 0 to 31, giving 400 down to 28 ms between repeats; a speed
            // of 31 gives 400 - 372 = 28 ms.
            this.timer.Interval = TimeSpan.FromMilliseconds(400 - System.Windows.SystemParameters.KeyboardSpeed * 12);
            OnClick();
        }
    }
}
