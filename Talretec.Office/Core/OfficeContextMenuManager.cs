using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// The context menu manager of an office app: the apps' managers derive from it, map the
    /// native engines' menu ids to their UX XML menus in OnInit and trim the menus in OnModify.
    /// </summary>
    public class OfficeContextMenuManager : ContextMenuManager
    {
        public OfficeContextMenuManager(Engine engine)
            : base(engine)
        {
        }
    }
}
