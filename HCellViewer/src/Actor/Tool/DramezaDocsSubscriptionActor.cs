/*
 * Opens the subscription URL from the path manager with the shell's default handler and then shows
 * an informational message; null args return false.
 */
using System;
using Hcl;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using BriraTor;

namespace Hcl.Actor.Tool
{
    class DramezaDocsSubscriptionActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (null == args)
                return false;

            NativeMethods.ShellExecute(new IntPtr(0), 
                "open", args.Engine.PathManager.DramezaDocsSubscriptionUrl, null, null, ShowCommands.SW_SHOWNORMAL);

            args.Engine.Framework.InfoMessageUsingKey("IDS_DramezaDocsSubscriptionMsg");

            return true;
        }
    }
}
