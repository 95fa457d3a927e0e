/*
 * Exits the application: the current frame's launcher, if any, closes at once, and the exit is
 * queued on the dispatcher, so OnExecute returns true before it runs.
 */
using System.Windows.Threading;

using Talretec.Controls;


using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using System.Windows;
using BriraTor;

namespace Hwp.Actor
{
    class ExitActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            if (HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
            {
                HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Close();
            }


            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // isAsyncAllClose is true only while Exit runs and is reset after it.
                HwpApp.FrameManager.isAsyncAllClose = true;
                HwpApp.Instance.Exit();
                HwpApp.FrameManager.isAsyncAllClose = false;
            }), DispatcherPriority.Normal, null);

            return true;
        }
    }
}
