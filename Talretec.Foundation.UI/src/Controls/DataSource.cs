/*
 * Keeps the items of a list-like control in a private list that is filled from XmlText when the
 * Items property is first read. Each item placed in it gets a back-reference, its position and one
 * more reference count. Every change raises CollectionChanged, with a Reset for Clear and Sort,
 * and items that leave through RemoveAt or Clear are disposed after the event. The source itself
 * is reference counted: Dispose releases the items only once RefCount falls to zero. Tile images
 * are cut on request from the ImageSource strip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media.Imaging;
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// The items of a list, combo or gallery. A DataSource of the UX XML keeps only its XML until
    /// the items are first needed; its images are tiles of ItemWidth x ItemHeight cut from the
    /// strip named by ImageSource.
    /// </summary>
    public class DataSource : ITalretecDataSource, IEnumerable<Data>, IDisposable
    {
        private readonly List<Data> items = new List<Data>();
        private bool isChildrenLoaded;
        private bool disposed;

        public DataSource(Engine engine)
        {
            this.Engine = engine;
        }

        public Engine Engine { get; private set; }

        public string Name { get; set; }

        public string ImageSource { get; set; }

        public int ItemWidth { get; set; }

        public int ItemHeight { get; set; }

        /// <summary>
        /// How many holders share this source; each Dispose lowers it, and the items are released
        /// when it reaches zero.
        /// </summary>
        public int RefCount { get; set; }

        /// <summary>
        /// The DataSource element; its children become the items on first use.
        /// </summary>
        public string XmlText { get; set; }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        private List<Data> Items
        {
            get
            {
                // The flag is set before the load, so any access to Items while the children are
                // loading returns the list instead of loading again. With no XmlText or FrameSite,
                // the source stays empty and no load is tried later.
                if (!this.isChildrenLoaded)
                {
                    this.isChildrenLoaded = true;
                    if (!string.IsNullOrEmpty(this.XmlText) && this.Engine != null && this.Engine.FrameSite != null)
                        this.Engine.FrameSite.LoadDataSourceChildren(this.XmlText, this);
                }
                return this.items;
            }
        }

        public int Count
        {
            get { return this.Items.Count; }
        }

        public Data this[int index]
        {
            get { return this.Items[index]; }
            set
            {
                Data old = this.Items[index];
                Attach(value, index);
                // The read above has already loaded the list, so the field is used directly.
                this.items[index] = value;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index));
            }
        }

        ITalretecData ITalretecItems.this[int index]
        {
            get { return this[index]; }
            // A value that is not a Data throws InvalidCastException here, while the lookups below
            // use as and so treat it like null.
            set { this[index] = (Data)value; }
        }

        public Data GetAt(int index)
        {
            return this.Items[index];
        }

        /// <summary>
        /// The first item whose Tag equals the tag; null when none has it.
        /// </summary>
        public Data GetData(object tag)
        {
            foreach (Data data in this.Items)
            {
                if (Equals(data.Tag, tag))
                    return data;
            }
            return null;
        }

        public void Add(Data data)
        {
            Insert(this.Items.Count, data);
        }

        public void Add(string caption)
        {
            Add(new Data(caption));
        }

        void ITalretecItems.Add(ITalretecData value)
        {
            Add((Data)value);
        }

        public void Insert(int index, Data data)
        {
            Attach(data, index);
            this.Items.Insert(index, data);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, data, index));
        }

        void ITalretecItems.Insert(int index, ITalretecData value)
        {
            Insert(index, (Data)value);
        }

        public int IndexOf(Data data)
        {
            return this.Items.IndexOf(data);
        }

        int ITalretecItems.IndexOf(ITalretecData value)
        {
            // Attach dereferences every item it places, so no null is ever stored and a failed
            // cast yields -1.
            return IndexOf(value as Data);
        }

        public bool Contain(Data data)
        {
            return this.Items.Contains(data);
        }

        bool ITalretecItems.Contain(ITalretecData value)
        {
            return Contain(value as Data);
        }

        public void Remove(Data data)
        {
            int index = this.Items.IndexOf(data);
            // An item that is not in the list is ignored.
            if (index >= 0)
                RemoveAt(index);
        }

        void ITalretecItems.Remove(ITalretecData value)
        {
            Remove(value as Data);
        }

        public void RemoveAt(int index)
        {
            Data data = this.Items[index];
            // The item is taken out before the event and disposed after it, so handlers still see
            // it intact.
            this.items.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, data, index));
            data.Dispose();
        }

        public void Clear()
        {
            // The copy keeps the items to dispose once the list is empty and the Reset has been
            // raised.
            List<Data> removed = new List<Data>(this.Items);
            this.items.Clear();
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            foreach (Data data in removed)
                data.Dispose();
        }

        /// <summary>
        /// Sorts the items by caption in the current culture's order.
        /// </summary>
        public void SortByCaption(bool ascending)
        {
            Sort(Comparer<Data>.Create((a, b) =>
            {
                int result = string.Compare(a.Caption, b.Caption, StringComparison.CurrentCulture);
                // Negating the comparison reverses the order for a descending sort.
                return ascending ? result : -result;
            }));
        }

        /// <summary>
        /// Sorts the items in the comparer's order; the views showing the source are reset.
        /// </summary>
        public void Sort(IComparer<Data> comparer)
        {
            this.Items.Sort(comparer);
            // Sorting moves items, so each DataSourceIndex is rewritten to its new position.
            for (int i = 0; i < this.items.Count; i++)
                this.items[i].DataSourceIndex = i;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// The index-th tile of the ImageSource strip; null when the source has no strip.
        /// </summary>
        public Image GetImage(int index)
        {
            // Zero or negative tile sizes would break the division below, so they give null, as
            // does a negative index.
            if (string.IsNullOrEmpty(this.ImageSource) || this.ItemWidth <= 0 || this.ItemHeight <= 0 || index < 0)
                return null;

            Image strip = this.Engine.ImageManager.GetImage(this.ImageSource);
            BitmapSource bitmap = strip == null ? null : strip.Source as BitmapSource;
            if (bitmap == null)
                return null;

            // Example: a strip 160 pixels wide with ItemWidth 32 has 5 columns, so index 7 sits at
            // column 2, row 1, with x = 64 and y = ItemHeight. A strip narrower than one tile
            // still counts as one column.
            int columns = Math.Max(1, bitmap.PixelWidth / this.ItemWidth);
            int x = (index % columns) * this.ItemWidth;
            int y = (index / columns) * this.ItemHeight;
            // A tile that would reach past the strip's right or bottom edge gives null.
            if (x + this.ItemWidth > bitmap.PixelWidth || y + this.ItemHeight > bitmap.PixelHeight)
                return null;

            CroppedBitmap tile = new CroppedBitmap(bitmap, new Int32Rect(x, y, this.ItemWidth, this.ItemHeight));
            // Freezing makes the tile unchangeable, so WPF can share it across threads and skip
            // change tracking.
            tile.Freeze();
            return new Image(this.Engine, tile);
        }

        public IEnumerator<Data> GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Attach(Data data, int index)
        {
            data.DataSource = this;
            data.DataSourceIndex = index;
            // Each placement adds one to the item's own RefCount.
            ++data.RefCount;
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // With no subscribers, nothing is raised.
            if (this.CollectionChanged != null)
                this.CollectionChanged(this, e);
        }

        /// <summary>
        /// Gives up one reference; the items are released with the last one.
        /// </summary>
        public void Dispose()
        {
            if (this.disposed)
                return;

            // Example: with RefCount 2, the first call leaves 1 and returns, and the second
            // reaches 0 and releases the items. A source whose count was never raised releases on
            // its first call.
            --this.RefCount;
            if (0 < this.RefCount)
                return;

            // The field is used rather than Items, so disposing a source that was never read does
            // not load its XML first.
            foreach (Data data in this.items)
                data.Dispose();
            this.items.Clear();
            this.CollectionChanged = null;
            this.Engine = null;
            // Later calls return at once, so the count is not lowered again.
            this.disposed = true;
        }
    }
}
