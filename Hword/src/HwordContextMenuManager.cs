/*
 * Adds the default context menu under key 0 before the base Office manager initializes the map.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Office.Controls.Manager;

namespace Hword
{
    public sealed class HwordContextMenuManager : OfficeContextMenuManager
    {
        public HwordContextMenuManager(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// A null map returns without calling base.OnInit; a map already holding key 0 makes Add
        /// throw ArgumentException.
        /// </summary>
        protected override void OnInit(IDictionary<int, string> menuMap)
        {
            if (menuMap == null)
                return;

            menuMap.Add(0, "IDC_Default");
            base.OnInit(menuMap);
        }
    }
}
