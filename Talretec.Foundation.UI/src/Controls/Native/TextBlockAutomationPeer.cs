/*
 * Automation peer that reports a TextBlock's text as its name, and an empty string when that text
 * is null or empty.
 */
namespace Talretec.Controls.Native
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Automation.Peers;

    public class TextBlockAutomationPeer : FrameworkElementAutomationPeer
    {
        public TextBlockAutomationPeer(TextBlock owner)
            : base(owner)
        {
        }

        protected override string GetNameCore()
        {
            if (string.IsNullOrEmpty((Owner as TextBlock).Text))
            {
                return string.Empty;
            }

            return (Owner as TextBlock).Text;
        }
    }
}
