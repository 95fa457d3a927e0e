/*
 * Closes the current frame's document through a call queued on the WPF dispatcher at Normal
 * priority.
 */
using Talretec.Controls;


using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using System.Windows;
using BriraTor;

namespace Hwp.Actor
{
    class CloseDocumentActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            // 현재 문서를 닫는다.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.CloseDocument();
            }), System.Windows.Threading.DispatcherPriority.Normal, null);

            // True is returned before the queued close runs, whatever its outcome.
            return true;
        }
    }
}
