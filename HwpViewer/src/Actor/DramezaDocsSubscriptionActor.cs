/*
 * Opens the path manager's subscription URL through the shell's "open" verb, then shows an info
 * message. Returns false only when no run arguments are given.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hwp.Actor
{
    class DramezaDocsSubscriptionActor : HwpFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }                             

            NativeMethods.ShellExecute(new IntPtr(0), "open", args.Engine.PathManager.DramezaDocsSubscriptionUrl, null, null, ShowCommands.SW_SHOWNORMAL);
            args.Engine.Framework.InfoMessageUsingKey("IDS_DramezaDocsSubscriptionMsg");
            return true;
        }
    }
}
