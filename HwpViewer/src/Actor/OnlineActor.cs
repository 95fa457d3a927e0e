/*
 * Opens the online service through the office utility helper and always reports success.
 */
using HwpEngineWrapper;
using Talretec.Office.Util;

namespace Hwp.Actor
{
    class OnlineActor : HwpFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoOnline(HwpApp.ControlEngine);

            return true;
        }
    }
}
