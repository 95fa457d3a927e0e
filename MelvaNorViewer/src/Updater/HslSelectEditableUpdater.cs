/*
 * For single-select widgets, runs the OnInit hook and then sets SelectedIndex from
 * OnGetSelectedIndex, keyed by the widget's Id. Other widgets are left unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater
{
    internal abstract class HslSelectEditableUpdater : HslUpdater
    {
        protected abstract int OnGetSelectedIndex(string id);

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is ITalretecSelectEditable))
            {
                return;
            }

            OnInit(widget);

            var selectEditable = widget as ITalretecSelectEditable;
            selectEditable.SelectedIndex = OnGetSelectedIndex(selectEditable.Id);
        }

        /// <summary>
        /// Empty hook that runs before the selected index is assigned.
        /// </summary>
        protected virtual void OnInit(Widget widget)
        {

        }
    }
}
