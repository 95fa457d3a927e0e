/*
 * Exits the application and returns the result of that exit call.
 */
using Talretec.Controls;

namespace Hcl.Actor.File
{
    internal class ExitActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return HclApp.Instance.Exit();
        }
    }
}
