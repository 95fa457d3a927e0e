/*
 * Reflects the frame's checked state for this updater's ActionId. A checkable widget gets that
 * state directly, and a selectable list shows item 0 when checked and no selection otherwise.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	class ShapeEffectNoneUpdater : HclUpdater
    {
		/// <summary>
		/// Does not call the base update, so widgets of any other kind are left unchanged.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget is ITalretecCheckable)
				(widget as ITalretecCheckable).IsChecked = OnIsChecked();
			else if (widget is ITalretecSelectEditable)
			{
				ITalretecSelectEditable list = widget as ITalretecSelectEditable;
				if (OnIsChecked())
					list.SelectedIndex = 0;
				else
					list.SelectedIndex = -1;
			}
		}

		protected virtual bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsCheckedAction(ActionId);
		}
    }
}
