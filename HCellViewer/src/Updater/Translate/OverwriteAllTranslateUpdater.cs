/*
 * Enables the overwrite-all command under the same conditions as insert-all: the frame needs a
 * layout manager and a translate manager in state 5 with at least one translated item.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class OverwriteAllTranslateUpdater : HclUpdater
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

            if (frame.LayoutManager == null)
            {
                return false;
            }
            HclAppModule.TranslateManager translate = frame.FrameProxy.GetTranslateManager();
            if (translate == null)
            {
                return false;
            }
            // Both conditions must hold, so state 5 with zero items still disables the command.
            if (translate.GetTranslateState() != 5 || translate.GetTranslateItemsSize() == 0)
            {
                return false;
            }
            return true;
        }
    }
}
