using System.ComponentModel;
using System.Windows;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// Zoom of a thumbnail list: the thumbnail size at zoom 1 (BaseSize) and the zoom factor.
    /// A thumbnail is drawn Zoom times BaseSize; a zoom of 0 means none is set yet.
    /// </summary>
    public class HslThumbnailViewZoomModel : INotifyPropertyChanged
    {
        private double zoom;
        public double Zoom
        {
            get { return zoom; }
            set
            {
                if (zoom != value)
                {
                    zoom = value;
                    OnPropertyChanged("Zoom");
                }
            }
        }

        private Size baseSize = new Size(0, 0);
        public Size BaseSize
        {
            get { return baseSize; }
        }

        public void SetBaseSize(Size size)
        {
            if (baseSize != size)
            {
                baseSize = size;
                OnPropertyChanged("BaseSize");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
