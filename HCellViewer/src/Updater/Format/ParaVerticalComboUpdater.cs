/*
 * Fills an alignment combo and selects the entry for the selected object. OnInit clears the combo
 * and refills it from "IDD_OBJ_V_Alignment2" for graphics, or from "IDD_OBJ_V_Alignment" for text
 * boxes and text art. OnUpdate rebuilds the list, then sets SelectedIndex from OnGetSelectedIndex
 * and enables the combo unless the index is -1. CheckEnableAndUpdate wraps OnUpdate so that a
 * disabled command still leaves the combo disabled.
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
    using Data = Talretec.Controls.Data;
    using View = Talretec.Controls.Views.View;
	class ParaVerticalComboUpdater : HclSelectEditableUpdater
	{
		protected override void OnInit(Widget widget)
		{
			// Returning before Clear keeps the previous items when there is no frame or UIHelper.
			// After Clear, a missing format set or an unknown category leaves the combo empty.
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return;
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return;

			Combo combo = widget as Combo;
			int cateObjType = -1;
			combo.Clear();

			BriraTor.TalretecParameterSet objFormatSet = UIHelper.GetObjectsFormatSet();
			if (objFormatSet == null)
				return;
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcObjCategory))
			{
				cateObjType = objFormatSet.GetInt((int)SheetServerParaType.GcObjCategory);
			}

			if (cateObjType == (int)HclObjType.OBJ_GRAPHIC)
			{
				// Only captions are copied, in data-source order. That order has to line up with
				// the index values returned by OnGetSelectedIndex.
				foreach (Data data in HclDlgApp.DataSourceManager.GetAt("IDD_OBJ_V_Alignment2"))
				{
					combo.Add(new Data(data.Caption));
				}
			}
			else if ((cateObjType == (int)HclObjType.OBJ_TEXTBOX) ||
			 		(cateObjType == (int)HclObjType.OBJ_TEXTART))
			{
				foreach (Data data in HclDlgApp.DataSourceManager.GetAt("IDD_OBJ_V_Alignment"))
				{
					combo.Add(new Data(data.Caption));
				}
			}
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is ITalretecSelectEditable)) return;
			// Items are rebuilt before the index is set, so the index is always applied to the
			// list for the current category.
			OnInit(widget);
			ITalretecSelectEditable selectEditable = widget as ITalretecSelectEditable;

			selectEditable.SelectedIndex = OnGetSelectedIndex(selectEditable.Id);
			if (selectEditable.SelectedIndex == -1)
			{
				(widget as View).IsEnabled = false;
				return;
			}
			else
			{
				(widget as View).IsEnabled = true;
			}
		}

		protected override void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
		{
			bool isEnabled = true;
			//OLE Server모드인경우 disable
			if (OnIsEnabled() == false)
			{
				isEnabled = false;
			}
			// When a command is supplied, its IsEnabled replaces the OnIsEnabled result. The final
			// check after OnUpdate re-disables the combo if that combined value is false.
			if (null != command)
			{
				isEnabled = command.IsEnabled;
			}

			if (isEnabled == false)
			{
				(widget as View).IsEnabled = false;
			}
			else
			{
				(widget as View).IsEnabled = true;
			}
			OnUpdate(widget, flag);
			if (isEnabled == false)
			{
				(widget as View).IsEnabled = false;
			}
		}

		/// <summary>
		/// Returns -1 only for a missing frame, UIHelper or format set. Any other category, or an
		/// alignment not in a switch, gives 0. Example: a graphic with VAL_MIDDLE gives 1, and a
		/// text art object with HAL_CELL_ALLIGN gives 5.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return -1;
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return -1;

			BriraTor.TalretecParameterSet objFormatSet = UIHelper.GetObjectsFormatSet();

			if (objFormatSet == null)
				return -1;

			int cateObjType = -1;
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcObjCategory))
			{
				cateObjType = objFormatSet.GetInt((int)SheetServerParaType.GcObjCategory);
			}

			int korVerticalType = -1;
			int index = 0;
			if (cateObjType == (int)HclObjType.OBJ_GRAPHIC)
			{
				// Graphics are mapped from GetVerticalAlign onto 0 to 2.
				korVerticalType = UIHelper.GetVerticalAlign();
				switch (korVerticalType)
				{
					case (int)VerticalAlignment.VAL_UP:			index = 0;	break;
					case (int)VerticalAlignment.VAL_MIDDLE:		index = 1;	break;
					case (int)VerticalAlignment.VAL_DOWN:		index = 2;	break;
				}
			}
			else if ((cateObjType == (int)HclObjType.OBJ_TEXTBOX) ||
					 (cateObjType == (int)HclObjType.OBJ_TEXTART))
			{
				// Text boxes and text art are mapped from GetHorizontalAlign onto 0 to 5.
				korVerticalType = UIHelper.GetHorizontalAlign();
				switch (korVerticalType)
				{
					case (int)HorizonAlignment.HAL_LEFT:	index = 0; break;
					case (int)HorizonAlignment.HAL_CENTER:	index = 1; break;
					case (int)HorizonAlignment.HAL_RIGHT:	index = 2; break;
					case (int)HorizonAlignment.HAL_YUL:		index = 3; break;
					case (int)HorizonAlignment.HAL_YUR:		index = 4; break;
					case (int)HorizonAlignment.HAL_CELL_ALLIGN: index = 5; break;
				}
			}

			return index;
		}
	}

}
