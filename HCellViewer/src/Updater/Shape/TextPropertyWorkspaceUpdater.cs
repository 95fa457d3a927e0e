/*
 * Enables the workspace whenever no chart form is selected (a negative value), and otherwise only
 * when UIHelper reports chart text enabled. A missing frame or helper disables it.
 */
namespace Hcl.Updater.Shape
{
    internal class TextPropertyWorkspaceUpdater : HclUpdater
    {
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
