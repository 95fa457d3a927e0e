/*
 * Opens a fixed board page through the office bug-board helper and always reports success.
 */
using Talretec.Office.Util;

namespace Hwp.Actor
{
    class BugBoardActor : HwpFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            string nextUrl = "https://gw.example/ekp/scr/board/boardMain?brdId=BB000000000000000000000";
            OfficeUtil.DoBugBoard(HwpApp.ControlEngine, nextUrl);

            return true;
        }
    }
}
