/*
 * Loads the text-box margin panel from the format set of the selected objects. With a chart
 * selected, the whole panel is disabled and nothing is read. Otherwise the auto-margin check box
 * is set from GcIsAutoTextBoxMargin, and the sliders, spins and step buttons are disabled while it
 * is on. Each margin is read in twips and converted with TWIPS_TO_HCLUNIT. The same value is
 * written to both the slider and the spin for that side, and the format set is disposed at the
 * end.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.UI;
using Talretec.Office.Util;

using Hcl.Define;

using HclAppModule;



namespace Hcl.Updater.Format
{
    using View = Talretec.Controls.Views.View;
	class TextBoxMarginPanelUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			Panel textMarginPanel = widget as Panel;

			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return;
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return;

			// Any chart form other than -1 disables the panel, before the format set is fetched.
			if (-1 != UIHelper.GetSelectedChartForm())
			{
				(widget as View).IsEnabled = false;
				return;
			}

			BriraTor.TalretecParameterSet objFormatSet = UIHelper.GetObjectsFormatSet();

			if (null == objFormatSet)
				return;

			//IDC_TextMarginAuto: 여백자동조정 체크박스
			bool isAuto = false; 
			// Auto is on only when the stored value is exactly 1. A missing entry or any other
			// value leaves it off.
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcIsAutoTextBoxMargin))
			{
				isAuto = (objFormatSet.GetInt((int)SheetServerParaType.GcIsAutoTextBoxMargin) == 1 ? true : false);
			}
			((textMarginPanel.Find("IDC_TextMarginAuto", true) as ITalretecCheckable).IsChecked) = isAuto;


			string[] nonMarginWidget =
			{
			"IDC_LeftSlider",
			"IDC_TopSlider",
			"IDC_RightSlider",
			"IDC_BottomSlider",
			"IDC_LeftSpin",
			"IDC_TopSpin",
			"IDC_RightSpin",
			"IDC_BottomSpin",
			"IDC_Decrease",
			"IDC_Increase",
			};
			// Every listed control is switched to the opposite of isAuto, so turning auto margins
			// off re-enables them.
			foreach (string wName in nonMarginWidget)
			{
				((textMarginPanel.Find(wName, true) as Widget) as View).IsEnabled = !isAuto;
			}

			float left = 0, top = 0;
			int right = 0, bottom = 0;
			Unit.Create(Emu.Length);

			// A missing inset entry leaves that side at 0, which is then written to both its
			// slider and its spin.
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcLeftTextInset))
			{
				left = HclUnitConvDef.TWIPS_TO_HCLUNIT(objFormatSet.GetInt((int)SheetServerParaType.GcLeftTextInset));
			}
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcTopTextInset))
			{
				top = HclUnitConvDef.TWIPS_TO_HCLUNIT(objFormatSet.GetInt((int)SheetServerParaType.GcTopTextInset));
			}
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcRightTextInset))
			{
				right = HclUnitConvDef.TWIPS_TO_HCLUNIT(objFormatSet.GetInt((int)SheetServerParaType.GcRightTextInset));
			}
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcBottomTextInset))
			{
				bottom = HclUnitConvDef.TWIPS_TO_HCLUNIT(objFormatSet.GetInt((int)SheetServerParaType.GcBottomTextInset));
			}

			(((textMarginPanel.Find("IDC_LeftSlider", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = left;
			(((textMarginPanel.Find("IDC_TopSlider", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = top;
			(((textMarginPanel.Find("IDC_RightSlider", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = right;
			(((textMarginPanel.Find("IDC_BottomSlider", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = bottom;

			(((textMarginPanel.Find("IDC_LeftSpin", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = left;
			(((textMarginPanel.Find("IDC_TopSpin", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = top;
			(((textMarginPanel.Find("IDC_RightSpin", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = right;
			(((textMarginPanel.Find("IDC_BottomSpin", true) as ITalretecNumberEditable) as ITalretecNumberable).Value) = bottom;

			// Reached only after the controls are filled. The early return on a null set skips
			// this step.
			if (objFormatSet != null)
			{
				objFormatSet.Dispose();
				objFormatSet = null;
			}
		}
	}
}
