/*
 * Enables the four window-arrangement commands only when the base updater enables them and the
 * current frame is not an OLE in-place server.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using HclAppModule;

namespace Hcl.Updater.View
{
    class ArrangeWindowsHorizUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            // The base check runs first, so the frame manager's current frame is only read once
            // the base has allowed the command.
            return !HclApp.FrameManager.CurrentFrame.IsOleInPlaceServer;
        }
    }

    class ArrangeWindowsVertUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return !HclApp.FrameManager.CurrentFrame.IsOleInPlaceServer;
        }
    }

    class ArrangeWindowsCascadeUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return !HclApp.FrameManager.CurrentFrame.IsOleInPlaceServer;
        }
    }

    class ArrangeWindowsIconUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            return !HclApp.FrameManager.CurrentFrame.IsOleInPlaceServer;
        }
    }

}
