/*
 * Reports an EditImpl to UI Automation as an Edit control with class name "EditImplBase". Its
 * accessible name is built from the owner's caption, text and mnemonic.
 */
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class EditImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public EditImplAutomationPeer(EditImpl owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "EditImplBase";
        }

        protected override string GetNameCore()
        {
            EditImpl editImpl = Owner as EditImpl;
            if (editImpl == null)
            {
                // An owner that is not an EditImpl gets an empty name.
                return string.Empty;
            }

            string caption = !string.IsNullOrEmpty(editImpl.Caption) ? editImpl.Caption : string.Empty;
            string text = !string.IsNullOrEmpty(editImpl.Text) ? editImpl.Text : string.Empty;
            string mneunic = !string.IsNullOrEmpty(editImpl.Mnemonic) ? editImpl.Mnemonic : string.Empty;

            // Each part is appended only when non-empty. Example: caption "Name", text "Bob" and
            // mnemonic "N" give "Name : Bob ALT+N". Text "Bob" alone gives "Bob " with a trailing
            // space, and all parts empty give an empty string.
            var sb = new System.Text.StringBuilder();

            if (!string.IsNullOrEmpty(caption))
                sb.Append(string.Format("{0} : ", caption));

            if (!string.IsNullOrEmpty(text))
                sb.Append(string.Format("{0} ", text));

            if (!string.IsNullOrEmpty(mneunic))
                sb.Append(string.Format("ALT+{0}", mneunic));

            return sb.ToString();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Edit;
        }

    }
}
