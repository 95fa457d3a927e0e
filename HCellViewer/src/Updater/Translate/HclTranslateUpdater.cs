/*
 * Gates translation widgets on a chain of checks: the base updater must allow it, a current frame
 * and its translate manager must exist, and the manager must report a usable network state.
 * Several translate updaters derive from this class and inherit the check.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class HclTranslateUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            HclAppModule.TranslateManager translate = frame.FrameProxy.GetTranslateManager();
            if (translate == null)
            {
                return false;
            }
            // A missing frame or manager has already returned false, so this result decides the
            // remaining case.
            if (translate.CheckTranslateNetworkState())
            {
                return true;
            }
            return false;
        }
    }
}
