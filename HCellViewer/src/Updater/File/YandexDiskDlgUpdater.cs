/*
 * Shows the widget only when all three framework options tested in IsVisible are set, the last
 * being EnableYandexDisk, and collapses it otherwise. OnVisible applies that test after the
 * inherited visibility update.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class YandexDiskDlgUpdater : HclFileUpdater, IOptionalVisibility
    {
        #region IUpdater 멤버
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TFOffice") == false ||
                widget.Engine.Framework.IsOption("LightSize") == false ||
                widget.Engine.Framework.IsOption("EnableYandexDisk") == false)
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // One missing option is enough to collapse, and the result replaces whatever
            // visibility base.OnVisible set.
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
