/*
 * Inherits FrameUpdater.Update unchanged, so updating a widget through this class has no effect.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// MoveFloatingPopupUpdateder for Frame
    /// </summary>
    internal sealed class MoveFloatingPopupUpdater : FrameUpdater
    {
        public MoveFloatingPopupUpdater()
        { }
    }
}
