/*
 * Extends ButtonHelper with SetColor and GetColor for a ColorButton, keeping several places in
 * step: the button's ColorInfo and IsDontCare, the Properties flags (IsDontcare, plus item data 0
 * as the no-colour marker), and an optional ColorPicker and no-colour menu button held in
 * Properties.Data1 and Data2. GetColor reads those flags back in a fixed order.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;
using BriraTor;

namespace Hwp.XControl
{
	public class ColorButtonHelper : ButtonHelper
	{
		private ColorButton m_Button;

		public ColorButtonHelper(ColorButton button)
			: base(button)
		{
			this.m_Button = button;
		}

		public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			if (method == "SetColor")
			{
				SetColorToColorButton(args.GetInt(1), m_Button, Properties);
			}
			else if (method == "GetColor")
			{
				// Precedence: no-colour first, then don't-care, then a missing ColorInfo, which is
				// also reported as don't-care.
				if (IsColorNone())  //-- 색 없음
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (int)Native.HCW_COLOR_NONE);
				}
				else if (Properties.IsDontcare)
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (int)Native.HCW_COLOR_DONTCARE);
				}
				else if (m_Button.ColorInfo == null)
				{
					result.SetInt(1, (int)ParaDataType.HPARA_INT, (int)Native.HCW_COLOR_DONTCARE);
				}
				else
				{
					// Fill and non-fill buttons both report the colour they hold.
					result.SetInt(1, (int)ParaDataType.HPARA_INT, Utility.ToColor(m_Button.ColorInfo.Argb));
				}
			}
			else
				return base.Invoke(method, ref args, ref result);

			return true;
		}

		/// <summary>
		/// Item data 0 is written as 1 or 0 by SetColorToColorButton.
		/// </summary>
		private bool IsColorNone()
		{
			return (Properties.GetItemData(0) != 0);
		}

		public static void SetColorToColorButton(int color, ColorButton button, Properties buttonProperties)
		{
			bool bColorNone = false;
			bool bDontCare = true;
			ColorPicker pColorPicker = buttonProperties.Data1 as ColorPicker;
			Button pColorNoneMenu = buttonProperties.Data2 as Button;

			// A clear high bit means an ordinary colour value; with it set, only the NONE and
			// DONTCARE constants are named, and any other such value keeps the initial don't-care
			// state.
			if ((color & 0x80000000) == 0)
			{
				bDontCare = false;
			}
			else if (color == (int)Native.HCW_COLOR_NONE)
			{
				bDontCare = false;
				bColorNone = true;
			}
			else if (color == (int)Native.HCW_COLOR_DONTCARE)
			{
				bDontCare = true;
			}

			button.IsDontCare = bDontCare;
			buttonProperties.IsDontcare = bDontCare;

			buttonProperties.SetItemData(0, (bColorNone ? 1 : 0));

			if (bDontCare || bColorNone)
			{
				button.ColorInfo = null;
			}
			else
			{
				button.ColorInfo = new ColorInfo(Utility.ToColor(color));
			}

			if (pColorPicker != null)
			{
				pColorPicker.CurrentColor = button.ColorInfo;
			}

			if (pColorNoneMenu != null)
			{
				pColorNoneMenu.IsChecked = bColorNone;
			}
		}
	}
}
