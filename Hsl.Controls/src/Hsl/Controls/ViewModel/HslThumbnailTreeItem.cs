using System;
using System.Collections.ObjectModel;
using Talretec.Controls;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// A slide master in the master view's tree, or one of its layouts (IsLayout). A master holds
    /// its layouts in Layouts; each layout points back at its master through MasterItem.
    /// </summary>
    public class HslThumbnailTreeItem : HslThumbnailItemBase
    {
        public HslThumbnailTreeItem(Engine engine, string pageGUID, int index, bool isLayout)
            : base(engine, pageGUID, index)
        {
            this.isLayout = isLayout;
            if (!isLayout)
                this.Layouts = new ObservableCollection<HslThumbnailTreeItem>();
        }

        private bool isLayout;
        public bool IsLayout
        {
            get { return isLayout; }
            set { if (isLayout != value) { isLayout = value; OnPropertyChanged("IsLayout"); } }
        }

        /// <summary>
        /// The layouts of a master; null for a layout.
        /// </summary>
        public ObservableCollection<HslThumbnailTreeItem> Layouts { get; private set; }

        private HslThumbnailTreeItem masterItem;
        public HslThumbnailTreeItem MasterItem
        {
            get { return masterItem; }
            set { if (masterItem != value) { masterItem = value; OnPropertyChanged("MasterItem"); } }
        }

        private bool isPreserve;
        public bool IsPreserve
        {
            get { return isPreserve; }
            set { if (isPreserve != value) { isPreserve = value; OnPropertyChanged("IsPreserve"); } }
        }

        private bool isVisiblePreserve = true;
        /// <summary>
        /// False while the item is too small to show the preserve mark.
        /// </summary>
        public bool IsVisiblePreserve
        {
            get { return isVisiblePreserve; }
            set { if (isVisiblePreserve != value) { isVisiblePreserve = value; OnPropertyChanged("IsVisiblePreserve"); } }
        }

        private bool isVisibleAnimation = true;
        /// <summary>
        /// False while the item is too small to show the animation mark.
        /// </summary>
        public bool IsVisibleAnimation
        {
            get { return isVisibleAnimation; }
            set { if (isVisibleAnimation != value) { isVisibleAnimation = value; OnPropertyChanged("IsVisibleAnimation"); } }
        }

        /// <summary>
        /// Adds a layout to this master and makes this its master.
        /// </summary>
        public void AddItem(HslThumbnailTreeItem item)
        {
            if (Layouts == null || item == null)
                return;
            item.MasterItem = this;
            Layouts.Add(item);
        }

        public void RemoveItem(HslThumbnailTreeItem item)
        {
            if (Layouts == null || item == null)
                return;
            if (Layouts.Remove(item) && item.MasterItem == this)
                item.MasterItem = null;
        }

        /// <summary>
        /// The layout at index, or null when index is outside the layouts.
        /// </summary>
        public HslThumbnailTreeItem GetItemAt(int index)
        {
            if (Layouts == null || index < 0 || index >= Layouts.Count)
                return null;
            return Layouts[index];
        }

        /// <summary>
        /// Position of a layout among this master's layouts, or -1.
        /// </summary>
        public int IndexOf(HslThumbnailTreeItem item)
        {
            if (Layouts == null)
                return -1;
            return Layouts.IndexOf(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                masterItem = null;
                if (Layouts != null)
                    Layouts.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
