/*
 * Opens help through HelpUtil with the app's control engine when the actor runs, always reporting
 * success.
 */
using Talretec.Controls;
using System.Windows.Forms;

namespace TalretecFinder.Actor
{
    class HelpDlgActor : TalretecFinderActor
    {
        #region Methods

        protected override bool OnRun(RunEventArgs args)
        {
            HelpUtil.DoHelp(TalretecFinderApp.ControlEngine, null, null);
            return true;
        }

        #endregion
    }
}
