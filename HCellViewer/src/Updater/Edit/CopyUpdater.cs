/*
 * Collapses the widget whenever the app runs as a viewer and skips the base logic in that case.
 * Otherwise HclUpdater sets the visibility.
 */
namespace Hcl.Updater.Edit
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class CopyUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            if (HclApp.Instance.IsViewer())
            {
                widget.Visibility = AttrType.Visibility.Collapse;
                return;
            }

            base.OnVisible(widget);
        }

    }
}
