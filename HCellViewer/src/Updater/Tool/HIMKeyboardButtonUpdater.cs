/*
 * Decides the keyboard button's visibility from one framework option. OnVisible asks IsVisible,
 * which reads the TFOffice option from the widget's engine framework, and then sets visibility in
 * both directions.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Tool
{
    /// <summary>
    /// Keyboard button hidden under the TFOffice option. It skips the base OnVisible.
    /// </summary>
    class HIMKeyboardButtonUpdater : HclUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            if (true == widget.Engine.Framework.IsOption("TFOffice"))
            {
                return false;
            }

            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // Both branches assign visibility, so a button collapsed on an earlier pass shows
            // again once the option is off.
            if (false == IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
        }
    }
}
