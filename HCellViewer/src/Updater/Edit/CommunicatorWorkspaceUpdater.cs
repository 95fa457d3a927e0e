/*
 * Collapses the widget when either of two framework options is set and shows it otherwise.
 * IsVisible holds the test, exposed through IOptionalVisibility, and OnVisible applies it.
 */
namespace Hcl.Updater.Edit
{
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    class CommunicatorWorkspaceUpdater : HclUpdater, IOptionalVisibility
    {
        #region IUpdater 멤버
        public bool IsVisible(Widget widget)
        {
            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            if (widget.Engine.Framework.IsOption("TFOffice"))
                return false;

            return true;
        }

        /// <summary>
        /// base.OnVisible is never called here, so the two options alone decide the widget's
        /// visibility.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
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
