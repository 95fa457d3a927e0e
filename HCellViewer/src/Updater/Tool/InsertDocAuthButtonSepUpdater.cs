/*
 * Shows the widget only while the framework's DocAuthEnabled option is on and collapses it
 * otherwise.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Tool
{
    internal class InsertDocAuthButtonSepUpdater : HclUpdater, IOptionalVisibility
    {
        public bool IsVisible(Widget widget)
        {
            if (true == widget.Engine.Framework.IsOption("DocAuthEnabled"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Base OnVisible is not called, so visibility depends on the option alone.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            if (true == IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }
        }
    }
}
