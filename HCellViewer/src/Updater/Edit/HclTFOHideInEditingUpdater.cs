/*
 * An action updater that first runs the inherited visibility update and then calls CheckTFOHide
 * with true on the same widget.
 */
namespace Hcl.Updater.Edit
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class HclTFOHideInEditingUpdater : HclActionUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            HclUpdater.CheckTFOHide(widget, true);
        }
    }
}
