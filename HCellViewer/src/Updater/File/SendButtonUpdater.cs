/*
 * Collapses the widget when the DisableOnlineService framework option is set and shows it
 * otherwise. This runs after the inherited visibility update.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class SendButtonUpdater : HclFileUpdater, IOptionalVisibility
    {
        #region IUpdater 멤버
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // This result overwrites whatever visibility base.OnVisible assigned, so the option
            // alone decides whether the widget shows.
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
