/*
 * Toggles the netffice session. If a session is found for the drive URL, it asks for confirmation
 * and logs out; otherwise it logs in and refreshes the frame. Returns false only when the proxy is
 * unusable or its protocol module fails to initialise.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hwp.Actor
{
    class LogInNetfficeActor : HwpFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            var netfficeUtil = new BrineVo.NetfficeUtilProxy();
            if (!netfficeUtil.IsUsable())
            {
                return false;
            }                             

            if (!netfficeUtil.InitProtocolModule())
            {
                return false;
            }
            
            if(netfficeUtil.FindSessionByNetfficeDriveUrl())
            {
                string log_out_Msg = HwpApp.ControlEngine.StringManager.GetString("IDS_LogoutMsg");
                string name = HwpApp.ControlEngine.StringManager.AppName;
                // Only OK proceeds. Outside service frame mode the space-config logout runs first,
                // and the netffice logout follows in either mode.
                if(HwpApp.ControlEngine.Framework.WarningMessage(log_out_Msg, name, Talretec.Controls.Framework.MB_OKCANCEL) == Talretec.Controls.Framework.IDOK)
                {
                    if (!HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsServiceFrameMode())
                    {
                        TalretecSpaceConfigUtil.Logout(HwpApp.ControlEngine);
                    }
                    NetfficeUtil.Logout(HwpApp.ControlEngine);
                }
            }
            else
            {
                // After a successful login the current frame is updated with flag 4096 at Send
                // priority.
                if (NetfficeUtil.Login(HwpApp.ControlEngine, true))
                {
                    HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.Update(4096, Talretec.Controls.Views.FrameWindow.UpdatePriority.Send);
                }
            }

            return true;
        }
    }
}
