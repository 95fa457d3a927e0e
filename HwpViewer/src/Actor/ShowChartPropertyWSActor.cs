/*
 * Runs the actor named "ChartObjectPropertyDlg" through the app's actor manager and returns its
 * result, instead of opening a workspace directly.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
    class ShowChartPropertyWSActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            return HwpApp.ActorManager.Run("ChartObjectPropertyDlg", null);
        }
    }
}
