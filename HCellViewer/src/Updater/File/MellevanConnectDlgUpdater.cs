/*
 * Shows the widget only when all three framework options tested in IsVisible are set and collapses
 * it otherwise. OnVisible first runs the inherited visibility update, then overwrites Visibility
 * with this result.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class MellevanConnectDlgUpdater : HclFileUpdater, IOptionalVisibility
    {
        #region IUpdater 멤버
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TFOffice") == false ||
                widget.Engine.Framework.IsOption("LightSize") == false ||
                widget.Engine.Framework.IsOption("TFCloud") == false)
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // If any one option is missing, Collapse replaces whatever visibility the base call
            // assigned.
            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Collapse;
                return;
            }
            widget.Visibility = AttrType.Visibility.Show;
        }

        #endregion IUpdater 멤버
    }
}
