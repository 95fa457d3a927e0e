/*
 * A checkable updater that, after the inherited visibility update, also runs CheckTFOHide with
 * true on the widget.
 */
namespace Hcl.Updater.Edit
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    class ToggleEditCompatibleHangulUpdater : HclCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            HclUpdater.CheckTFOHide(widget, true);
        }
    }
}
