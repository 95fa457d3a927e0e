/*
 * Overrides nothing, so the inherited FrameUpdater.Update runs, which does nothing and leaves
 * widgets unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// CloseFloatingPopupUpdater for frame
    /// </summary>
    internal sealed class CloseFloatingPopupUpdater : FrameUpdater
    {
        public CloseFloatingPopupUpdater()
        { }
    }
}
