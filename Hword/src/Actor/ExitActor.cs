/*
 * Closes every frame by posting the work to the WPF dispatcher at normal priority, so OnRun
 * returns true before any frame has closed.
 */
using Talretec.Controls;
using HwordAppModule;
using System.Windows;
using System.Windows.Threading;

namespace Hword.Actor
{
    class ExitActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                            DispatcherPriority.Normal,
                            new System.Action(() =>
                            {
                                // isAsyncAllClose is raised only for the duration of CloseAllFrame
                                // and is lowered as soon as it returns.
                                HwordApp.FrameManager.isAsyncAllClose = true;
                                HwordFrame.Instance.CloseAllFrame();
                                HwordApp.FrameManager.isAsyncAllClose = false;
                            }
                            )
                            );
            return true;
        }
    }
}
