/*
 * Opens the homepage through OfficeUtil with the shared control engine, always returning true.
 */
using Talretec.Controls;
using Talretec.Office.Util;

namespace Hword.Actor
{
    class HomepageActor : HwordFrameActor
    {

        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoHomepage(HwordApp.ControlEngine);
            return true;
        }
    }
}
