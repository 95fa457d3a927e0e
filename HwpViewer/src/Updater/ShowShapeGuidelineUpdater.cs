/*
 * Binds this updater to the shape guideline action; behaviour otherwise is inherited.
 */
namespace Hwp.Updater
{
    class ShowShapeGuidelineUpdater : HwpUpdater
    {
        protected override void OnInitActionId()
        {
            ActionId = Hwp.Dlg.HwpAID.HWPAID_SHAPE_SHOW_GUIDELINE;
        }
    }
}
