/*
 * Declares updater classes for row, column, sheet and cell-format commands. Most of them are empty
 * subclasses of HclUpdater and take all their behavior from it. Two classes override OnUpdate, and
 * both first read the current frame from HclApp.Instance.Current. TabColorButtonUpdater can turn
 * the tab color button off. CellFormatComboUpdater makes the format combo show the category of the
 * active cell.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hcl.Dlg;

namespace Hcl.Updater.Format
{
	class RowHeightDlgUpdater : HclUpdater
	{
	}

	class RowHeightAutoFitUpdater : HclUpdater
	{}

	class HideRowUpdater : HclUpdater
	{
	}

	class CancelHideRowUpdater : HclUpdater
	{
	}

	class RowHeightIncDecDlgUpdater : HclUpdater
	{}
	class RowHeightDecUpdater : HclUpdater
	{
	}
	class RowHeightIncUpdater : HclUpdater
	{
	}
	class EqualCellHeightUpdater : HclUpdater
	{
	}

	class ColWidthDlgUpdater : HclUpdater
	{
	}
	class ColWidthAutoFitUpdater : HclUpdater
	{}

	class HideColUpdater : HclUpdater
	{
	}

	class CancelHideColUpdater : HclUpdater
	{
	}

	class ColWidthStandardDlgUpdater : HclUpdater
	{
	}

	class ColWidthIncDecDlgUpdater : HclUpdater
	{
	}

	class ColWidthIncUpdater : HclUpdater
	{
	}

	class ColWidthDecUpdater : HclUpdater
	{
	}

	class EqualCellWidthUpdater : HclUpdater
	{
	}

	class RenameSheetDlgUpdater : HclUpdater
	{}

	class HideSheetUpdater : HclUpdater
	{
	}

	class CancelHideSheetDlgUpdater : HclUpdater
	{
	}

	class ShowCellFormatDlgUpdater : HclUpdater
	{}

	class TabColorButtonUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			// The current frame and its document are used here.
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;
			HclAppModule.HclDocProxy doc = frame.DocProxy;
			// This only sets IsEnabled to false. When book protection is off, editing mode is off
			// and no pick-range dialog is running, the widget keeps whatever enabled state it
			// already had.
			if (doc.GetEnableBookProtection() || doc.IsEditingMode()
				|| HclApp.Instance.Current.FrameProxy.GetRunningPickRangeDialog(true))
			{
				widget.IsEnabled = false;
			}
		}
	}

	class CellFormatComboUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			Combo combo = widget as Combo;
			if (combo == null)
				return;

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null)
				return;

			// The helper reports the active cell's format category as an int, which is compared
			// against CellStyleIndex values below.
			int index = helper.ACellTypeUpdateUI();

			// Any index other than xlNone or xlUserDefined is used directly as the combo's item
			// position. This means the ordinary CellStyleIndex values must line up with the combo
			// items.
			if (index != (int)CellStyleIndex.xlNone && 
				index != (int)CellStyleIndex.xlUserDefined)
			{
				combo.SelectedIndex = index;
			}
			else if (index == (int)CellStyleIndex.xlNone)
			{
				// For xlNone nothing is selected. Instead the combo shows the IDS_ETC resource
				// string as non-editable text, so it can display a value that matches no item.
				string str = HclApp.StringManager.GetString("IDS_ETC");
				combo.SetNoneEditableText(new Talretec.Controls.Data(str));
			}
			else if (index == (int)CellStyleIndex.xlUserDefined)
			{
				// The user-defined case works the same way but shows the IDS_UserDefine resource
				// string.
				string str = HclApp.StringManager.GetString("IDS_UserDefine");
				combo.SetNoneEditableText(new Talretec.Controls.Data(str));
			}
		}
	}
	class SystemCurrencyUpdater : HclUpdater
	{}

	class CellFormatPercentStyleUpdater : HclUpdater
	{}

	class CellFormatCommaStyleUpdater : HclUpdater
	{}

	class IncDigitUpdater : HclUpdater
	{}
	class DecDigitUpdater : HclUpdater
	{}
}
