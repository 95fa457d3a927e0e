/*
 * A color button tied to the BRUSH_COLOR_TEXT property. It is enabled whenever no chart form is
 * selected (a negative value), otherwise only when UIHelper reports chart text enabled, and it is
 * disabled when the frame or helper is missing.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeTextFillColorUpdater : ColorButtonUpdater
    {
        public ShapeTextFillColorUpdater()
            : base(HclAppProperty.Key.BRUSH_COLOR_TEXT) { }

        protected override bool OnIsEnabled()
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return false;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return false;

            if (uIHelper.GetSelectedChartForm() < 0)
                return true;
            else
                return uIHelper.IsChartTextEnable();
        }
    }
}
