/*
 * Mirrors whether the current frame reports this updater's ActionId as checked, showing it on
 * either a checkable widget or a select-editable one.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Picture
{
    internal class ArtEffectNoneUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {

            // A checkable widget gets the flag directly. A select-editable widget selects item 0
            // when checked and -1 otherwise. Any other widget type is left untouched.
            if (widget as ITalretecCheckable != null)
            {
                (widget as ITalretecCheckable).IsChecked = OnIsChecked();
            }
            else if (widget as ITalretecSelectEditable != null)
            {
                ITalretecSelectEditable selectableItem = widget as ITalretecSelectEditable;
                if (OnIsChecked())
                {
                    selectableItem.SelectedIndex = 0;
                }
                else
                {
                    selectableItem.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Returns false when HclApp has no current frame, so widgets show unchecked or unselected
        /// until one exists.
        /// </summary>
        protected virtual bool OnIsChecked()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;

            return frame.IsCheckedAction(ActionId);
        }
    }
}
