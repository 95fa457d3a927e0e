/*
 * A frame actor whose Run adds nothing to the base: it returns false when the base run fails and
 * true otherwise.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Frame.Actor
{
    internal sealed class AddinMenusActor : FrameActor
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
