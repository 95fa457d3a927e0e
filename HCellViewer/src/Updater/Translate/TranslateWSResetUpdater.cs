/*
 * Decides whether the translate reset command is enabled, returning false at the first missing
 * piece: base enablement, a current frame, the result panel, a layout manager, a translate manager
 * or any translated item.
 */
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class TranslateWSResetUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }
            if (HclApp.FrameManager.CurrentFrame == null)
            {
                return false;
            }
            // The reset is disabled unless the result panel exists in the current workspace.
            Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_RESULT_LINEAR", true) as Linear;
            if (linear == null)
            {
                return false;
            }
            // The frame is read again from HclApp.Instance.Current rather than reused from the
            // FrameManager check, so both sources must be non-null.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (frame.LayoutManager == null)
            {
                return false;
            }

            HclAppModule.TranslateManager translateManager = frame.FrameProxy.GetTranslateManager();
            if (translateManager == null)
            {
                return false;
            }

            // Nothing to reset while there are no translated items.
            if (translateManager.GetTranslateItemsSize() == 0)
            {
                return false;
            }

            // Reached only when every check above has passed.
            return true;
        }
    }
}
