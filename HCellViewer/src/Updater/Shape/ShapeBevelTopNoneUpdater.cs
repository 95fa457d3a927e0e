/*
 * Extends the shape-effect none updater. After the base update runs, a Button widget is enabled
 * only when UIHelper says bevel is supported, and other widget kinds get just the base behaviour.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeBevelTopNoneUpdater : ShapeEffectNoneUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // The base update runs first, so the enabled state set below is applied after whatever
            // it does.
            base.OnUpdate(widget, flag);

            if (widget is Talretec.Controls.Widgets.Button)
            {
                HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
                if (frame == null)
                    return;
                HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
                if (uIHelper == null)
                    return;

                if (!uIHelper.IsSupportedBevel())
                {
                    (widget as Talretec.Controls.Widgets.Button).IsEnabled = false;
                    return;
                }
                else
                {
                    (widget as Talretec.Controls.Widgets.Button).IsEnabled = true;
                }
            }
        }
    }
}
