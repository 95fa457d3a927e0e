using System;
using Talretec.Controls;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// A slide in the slide list or the slide sorter.
    /// </summary>
    public class HslThumbnailViewCtrlItem : HslThumbnailItemBase
    {
        public HslThumbnailViewCtrlItem(Engine engine, string pageGUID, int index, bool isSorter, bool isNew, ItemStyle style = ItemStyle.Normal)
            : base(engine, pageGUID, index)
        {
            this.isSorter = isSorter;
            this.IsNew = isNew;
            this.style = style;
        }

        private ItemStyle style;
        public ItemStyle Style
        {
            get { return style; }
            set { if (style != value) { style = value; OnPropertyChanged("Style"); } }
        }

        private bool isSorter;
        /// <summary>
        /// True when the item sits in the slide sorter, which shows the transition time.
        /// </summary>
        public bool IsSorter
        {
            get { return isSorter; }
            set { if (isSorter != value) { isSorter = value; OnPropertyChanged("IsSorter"); } }
        }

        private bool isMove;
        /// <summary>
        /// True for the item that stands in for the slides being dragged.
        /// </summary>
        public bool IsMove
        {
            get { return isMove; }
            set { if (isMove != value) { isMove = value; OnPropertyChanged("IsMove"); } }
        }

        private HslSectionItem section;
        public HslSectionItem Section
        {
            get { return section; }
            set { if (section != value) { section = value; OnPropertyChanged("Section"); } }
        }

        private int totalPageNumber;
        /// <summary>
        /// Number of the last page, which sets the width the page numbers need.
        /// </summary>
        public int TotalPageNumber
        {
            get { return totalPageNumber; }
            set { if (totalPageNumber != value) { totalPageNumber = value; OnPropertyChanged("TotalPageNumber"); } }
        }

        private bool isHide;
        public bool IsHide
        {
            get { return isHide; }
            set { if (isHide != value) { isHide = value; OnPropertyChanged("IsHide"); } }
        }

        private bool isTransitionTime;
        public bool IsTransitionTime
        {
            get { return isTransitionTime; }
            set { if (isTransitionTime != value) { isTransitionTime = value; OnPropertyChanged("IsTransitionTime"); } }
        }

        private string transitionTime = "";
        public string TransitionTime
        {
            get { return transitionTime; }
            set { if (transitionTime != value) { transitionTime = value; OnPropertyChanged("TransitionTime"); } }
        }

        private bool isUseZoom;
        /// <summary>
        /// True when the item is drawn at ViewZoom times BaseSizeWidth.
        /// </summary>
        public bool IsUseZoom
        {
            get { return isUseZoom; }
            set { if (isUseZoom != value) { isUseZoom = value; OnPropertyChanged("IsUseZoom"); } }
        }

        private double viewZoom = 1.0;
        public double ViewZoom
        {
            get { return viewZoom; }
            set { if (viewZoom != value) { viewZoom = value; OnPropertyChanged("ViewZoom"); } }
        }

        private double baseSizeWidth;
        public double BaseSizeWidth
        {
            get { return baseSizeWidth; }
            set { if (baseSizeWidth != value) { baseSizeWidth = value; OnPropertyChanged("BaseSizeWidth"); } }
        }

        private bool isBaseWidth = true;
        /// <summary>
        /// True when the picture takes BaseSizeWidth as its width; false lets it fill the item.
        /// </summary>
        public bool IsBaseWidth
        {
            get { return isBaseWidth; }
            set { if (isBaseWidth != value) { isBaseWidth = value; OnPropertyChanged("IsBaseWidth"); } }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                section = null;
            base.Dispose(disposing);
        }
    }
}
