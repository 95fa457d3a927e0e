/*
 * Passes null, 0 and true to the file manager's OpenDocument and returns its result.
 */
using Talretec.Controls;

namespace Hcl.Actor.File
{
    internal class RecentFileActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            return HclFileManager.Instance.OpenDocument(null, 0, true);
        }
    }
}
