/*
 * Selects the list entry given by UIHelper's text thickness index, ignoring the id argument, and
 * returns -1 when the frame or helper is missing.
 */
namespace Hcl.Updater.Shape
{
    internal class TextPenWidthStyleListUpdater : HclSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return -1;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return -1;

            return uIHelper.GetTextThicknessIndex();
        }
    }
}
