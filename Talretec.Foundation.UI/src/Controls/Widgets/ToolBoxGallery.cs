/*
 * Lays out a gallery of item widgets in a UniformGrid that is created on first use. Each added
 * item is kept in Children, and its native element goes into the grid in the same order. ColCount
 * and RowCount go straight to the grid. The size and alignment properties only take effect when
 * Reset is called after the items are added. Find, Update and Dispose all pass through the same
 * item list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A toolbox gallery: its items (buttons) laid out in ColCount columns and RowCount rows,
    /// all of one item size.
    /// </summary>
    public class ToolBoxGallery : Widget
    {
        private UniformGrid impl;
        private readonly List<View> children = new List<View>();
        private int colCount;
        private int rowCount;
        private bool disposed;

        public ToolBoxGallery(Engine engine)
            : base(engine)
        {
        }

        public List<View> Children
        {
            get { return this.children; }
        }

        public int ColCount
        {
            get { return this.colCount; }
            // The count is stored and also pushed to the grid; a value of 0 lets the UniformGrid
            // work the column count out from the number of items.
            set { this.colCount = value; GetImpl().Columns = value; }
        }

        public int RowCount
        {
            get { return this.rowCount; }
            set { this.rowCount = value; GetImpl().Rows = value; }
        }

        public ListItemStyle Style { get; set; }

        public ItemSizeStyle ItemSizeStyle { get; set; }

        /// <summary>
        /// The size of each item; an empty side follows ItemSizeStyle.
        /// </summary>
        public Size ItemSize { get; set; }

        public ItemsAlignType ItemsAlign { get; set; }

        /// <summary>
        /// A null item is ignored; otherwise the item gets this gallery as its parent and its
        /// native element is appended to the grid.
        /// </summary>
        public void Add(Widget item)
        {
            if (item == null) return;
            item.Parent = this;
            this.children.Add(item);
            GetImpl().Children.Add(item.GetNativeImpl());
        }

        /// <summary>
        /// Applies the item size and alignment to every item added.
        /// </summary>
        public void Reset()
        {
            // The fallback side is 24 for Small, 40 for Middle, 56 for Large and 32 for anything
            // else. With Middle and an ItemSize of 0 by 48, every item becomes 40 wide and 48
            // high.
            double side = this.ItemSizeStyle == ItemSizeStyle.Small ? 24 : this.ItemSizeStyle == ItemSizeStyle.Middle ? 40 : this.ItemSizeStyle == ItemSizeStyle.Large ? 56 : 32;
            foreach (View item in this.children)
            {
                FrameworkElement element = item.GetNativeImpl();
                element.Width = this.ItemSize.Width > 0 ? this.ItemSize.Width : side;
                element.Height = this.ItemSize.Height > 0 ? this.ItemSize.Height : side;
            }
            // Right maps to Right and Fill maps to Stretch; every other value aligns the grid to
            // the left.
            GetImpl().HorizontalAlignment = this.ItemsAlign == ItemsAlignType.Right ? HorizontalAlignment.Right
                : this.ItemsAlign == ItemsAlignType.Fill ? HorizontalAlignment.Stretch : HorizontalAlignment.Left;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            foreach (View item in this.children)
            {
                // Each item's own id is checked before its descendants, so a direct item wins over
                // a deeper match in an earlier item.
                if (item.Id == id) return item;
                if (descendant)
                {
                    ITalretecView found = item.Find(id, true);
                    if (found != null) return found;
                }
            }
            return null;
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            // The loop walks a copy, so an item that changes the list during its update does not
            // break the loop.
            foreach (View item in this.children.ToArray())
            {
                item.Update(flag);
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                // The grid is emptied before the items are disposed, and the disposed flag makes a
                // second call do nothing.
                if (this.impl != null) this.impl.Children.Clear();
                foreach (View item in this.children) item.Dispose();
                this.children.Clear();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private UniformGrid GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new UniformGrid();
            }
            return this.impl;
        }
    }
}
