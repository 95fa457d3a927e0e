using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Controls.Manager;

namespace Hcl
{
    /// <summary>
    /// The app's context menus, with the one it opens by number: the sheet tab's (WCID_SHEETTAB).
    /// </summary>
    internal sealed class HclContextMenuManager : OfficeContextMenuManager
    {
        private const int WCID_SHEETTAB = 15;

        public HclContextMenuManager(Engine engine)
            : base(engine)
        {
        }

        protected override void OnInit(IDictionary<int, string> menuMap)
        {
            menuMap.Add(WCID_SHEETTAB, "IDC_SheetTab");
        }
    }
}
