/*
 * Shows the widget unless the framework's DisableOnlineService or TFOffice option is set.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Tool
{
    class SummaryAnythingUpdater : HclUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Either option alone is enough to hide the widget; it is visible only when both are off.
        /// </summary>
        public bool IsVisible(Widget widget)
        {
            if (true == widget.Engine.Framework.IsOption("DisableOnlineService") || 
                    true == widget.Engine.Framework.IsOption("TFOffice"))
            {
                return false;
            }

            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            // The base runs first, and then the option check overrides its visibility.
            base.OnVisible(widget);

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
