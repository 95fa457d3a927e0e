using Talretec.Office.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The control engine of an app that runs its parameter-set dialogs through its own
    /// OfficeFramework (given here instead of the plain one). The flags are those of
    /// OfficeControlEngine after createFramework.
    /// </summary>
    public class OfficeDlgControlEngine : OfficeControlEngine
    {
        public OfficeDlgControlEngine(OfficeFramework framework, bool createRecentManager = true, bool createOfficeAIManager = true, bool createContextMenuManager = true, bool activeXMode = false, bool createTourManager = false)
            : base(false, createRecentManager, createOfficeAIManager, createContextMenuManager, activeXMode, createTourManager)
        {
            this.Framework = framework;
        }
    }
}
