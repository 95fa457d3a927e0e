using System;
using HclAppModule;
using Hcl.Native;
using Hcl.Workspace;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Widgets
{
    /// <summary>
    /// One area list of the pivot workspace (row, column, page or data fields). Each item is a
    /// field name holding the field's index; fieldIndex follows the selected item.
    /// </summary>
    internal class PivotList : List
    {
        /// <summary>
        /// Field index of the selected item, -1 while none is selected.
        /// PivotTableWS.DATA_FIELD_INDEX marks the data entry.
        /// </summary>
        public int fieldIndex = -1;

        private PivotListImpl.PivotListType listType;

        public PivotList(Engine engine, DataSource dataSource = null)
            : base(engine, dataSource)
        {
            this.Commanding += PivotList_Commanding;
        }

        /// <summary>
        /// The area this list shows.
        /// </summary>
        public PivotListImpl.PivotListType ListType
        {
            get { return this.listType; }
        }

        /// <summary>
        /// Sets the area the list shows and starts it empty; the workspace fills it from the
        /// document's pivot layout manager (PivotTableWS.UpdateAreaField).
        /// </summary>
        public void InitPivotList(CHclPivotLayoutMgrProxy layoutMgr, PivotListImpl.PivotListType listType, PivotTableWS workspace)
        {
            this.listType = listType;
            RemoveAllItem();
        }

        /// <summary>
        /// Adds a field by its caption and index.
        /// </summary>
        public void AddItem(string caption, int index)
        {
            AddItem(new Data(caption, null, index));
        }

        /// <summary>
        /// Empties the list and clears the selected field.
        /// </summary>
        public void RemoveAllItem()
        {
            RemoveAll();
            this.fieldIndex = -1;
        }

        private void PivotList_Commanding(object sender, EventArgs e)
        {
            Data selected = this.SelectedItem;
            this.fieldIndex = (selected != null && selected.Tag is int) ? (int)selected.Tag : -1;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                this.Commanding -= PivotList_Commanding;
            }

            base.Dispose(disposing);
        }
    }
}
