/*
 * Binds the updater to the memo menu action and disables it when the base check fails or the frame
 * is an OLE in-place server.
 */
namespace Hwp.Updater
{
    class ShowMemoButtonUpdater : HwpUpdater
    {
        protected override void OnInitActionId()
        {
            ActionId = Hwp.Dlg.HwpAID.HWPAID_MENUEX_MEMO;
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (HwpApp.FrameManager.CurrentFrame.IsOleInPlaceServer)
                return false;

            return true;
        }
    }
}
