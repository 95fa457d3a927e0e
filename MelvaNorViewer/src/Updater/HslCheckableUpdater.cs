/*
 * Pushes a checked state onto checkable widgets and menu items. The state comes from OnIsChecked.
 * By default that asks the current frame whether ActionId is checked, and subclasses override it
 * to compute the state from other sources.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater
{
    internal class HslCheckableUpdater : HslUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Checks and radios are ITalretecCheckable; toggle buttons and menu items carry their
            // checked state on MenuItemBase.
            if (widget is ITalretecCheckable)
                (widget as ITalretecCheckable).IsChecked = OnIsChecked();
            else if (widget is MenuItemBase)
                (widget as MenuItemBase).IsChecked = OnIsChecked();
        }

        /// <summary>
        /// With no current frame this returns false, so bound widgets show unchecked while no
        /// document frame is active.
        /// </summary>
        protected virtual bool OnIsChecked()
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            return hslFrame.IsCheckedAction(ActionId);
        }
    }
}
