/*
 * Draws a grey hint text as the background of an empty text box, keeps it in step with the text,
 * and gives the box its own automation peer.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Edit 위젯의 구현
    /// </summary>
    public class EditImpl : EditImplBase
    {
        private string emptyText;

        /// <summary>
        /// Grey text shown while the box is empty.
        /// </summary>
        public string EmptyText
        {
            get { return this.emptyText; }
            set { this.emptyText = value; UpdateEmptyText(); }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Without an empty text the background is left to the owner (Edit.HintText).
            if (!string.IsNullOrEmpty(this.emptyText))
                UpdateEmptyText();
        }

        private void UpdateEmptyText()
        {
            // The hint goes away once any text is typed, or when EmptyText is null or empty;
            // clearing the local Background brings back the style's brush.
            if (string.IsNullOrEmpty(this.emptyText) || this.Text.Length > 0)
            {
                ClearValue(Control.BackgroundProperty);
                return;
            }
            TextBlock hint = new TextBlock() { Text = this.emptyText, Foreground = Brushes.Gray, Margin = new Thickness(2, 0, 0, 0) };
            // Stretch.None keeps the hint at its natural size, left-aligned and vertically
            // centred, rather than stretched across the box.
            this.Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new EditImplAutomationPeer(this);
        }
    }
}
