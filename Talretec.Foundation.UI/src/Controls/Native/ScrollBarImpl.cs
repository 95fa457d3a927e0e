using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using ScrollBarInfo = Talretec.Controls.Widgets.ScrollBarInfo;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The scroll bar of document views. Views read and write its range in one step as a
    /// ScrollBarInfo, and NextButtonClicked/PrevButtonClicked tell a click on the down/right or
    /// up/left line button (also at the end of the range, where the value no longer changes).
    /// </summary>
    public class ScrollBarImpl : ScrollBar
    {
        public event EventHandler NextButtonClicked;

        public event EventHandler PrevButtonClicked;

        public ScrollBarImpl()
        {
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(this.LineButton_Click));
        }

        public static ScrollBarInfo GetScrollBarInfo(ScrollBarImpl scrollBar)
        {
            ScrollBarInfo info = new ScrollBarInfo();
            info.Minimum = scrollBar.Minimum;
            info.Maximum = scrollBar.Maximum;
            info.Value = scrollBar.Value;
            info.ViewportSize = scrollBar.ViewportSize;
            return info;
        }

        /// <summary>
        /// The range is set before the value, so the value is not clamped to the old range.
        /// </summary>
        public static void SetScrollBarInfo(ScrollBarImpl scrollBar, ScrollBarInfo info)
        {
            scrollBar.Minimum = info.Minimum;
            scrollBar.Maximum = info.Maximum;
            scrollBar.ViewportSize = info.ViewportSize;
            scrollBar.Value = info.Value;
        }

        private void LineButton_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton button = e.OriginalSource as RepeatButton;
            if (button == null)
                return;
            if (button.Command == ScrollBar.LineDownCommand || button.Command == ScrollBar.LineRightCommand)
            {
                if (this.NextButtonClicked != null)
                    this.NextButtonClicked(this, EventArgs.Empty);
            }
            else if (button.Command == ScrollBar.LineUpCommand || button.Command == ScrollBar.LineLeftCommand)
            {
                if (this.PrevButtonClicked != null)
                    this.PrevButtonClicked(this, EventArgs.Empty);
            }
        }
    }
}
