/*
 * Enables the command exactly when the base updater does, adding no condition.
 */
using static Hwp.Dlg.HwpDef;

namespace Hwp.Updater
{
    class MoveToAISettingsUpdater : HwpUpdater
    {
        protected override bool OnIsEnabled()
        {
            if(!base.OnIsEnabled())
                return false;

            return true;
        }
    }
}
