/*
 * Shows the widget only when all three framework options tested in IsVisible are set, the last
 * being EnableDropbox, and collapses it otherwise. It also collapses a view named IDC_CloudService
 * under the widget's parent in two cases: when the first two options are not both set, or when
 * none of the Dropbox, Google Drive and Yandex Disk enable options is on.
 */
namespace Hcl.Updater.File
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class DropboxDlgUpdater : HclFileUpdater, IOptionalVisibility
    {
        #region IUpdater 멤버
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("TFOffice") == false ||
                widget.Engine.Framework.IsOption("LightSize") == false ||
                widget.Engine.Framework.IsOption("EnableDropbox") == false)
                return false;
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            if (!IsVisible(widget))
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            // Example: with the first two options set, EnableDropbox off and EnableGoogleDrive on,
            // this widget collapses but IDC_CloudService keeps its visibility.
            if (widget.Engine.Framework.IsOption("TFOffice") == false ||
                widget.Engine.Framework.IsOption("LightSize") == false ||
                (widget.Engine.Framework.IsOption("EnableDropbox") == false &&
                widget.Engine.Framework.IsOption("EnableGoogleDrive") == false &&
                widget.Engine.Framework.IsOption("EnableYandexDisk") == false))
            {
                ITalretecView tabview = widget.Parent.Find("IDC_CloudService", false);
                if (tabview != null)
                {
                    tabview.Visibility = AttrType.Visibility.Collapse;
                }
            }
        }

        #endregion IUpdater 멤버
    }
}
