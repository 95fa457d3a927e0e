/*
 * Sets a checkable widget from UIHelper.IsOverflowTextObject. 0 gives the null third state, 1
 * gives checked and -1 gives unchecked, all enabled, while any other value disables and unchecks
 * the widget. A non-checkable widget, or a missing frame or UIHelper, leaves the widget as it was.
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
	class TextOverflowUpdater : HclCheckableUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is ITalretecCheckable)) return;
			ITalretecCheckable button = widget as ITalretecCheckable;

			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return;
			HclAppModule.UIHelper UIHelper = Frame.GetUIHelper();
			if (null == UIHelper) return;

			switch (UIHelper.IsOverflowTextObject())
			{
				case 0:
					button.IsEnabled = true;
					button.IsChecked = null;
					break;

				case 1:
					button.IsEnabled = true;
					button.IsChecked = true;
					break;

				case -1:
					button.IsEnabled = true;
					button.IsChecked = false;
					break;

				// Example: a result such as 3 or -2 ends here, leaving the button disabled and
				// unchecked.
				default:
					button.IsEnabled = false;
					button.IsChecked = false;
					break;
			}
		}
	}
}
