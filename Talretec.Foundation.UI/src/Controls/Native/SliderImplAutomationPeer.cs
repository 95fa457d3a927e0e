/*
 * Reports a SliderImpl to UI Automation as a Slider with class name "SliderImpl" and no children.
 * Its accessible name is built from the slider's caption, current value and mnemonic.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    public class SliderImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public SliderImplAutomationPeer(SliderImpl owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "SliderImpl";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Slider;
        }

        protected override string GetNameCore()
        {
            var sliderImpl = Owner as SliderImpl;
            if (sliderImpl == null)
            {
                // An owner that is not a SliderImpl gets an empty name.
                return string.Empty;
            }

            string caption = !string.IsNullOrEmpty(sliderImpl.Caption) ? sliderImpl.Caption : string.Empty;
            // The value text stands where an edit's text would. Example: caption "Volume", value
            // 40 and mnemonic "V" give "Volume : 40 ALT+V".
            string text = !string.IsNullOrEmpty(sliderImpl.Value.ToString()) ? sliderImpl.Value.ToString() : string.Empty;
            string mneunic = !string.IsNullOrEmpty(sliderImpl.Mnemonic) ? sliderImpl.Mnemonic : string.Empty;

            var sb = new StringBuilder();

            if (!string.IsNullOrEmpty(caption))
                sb.Append(string.Format("{0} : ", caption));

            if (!string.IsNullOrEmpty(text))
                sb.Append(string.Format("{0} ", text));

            if (!string.IsNullOrEmpty(mneunic))
                sb.Append(string.Format("ALT+{0}", mneunic));

            return sb.ToString();
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returning null exposes no child elements, so the slider's template parts are not
            // visible to automation clients.
            return null;
        }
    }
}
