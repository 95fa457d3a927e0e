using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Widgets
{
    /// <summary>
    /// Drop-down list of the workbook's defined names (the paste-name button); choosing a name
    /// runs the list's command.
    /// </summary>
    public class DefinedNameList : List
    {
        public DefinedNameList(Engine engine, DataSource dataSource = null)
            : base(engine, dataSource)
        {
        }

        /// <summary>
        /// Replaces the items with the given names, in their order.
        /// </summary>
        public void SetDefinedNameList(List<string> names)
        {
            RemoveAll();
            if (names == null)
            {
                return;
            }

            foreach (string name in names)
            {
                AddItem(new Data(name));
            }
        }

        public int GetListCount()
        {
            return this.Count;
        }

        /// <summary>
        /// The nearest view of type T that holds this list.
        /// </summary>
        public T FindAncestor<T>() where T : class
        {
            return Talretec.Controls.Views.Util.FindAncestor<T>(this);
        }
    }
}
