namespace Talretec.Controls
{
    using System;
    using System.ComponentModel;
    using System.Windows.Media;

    using Talretec.Controls.Native;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// Data object for Explorer view.
    /// </summary>
    public class Data : IDisposable, INotifyPropertyChanged, ITalretecData
    {
        /// <summary>
        /// Each instance counts its holders in RefCount. Dispose releases the caption, brushes,
        /// images, Desc and a disposable Tag only once that count falls to zero or below.
        /// PropertyChanged is always raised, while Commanding is muted by IsEventLock.
        /// </summary>
        private string caption;
        private SolidColorBrush captionColor;
        private FontFamily captionFontFamily;
        private Image image;
        private Image labelImage;
        private bool isEnabled = true;
        private bool isCompatibility = true;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the Data class.
        /// </summary>
        /// <param name="caption">Text on the item</param>
        /// <param name="image">Image of the item</param>
        /// <param name="tag">object of any type that contains data about the tile</param>
        public Data(string caption = null, Image image = null, object tag = null)
        {
            // Assigning through the properties rather than the fields makes a passed image get its
            // RefCount raised, like any later assignment.
            this.Caption = caption;
            this.Image = image;
            this.Tag = tag;
            this.IsEnabled = true;
        }
        /// <summary>
        /// Gets or sets a short text description.
        /// This may be used as group title.
        /// 이름 or 문단스타일
        /// </summary>
        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
                this.OnNotifyPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// 항목 텍스트의 색상을 얻거나 설정합니다.
        /// Gets or set caption text color.
        /// </summary>
        public SolidColorBrush CaptionColor
        {
            get
            {
                return this.captionColor;
            }
            set
            {
                this.captionColor = value;
                this.OnNotifyPropertyChanged("CaptionColor");
            }
        }

        /// <summary>
        /// 항목 텍스트의 서체를 얻거나 설정합니다.
        /// Gets or set caption font family.
        /// </summary>
        public FontFamily CaptionFontFamily
        {
            get
            {
                return this.captionFontFamily;
            }
            set
            {
                this.captionFontFamily = value;
                this.OnNotifyPropertyChanged("CaptionFontFamily");
            }
        }

        /// <summary>
        /// Gets or sets an image of the item.
        /// </summary>
        public Image Image
        {
            get
            {
                // The image is loaded from DataSource at DataSourceIndex on first read and then
                // cached. A null result is not cached, so each later read asks DataSource again
                // until it returns an image.
                if (this.image == null)
                {
                    if (this.DataSource != null)
                    {
                        this.image = this.DataSource.GetImage(this.DataSourceIndex);

                        if (this.image != null)
                        {
                            // The fetched image counts this item as one more holder.
                            ++this.image.RefCount;
                        }
                    }
                }
                return this.image;
            }
            set
            {
                // Reassigning the same instance does nothing: no Dispose, no RefCount change and
                // no notification.
                if (this.image != value)
                {
                    if (this.image != null)
                    {
                        // The outgoing image has Dispose called on it before the new one is
                        // stored.
                        this.image.Dispose();
                    }

                    this.image = value;

                    if (this.image != null)
                    {
                        ++this.image.RefCount;
                    }

                    this.OnNotifyPropertyChanged("Image");
                }
            }
        }

        /// <summary>
        /// Sets index for DataSource.
        /// </summary>
        public int DataSourceIndex { get; set; }

        /// <summary>
        /// Gets or sets an image of the label.
        /// </summary>
        public Image LabelImage
        {
            get
            {
                return this.labelImage;
            }
            set
            {
                // Same ownership rules as Image, but there is no lazy load, so a null label image
                // stays null.
                if (this.labelImage != value)
                {
                    if (this.labelImage != null)
                    {
                        this.labelImage.Dispose();
                    }

                    this.labelImage = value;

                    if (this.labelImage != null)
                    {
                        ++this.labelImage.RefCount;
                    }

                    this.OnNotifyPropertyChanged("LabelImage");
                }
            }
        }
        /// <summary>
        /// 아이템의 이미지를 공급함
        /// </summary>
        public DataSource DataSource { protected get; set; }

        /// <summary>
        /// ItemInfo가 있는경우 Detail View에 Value. & ItemInfo를 사용한는 경우, 이 값은 의미가 없음.
        /// </summary>
        public Widget Desc { get; set; }

        /// <summary>
        /// Desc로 부터 FrameworkElement를 넘겨줌
        /// </summary>
        public System.Windows.FrameworkElement DescWidget
        {
            get
            {
                if (this.Desc != null)
                {
                    return this.Desc.GetNativeImpl();
                }
                return null;
            }
        }

        /// <summary>
        /// 비활성화 시킬수 있게함.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
                this.OnNotifyPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// 최근 서식 모음
        /// 테두리 호환성 처리에서 사용됨
        /// </summary>
        public bool IsCompatibility
        {
            get
            {
                return this.isCompatibility;
            }
            set
            {
                this.isCompatibility = value;
                this.OnNotifyPropertyChanged("IsCompatibility");
            }
        }

        /// <summary>데이터 태그</summary>
        public object Tag { get; set; }

        public ITalretecImage GetImage()
        {
            return this.Image;
        }

        public void SetImage(ITalretecImage image)
        {
            this.Image = image as Image;
        }

        /// <summary>        
        /// Gets or sets the link flag for lazy destruction by garbage collector.
        /// </summary>
        public int RefCount { get; set; }

        /// <summary>
        /// 이벤트가 불리는 것을 제어함
        /// </summary>
        public bool IsEventLock { get; set; }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">
        /// If disposing equals true, the method has been called directly or indirectly by a user's code. Managed and unmanaged resoures can be disposing.
        /// If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects. Only unmanaged resoures can be disposing.
        /// </param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                // Each Dispose call gives up one reference. With RefCount 2, the first call leaves
                // 1 and returns, and the second reaches 0 and releases. An item never counted
                // starts at 0 and is released on the first call, leaving the count at -1.
                --this.RefCount;
                if (0 < this.RefCount)
                {
                    // This early return leaves disposed false, so later Dispose calls keep
                    // decrementing.
                    return;
                }

                this.UnregisterEvent();

                this.DataSource = null;

                this.caption = null;
                this.captionColor = null;
                this.captionFontFamily = null;

                // Cleared through the setters so the held images have Dispose called on them.
                this.Image = null;      // Dispose
                this.LabelImage = null; // Dispose
                
                if (this.Desc != null)
                {
                    this.Desc.Dispose();
                    this.Desc = null;
                }
                
                // A Tag that is not IDisposable stays assigned.
                if (this.Tag != null && this.Tag is IDisposable)
                {
                    (this.Tag as IDisposable).Dispose();
                    this.Tag = null;
                }
            }

            // With disposing false nothing is released; the object is only marked disposed.
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            this.propertyChanged = null;
        }

        #region Event PropertyChanged
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// 내장 PropertyChanged 이벤트, IsEventLock과 무관하게 발생, private propertyChanged 인스턴스 변수
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Combine builds a new delegate from a snapshot, and CompareExchange installs it
                // only if the field still holds that snapshot. Otherwise the loop retries with the
                // value another thread stored, so concurrent subscriptions are not lost.
                PropertyChangedEventHandler _oldHandler = this.propertyChanged;
                PropertyChangedEventHandler _comparedHandler;
                do
                {
                    _comparedHandler = _oldHandler;
                    PropertyChangedEventHandler _newHandler = (PropertyChangedEventHandler)System.Delegate.Combine(_comparedHandler, value);
                    _oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, _newHandler, _comparedHandler);
                } while ((object)_oldHandler != (object)_comparedHandler);
            }
            remove
            {
                PropertyChangedEventHandler _oldHandler = this.propertyChanged;
                PropertyChangedEventHandler _comparedHandler;
                do
                {
                    _comparedHandler = _oldHandler;
                    // Same retry loop for unsubscribing. Removing a handler that was never added
                    // leaves the list unchanged.
                    PropertyChangedEventHandler _newHandler = (PropertyChangedEventHandler)System.Delegate.Remove(_comparedHandler, value);
                    _oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, _newHandler, _comparedHandler);
                } while ((object)_oldHandler != (object)_comparedHandler);
            }
        }
        #endregion
        #region Event Commanding
        private PropertyChangedEventHandler commanding;
        /// <summary>
        /// 외장 PropertyChanged 이벤트, IsEventLock가 false일 때만 발생, commanding 인스턴스 변수
        /// </summary>
        public event PropertyChangedEventHandler Commanding
        {
            add
            {
                // Same retry pattern as PropertyChanged, applied to the separate commanding list.
                PropertyChangedEventHandler _oldHandler = this.commanding;
                PropertyChangedEventHandler _comparedHandler;
                do
                {
                    _comparedHandler = _oldHandler;
                    PropertyChangedEventHandler _newHandler = (PropertyChangedEventHandler)System.Delegate.Combine(_comparedHandler, value);
                    _oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.commanding, _newHandler, _comparedHandler);
                } while ((object)_oldHandler != (object)_comparedHandler);
            }
            remove
            {
                PropertyChangedEventHandler _oldHandler = this.commanding;
                PropertyChangedEventHandler _comparedHandler;
                do
                {
                    _comparedHandler = _oldHandler;
                    PropertyChangedEventHandler _newHandler = (PropertyChangedEventHandler)System.Delegate.Remove(_comparedHandler, value);
                    _oldHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.commanding, _newHandler, _comparedHandler);
                } while ((object)_oldHandler != (object)_comparedHandler);
            }
        }
        #endregion

        #region ProtectedMethods
        /// <summary>
        /// 이벤트를 발생시킴, Name가 null이면 Assert로 종료시킴, IsEventLock가 true가 되면 Self에서만 처리함
        /// </summary>
        /// <param name="propertyName">property명</param>
        protected void OnNotifyPropertyChanged(string propertyName)
        {
            // A null property name is rejected by the assertion before any handler runs.
            Base.Type.Debug.AssertThrow(propertyName != null, Base.Type.ErrorCode.NullArgument);

            // PropertyChanged listeners are notified first and regardless of IsEventLock, so they
            // stay current even while Commanding is muted.
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // While IsEventLock is true, only Commanding is suppressed; the value is already
            // stored and announced above.
            if (this.IsEventLock == true)
            {
                return;
            }

            if (this.commanding != null)
            {
                this.commanding(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion ProtectedMethods

        /// <summary>
        /// 객체의 string 표현을 반환합니다.
        /// </summary>
        /// <returns>현재 이벤트에 해당하는 문자열</returns>
        public override string ToString()
        {
            // May return null when no caption was set.
            return Caption;
        }
    }
}
