using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Controls.Manager;
using Talretec.Office.Util;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// The control engine of an office app: the plain engine with the office parts (recent
    /// manager, AI manager, context menu manager) in place of the plain ones. An app that sets a
    /// part of its own passes false for it. The log manager is always there: every office app
    /// writes its exception and usability logs through it.
    /// </summary>
    public class OfficeControlEngine : Engine
    {
        /// <summary>
        /// createFramework: the plain framework (an app sets its own OfficeFramework otherwise);
        /// createRecentManager: an OfficeRecentManager; createOfficeAIManager: an
        /// OfficeAIManager; createContextMenuManager: an OfficeContextMenuManager;
        /// activeXMode: the engine runs inside a host window (Owner); createTourManager: the
        /// first-run tour of the AI assistant.
        /// </summary>
        public OfficeControlEngine(bool createFramework = true, bool createRecentManager = true, bool createOfficeAIManager = true, bool createContextMenuManager = true, bool activeXMode = false, bool createTourManager = false)
            : base(createFramework, false, false, true, activeXMode)
        {
            if (createRecentManager)
                this.RecentManager = new OfficeRecentManager();
            if (createOfficeAIManager)
                this.OfficeAIManager = new OfficeAIManager(this);
            if (createContextMenuManager)
            {
                // The plain manager the base made has loaded nothing yet.
                this.ContextMenuManager.Dispose();
                this.ContextMenuManager = new OfficeContextMenuManager(this);
            }
            if (createTourManager)
                this.TourManager = new TourManager(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.TourManager != null)
            {
                this.TourManager.Dispose();
                this.TourManager = null;
            }
            base.Dispose(disposing);
        }
    }
}
