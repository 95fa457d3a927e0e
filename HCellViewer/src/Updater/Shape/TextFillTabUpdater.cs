/*
 * Supplies the fill tab with the text brush type from UIHelper by passing false to
 * GetTextBrushType, where the outline tab passes true. It returns -1 when the frame or helper is
 * missing.
 */
namespace Hcl.Updater.Shape
{
    internal class TextFillTabUpdater : FillTabUpdater
    {
        protected override int GetBrushType()
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return -1;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return -1;

            return uIHelper.GetTextBrushType(false);
        }
    }
}
