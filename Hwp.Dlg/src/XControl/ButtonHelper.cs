/*
 * Adapts a Talretec Button to the string-dispatched Invoke protocol: each recognised method name
 * reads from args or writes into result at index 1, and any other name falls through to
 * WidgetHelper.Invoke. Check state is a tri-state nullable bool, with null standing for the gray
 * value.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
	public class ButtonHelper : WidgetHelper
	{
		private Talretec.Controls.Widgets.Button m_Button;

		public ButtonHelper(Talretec.Controls.Widgets.Button button)
			: base(button)
		{
			m_Button = button;
		}

		/// <summary>
		/// Returns true for every name handled here; for any other name the result comes from
		/// base.Invoke.
		/// </summary>
		public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			if (method == "GetControlType")
			{
				result.SetInt(1, (int)ParaDataType.HPARA_INT, ControlType.Button);
			}
			else if (method == "SetCheck")
			{
				int nCheck = args.GetInt(1);
				if (nCheck == (int)Native.TALRETEC_CHECK_GRAY)
				{
					m_Button.IsChecked = null;
				}
				else
				{
					// Any value other than gray and on, including off, leaves the button
					// unchecked.
					m_Button.IsChecked = nCheck == (int)Native.TALRETEC_CHECK_ON;
				}
			}
			else if (method == "GetCheck")
			{
				if (m_Button.IsChecked == null)
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (int)Native.TALRETEC_CHECK_GRAY);
				}
				else
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (m_Button.IsChecked == true) ? (int)Native.TALRETEC_CHECK_ON : (int)Native.TALRETEC_CHECK_OFF);
				}
			}
			else if (method == "SetWindowText")
			{
				string szText = args.GetString(1);
				string strCaption = Utility.GetTextWithoutMnemonic(szText);
				string strMnemonic = Utility.GetMnemonicText(szText);

				m_Button.Caption = strCaption;
				// A null mnemonic leaves the previous Mnemonic in place; Update() then refreshes
				// the widget with the new caption.
				if (strMnemonic != null)
				{
					m_Button.Mnemonic = strMnemonic;
				}
				m_Button.Update();
			}
			else if (method == "GetWindowText")
			{
				result.SetString(1, m_Button.Caption);
			}
			else
			{
				return base.Invoke(method, ref args, ref result);
			}

			return true;
		}
	}
}
