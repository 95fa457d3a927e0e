/*
 * For multi-select widgets, runs the OnEnabledItem hook and then sets the selected indexes from
 * OnGetSelectedIndexes, keyed by the widget's Id. Widgets of any other kind are ignored.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Collections.Generic;

namespace Hsl.Updater
{
    internal abstract class HslMultiSelectEditableUpdater : HslUpdater
    {
        protected abstract IList<int> OnGetSelectedIndexes(string id);

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecMultiSelectEditable))
            {
                return;
            }

            var selectEditable = widget as ITalretecMultiSelectEditable;
            OnEnabledItem(selectEditable);
            selectEditable.SelectedIndexes = OnGetSelectedIndexes(selectEditable.Id);
        }

        /// <summary>
        /// Empty hook called before the selected indexes are assigned.
        /// </summary>
        protected virtual void OnEnabledItem(ITalretecMultiSelectEditable selectEditable)
        {

        }
    }
}
