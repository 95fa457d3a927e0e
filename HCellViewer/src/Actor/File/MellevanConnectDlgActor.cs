/*
 * Runs two product ID checks through a certification proxy. If the first returns false or the
 * second returns true, it stops there; otherwise it runs the Exit actor. The proxy is disposed on
 * every path, and the run always returns false.
 */
using BrineVo;
using Hcl.Dialog;
using Talretec.Controls;

namespace Hcl.Actor.File
{
    internal class MellevanConnectDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // 제품 인증 Dialog
            TalretecCertificationProxy proxy = new TalretecCertificationProxy();

            if (proxy.InvalidateProductID() == false)
            {
                proxy.Dispose();
                return false;
            }

            if (proxy.ValidateProductID())
            {
                proxy.Dispose();
                return false;
            }

            proxy.Dispose();

            HclApp.ControlEngine.ActorManager.Run("Exit", null);
            return false;
        }
    }
}
