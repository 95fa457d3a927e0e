/*
 * Overrides the glow list selection to use the text effect UI index for this ActionId, ignoring
 * the id argument. It returns -1 when the frame or helper is missing.
 */
namespace Hcl.Updater.Shape
{
    internal class TextGlowListUpdater : ShapeGlowListUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return -1;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return -1;

            return uIHelper.GetTextEffectUIIndex(ActionId);
        }
    }
}
