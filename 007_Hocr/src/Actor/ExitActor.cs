/*
 * Closes the main frame window and reports success.
 */
using Talretec.Controls;

namespace Hocr.Actor
{
    class ExitActor : HocrActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HocrApp.Instance.FrameWindow.Close();

            return true;
        }
    }
}
