/*
 * Adapts a Talretec Check to the same name-dispatched Invoke protocol as ButtonHelper, mapping the
 * native on, off and gray values to a nullable IsChecked and passing unknown names to
 * WidgetHelper.Invoke.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
	public class CheckHelper : WidgetHelper
	{
		private Check m_Check;

		public CheckHelper(Check check)
			: base(check)
		{
			m_Check = check;
		}

		public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{

			if (method == "GetControlType")
			{
				result.SetInt(1, (int)ParaDataType.HPARA_INT, ControlType.Check);
			}
			else if (method == "SetCheck")
			{
				int nCheck = args.GetInt(1);
				if (nCheck == (int)Native.TALRETEC_CHECK_GRAY)
				{
					m_Check.IsChecked = null;
				}
				else
				{
					// Unlike ButtonHelper, any value other than gray and off counts as checked, so
					// an unexpected value turns the box on.
					m_Check.IsChecked = nCheck != (int)Native.TALRETEC_CHECK_OFF;
				}
			}
			else if (method == "GetCheck")
			{
				if (m_Check.IsChecked == null)
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (int)Native.TALRETEC_CHECK_GRAY);
				}
				else
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (m_Check.IsChecked == true) ? (int)Native.TALRETEC_CHECK_ON : (int)Native.TALRETEC_CHECK_OFF);
				}
			}
			else if (method == "SetWindowText")
			{
				string szText = args.GetString(1);
				m_Check.Caption = Utility.GetTextWithoutMnemonic(szText);
				// Mnemonic is assigned even when GetMnemonicText returns null, and no Update()
				// call follows.
				m_Check.Mnemonic = Utility.GetMnemonicText(szText);
			}
			else if (method == "GetWindowText")
			{
				result.SetString(1, m_Check.Caption);
			}
			else
			{
				return base.Invoke(method, ref args, ref result);
			}

			return true;
		}
	}
}
