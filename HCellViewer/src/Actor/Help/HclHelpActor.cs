/*
 * Each actor opens one help-related feature through OfficeUtil with the application's control
 * engine: help, online, homepage, user feedback and a bug board, plus a Q&A dialog shown directly.
 * All of them return true except the feedback actor, which can fail.
 */
using Hcl.Dialog;

using HclAppModule;

using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Office.Util;

namespace Hcl.Actor.Help
{
    class HelpDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoHelp(HclApp.ControlEngine);
            return true;
        }
    }

    class WebQnADlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // ShowDialog blocks until the dialog closes, and the using block disposes the dialog
            // afterwards.
            using (WebQnADlg dlg = new WebQnADlg(Hcl.HclApp.ControlEngine))
            {
                dlg.ShowDialog();
            }

            return true;
        }
    }

    class UserFeedbackDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return false;

            string[] productInfo = helper.GetProductInfo();
            // The fourth entry is passed on, so a null array or one with three or fewer entries
            // stops here with false.
            if (productInfo == null || productInfo.Length <= 3)
                return false;

            OfficeUtil.DoUserFeedback(HclApp.ControlEngine, productInfo[3]);
            return true;
        }
    }

    class OnlineActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoOnline(HclApp.ControlEngine);
            return true;
        }
    }

    class HomepageActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            OfficeUtil.DoHomepage(HclApp.ControlEngine);
            return true;
        }
    }

    class BugBoardActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // A fixed board address is handed to DoBugBoard on every run.
            var url = "https://board.example/boardMain?brdId=BOARD_ID";
            OfficeUtil.DoBugBoard(HclApp.ControlEngine, url);
            return true;
        }
    }
}
