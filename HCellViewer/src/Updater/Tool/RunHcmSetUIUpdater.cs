/*
 * Collapses the widget when the framework has both the LightSize and TFOffice options set, and
 * shows it otherwise.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    internal class RunHcmSetUIUpdater : HclUpdater
    {
        public bool IsVisible(Widget widget)
        {
            // A null widget counts as not visible.
            if (widget == null)
                return false;

            if (widget.Engine.Framework.IsOption("LightSize") && widget.Engine.Framework.IsOption("TFOffice"))
                return false;

            return true;
        }
        /// <summary>
        /// This override does not call base.OnVisible. A null widget returns with no change.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (widget == null)
                return;

            if (false == IsVisible(widget))
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }
    }
}
