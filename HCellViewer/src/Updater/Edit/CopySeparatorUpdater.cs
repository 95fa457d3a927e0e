/*
 * In viewer mode the widget is collapsed and the base visibility logic is skipped. Otherwise the
 * HclUpdater visibility logic decides.
 */
namespace Hcl.Updater.Edit
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class CopySeparatorUpdater : HclUpdater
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
