/*
 * Supplies the ruler's tab-type selector with an image and a localized caption for the current tab
 * kind. The constructor loads four images through the engine's image manager into private slots.
 * Setting UserTabType to a value from 2 to 5 copies the matching slot into UserTabImage and looks
 * up the caption through the engine's string manager, raising a change notification for each
 * property. Each slot setter disposes the image it replaces and increments RefCount on the image
 * it stores. Dispose clears all slots and the engine reference, so UserTabType must not be set
 * afterwards.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using System;
using System.Text;
using System.Windows;
using System.ComponentModel;

namespace Hsl.Controls.ViewModel
{
    public class HslCenterRulerViewModel : IDisposable, INotifyPropertyChanged
    {
        #region common fields
        /// <summary>
        /// 文档引擎
        /// </summary>
        private Engine Engine { set; get; }
        #endregion

        #region properties
        /// <summary>
        /// 制表符种类细类属性
        /// </summary>
        private int userTabType;
        /// <summary>
        /// Only 2, 3, 4 and 5 are handled; any other value is still stored in the backing field,
        /// but the setter returns without notifying and leaves image and caption unchanged.
        /// Example: setting 3 shows the center image and its caption, while setting 7 only stores
        /// 7.
        /// </summary>
        public int UserTabType
        {
            set
            {
                userTabType = value;
                switch (userTabType)
                {
                    case 2:
                        {
                            UserTabImage = UserTabLeftImage;
                            UserTabCaption = Engine.StringManager.GetString("IDS_RULLER_USERTABTYPE_LEFT");
                            break;
                        }
                    case 3:
                        {
                            UserTabImage = UserTabCenterImage;
                            UserTabCaption = Engine.StringManager.GetString("IDS_RULLER_USERTABTYPE_CENTER");
                            break;
                        }
                    case 4:
                        {
                            UserTabImage = UserTabRightImage;
                            UserTabCaption = Engine.StringManager.GetString("IDS_RULLER_USERTABTYPE_RIGHT");
                            break;
                        }
                    case 5:
                        {
                            UserTabImage = UserTabPointImage;
                            UserTabCaption = Engine.StringManager.GetString("IDS_RULLER_USERTABTYPE_POINT");
                            break;
                        }
                    default:
                        {
                            return;
                        }
                }

                // Raised after UserTabImage and UserTabCaption have notified, so listeners see the
                // new image and caption before they see the type change.
                OnNotifyPropertyChanged("UserTabType");
            }
            get { return userTabType; }
        }

        /// <summary>
        /// 制表符图片属性
        /// </summary>
        private Talretec.Controls.Image userTabImage;
        /// <summary>
        /// Holds a plain reference to one of the slot images; this setter does no RefCount or
        /// Dispose work, so ownership stays with the slot properties.
        /// </summary>
        public Talretec.Controls.Image UserTabImage
        {
            set
            {
                userTabImage = value;
                OnNotifyPropertyChanged("UserTabImage");
            }
            get { return userTabImage; }
        }

        /// <summary>
        /// 制表符标题属性
        /// </summary>
        private string userTabCaption = string.Empty;
        public string UserTabCaption
        {
            set
            {
                userTabCaption = value;
                OnNotifyPropertyChanged("UserTabCaption");
            }
            get { return userTabCaption; }
        }

        /// <summary>
        /// 控制左边显示图片
        /// </summary>
        private Talretec.Controls.Image userTabLeftImage;
        /// <summary>
        /// An assignment of the image already held is ignored, so it is neither disposed nor
        /// counted twice. Replacing an image disposes the old one before the new one gets its
        /// RefCount incremented, and assigning null disposes and empties the slot. The three slot
        /// setters below follow the same rule.
        /// </summary>
        private Talretec.Controls.Image UserTabLeftImage
        {
            set
            {
                if (userTabLeftImage != value)
                {
                    if (userTabLeftImage != null)
                        userTabLeftImage.Dispose();
                    userTabLeftImage = value;
                    if (userTabLeftImage != null)
                        userTabLeftImage.RefCount++;
                }
            }
            get { return userTabLeftImage; }
        }

        /// <summary>
        /// 右边显示图片
        /// </summary>
        private Talretec.Controls.Image userTabRightImage;
        private Talretec.Controls.Image UserTabRightImage
        {
            set
            {
                if (userTabRightImage != value)
                {
                    if (userTabRightImage != null)
                        userTabRightImage.Dispose();
                    userTabRightImage = value;
                    if (userTabRightImage != null)
                        userTabRightImage.RefCount++;
                }
            }
            get { return userTabRightImage; }
        }

        /// <summary>
        /// 中间显示图片
        /// </summary>
        private Talretec.Controls.Image userTabCenterImage;
        private Talretec.Controls.Image UserTabCenterImage
        {
            set
            {
                if (userTabCenterImage != value)
                {
                    if (userTabCenterImage != null)
                        userTabCenterImage.Dispose();
                    userTabCenterImage = value;
                    if (userTabCenterImage != null)
                        userTabCenterImage.RefCount++;
                }
            }
            get { return userTabCenterImage; }
        }

        /// <summary>
        /// 小数点显示图片
        /// </summary>
        private Talretec.Controls.Image userTabPointImage;
        private Talretec.Controls.Image UserTabPointImage
        {
            set
            {
                if (userTabPointImage != value)
                {
                    if (userTabPointImage != null)
                        userTabPointImage.Dispose();
                    userTabPointImage = value;
                    if (userTabPointImage != null)
                        userTabPointImage.RefCount++;
                }
            }
            get { return userTabPointImage; }
        }
        #endregion

        #region construct and destruct
        /// <summary>
        /// 构造和初始化函数
        /// </summary>
        /// <param name="engine">文档引擎</param>
        public HslCenterRulerViewModel(Engine engine)
        {
            // Assigned first because the image loads below go through Engine.ImageManager.
            Engine = engine;
            //导入图片资源
            UserTabLeftImage = Engine.ImageManager.GetImage("ruler_left_tab.png", ImageCategory.Common);
            UserTabRightImage = Engine.ImageManager.GetImage("ruler_right_tab.png", ImageCategory.Common);
            UserTabCenterImage = Engine.ImageManager.GetImage("ruler_center_tab.png", ImageCategory.Common);
            UserTabPointImage = Engine.ImageManager.GetImage("ruler_decimal_tab.png", ImageCategory.Common);
        }

        /// <summary>
        /// Makes Dispose(bool) run its body once; later calls return at once.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                // Assigning null through the slot setters disposes each held image.
                UserTabLeftImage = null;
                UserTabRightImage = null;
                UserTabCenterImage = null;
                UserTabPointImage = null;
                // Clearing the shown image also raises a UserTabImage notification to any
                // remaining subscribers.
                UserTabImage = null;
                Engine = null;
            }

            // Also set when disposing is false, in which case the images stay held.
            disposed = true;
        }
        #endregion

        #region interface impletition
        /// <summary>
        /// 添加属性接口实现
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性添加函数
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnNotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
