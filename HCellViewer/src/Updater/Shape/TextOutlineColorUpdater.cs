/*
 * A color button tied to the PEN_COLOR_TEXT property. It is enabled when no chart form is selected
 * (a negative value), otherwise only if UIHelper reports chart text enabled, and it is disabled
 * when the frame or helper is missing.
 */
namespace Hcl.Updater.Shape
{
    internal class TextOutlineColorUpdater : ColorButtonUpdater
    {
        public TextOutlineColorUpdater()
            : base(HclAppProperty.Key.PEN_COLOR_TEXT) { }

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
