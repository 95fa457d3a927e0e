using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Talretec.Controls;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// Data of one page thumbnail: the page it shows, its picture and the marks drawn over it.
    /// Each property raises PropertyChanged under its own name when its value changes.
    /// </summary>
    public class HslThumbnailItemBase : IDisposable, INotifyPropertyChanged
    {
        public enum ItemStyle
        {
            Normal,
            ShowPreview,
            Horizontal,
            Vertical,
        }

        private bool disposed = false;

        public HslThumbnailItemBase(Engine engine, string pageGUID, int index)
        {
            this.Engine = engine;
            this.pageGUID = pageGUID;
            this.index = index;
        }

        /// <summary>
        /// The control engine whose skin the item's template reads.
        /// </summary>
        public Engine Engine { get; private set; }

        private string pageGUID;
        public string PageGUID
        {
            get { return pageGUID; }
            set { if (pageGUID != value) { pageGUID = value; OnPropertyChanged("PageGUID"); } }
        }

        private int index;
        public int Index
        {
            get { return index; }
            set { if (index != value) { index = value; OnPropertyChanged("Index"); } }
        }

        private bool isDirty;
        /// <summary>
        /// True while the picture no longer matches the page and waits for an update.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set { if (isDirty != value) { isDirty = value; OnPropertyChanged("IsDirty"); } }
        }

        private bool isNew;
        /// <summary>
        /// True for the item that stands for a page not yet made (the new slide button).
        /// </summary>
        public bool IsNew
        {
            get { return isNew; }
            set { if (isNew != value) { isNew = value; OnPropertyChanged("IsNew"); } }
        }

        private bool isAnimation;
        public bool IsAnimation
        {
            get { return isAnimation; }
            set { if (isAnimation != value) { isAnimation = value; OnPropertyChanged("IsAnimation"); } }
        }

        private bool isAnimationEffect;
        public bool IsAnimationEffect
        {
            get { return isAnimationEffect; }
            set { if (isAnimationEffect != value) { isAnimationEffect = value; OnPropertyChanged("IsAnimationEffect"); } }
        }

        private bool isEdited;
        public bool IsEdited
        {
            get { return isEdited; }
            set { if (isEdited != value) { isEdited = value; OnPropertyChanged("IsEdited"); } }
        }

        private bool isMouseHover;
        public bool IsMouseHover
        {
            get { return isMouseHover; }
            set { if (isMouseHover != value) { isMouseHover = value; OnPropertyChanged("IsMouseHover"); } }
        }

        private int pageNumber;
        /// <summary>
        /// Number shown beside the thumbnail: a slide's page number, or a master's number.
        /// </summary>
        public int PageNumber
        {
            get { return pageNumber; }
            set { if (pageNumber != value) { pageNumber = value; OnPropertyChanged("PageNumber"); } }
        }

        private string caption;
        /// <summary>
        /// Tool tip text of the item.
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set { if (caption != value) { caption = value; OnPropertyChanged("Caption"); } }
        }

        private double pageAspectRatio = 0.75;
        /// <summary>
        /// Page height divided by page width.
        /// </summary>
        public double PageAspectRatio
        {
            get { return pageAspectRatio; }
            set { if (pageAspectRatio != value) { pageAspectRatio = value; OnPropertyChanged("PageAspectRatio"); } }
        }

        private BitmapSource pageImageFront;
        /// <summary>
        /// The picture shown now.
        /// </summary>
        public BitmapSource PageImageFront
        {
            get { return pageImageFront; }
            set { if (pageImageFront != value) { pageImageFront = value; OnPropertyChanged("PageImageFront"); } }
        }

        private BitmapSource pageImageBack;
        /// <summary>
        /// The picture shown before the last update, kept for the cross fade to the new one.
        /// </summary>
        public BitmapSource PageImageBack
        {
            get { return pageImageBack; }
            set { if (pageImageBack != value) { pageImageBack = value; OnPropertyChanged("PageImageBack"); } }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                pageImageFront = null;
                pageImageBack = null;
                Engine = null;
            }
            disposed = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
