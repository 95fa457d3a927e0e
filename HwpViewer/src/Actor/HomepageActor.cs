/*
 * Opens the homepage through the office utility helper and always reports success.
 */
using HwpEngineWrapper;
using Talretec.Office.Util;

namespace Hwp.Actor
{
    class HomepageActor : HwpFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            OfficeUtil.DoHomepage(HwpApp.ControlEngine);
            return true;
        }
    }
}
