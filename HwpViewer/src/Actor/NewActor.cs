
/*
 * Opens a new frame: the current frame window's state is recorded under the "Frame" key first, and
 * true is returned only when CreateFrame yields a frame.
 */
using Talretec.Controls;

using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.Actor
{
    class NewActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            HwpApp.ControlEngine.RecentManager.SetFrameState("Frame", HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindow.WindowState);
            return ((HwpBaseFrameManager<HwpViewerFrame>.Instance.CreateFrame(true, true) != null) ? true : false);
        }
    }
}
