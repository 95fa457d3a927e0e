/*
 * Holds three bindable display values for a scroll view host: the host's visibility, a cached
 * image's visibility and the cached image source. Each setter stores a new value and raises
 * PropertyChanged with the property's name. An unchanged value raises nothing, so bindings refresh
 * only on real changes. The cached image starts collapsed, and the host starts Visible, the enum's
 * default.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Hsl.Layout
{
    internal class HslScrollViewModel : INotifyPropertyChanged
    {
        #region property

        /// <summary>View状态，表头、view、左边的节点栏状态</summary>
        private Visibility m_ViewHostVisibility;
        
        /// <summary>左边节点栏的状态</summary>
        private Visibility m_CacheImageVisibility = Visibility.Collapsed;

        /// <summary>切换节点的缓存图片源</summary>
        private ImageSource m_CacheImageSource;

        #endregion property

        #region interface

        /// <summary>View状态，表头、view、左边的节点栏状态</summary>
        public Visibility ViewHostVisibility
        {
            get { return m_ViewHostVisibility; }
            set
            {
                if (value != m_ViewHostVisibility)
                {
                    m_ViewHostVisibility = value;
                    // The name string must match the property name exactly for bindings to pick up
                    // the change.
                    OnNotifyPropertyChanged("ViewHostVisibility");
                }
            }
        }

        public Visibility CacheImageVisibility
        {
            get { return m_CacheImageVisibility; }
            set
            {
                if (value != m_CacheImageVisibility)
                {
                    m_CacheImageVisibility = value;
                    OnNotifyPropertyChanged("CacheImageVisibility");
                }
            }
        }
        // 切换节点的缓存图片源
        public ImageSource CacheImageSource
        {
            get { return m_CacheImageSource; }
            set
            {
                // ImageSource is compared by reference, so a different instance with the same
                // content still stores and notifies.
                if (value != m_CacheImageSource)
                {
                    m_CacheImageSource = value;
                    OnNotifyPropertyChanged("CacheImageSource");
                }
            }
        }

        #endregion

        #region event

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnNotifyPropertyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
