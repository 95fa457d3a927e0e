/*
 * Fills function list widgets with the current document and the widget's command reference. Every
 * category updater in this file shares FunctionListUpdater's OnUpdate, because each subclass is
 * empty or only forwards to its base. Widgets that are not a FunctionList are skipped.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;
using Hcl.Widgets;

namespace Hcl.Updater.Math
{
	class FunctionListUpdater : HclActionUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			FunctionList list = widget as FunctionList;
			if (list == null)
				return;

			HclAppModule.HclDocProxy doc = HclApp.Instance.Current.DocProxy;
			// The widget's own CommandRef is passed with the document. The list receives both
			// values from every category updater.
			list.SetFunctionList(doc, widget.CommandRef);
		}
	}

	class RecentFunctionListUpdater : FunctionListUpdater
	{}

	class FinanceFunctionListUpdater : FunctionListUpdater
	{
		protected override bool OnIsEnabled()
		{
			// This override and the Update override below both forward to the base. Finance lists
			// therefore behave exactly like the other categories.
			return base.OnIsEnabled();
		}

		public override void Update(Widget widget, int flag)
		{
			base.Update(widget, flag);
		}
	}
	class StringFunctionListUpdater : FunctionListUpdater
	{}

	class SearchFunctionListUpdater : FunctionListUpdater
	{}

	class LogicalFunctionListUpdater : FunctionListUpdater
	{}

	class DateTimeFunctionListUpdater : FunctionListUpdater
	{}

	class MathFunctionListUpdater : FunctionListUpdater
	{}

	class TrigonometricFunctionListUpdater : FunctionListUpdater
	{}

	class StatisticFunctionListUpdater : FunctionListUpdater
	{}

	class InformationFunctionListUpdater : FunctionListUpdater
	{}

	class ScienceFunctionListUpdater : FunctionListUpdater
	{}
	class DatabaseFunctionListUpdater : FunctionListUpdater
	{}
}
