/*
 * Supplies the line tab with the text pen brush type by passing true to GetTextBrushType, where
 * the fill tab passes false. It returns -1 when the frame or helper is missing.
 */
namespace Hcl.Updater.Shape
{
    internal class TextOutlineTabUpdater : LineTabUpdater
    {
        protected override int GetPenBrushType()
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return -1;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return -1;

            return uIHelper.GetTextBrushType(true);
        }
    }
}
