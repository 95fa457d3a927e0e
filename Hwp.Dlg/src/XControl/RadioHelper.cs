/*
 * Handles the check state and the caption of a Radio widget, passing every other method to
 * WidgetHelper.Invoke.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

using BriraTor;

namespace Hwp.XControl
{
    public class RadioHelper : WidgetHelper
    {
        private Radio m_Radio;

        public RadioHelper(Radio radio) : base(radio)
        {
            m_Radio = radio;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, 4, 3);
            }
            else if (method == "SetCheck")
            {
                // Only the value 1 checks the radio; 0 or any other value unchecks it.
                m_Radio.IsChecked = (args.GetInt(1) == 1);
            }
            else if (method == "GetCheck")
            {
                result.SetInt(1, 4, (m_Radio.IsChecked == true) ? 1 : 0);
            }
            else if (method == "SetWindowText")
            {
                var caption = args.GetString(1);
                // The caption is stored without its mnemonic marker. The extracted mnemonic is set
                // only when one is found, so a caption without one keeps the previous Mnemonic.
                m_Radio.Caption = Utility.GetTextWithoutMnemonic(caption);

                string mnemonic = Utility.GetMnemonicText(caption);
                if (mnemonic != null)
                {
                    m_Radio.Mnemonic = mnemonic;
                }
            }
            else if (method == "GetWindowText")
            {
                // Returns the stored caption, so the marker removed by SetWindowText is not given
                // back.
                result.SetString(1, m_Radio.Caption);
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }
    }
}
