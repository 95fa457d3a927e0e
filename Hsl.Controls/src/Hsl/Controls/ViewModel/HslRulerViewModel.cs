/*
 * Holds the bindable state of a document ruler: page and object extents, zero point, scroll
 * offset, cursor, indent and tab positions, the tab type being edited, and the marker images drawn
 * for indents and user tabs. Most setters store the value first and then raise PropertyChanged
 * with the property's own name, so a bound view can redraw. A few plain layout settings raise
 * nothing. The constructor pulls every marker image from the engine's image manager, choosing the
 * vertical variants when isVert is true. Each image property adds to the RefCount of the image it
 * stores and calls Dispose on the image it replaces. Dispose assigns null to every image property,
 * which releases each image through those same setters, then empties the tab list and drops the
 * engine.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Hsl.Controls.ViewModel
{
    /// <summary>
    /// Implements IDisposable with no finalizer, so the marker images are released only when
    /// Dispose is called.
    /// </summary>
    public class HslRulerViewModel : IDisposable, INotifyPropertyChanged
    {
        #region Private Field
        private bool isRevertState;
        /// <summary>
        /// Kept apart from userTabs: AddUserTab neither reads nor updates it, so it can differ from
        /// UserTabs.Count unless the caller keeps the two in step.
        /// </summary>
        private int userTabCount;
        private double pageSizeX;
        private double pageSizeY;
        /// <summary>
        /// Starts as RulerStyleNone until a caller assigns a style.
        /// </summary>
        private RulerStyle rulerStyle = RulerStyle.RulerStyleNone;
        private double rulerThickness;
        private bool isVerticalTextBox;
        private double pageStart;
        private double pageEnd;
        private double pageSize;
        private double objectStart;
        private double objectSize;
        private double zeroPosition;
        private double objectZeroPosition;
        private double objectEnd;
        private double viewOffset;
        private bool editIndentSpace;
        private double cursorPos;
        private bool isShowCursor;
        private bool isShowIndent;
        private double spaceIndentPos;
        private double tabIndentPos;
        private double spaceIndentMovePos;
        private double tabIndentMovePos;
        private bool isShowUserTab;
        private double userTabPos;
        private double userTabMovePos;
        private int normalTabSize;
        private bool isAddUserTab;
        private Talretec.Controls.Image spaceIndentImage;
        private Talretec.Controls.Image spaceIndentInactiveImage;
        private Talretec.Controls.Image tabIndentImage;
        private Talretec.Controls.Image tabIndentInactiveImage;
        private Talretec.Controls.Image allIndentImage;
        private Talretec.Controls.Image allIndentInactiveImage;
        private Talretec.Controls.Image leftUserTabInactiveImage;
        private Talretec.Controls.Image leftUserTabImage;
        private Talretec.Controls.Image rightUserTabInactiveImage;
        private Talretec.Controls.Image rightUserTabImage;
        private Talretec.Controls.Image centerUserTabInactiveImage;
        private Talretec.Controls.Image centerUserTabImage;
        private Talretec.Controls.Image decimalUserTabInactiveImage;
        private Talretec.Controls.Image decimalUserTabImage;
        private Talretec.Controls.Image userTabInactiveImage;
        /// <summary>
        /// The three Modify* type fields record which indent, user tab or standard tab kind is
        /// being edited. Their setters notify like the position properties.
        /// </summary>
        private IndentType modifyIndentType;
        private UserTabType modifyUserTabType;
        private StandardTabType modifyStandardTabType;
        /// <summary>
        /// Used only by the constructor to reach ImageManager. Set to null by Dispose.
        /// </summary>
        private Engine engine;
        /// <summary>
        /// Created empty at the end of the constructor and set to null by Dispose, so it is
        /// non-null only between those two points.
        /// </summary>
        private List<HslUserTab> userTabs;
        /// <summary>
        /// Move position for a standard tab, exposed with a change notification like the indent and
        /// user-tab move positions.
        /// </summary>
        private double tabStandardMovePos;
        #endregion

        #region Property
        /// <summary>
        /// 获取或设置当前光标情况下是否为覆盖模式
        /// </summary>
        public bool IsRevertState
        {
            get { return isRevertState; }
            set 
            {
                this.isRevertState = value;
                this.OnNotifyPropertyChanged("IsRevertState");
            }
        }

        /// <summary>
        /// 获取或设置自定义制表符个数
        /// </summary>
        public int UserTabCount
        {
            get { return userTabCount; }
            // Plain setter with no PropertyChanged. A bound view is not told when this changes,
            // and the same holds for PageSizeX, PageSizeY, RulerStyle, RulerThickness and
            // IsVerticalTextBox.
            set { this.userTabCount = value; }
        }

        /// <summary>
        /// 获取或设置X轴页面大小
        /// </summary>
        public double PageSizeX
        {
            // Both page-size values are stored as given, with no range check and no notification.
            get { return pageSizeX; }
            set { this.pageSizeX = value; }
        }

        /// <summary>
        /// 获取或设置Y轴页面大小
        /// </summary>
        public double PageSizeY
        {
            get { return pageSizeY; }
            set { pageSizeY = value; }
        }

        /// <summary>
        /// 获取或设置尺寸样式
        /// </summary>
        public RulerStyle RulerStyle
        {
            // Changing the style alone raises no notification, so a view relying on binding will
            // not redraw for it.
            get { return rulerStyle; }
            set { rulerStyle = value; }
        }

        /// <summary>
        /// 获取或设置标尺厚度
        /// </summary>
        public double RulerThickness
        {
            get { return rulerThickness; }
            set { rulerThickness = value; }
        }

        /// <summary>
        /// 获取或设置是否为垂直文本
        /// </summary>
        public bool IsVerticalTextBox
        {
            // Separate from the constructor's isVert argument: changing it later does not swap the
            // marker images already loaded.
            get { return isVerticalTextBox; }
            set { this.isVerticalTextBox = value; }
        }

        /// <summary>
        /// 获取或设置可编辑区域开始位置
        /// </summary>
        public double PageStart
        {
            get { return pageStart; }
            set
            {
                // The field is written before the event is raised, so handlers that read PageStart
                // inside PropertyChanged see the new value. Every notifying setter below keeps
                // this order.
                this.pageStart = value;
                this.OnNotifyPropertyChanged("PageStart");
            }
        }

        /// <summary>
        /// 获取或设置可编辑区域结束位置
        /// </summary>
        public double PageEnd
        {
            get { return pageEnd; }
            set
            {
                this.pageEnd = value;
                this.OnNotifyPropertyChanged("PageEnd");
            }
        }

        /// <summary>
        /// 获取或设置可编辑区域大小
        /// </summary>
        public double PageSize
        {
            // Stored independently of PageStart and PageEnd. Nothing here keeps PageSize equal to
            // PageEnd minus PageStart.
            get { return pageSize; }
            set
            {
                this.pageSize = value;
                this.OnNotifyPropertyChanged("PageSize");
            }
        }

        /// <summary>
        /// 获取或设置uiIfObjStart值
        /// </summary>
        public double ObjectStart
        {
            // ObjectStart, ObjectSize, ObjectZeroPosition and ObjectEnd are separate values with
            // no cross-checks. A caller that moves one must set the others itself.
            get { return objectStart; }
            set
            {
                this.objectStart = value;
                this.OnNotifyPropertyChanged("ObjectStart");
            }
        }

        /// <summary>
        /// 获取或设置uiIfObjSize值 
        /// </summary>
        public double ObjectSize
        {
            get { return objectSize; }
            set
            {
                objectSize = value;
                this.OnNotifyPropertyChanged("ObjectSize");
            }
        }

        /// <summary>
        /// 获取或设置零点位置
        /// </summary>
        public double ZeroPosition
        {
            get { return zeroPosition; }
            set
            {
                zeroPosition = value;
                this.OnNotifyPropertyChanged("ZeroPosition");
            }
        }

        /// <summary>
        /// 获取或设置文档对象零点位置
        /// </summary>
        public double ObjectZeroPosition
        {
            get { return objectZeroPosition; }
            set
            {
                objectZeroPosition = value;
                this.OnNotifyPropertyChanged("ObjectZeroPosition");
            }
        }

        /// <summary>
        /// 获取或设置文档对象结束位置
        /// </summary>
        public double ObjectEnd
        {
            get { return objectEnd; }
            set
            {
                objectEnd = value;
                this.OnNotifyPropertyChanged("ObjectEnd");
            }
        }

        /// <summary>
        /// 获取或设置偏移量
        /// </summary>
        public double ViewOffset
        {
            // Raised on every assignment, even when the value is unchanged, so repeated scrolling
            // to the same offset still triggers a redraw.
            get { return viewOffset; }
            set
            {
                viewOffset = value;
                this.OnNotifyPropertyChanged("ViewOffset");
            }
        }

        /// <summary>
        /// 获取或设置是否编辑空格
        /// </summary>
        public bool EditIndentSpace
        {
            get { return editIndentSpace; }
            set
            {
                editIndentSpace = value;
                this.OnNotifyPropertyChanged("EditIndentSpace");
            }
        }

        /// <summary>
        /// 获取或设置光标位置
        /// </summary>
        public double CursorPos
        {
            // The position is stored as given. Whether the cursor is drawn is controlled
            // separately by IsShowCursor.
            get { return cursorPos; }
            set
            {
                cursorPos = value;
                this.OnNotifyPropertyChanged("CursorPos");
            }
        }

        /// <summary>
        /// 获取或设置是否显示光标
        /// </summary>
        public bool IsShowCursor
        {
            get { return isShowCursor; }
            set
            {
                this.isShowCursor = value;
                this.OnNotifyPropertyChanged("IsShowCursor");
            }
        }

        /// <summary>
        /// 获取或设置是否显示缩进链
        /// </summary>
        public bool IsShowIndent
        {
            get { return isShowIndent; }
            set
            {
                this.isShowIndent = value;
                this.OnNotifyPropertyChanged("IsShowIndent");
            }
        }

        /// <summary>
        /// 获取或设置空格缩进位置
        /// </summary>
        public double SpaceIndentPos
        {
            // The *Pos values hold the committed marker positions. The *MovePos values are
            // separate fields, so a drag can be tracked without overwriting the committed one.
            get { return spaceIndentPos; }
            set
            {
                spaceIndentPos = value;
                this.OnNotifyPropertyChanged("SpaceIndentPos");
            }
        }

        /// <summary>
        /// 获取或设置制表符缩进位置
        /// </summary>
        public double TabIndentPos
        {
            get { return tabIndentPos; }
            set
            {
                tabIndentPos = value;
                this.OnNotifyPropertyChanged("TabIndentPos");
            }
        }

        /// <summary>
        /// 获取或设置空格缩进移动位置
        /// </summary>
        public double SpaceIndentMovePos
        {
            get { return spaceIndentMovePos; }
            set
            {
                spaceIndentMovePos = value;
                this.OnNotifyPropertyChanged("SpaceIndentMovePos");
            }
        }

        /// <summary>
        /// 获取或设置制表符缩进移动位置
        /// </summary>
        public double TabIndentMovePos
        {
            get { return tabIndentMovePos; }
            set
            {
                tabIndentMovePos = value;
                this.OnNotifyPropertyChanged("TabIndentMovePos");
            }
        }

        /// <summary>
        /// 获取或设置是否显示自定义制表位
        /// </summary>
        public bool IsShowUserTab
        {
            get { return isShowUserTab; }
            set
            {
                this.isShowUserTab = value;
                this.OnNotifyPropertyChanged("IsShowUserTab");
            }
        }

        /// <summary>
        /// 获取或设置自定义制表位位置
        /// </summary>
        public double UserTabPos
        {
            get { return userTabPos; }
            set
            {
                userTabPos = value;
                this.OnNotifyPropertyChanged("UserTabPos");
            }
        }

        /// <summary>
        /// 获取或设置自定义制表位移动位置
        /// </summary>
        public double UserTabMovePos
        {
            get { return userTabMovePos; }
            set
            {
                userTabMovePos = value;
                this.OnNotifyPropertyChanged("UserTabMovePos");
            }
        }

        /// <summary>
        /// 获取或设置标准制表位大小
        /// </summary>
        public int NormalTabSize
        {
            // Integer size with no check on zero or negative values.
            get { return normalTabSize; }
            set
            {
                normalTabSize = value;
                this.OnNotifyPropertyChanged("NormalTabSize");
            }
        }

        /// <summary>
        /// 获取或设置是否添加用户制表符
        /// </summary>
        public bool IsAddUserTab
        {
            get { return isAddUserTab; }
            set
            {
                this.isAddUserTab = value;
                this.OnNotifyPropertyChanged("IsAddUserTab");
            }
        }

        /// <summary>
        /// 获取或设置空格缩进图片
        /// </summary>
        public Talretec.Controls.Image SpaceIndentImage
        {
            get { return spaceIndentImage; }
            // Nothing happens when the same reference is assigned again: no Dispose, no RefCount
            // change and no notification.
            set
            {
                // Example: assigning image A to an empty property skips Dispose, raises A.RefCount
                // to one more than before, and notifies. Assigning B next calls A.Dispose, adds to
                // B.RefCount and notifies. Assigning B again does nothing.
                if (spaceIndentImage != value)
                {
                    if (spaceIndentImage != null)
                    {
                        // The outgoing image has Dispose called at the moment it is replaced,
                        // including when the new value is null.
                        spaceIndentImage.Dispose();
                    }
                    spaceIndentImage = value;
                    if (spaceIndentImage != null)
                    {
                        // Each image stored here has its RefCount raised once, and that is paired
                        // with the Dispose call made when it leaves the field.
                        spaceIndentImage.RefCount++;
                    }
                    // Raised only when the reference actually changed, unlike the double and bool
                    // setters, which notify on every assignment.
                    this.OnNotifyPropertyChanged("SpaceIndentImage");
                }
            }
        }

        /// <summary>
        /// 获取或设置空格缩进非活动图片
        /// </summary>
        public Talretec.Controls.Image SpaceIndentInactiveImage
        {
            get { return spaceIndentInactiveImage; }
            set
            {
                // Follows the same replace, dispose and count pattern as SpaceIndentImage.
                if (spaceIndentInactiveImage != value)
                {
                    if (spaceIndentInactiveImage != null)
                    {
                        spaceIndentInactiveImage.Dispose();
                    }
                    spaceIndentInactiveImage = value;
                    if (spaceIndentInactiveImage != null)
                    {
                        spaceIndentInactiveImage.RefCount++;
                    }
                    this.OnNotifyPropertyChanged("SpaceIndentInactiveImage");
                }
            }
        }

        /// <summary>
        /// 获取或设置制表符缩进图片
        /// </summary>
        public Talretec.Controls.Image TabIndentImage
        {
            get { return tabIndentImage; }
            set
            {
                // Follows the same replace, dispose and count pattern as SpaceIndentImage.
                if (tabIndentImage != value)
                {
                    if (tabIndentImage != null)
                    {
                        tabIndentImage.Dispose();
                    }
                    tabIndentImage = value;
                    if (tabIndentImage != null)
                    {
                        tabIndentImage.RefCount++;
                    }
                    this.OnNotifyPropertyChanged("TabIndentImage");
                }
            }
        }

        /// <summary>
        /// 获取或设置制表符缩进非活动图片
        /// </summary>
        public Talretec.Controls.Image TabIndentInactiveImage
        {
            get { return tabIndentInactiveImage; }
            set
            {
                if (tabIndentInactiveImage != value)
                {
                    if (tabIndentInactiveImage != null)
                    {
                        tabIndentInactiveImage.Dispose();
                    }
                    tabIndentInactiveImage = value;
                    if (tabIndentInactiveImage != null)
                    {
                        tabIndentInactiveImage.RefCount++;
                    }
                    this.OnNotifyPropertyChanged("TabIndentInactiveImage");
                }
            }
        }

        /// <summary>
        /// 获取或设置全部缩进图片
        /// </summary>
        public Talretec.Controls.Image AllIndentImage
        {
            get { return allIndentImage; }
            set
            {
                // Follows the same replace, dispose and count pattern as SpaceIndentImage, and
                // serves the combined indent marker.
                if (allIndentImage != value)
                {
                    if (allIndentImage != null)
                    {
                        allIndentImage.Dispose();
                    }
                    allIndentImage = value;
                    if (allIndentImage != null)
                    {
                        allIndentImage.RefCount++;
                    }
                    this.OnNotifyPropertyChanged("AllIndentImage");
                }
            }
        }

        /// <summary>
        /// 获取或设置全部缩进非活动图片
        /// </summary>
        public Talretec.Controls.Image AllIndentInactiveImage
        {
            get { return allIndentInactiveImage; }
            set
            {
                if (allIndentInactiveImage != value)
                {
                    if (allIndentInactiveImage != null)
                    {
                        allIndentInactiveImage.Dispose();
                    }
                    allIndentInactiveImage = value;
                    if (allIndentInactiveImage != null)
                    {
                        allIndentInactiveImage.RefCount++;
                    }
                    this.OnNotifyPropertyChanged("AllIndentInactiveImage");
                }
            }
        }

        /// <summary>
        /// 获取或设置左制表符非活动图片
        /// </summary>
        public Talretec.Controls.Image LeftUserTabInactiveImage
        {
            get { return leftUserTabInactiveImage; }
            // Private setter with no PropertyChanged. The user-tab images are assigned only in the
            // constructor and in Dispose, and a bound view is never told they changed.
            private set
            {
                if (leftUserTabInactiveImage != value)
                {
                    if (leftUserTabInactiveImage != null)
                    {
                        leftUserTabInactiveImage.Dispose();
                    }
                    leftUserTabInactiveImage = value;
                    if (leftUserTabInactiveImage != null)
                    {
                        leftUserTabInactiveImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置左制表符图片
        /// </summary>
        public Talretec.Controls.Image LeftUserTabImage
        {
            get { return leftUserTabImage; }
            // Follows the same private, non-notifying pattern as LeftUserTabInactiveImage. The
            // right, center and decimal tab images below work the same way.
            private set
            {
                if (leftUserTabImage != value)
                {
                    if (leftUserTabImage != null)
                    {
                        leftUserTabImage.Dispose();
                    }
                    leftUserTabImage = value;
                    if (leftUserTabImage != null)
                    {
                        leftUserTabImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置右制表符非活动图片
        /// </summary>
        public Talretec.Controls.Image RightUserTabInactiveImage
        {
            get { return rightUserTabInactiveImage; }
            private set
            {
                if (rightUserTabInactiveImage != value)
                {
                    if (rightUserTabInactiveImage != null)
                    {
                        rightUserTabInactiveImage.Dispose();
                    }
                    rightUserTabInactiveImage = value;
                    if (rightUserTabInactiveImage != null)
                    {
                        rightUserTabInactiveImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置右制表符图片
        /// </summary>
        public Talretec.Controls.Image RightUserTabImage
        {
            get { return rightUserTabImage; }
            private set
            {
                if (rightUserTabImage != value)
                {
                    if (rightUserTabImage != null)
                    {
                        rightUserTabImage.Dispose();
                    }
                    rightUserTabImage = value;
                    if (rightUserTabImage != null)
                    {
                        rightUserTabImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置中间制表符非活动图片
        /// </summary>
        public Talretec.Controls.Image CenterUserTabInactiveImage
        {
            get { return centerUserTabInactiveImage; }
            private set
            {
                if (centerUserTabInactiveImage != value)
                {
                    if (centerUserTabInactiveImage != null)
                    {
                        centerUserTabInactiveImage.Dispose();
                    }
                    centerUserTabInactiveImage = value;
                    if (centerUserTabInactiveImage != null)
                    {
                        centerUserTabInactiveImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置中间制表符图片
        /// </summary>
        public Talretec.Controls.Image CenterUserTabImage
        {
            get { return centerUserTabImage; }
            private set
            {
                if (centerUserTabImage != value)
                {
                    if (centerUserTabImage != null)
                    {
                        centerUserTabImage.Dispose();
                    }
                    centerUserTabImage = value;
                    if (centerUserTabImage != null)
                    {
                        centerUserTabImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置小数点制表符非活动图片
        /// </summary>
        public Talretec.Controls.Image DecimalUserTabInactiveImage
        {
            get { return decimalUserTabInactiveImage; }
            private set
            {
                if (decimalUserTabInactiveImage != value)
                {
                    if (decimalUserTabInactiveImage != null)
                    {
                        decimalUserTabInactiveImage.Dispose();
                    }
                    decimalUserTabInactiveImage = value;
                    if (decimalUserTabInactiveImage != null)
                    {
                        decimalUserTabInactiveImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置小数点制表符图片
        /// </summary>
        public Talretec.Controls.Image DecimalUserTabImage
        {
            get { return decimalUserTabImage; }
            private set
            {
                if (decimalUserTabImage != value)
                {
                    if (decimalUserTabImage != null)
                    {
                        decimalUserTabImage.Dispose();
                    }
                    decimalUserTabImage = value;
                    if (decimalUserTabImage != null)
                    {
                        decimalUserTabImage.RefCount++;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置制表符非活动图片
        /// </summary>
        public Talretec.Controls.Image UserTabInactiveImage
        {
            get { return userTabInactiveImage; }
            // Public, unlike the other user-tab images, so callers can swap the generic inactive
            // tab image after construction.
            set
            {
                if (userTabInactiveImage != value)
                {
                    if (userTabInactiveImage != null)
                    {
                        userTabInactiveImage.Dispose();
                    }
                    userTabInactiveImage = value;
                    if (userTabInactiveImage != null)
                    {
                        userTabInactiveImage.RefCount++;
                    }
                }
                // Raised outside the reference check, so every assignment notifies, even null over
                // null as in the constructor and Dispose.
                this.OnNotifyPropertyChanged("UserTabInactiveImage");
            }
        }

        /// <summary>
        /// 获取或设置当前位置缩进类型
        /// </summary>
        public IndentType ModifyIndentType
        {
            get { return modifyIndentType; }
            set
            {
                modifyIndentType = value;
                this.OnNotifyPropertyChanged("ModifyIndentType");
            }
        }

        /// <summary>
        /// 获取或设置当前位置制表位类型
        /// </summary>
        public UserTabType ModifyUserTabType
        {
            get { return modifyUserTabType; }
            set
            {
                modifyUserTabType = value;
                this.OnNotifyPropertyChanged("ModifyUserTabType");
            }
        }

        /// <summary>
        /// 获取或设置当前位置制表类型
        /// </summary>
        public StandardTabType ModifyStandardTabType
        {
            get { return modifyStandardTabType; }
            set
            {
                modifyStandardTabType = value;
                this.OnNotifyPropertyChanged("ModifyStandardTabType");
            }
        }

        /// <summary>
        /// 获取用户制表符位置集合
        /// </summary>
        public List<HslUserTab> UserTabs
        {
            // Returns the live list, not a copy. Items added or removed through it change this
            // model directly and raise no PropertyChanged. After Dispose it returns null.
            get { return userTabs; }
        }

        /// <summary>
        /// 获取或设置一般制表位移动位置
        /// </summary>
        public double TabStandardMovePos
        {
            get { return tabStandardMovePos; }
            set
            {
                tabStandardMovePos = value;
                this.OnNotifyPropertyChanged("TabStandardMovePos");
            }
        }

        #endregion

        #region 事件
        /// <summary>
        /// Raised only by the setters that call OnNotifyPropertyChanged. Handlers stay attached
        /// through Dispose and receive the notifications raised while the images are cleared.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Dispose
        /// <summary>
        /// Makes Dispose idempotent. It is set after cleanup, so an exception during cleanup leaves
        /// it false.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Always passes true, so the image and list cleanup in Dispose(bool) runs on the first
        /// call.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            // A second call returns here and does not touch the already-null fields.
            if (disposed)
                return;

            // With false, nothing is released and only the flag is set.
            if (disposing)
            {
                // Assigning null goes through each setter, so every held image has Dispose called.
                // The public image properties also raise PropertyChanged here, while handlers are
                // still attached.
                this.SpaceIndentImage = null;
                this.SpaceIndentInactiveImage = null;
                this.TabIndentImage = null;
                this.TabIndentInactiveImage = null;
                this.AllIndentImage = null;
                this.AllIndentInactiveImage = null;
                // Private setters for the user-tab images are reachable from inside the class, so
                // these are released too, without notifications.
                this.LeftUserTabInactiveImage = null;
                this.LeftUserTabImage = null;
                this.RightUserTabInactiveImage = null;
                this.RightUserTabImage = null;
                this.CenterUserTabInactiveImage = null;
                this.CenterUserTabImage = null;
                this.DecimalUserTabInactiveImage = null;
                this.DecimalUserTabImage = null;
                // This field is already null after construction unless a caller assigned one. The
                // assignment still raises PropertyChanged because that setter notifies
                // unconditionally.
                this.UserTabInactiveImage = null;
                // The list is cleared before the reference is dropped, so code still holding the
                // list from UserTabs sees it empty.
                if (this.userTabs != null)
                {
                    this.userTabs.Clear();
                    this.userTabs = null;
                }
                // Only the reference is dropped. The engine itself is not disposed here.
                this.engine = null;
            }

            disposed = true;
        }
        #endregion
        #region Public Method

        /// <summary>
        /// 标尺实例化自定义制表符位置
        /// </summary>
        /// <param name="type">制表符类型</param>
        /// <param name="position">制表符移动位置</param>
        public void AddUserTab(UserTabType type, double position)
        {
            // Appends in call order with no sorting, duplicate check or range check on position.
            // It raises no PropertyChanged and does not change UserTabCount. After Dispose,
            // userTabs is null and this call throws NullReferenceException.
            userTabs.Add(new HslUserTab(type, position));
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// engine must be non-null and provide ImageManager, or the first GetImage call throws
        /// NullReferenceException. isVert picks the file names ending in _v. The images are loaded
        /// as DeviceDependent.
        /// </summary>
        public HslRulerViewModel(Engine engine, bool isVert)
        {
            this.engine = engine;
            // First choice selects the three indent marker pairs, active and inactive, for the
            // chosen orientation.
            if (isVert)
            {
                // Each fetched image is stored through its property setter, so its RefCount is
                // raised here and PropertyChanged fires, with no handlers yet attached during
                // construction.
                this.SpaceIndentImage = this.engine.ImageManager.GetImage(
                    "ruler_first_line_indent_v.png", ImageCategory.DeviceDependent);
                this.SpaceIndentInactiveImage = this.engine.ImageManager.
                    GetImage("ruler_inactive_first_line_indent_v.png", ImageCategory.DeviceDependent);
                this.TabIndentImage = this.engine.ImageManager.GetImage(
                    "ruler_right_indent_v.png", ImageCategory.DeviceDependent);
                this.TabIndentInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_right_indent_v.png", ImageCategory.DeviceDependent);
                this.AllIndentImage = this.engine.ImageManager.GetImage(
                    "ruler_left_indent_v.png", ImageCategory.DeviceDependent);
                this.AllIndentInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_left_indent_v.png", ImageCategory.DeviceDependent);
            }
            else
            {
                this.SpaceIndentImage = this.engine.ImageManager.GetImage(
                    "ruler_first_line_indent.png", ImageCategory.DeviceDependent);
                this.SpaceIndentInactiveImage = this.engine.ImageManager.
                    GetImage("ruler_inactive_first_line_indent.png", ImageCategory.DeviceDependent);
                this.TabIndentImage = this.engine.ImageManager.GetImage(
                    "ruler_right_indent.png", ImageCategory.DeviceDependent);
                this.TabIndentInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_right_indent.png", ImageCategory.DeviceDependent);
                this.AllIndentImage = this.engine.ImageManager.GetImage(
                    "ruler_left_indent.png", ImageCategory.DeviceDependent);
                this.AllIndentInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_left_indent.png", ImageCategory.DeviceDependent);
            }
            // Repeats the orientation test for the four user-tab kinds (left, right, center and
            // decimal), each with an active and an inactive image.
            if (isVert)
            {
                // These go through the private setters, so the RefCount is raised but no
                // notification is sent.
                this.LeftUserTabInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_left_tab_v.png", ImageCategory.DeviceDependent);
                this.LeftUserTabImage = this.engine.ImageManager.GetImage("ruler_left_tab_v.png",
                    ImageCategory.DeviceDependent);
                this.RightUserTabInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_right_tab_v.png", ImageCategory.DeviceDependent);
                this.RightUserTabImage = this.engine.ImageManager.GetImage("ruler_right_tab_v.png",
                    ImageCategory.DeviceDependent);
                this.CenterUserTabInactiveImage = this.engine.ImageManager.
                    GetImage("ruler_inactive_center_tab_v.png", ImageCategory.DeviceDependent);
                this.CenterUserTabImage = this.engine.ImageManager.GetImage(
                    "ruler_center_tab_v.png", ImageCategory.DeviceDependent);
                this.DecimalUserTabInactiveImage = this.engine.ImageManager.GetImage
                    ("ruler_inactive_decimal_tab_v.png", ImageCategory.DeviceDependent);
                this.DecimalUserTabImage = this.engine.ImageManager.GetImage(
                    "ruler_decimal_tab_v.png", ImageCategory.DeviceDependent);
            }
            else
            {
                this.LeftUserTabInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_left_tab.png", ImageCategory.DeviceDependent);
                this.LeftUserTabImage = this.engine.ImageManager.GetImage("ruler_left_tab.png",
                    ImageCategory.DeviceDependent);
                this.RightUserTabInactiveImage = this.engine.ImageManager.GetImage
                    ("ruler_inactive_right_tab.png", ImageCategory.DeviceDependent);
                this.RightUserTabImage = this.engine.ImageManager.GetImage("ruler_right_tab.png",
                    ImageCategory.DeviceDependent);
                this.CenterUserTabInactiveImage = this.engine.ImageManager.GetImage(
                    "ruler_inactive_center_tab.png", ImageCategory.DeviceDependent);
                this.CenterUserTabImage = this.engine.ImageManager.GetImage("ruler_center_tab.png",
                    ImageCategory.DeviceDependent);
                this.DecimalUserTabInactiveImage = this.engine.ImageManager.
                    GetImage("ruler_inactive_decimal_tab.png", ImageCategory.DeviceDependent);
                this.DecimalUserTabImage = this.engine.ImageManager.GetImage(
                    "ruler_decimal_tab.png", ImageCategory.DeviceDependent);
            }
            // The field is still null here, so nothing is disposed or counted. It only triggers
            // that setter's unconditional notification.
            this.UserTabInactiveImage = null;
            // The tab list starts empty and is created only here, so AddUserTab works only on a
            // fully constructed, undisposed instance.
            this.userTabs = new List<HslUserTab>();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Raises nothing when no handler is attached. The name passed must match the property's
        /// own name for bindings to refresh.
        /// </summary>
        private void OnNotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
