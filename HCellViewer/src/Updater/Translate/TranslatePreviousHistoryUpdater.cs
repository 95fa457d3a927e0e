/*
 * Enables its command only when the current frame has a layout manager and a translate manager,
 * and the manager reports a previous temp file path that exists on disk.
 */
using HclAppModule;
using System.IO;

namespace Hcl.Updater.Translate
{
    using File = System.IO.File;
    class TranslatePreviousHistoryUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (frame.LayoutManager == null)
                return false;

            var translateManager = frame.FrameProxy.GetTranslateManager();
            if (translateManager == null)
                return false;

            string prevFilePath = translateManager.GetPreviousTempPath();
            // A null or empty path is rejected before the disk is checked, so a missing history
            // file keeps the command disabled.
            if (!string.IsNullOrEmpty(prevFilePath) && File.Exists(prevFilePath))
            {
                return true;
            }

            return false;
        }

    }
}
