/*
 * Marks the action as showing the launcher through OnIsShowLauncher. On execute it shows the
 * current frame's launcher if one exists, and it always returns true.
 */
using HwpEngineWrapper;

namespace Hwp.Actor
{
    class ShowLauncherActor : HwpActionImplFrameActor
    {
        protected override bool OnIsShowLauncher()
        {
            return true;
        }

        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            if (HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher != null)
            {
                HwpApp.ControlEngine.FrameSite.CurrentFrame.Launcher.Show(null, false);
            }

            return true;
        }
    }
}
