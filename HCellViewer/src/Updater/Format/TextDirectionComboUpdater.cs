/*
 * Keeps a text-direction combo matched to the selection and selects the current direction. OnInit
 * adds two base captions when the combo is empty. It then keeps a third, word-art item when no
 * chart form is selected, or third and fourth items when one is, swapping them as the selection
 * changes. OnGetSelectedIndex derives the index from the object category, or asks UIHelper
 * directly when a chart is selected. OnUpdate disables the combo on -1, and CheckEnableAndUpdate
 * then forces it disabled when the command or OnIsEnabled says so.
 */
using System.Text;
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
	class TextDirectionComboUpdater : HclSelectEditableUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is ITalretecSelectEditable)) return;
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

		protected override void OnInit(Widget widget)
		{
			Combo combo = widget as Combo;
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return;
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();

			// count is read before the base items are added. An empty combo is therefore handled
			// as count 0 by both checks below.
			int count = combo.Count;
			
			if (count == 0)
			{
				//가로 
				combo.Add(new Data(HclApp.StringManager.GetString(HclStr.IDS_Horizontal)));
				//세로	
				combo.Add(new Data(HclApp.StringManager.GetString(HclStr.IDS_Vertical)));
			}

			int selChartForm = UIHelper.GetSelectedChartForm();

            // The combo ends with 3 items when no chart form is selected and 4 when one is.
            // Example: an empty combo with no chart gets both base items plus the word-art item,
            // making 3. If a chart is selected later, count is 3, so index 2 is removed and two
            // items are added, making 4.
            if (selChartForm == -1 && count != 3)
            {
                if (count == 4)
                {
                    // Index 3 is removed before index 2, so the second removal is not shifted by
                    // the first.
                    combo.RemoveAt(3);
                    combo.RemoveAt(2);
                }

                combo.Add(new Data(HclApp.StringManager.GetString(HclStr.IDS_TextDirectionWordArtVertical)));
                return;
            }
            else if(selChartForm != -1 && count !=4)
            {
                if(count==3)
                    combo.RemoveAt(2);

                combo.Add(new Data(HclApp.StringManager.GetString(HclStr.IDS_TextDirectionVertical)));
                combo.Add(new Data(HclApp.StringManager.GetString(HclStr.IDS_TextDirectionVertical270)));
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
			if (null != command)
			{
				// Unlike the alignment combos, the command state is ANDed with OnIsEnabled here,
				// so either one can disable the combo.
				isEnabled = isEnabled && (command as HclCommand).IsEnabled;
			}

			OnUpdate(widget, flag);
			if (isEnabled == false)
			{
				(widget as View).IsEnabled = false;
			}
		}

		/// <summary>
		/// Without a chart, objects with no GcObjCategory entry count as category 0. The index is
		/// 0, 1 or 2 by category, and any other category leaves -1, which makes OnUpdate disable
		/// the combo.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return -1;            
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();

			int index = -1;
			if (UIHelper.GetSelectedChartForm() == -1)
			{
				BriraTor.TalretecParameterSet objFormatSet = UIHelper.GetObjectsFormatSet();
				if (objFormatSet == null)
					return -1;

				int directionType = 0;
				if (objFormatSet.ItemExist((int)SheetServerParaType.GcObjCategory))
				{
					directionType = objFormatSet.GetInt((int)SheetServerParaType.GcObjCategory);
				}

				switch (directionType)
				{
					case (int)HclObjType.OBJ_GRAPHIC:
						index = 0;	//가로
						break;

					case (int)HclObjType.OBJ_TEXTBOX:
						index = 1;	//세로
						break;

					case (int)HclObjType.OBJ_TEXTART:
						index = 2;	//세로
						break;
				}
					 
				// The format set is disposed only on the non-chart path, after the category has
				// been read.
				if (objFormatSet != null)
				{
					objFormatSet.Dispose();
					objFormatSet = null;
				}
			}
			else
			{
				// With a chart selected, UIHelper's text direction is used as the index as is,
				// without mapping.
				return UIHelper.GetTextDirection();
			}

			return index;
		}
	}
}
