/*
 * Shows an optional caption next to a WPF slider and runs the command when the user moves it.
 * Values set through Cur, CurValue or Value go in under IsEventLock and clear the "don't care"
 * state without running the command. A user change that lands near a snap value is moved onto it,
 * and the resulting second change event runs OnCommanding. Other user changes clear the "don't
 * care" state and run the command directly. Mid and Ticks both write the slider's tick collection,
 * and GetImpl builds the caption and slider on first use.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A slider between Min and Max. Near a snap value the thumb snaps to it; the user's change
    /// runs the command and raises Commanding.
    /// </summary>
    public class Slider : CommandingWidget, ITalretecRangeable
    {
        private StackPanel impl;
        private TextBlock partCaption;
        private System.Windows.Controls.Slider partSlider;
        /// <summary>
        /// Null means no snapping.
        /// </summary>
        private Dictionary<double, string> snaps;
        /// <summary>
        /// Cleared by any value set in code and by any user change that reaches the command.
        /// </summary>
        private bool isDontCare;
        private bool disposed;

        public Slider(Engine engine)
            : base(engine)
        {
        }

        public string Caption
        {
            get { GetImpl(); return this.partCaption.Text; }
            set { GetImpl(); this.partCaption.Text = value ?? string.Empty; this.partCaption.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible; }
        }

        public double Min
        {
            get { GetImpl(); return this.partSlider.Minimum; }
            set { GetImpl(); this.partSlider.Minimum = value; }
        }

        public double Max
        {
            get { GetImpl(); return this.partSlider.Maximum; }
            set { GetImpl(); this.partSlider.Maximum = value; }
        }

        public double Cur
        {
            get { GetImpl(); return this.partSlider.Value; }
            // The lock keeps partSlider_ValueChanged from snapping or running the command for a
            // value set in code.
            set { IsEventLock = true; GetImpl(); this.partSlider.Value = value; this.isDontCare = false; IsEventLock = false; }
        }

        public double CurValue
        {
            get { return this.Cur; }
            set { this.Cur = value; }
        }

        public double Value
        {
            get { return this.Cur; }
            set { this.Cur = value; }
        }

        public bool IsDontCare
        {
            get { return this.isDontCare; }
            set { this.isDontCare = value; }
        }

        /// <summary>
        /// The middle mark, drawn as a tick.
        /// </summary>
        public double Mid
        {
            get { GetImpl(); return this.partSlider.SelectionStart; }
            set
            {
                GetImpl();
                // Each set adds another tick instead of moving the old mark, and setting Ticks
                // later replaces these marks.
                this.partSlider.SelectionStart = value;
                if (this.partSlider.Ticks == null) this.partSlider.Ticks = new DoubleCollection();
                this.partSlider.Ticks.Add(value);
                this.partSlider.TickPlacement = System.Windows.Controls.Primitives.TickPlacement.BottomRight;
            }
        }

        public DoubleCollection Ticks
        {
            get { GetImpl(); return this.partSlider.Ticks; }
            set
            {
                GetImpl();
                this.partSlider.Ticks = value;
                // A null or empty collection hides the tick bar.
                this.partSlider.TickPlacement = value != null && value.Count > 0 ? System.Windows.Controls.Primitives.TickPlacement.BottomRight : System.Windows.Controls.Primitives.TickPlacement.None;
            }
        }

        public bool HasToolTip
        {
            get { GetImpl(); return this.partSlider.AutoToolTipPlacement != System.Windows.Controls.Primitives.AutoToolTipPlacement.None; }
            set { GetImpl(); this.partSlider.AutoToolTipPlacement = value ? System.Windows.Controls.Primitives.AutoToolTipPlacement.TopLeft : System.Windows.Controls.Primitives.AutoToolTipPlacement.None; }
        }

        /// <summary>
        /// Values the thumb snaps to, with the tooltip shown there.
        /// </summary>
        public Dictionary<double, string> Snaps
        {
            get { return this.snaps; }
            set { this.snaps = value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.partSlider != null)
            {
                this.partSlider.ValueChanged -= partSlider_ValueChanged;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// A value within 2% of the range from a snap value moves onto it.
        /// </summary>
        private void partSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.IsEventLock) return;
            if (this.snaps != null)
            {
                // Example: with Min 0 and Max 100 the window is 2, so a user change to 49 with a
                // snap at 50 is set to 50.
                double range = (this.partSlider.Maximum - this.partSlider.Minimum) * 0.02;
                foreach (KeyValuePair<double, string> snap in this.snaps)
                {
                    // The inequality keeps a value already on a snap from snapping again, so the
                    // nested change to snap.Key falls through to the command below.
                    if (Math.Abs(e.NewValue - snap.Key) <= range && e.NewValue != snap.Key)
                    {
                        // Setting Value raises ValueChanged again with the snap value, and that
                        // nested call clears the "don't care" state and runs the command;
                        // returning here keeps the command from running twice.
                        this.partSlider.Value = snap.Key;
                        this.partSlider.ToolTip = snap.Value;
                        return;
                    }
                }
            }
            this.isDontCare = false;

            // Runs once for each user change that passes the snap check.
            OnCommanding();
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.partCaption = new TextBlock() { Visibility = System.Windows.Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) };
                this.partSlider = new System.Windows.Controls.Slider() { MinWidth = 80, VerticalAlignment = VerticalAlignment.Center };
                this.partSlider.ValueChanged += partSlider_ValueChanged;
                this.impl = new StackPanel() { Orientation = Orientation.Horizontal };
                this.impl.Children.Add(this.partCaption);
                this.impl.Children.Add(this.partSlider);
            }
            return this.impl;
        }
    }
}
