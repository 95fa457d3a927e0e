using System;
using Talretec.Controls.Views;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The automation site of a document frame: the app's frame proxy hands it to the native
    /// frame, and the add-on (plug-in) modules reach the frame window through it.
    /// </summary>
    public class FrameAutomationSite : BrineVo.IFrameAutomationSiteCli, IDisposable
    {
        /// <summary>
        /// The window of the frame; set once the frame window exists.
        /// </summary>
        public FrameWindow FrameWindow { get; set; }

        /// <summary>
        /// Set when the add-on modules' information was modified through this site, so the frame
        /// registers its plug-in modules again.
        /// </summary>
        public bool IsExecutedModifyMethod { get; set; }

        public void Dispose()
        {
            this.FrameWindow = null;
        }
    }
}
