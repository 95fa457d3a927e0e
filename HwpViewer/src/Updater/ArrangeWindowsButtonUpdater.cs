/*
 * Enables the button only if the base check passes and the current frame is not an OLE in-place
 * server.
 */
namespace Hwp.Updater
{
    class ArrangeWindowsButtonUpdater : HwpUpdater
    {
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
