/*
 * Abstract updater for widgets that allow several selected items: for a matching widget it runs
 * the OnEnabledItem hook, then replaces SelectedIndexes with the list that subclasses return for
 * the widget's id; any other widget is ignored.
 */
namespace Hcl.Updater
{
    using System.Collections.Generic;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    internal abstract class HclMultiSelectEditableUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecMultiSelectEditable))
                return;

            ITalretecMultiSelectEditable selectEditable = widget as ITalretecMultiSelectEditable;
            OnEnabledItem(selectEditable);
            selectEditable.SelectedIndexes = OnGetSelectedIndexes(selectEditable.Id);
        }

        protected abstract IList<int> OnGetSelectedIndexes(string id);

        /// <summary>
        /// Runs before the selection is set; does nothing by default.
        /// </summary>
        protected virtual void OnEnabledItem(ITalretecMultiSelectEditable selectEditable)
        {
        }
    }
}
