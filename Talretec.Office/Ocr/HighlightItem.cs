/*
 * Shows a two-part text line as a widget: a highlighted expression and a grey description side by
 * side. The WPF elements are built lazily by GetImpl, which every property and GetNativeImpl call
 * first, so values can be set before or after the native element is requested. Create adds the
 * Init call after construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The description line of a list item: a highlighted expression (for example the folder of a
    /// file) followed by a description text (for example its size).
    /// </summary>
    public class HighlightItem : Widget
    {
        /// <summary>
        /// Null until GetImpl first runs; the two text blocks are made in the same step and exist
        /// only as its children.
        /// </summary>
        private StackPanel impl;
        private TextBlock partExpression3;
        private TextBlock partDescription;

        public HighlightItem(Engine engine)
            : base(engine)
        {
        }

        public static HighlightItem Create(Engine engine)
        {
            HighlightItem item = new HighlightItem(engine);
            item.Init();
            return item;
        }

        /// <summary>
        /// The highlighted expression; shown in front of the description, hidden when empty.
        /// </summary>
        public string Expression3
        {
            get { GetImpl(); return this.partExpression3.Text; }
            set
            {
                GetImpl();
                // Null is stored as an empty string. An empty value collapses the block, which
                // also drops its 8-unit right margin, so the description starts at the left edge.
                this.partExpression3.Text = value ?? string.Empty;
                this.partExpression3.Visibility = string.IsNullOrEmpty(value) ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                this.partExpression3.ToolTip = string.IsNullOrEmpty(value) ? null : value;
            }
        }

        public string Description
        {
            get { GetImpl(); return this.partDescription.Text; }
            set { GetImpl(); this.partDescription.Text = value ?? string.Empty; AutomationInfo = value; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        private StackPanel GetImpl()
        {
            if (this.impl == null)
            {
                // Width is capped at 240 with an ellipsis so a long expression cannot push the
                // description off the line; the tooltip set in Expression3 shows the full text.
                this.partExpression3 = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    MaxWidth = 240,
                    Margin = new Thickness(0, 0, 8, 0),
                    Foreground = new SolidColorBrush(SystemColors.HighlightColor),
                    Visibility = System.Windows.Visibility.Collapsed
                };
                this.partDescription = new TextBlock()
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = new SolidColorBrush(SystemColors.GrayTextColor)
                };
                this.impl = new StackPanel() { Orientation = Orientation.Horizontal };
                this.impl.Children.Add(this.partExpression3);
                this.impl.Children.Add(this.partDescription);
            }
            return this.impl;
        }
    }
}
