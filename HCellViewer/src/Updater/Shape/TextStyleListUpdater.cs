/*
 * Adapts the shape style list for text. The selected entry is UIHelper's text style index. The
 * list is enabled when no chart form is selected, and for a chart only when chart text is enabled.
 * A missing frame or helper gives index -1 and disables the list.
 */
namespace Hcl.Updater.Shape
{
    internal class TextStyleListUpdater : ShapeStyleListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return -1;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return -1;

            return uIHelper.GetTextStyleIndex();
        }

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
