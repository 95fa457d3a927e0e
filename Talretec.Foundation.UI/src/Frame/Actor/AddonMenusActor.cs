/*
 * Same as the add-in actor: Run reports the base result and does no further work.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;

namespace Talretec.Frame.Actor
{
    internal sealed class AddonMenusActor : FrameActor
    {
        #region FrameActor Impl

        public override bool Run(RunEventArgs args)
        {
            if (false == base.Run(args))
                return false;

            return true;
        }
        #endregion //FrameActor Impl
    }
}
