/*
 * Opens application help through the shared help utility and always reports success.
 */
using Talretec.Controls;

namespace Hocr.Actor
{
    class HelpDlgActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HelpUtil.DoHelp(HocrApp.ControlEngine, null, null);
            return true;
        }
    }

}
