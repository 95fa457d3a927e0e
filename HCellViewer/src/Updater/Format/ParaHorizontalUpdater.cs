/*
 * Fills a combo with alignment captions and selects the entry that matches the selected object.
 * OnInit clears the combo and refills it from a data source chosen by the object category in
 * UIHelper's format set: "IDD_OBJ_H_Alignment" for graphics, "IDD_OBJ_H_Alignment2" for text boxes
 * and text art, and nothing otherwise. OnUpdate rebuilds the list on every update, then sets
 * SelectedIndex from OnGetSelectedIndex. It enables the combo unless that index is -1.
 * CheckEnableAndUpdate applies the command state around OnUpdate.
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
	class ParaHorizontalUpdater : HclSelectEditableUpdater
	{
		protected override void OnInit(Widget widget)
		{
			// These returns come before Clear, so with no frame or UIHelper the old items stay in
			// the combo.
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return;
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return;

			Combo combo = widget as Combo;
            int cateObjType = -1;
			combo.Clear();
			
			BriraTor.TalretecParameterSet objFormatSet = UIHelper.GetObjectsFormatSet();
			// Clear has already run, so a missing format set leaves the combo empty.
			if (objFormatSet == null)
				return;
            // Without a GcObjCategory entry the category stays -1 and matches neither branch,
            // which also leaves the combo empty.
            if (objFormatSet.ItemExist((int)SheetServerParaType.GcObjCategory))
            {
                cateObjType = objFormatSet.GetInt((int)SheetServerParaType.GcObjCategory);
            }

            if (cateObjType == (int)HclObjType.OBJ_GRAPHIC)
			{
                // Only each item's Caption is copied. Combo positions therefore follow the data
                // source's order, and the indices from OnGetSelectedIndex are taken as positions
                // in it.
                foreach (Data data in HclDlgApp.DataSourceManager.GetAt("IDD_OBJ_H_Alignment"))
				{
					combo.Add(new Data(data.Caption));
				}
			}
			else if (cateObjType == (int)HclObjType.OBJ_TEXTBOX || cateObjType == (int)HclObjType.OBJ_TEXTART)
			{
				foreach (Data data in HclDlgApp.DataSourceManager.GetAt("IDD_OBJ_H_Alignment2"))
				{
					combo.Add(new Data(data.Caption));
				}
			}
		}

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is ITalretecSelectEditable)) return;
			// Rebuilding first keeps the selected index pointing into the list for the category
			// that is current now.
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
			// When a command is supplied, its IsEnabled replaces the OnIsEnabled result instead of
			// being combined with it.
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
			// OnUpdate sets its own enable rule, but a disabled command keeps the combo disabled.
			OnUpdate(widget, flag);
			if (isEnabled == false)
			{
				(widget as View).IsEnabled = false;
			}
		}

		/// <summary>
		/// Returns -1 only when the frame, UIHelper or format set is missing. Any other category,
		/// or an alignment not listed in a switch, yields 0. Example: a graphic with HAL_YUR gives
		/// 4, and a text box with VAL_DOWN gives 2.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return -1;            
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return -1;
			
			int setHorizontal = -1;
			int index = 0;

			BriraTor.TalretecParameterSet objFormatSet = UIHelper.GetObjectsFormatSet();

			if (objFormatSet == null)
				return -1;
			
			int cateObjType = -1;
			
			if (objFormatSet.ItemExist((int)SheetServerParaType.GcObjCategory))
			{
				cateObjType = objFormatSet.GetInt((int)SheetServerParaType.GcObjCategory);
			}


			if(cateObjType == (int)HclObjType.OBJ_GRAPHIC)
			{
				setHorizontal = UIHelper.GetHorizontalAlign();
				switch (setHorizontal)
				{
					case (int)HorizonAlignment.HAL_LEFT:	index = 0;	break;
					case (int)HorizonAlignment.HAL_CENTER:	index = 1;	break;
					case (int)HorizonAlignment.HAL_RIGHT:	index = 2;	break;
					case (int)HorizonAlignment.HAL_YUL:		index = 3;	break;
					case (int)HorizonAlignment.HAL_YUR:		index = 4;	break;
					case (int)HorizonAlignment.HAL_CELL_ALLIGN:	index = 5;	break;
					default:							index = 0;	break;
				}
			}
			else if ((cateObjType == (int)HclObjType.OBJ_TEXTBOX) ||
					 (cateObjType == (int)HclObjType.OBJ_TEXTART))
			{
				// For text boxes and text art the index comes from GetVerticalAlign and covers 0
				// to 2. Any other value leaves index at 0.
				setHorizontal = UIHelper.GetVerticalAlign();
				switch (setHorizontal)
				{
					case (int)VerticalAlignment.VAL_UP:		index = 0;	break;
					case (int)VerticalAlignment.VAL_MIDDLE:	index = 1;	break;
					case (int)VerticalAlignment.VAL_DOWN:	index = 2;	break;
				}
			}

			return index;
		}
	}

}
