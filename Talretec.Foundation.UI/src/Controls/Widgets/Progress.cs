/*
 * Shows a progress bar with a centred text over it, both placed in one Grid that is built on first
 * use. Every property calls GetImpl first, so the bar and text exist before they are read or
 * written. The limits, the value, indeterminate mode and the stop state all act on the same
 * ProgressBar.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A progress bar with a text over it.
    /// </summary>
    public class Progress : Widget, ITalretecProgress
    {
        /// <summary>
        /// This stays null until GetImpl runs. partBar and partText are set in that same step, so a
        /// non-null impl means both parts exist.
        /// </summary>
        private Grid impl;
        private ProgressBar partBar;
        private TextBlock partText;

        public Progress(Engine engine)
            : base(engine)
        {
        }

        public double Min
        {
            // GetImpl is called only for its side effect. Without it, reading a limit before the
            // grid was built would hit a null partBar.
            get { GetImpl(); return this.partBar.Minimum; }
            set { GetImpl(); this.partBar.Minimum = value; }
        }

        public double Max
        {
            get { GetImpl(); return this.partBar.Maximum; }
            set { GetImpl(); this.partBar.Maximum = value; }
        }

        public double Cur
        {
            get { GetImpl(); return this.partBar.Value; }
            // ProgressBar keeps Value within Minimum and Maximum. With the default range, a value
            // of 150 reads back as 100.
            set { GetImpl(); this.partBar.Value = value; }
        }

        public string Text
        {
            get { GetImpl(); return this.partText.Text; }
            // A null text is stored as empty.
            set { GetImpl(); this.partText.Text = value ?? string.Empty; }
        }

        public bool IsIndeterminate
        {
            get { GetImpl(); return this.partBar.IsIndeterminate; }
            set { GetImpl(); this.partBar.IsIndeterminate = value; }
        }

        /// <summary>
        /// A stopped bar keeps its value but no longer runs its indeterminate animation.
        /// </summary>
        public bool IsStop
        {
            get { GetImpl(); return this.partBar.IsEnabled == false; }
            // Stopping disables the bar and also clears indeterminate mode, which halts the
            // animation. Clearing IsStop enables the bar again but leaves indeterminate off until
            // it is set anew.
            set { GetImpl(); this.partBar.IsEnabled = !value; if (value) this.partBar.IsIndeterminate = false; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private Grid GetImpl()
        {
            if (this.impl == null)
            {
                // The range starts at 0 to 100, so Cur reads as a percentage until Min or Max
                // change.
                this.partBar = new ProgressBar() { Minimum = 0, Maximum = 100 };
                this.partText = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                this.impl = new Grid();
                this.impl.Children.Add(this.partBar);
                // The text is added after the bar, so it is drawn above the bar in the same Grid
                // cell.
                this.impl.Children.Add(this.partText);
            }
            return this.impl;
        }
    }
}
