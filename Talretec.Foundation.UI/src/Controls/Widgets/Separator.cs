/*
 * Draws a separator line as a DockPanel that is built on first use. The panel holds an optional
 * caption TextBlock docked left and a Border that fills the rest and shows one of its edges as the
 * line. Every property reaches the parts through GetImpl, so it can be set before or after the
 * panel exists. Vert and SizeStyle both rerun Layout, which picks the edge and the margins from
 * the two fields together. The Border setter runs Layout first and then widens the edge to a full
 * frame, so a later Vert or SizeStyle change returns to a one-edge line.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A horizontal or vertical line between widgets, with an optional caption in front of it.
    /// </summary>
    public class Separator : Widget
    {
        /// <summary>
        /// Stays null until the first GetImpl call; partCaption and partLine are created together
        /// with it.
        /// </summary>
        private DockPanel impl;
        private TextBlock partCaption;
        private System.Windows.Controls.Border partLine;
        private bool vert;
        /// <summary>
        /// Small gives a margin of 4 at both ends of the line until SizeStyle is set.
        /// </summary>
        private SeparatorSizeStyle sizeStyle = SeparatorSizeStyle.Small;

        public Separator(Engine engine)
            : base(engine)
        {
        }

        public static Separator Create(Engine engine)
        {
            Separator separator = new Separator(engine);
            separator.Init();
            return separator;
        }

        /// <summary>
        /// Creates a vertical or horizontal separator.
        /// </summary>
        public static Separator Create(Engine engine, bool vert)
        {
            // Init runs before Vert is set, and the Vert setter then lays the line out again
            // through Layout.
            Separator separator = Create(engine);
            separator.Vert = vert;
            return separator;
        }

        public string Caption
        {
            get { GetImpl(); return this.partCaption.Text; }
            set
            {
                GetImpl();
                this.partCaption.Text = value ?? string.Empty;
                // An empty or null caption is collapsed, so its right margin of 4 takes no space
                // in front of the line.
                this.partCaption.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// A vertical separator stands between widgets laid out in a row.
        /// </summary>
        public bool Vert
        {
            get { return this.vert; }
            set { this.vert = value; Layout(); }
        }

        public SeparatorSizeStyle SizeStyle
        {
            get { return this.sizeStyle; }
            set { this.sizeStyle = value; Layout(); }
        }

        /// <summary>
        /// The expander style draws the caption in bold, as the head of the group below it.
        /// </summary>
        public bool IsExpanderStyle
        {
            get { GetImpl(); return this.partCaption.FontWeight == FontWeights.Bold; }
            set { GetImpl(); this.partCaption.FontWeight = value ? FontWeights.Bold : FontWeights.Normal; }
        }

        /// <summary>
        /// Draws a frame around the separator.
        /// </summary>
        public bool Border
        {
            // Layout only ever sets one side of the thickness, so this reads true only after the
            // setter below applied a full frame.
            get { GetImpl(); return this.partLine.BorderThickness.Left > 0 && this.partLine.BorderThickness.Top > 0; }
            // Layout runs first to reset the line, so Border = false drops an earlier frame back
            // to a single edge.
            set { GetImpl(); Layout(); if (value) this.partLine.BorderThickness = new Thickness(1); }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Large spans the whole side, Small leaves a margin of 4 at both ends, Indent starts 16 in.
        /// </summary>
        private void Layout()
        {
            GetImpl();
            // Indent gives start 16 and end 4, Small gives 4 and 4, Large gives 0 and 0.
            double start = this.sizeStyle == SeparatorSizeStyle.Indent ? 16 : this.sizeStyle == SeparatorSizeStyle.Small ? 4 : 0;
            double end = this.sizeStyle == SeparatorSizeStyle.Large ? 0 : 4;
            if (this.vert)
            {
                // For a vertical line the left edge of the Border is drawn, and start and end
                // become the top and bottom margins.
                this.partLine.BorderThickness = new Thickness(1, 0, 0, 0);
                this.partLine.Margin = new Thickness(2, start, 2, end);
                this.partLine.HorizontalAlignment = HorizontalAlignment.Center;
                this.partLine.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else
            {
                this.partLine.BorderThickness = new Thickness(0, 1, 0, 0);
                this.partLine.Margin = new Thickness(start, 2, end, 2);
                this.partLine.HorizontalAlignment = HorizontalAlignment.Stretch;
                this.partLine.VerticalAlignment = VerticalAlignment.Center;
            }
        }

        private DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                // The caption starts collapsed and is shown only once a non-empty Caption is set.
                this.partCaption = new TextBlock() { Visibility = System.Windows.Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) };
                this.partLine = new System.Windows.Controls.Border() { BorderBrush = SystemColors.ControlDarkBrush };
                this.impl = new DockPanel() { LastChildFill = true };
                // Only the caption is docked; the line is added last, so LastChildFill stretches
                // it over the remaining space.
                DockPanel.SetDock(this.partCaption, Dock.Left);
                this.impl.Children.Add(this.partCaption);
                this.impl.Children.Add(this.partLine);
                // impl is assigned before this call because Layout calls GetImpl again, and Vert
                // or SizeStyle values set before the panel existed are applied here.
                Layout();
            }
            return this.impl;
        }
    }
}
