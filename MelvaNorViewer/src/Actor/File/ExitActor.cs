/*
 * Runs the base exit with FrameManager.isAsyncAllClose set to true and resets it to false
 * afterwards, returning the base result.
 */
using Talretec.Controls;

namespace Hsl.Actor.File
{
    class ExitActor : HslActor
    {
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
			HslApp.FrameManager.isAsyncAllClose = true;

			bool returnValue = base.OnExecute(set);

			HslApp.FrameManager.isAsyncAllClose = false;

			return returnValue;
        }
    }
}
