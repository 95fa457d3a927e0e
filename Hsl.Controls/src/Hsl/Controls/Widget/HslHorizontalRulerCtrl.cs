/*
 * A WPF horizontal ruler control that lets the user drag indent markers, user tabs and standard
 * tabs, with the view model holding the drag state and events reporting each stage to the host.
 * OnApplyTemplate finds the named template parts and hooks mouse handlers. A mouse-down on a
 * marker seeds the move positions in the view model and raises a start event; the drag goes ahead
 * only if the host sets Handled to true (or nobody subscribes), which sets a Modify*Type flag and
 * captures the mouse. MouseMove then clamps the pointer X between GetMinPosition and
 * GetMaxPosition, stores it and raises a move event. MouseUp raises the final change event, clears
 * the flag and releases capture, while CancelEditing aborts any active drag instead.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;
using Talretec.Controls.Native;
using Talretec.Controls;
using System.Windows.Input;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 水平标尺
    /// </summary>
    public class HslHorizontalRulerCtrl : ContentControl, IDisposable
    {
        /// <summary>
        /// Starts at -1 and takes a tab's UserTabIndex only when a ClickUserTabImage subscriber
        /// exists; MouseUp passes it to InsertUserTab, and it keeps its last value between drags.
        /// </summary>
        private int editUserTabIndex = -1;      //正在编辑的用户自定义页签

        /// <summary>
        /// Each part field stays null if the template lacks that named part, so every method that
        /// uses one checks it for null first.
        /// </summary>
        private HslRulerInner innerRuler;       //内部标尺
        private Rectangle objectRectangle;      //对象矩形
        private ImageImpl spaceIndentImage;     //首行缩进图片(上的三角)
        private ImageImpl tabIndentImage;       //左缩进图片(下的三角)
        private ImageImpl allIndentImage;       //左缩进图片(下的矩形)
        private HslUserTabCanvas userTabCanvas; //自定义页签Canvas
        private HslRulerStandardTabCanvas standardTabCanvas;        //标准页签Canvas

        /// <summary>
        /// Defaults to null in metadata; the instance constructor assigns a fresh view model, so
        /// handlers read ViewModel without a null check.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", 
            typeof(HslRulerViewModel), typeof(HslHorizontalRulerCtrl), new PropertyMetadata(null));

        /// <summary>
        /// 设置或获取视图模型
        /// </summary>
        public HslRulerViewModel ViewModel
        {
            get { return (HslRulerViewModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }


        #region//-----添加缩进事件-----

        /// <summary>
        /// 开始修改缩进事件
        /// </summary>
        public event ChangeIndentHandler StartMoveIndent;

        /// <summary>
        /// 缩进对象正在移动事件
        /// </summary>
        public event ChangeIndentHandler MouseMoveIndent;

        /// <summary>
        /// 改变缩进事件
        /// </summary>
        public event ChangeIndentHandler ChangeIndent;

        /// <summary>
        /// 取消移动缩进对象事件
        /// </summary>
        public event ChangeIndentHandler CancelMoveIndent;

        /// <summary>
        /// 为缩进对象定义事件
        /// </summary>
        /// <param name="sender">事件的发送者</param>
        /// <param name="e">修改缩进对象的事件参数</param>
        public delegate void ChangeIndentHandler(object sender, HslChangeIndentEventArgs e);

        #endregion


        #region //-----用户自定义页签事件-----

        /// <summary>
        /// 点击用户自定义页签事件
        /// </summary>
        public event ChangeUserTabHandler ClickUserTab;

        /// <summary>
        /// 插入用户自定义页签事件
        /// </summary>
        public event ChangeUserTabHandler InsertUserTab;

        /// <summary>
        /// 用户自定义页签移动事件
        /// </summary>
        public event ChangeUserTabHandler MoveUserTab;

        /// <summary>
        /// 取消用户自定义页签事件
        /// </summary>
        public event ChangeUserTabHandler CancelMoveUserTab;

        /// <summary>
        /// 点击用户自定义页签事件
        /// </summary>
        public event ChangeUserTabHandler ClickUserTabImage;

        /// <summary>
        /// 为用户自定义页签定义事件
        /// </summary>
        /// <param name="sender">事件的发送者</param>
        /// <param name="e">修改用户自定义页签的事件参数</param>
        public delegate void ChangeUserTabHandler(object sender, HslChangeUserTabEventArgs e);

        #endregion


        #region //-----标准页签事件-----

        /// <summary>
        /// 开始修改标准页签事件
        /// </summary>
        public event ChangeStandartTabHandler StartStandardTab;

        /// <summary>
        /// 修改标准页签事件
        /// </summary>
        public event ChangeStandartTabHandler ChangeStandardTab;

        /// <summary>
        /// 标准页签正在移动事件
        /// </summary>
        public event ChangeStandartTabHandler MoveStandardTab;

        /// <summary>
        /// 取消修改标准页签事件
        /// </summary>
        public event ChangeStandartTabHandler CancelMoveStandardTab;

        /// <summary>
        /// 为标准页签定义事件
        /// </summary>
        /// <param name="sender">事件的发送者</param>
        /// <param name="e">修改标准页签的事件参数</param>
        public delegate void ChangeStandartTabHandler(object sender, HslChangeStandardTabEventArgs e);

        #endregion


        /// <summary>
        /// Overriding the default style key makes WPF look up this type's theme style, whose
        /// template must supply the PART_ and Part_ names that OnApplyTemplate searches for.
        /// </summary>
        static HslHorizontalRulerCtrl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslHorizontalRulerCtrl),
                new FrameworkPropertyMetadata(typeof(HslHorizontalRulerCtrl)));
        }


        /// <summary>
        /// 水平标尺
        /// </summary>
        public HslHorizontalRulerCtrl()
        {
            // Every instance builds its own view model on the shared engine, and Dispose later
            // disposes it.
            ViewModel = new HslRulerViewModel(HslControlEngineSite.Instance.Engine, false);
        }

        #region //-----IDisposable-----

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
           // Dispose(bool) is only ever called here with true, so the disposing branch always
           // runs.
           Dispose(true);
        }

        /// <summary>
        /// 释放
        /// </summary>
        ///<param name="disposing">正在被释放</param>
        private void Dispose(bool disposing)
        {
            // The flag makes a second Dispose call a no-op, so the inner ruler and view model are
            // disposed at most once.
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers must be removed before the fields are nulled, because UnregisterEvent
                // skips any part whose field is already null.
                UnregisterEvent();

                if (innerRuler != null)
                {
                    innerRuler.Dispose();
                    innerRuler = null;
                }

                objectRectangle = null;
                spaceIndentImage = null;
                tabIndentImage = null;
                allIndentImage = null;
                userTabCanvas = null;
                standardTabCanvas = null;

                // The DataContext is cleared before the view model is disposed.
                DataContext = null;
                if (ViewModel != null)
                {
                    ViewModel.Dispose();
                }
            }
            disposed = true;
        }

        /// <summary>
        /// 是否已扔掉
        /// </summary>
        private bool disposed = false;

        #endregion


        /// <summary>
        /// 应用模板
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call runs first so the template tree exists before the named descendants
            // are searched for.
            base.OnApplyTemplate();

            //内部标尺
            innerRuler = HslSearchControl.GetDescendantByName(this, "PART_Inner") as HslRulerInner;

            //对象矩形
            objectRectangle = HslSearchControl.GetDescendantByName(this, "PART_Object") as Rectangle;
            // The mouse-down handler starts a user-tab click and the mouse-up handler ends the
            // capture it took.
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown += new MouseButtonEventHandler(objectRectangle_MouseLeftButtonDown);
                objectRectangle.MouseLeftButtonUp += new MouseButtonEventHandler(objectRectangle_MouseLeftButtonUp);
            }

            //首行缩进图片
            spaceIndentImage = HslSearchControl.GetDescendantByName(this, "Part_SpaceIndentImage") as ImageImpl;
            // Each indent image gets its own mouse-down handler, which decides which IndentType
            // the drag will modify.
            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown += new MouseButtonEventHandler(spaceIndentImage_MouseLeftButtonDown);
            }

            //左缩进图片
            tabIndentImage = HslSearchControl.GetDescendantByName(this, "Part_TabIndentImage") as ImageImpl;
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown += new MouseButtonEventHandler(tabIndentImage_MouseLeftButtonDown);
            }

            //赋值图片
            allIndentImage = HslSearchControl.GetDescendantByName(this, "Part_AllIndentImage") as ImageImpl;
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown += new MouseButtonEventHandler(allIndentImage_MouseLeftButtonDown);
            }

            //自定义页签
            userTabCanvas = HslSearchControl.GetDescendantByName(this, "PART_UserTab") as HslUserTabCanvas;
            // Only the click on a tab image is hooked here; the drag that follows is driven by
            // this control's own MouseMove and MouseUp.
            if (userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage += new HslUserTabCanvas.ChangeUserTabHandler(userTabCanvas_ClickUserTabImage);
            }

            //标准页签
            standardTabCanvas = HslSearchControl.GetDescendantByName(this, "PART_StarndardTab") as HslRulerStandardTabCanvas;
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab += new HslRulerStandardTabCanvas.ChangeStandartTabHandler(standardTabCanvas_StartStandardTab);
            }

            // These handlers sit on the control itself; because each drag start captures the mouse
            // to this control, move and up events keep arriving even when the pointer leaves the
            // ruler.
            this.PreviewMouseWheel += new MouseWheelEventHandler(HslHorizontalRulerCtrl_PreviewMouseWheel);
            this.MouseMove += new MouseEventHandler(HslHorizontalRulerCtrl_MouseMove);
            this.MouseUp += new MouseButtonEventHandler(HslHorizontalRulerCtrl_MouseUp);
        }

        #region //-----鼠标按下释放-----

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslHorizontalRulerCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the preview wheel event handled consumes the wheel over the ruler, so
            // ordinary wheel handlers on this control, its children and its ancestors do not see
            // it.
            e.Handled = true;
        }

        /// <summary>
        /// 标尺按下
        /// </summary>
        ///<param name="sender"></param>
        /// <param name="e"></param>
        void objectRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking to add a user tab only works when the ruler style is Single.
            if (ViewModel.RulerStyle != RulerStyle.Single)
                return;

            // At 20 or more user tabs the click is ignored and left unhandled, so it keeps
            // routing.
            if (ViewModel.UserTabCount >= 20)
                return;

            // The host gets the click X relative to the ruler and must set Handled to true to
            // accept it; if it leaves Handled false the click is swallowed and no capture is
            // taken. With no subscriber the control captures straight away.
            if (ClickUserTab != null)
            {
                Point p = e.GetPosition((IInputElement)this);

                HslChangeUserTabEventArgs arg = new HslChangeUserTabEventArgs();
                arg.Position = p.X;
                ClickUserTab(this, arg);

                if (!arg.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            // Capture makes sure the matching button-up reaches this control even if the pointer
            // has moved off the rectangle.
            this.CaptureMouse();

            e.Handled = true;
        }

        /// <summary>
        /// 标尺放开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void objectRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This releases the capture taken on mouse-down; it runs whether or not that capture
            // was taken.
            this.ReleaseMouseCapture();

            e.Handled = true;
        }

        /// <summary>
        /// 点击页签图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void userTabCanvas_ClickUserTabImage(object sender, HslChangeUserTabEventArgs e)
        {
            // The mouse is captured before the event is raised, even when nobody subscribes, so
            // MouseMove and MouseUp on this control follow the tab drag.
            this.CaptureMouse();

            if (ClickUserTabImage != null)
            {
                editUserTabIndex = e.UserTabIndex;
                ClickUserTabImage(this, e);
            }
        }

        /// <summary>
        /// 点击标准页签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void standardTabCanvas_StartStandardTab(object sender, HslChangeStandardTabEventArgs e)
        {
            this.CaptureMouse();

            // The flag is set before StartStandardTab is raised and cannot be refused by the host;
            // MouseMove and MouseUp treat any non-None value as an active standard tab drag.
            ViewModel.ModifyStandardTabType = StandardTabType.Standard;

            if (StartStandardTab != null)
            {
                StartStandardTab(this, e);
            }
        }

        /// <summary>
        /// 点击首行缩进图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spaceIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The move position is seeded from the current indent, so a click released without
            // moving commits the unchanged value on MouseUp.
            ViewModel.SpaceIndentMovePos = ViewModel.SpaceIndentPos;

            if (StartMoveIndent != null)
            {
                HslChangeIndentEventArgs arg = new HslChangeIndentEventArgs();
                arg.IndentType = IndentType.Space;
                arg.Position = ViewModel.SpaceIndentMovePos;
                StartMoveIndent(this, arg);

                // As with user tabs, Handled must be set to true to start the drag; otherwise the
                // click is consumed and no flag or capture is set.
                if (!arg.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            // The modify type is set only after the host accepts, since MouseMove and MouseUp act
            // on any value other than None.
            ViewModel.ModifyIndentType = IndentType.Space;
            this.CaptureMouse();

            e.Handled = true;
        }

        /// <summary>
        /// 点击左缩进图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The tab indent is seeded the same way so that MouseUp commits its current position
            // if the pointer never moves.
            ViewModel.TabIndentMovePos = ViewModel.TabIndentPos;

            if (StartMoveIndent != null)
            {
                HslChangeIndentEventArgs arg = new HslChangeIndentEventArgs();
                arg.IndentType = IndentType.Tab;
                arg.Position = ViewModel.TabIndentMovePos;
                StartMoveIndent(this, arg);

                if (!arg.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            ViewModel.ModifyIndentType = IndentType.Tab;
            this.CaptureMouse();

            e.Handled = true;
        }

        /// <summary>
        ///  点击赋值图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void allIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both move positions are seeded, but MouseMove only updates TabIndentMovePos for All,
            // so the first-line value keeps its seed for the whole drag.
            ViewModel.SpaceIndentMovePos = ViewModel.SpaceIndentPos;
            ViewModel.TabIndentMovePos = ViewModel.TabIndentPos;

            if (StartMoveIndent != null)
            {
                HslChangeIndentEventArgs arg = new HslChangeIndentEventArgs();
                arg.IndentType = IndentType.All;
                // For All the reported position is the tab indent, which is the value MouseMove
                // and MouseUp also track.
                arg.Position = ViewModel.TabIndentMovePos;
                StartMoveIndent(this, arg);

                if (!arg.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            ViewModel.ModifyIndentType = IndentType.All;
            this.CaptureMouse();

            e.Handled = true;
        }

        /// <summary>
        /// 显示标尺内容的内部鼠标移动的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslHorizontalRulerCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            #region //-----鼠标移动修改左右缩进-----

            // This section handles indent drags; it runs before the user-tab and standard-tab
            // sections, and all three can run in the same move if several flags are set.
            if (ViewModel.ModifyIndentType != IndentType.None)  //可修改类型
            {
                Point position = e.GetPosition(this);   //鼠标的坐标

                double x = position.X;

                //最大值、最小值
                double leftX = GetMinPosition();
                // The bounds depend on the active modify type (see GetMinPosition and
                // GetMaxPosition); for example, with leftX 100 and rightX 500, an x of 80 ends the
                // handler and an x of 600 becomes 500.
                double rightX = GetMaxPosition();

                //不可改变
                if (x < leftX)
                    return;
                else if (x > rightX)
                    x = rightX;

                //赋值
                switch (ViewModel.ModifyIndentType)
                {
                    // Leaving the left bound returns from the whole handler, so the marker stays
                    // at its last in-range position, while passing the right bound pins it at the
                    // edge.
                    case IndentType.Space:      //首行缩进
                        ViewModel.SpaceIndentMovePos = x;
                        break;
                    case IndentType.Tab:        //左缩进
                        ViewModel.TabIndentMovePos = x;
                        break;
                    // Only the tab position moves for All; the bounds computed for All are what
                    // keep the pair inside the object.
                    case IndentType.All:        //悬挂缩进
                        ViewModel.TabIndentMovePos = x;
                        break;
                    // Any other indent type leaves the move positions unchanged and ends the
                    // handler.
                    default:
                        return;
                }

                if (MouseMoveIndent != null)
                {
                    HslChangeIndentEventArgs arg = new HslChangeIndentEventArgs();
                    arg.IndentType = ViewModel.ModifyIndentType;
                    arg.Position = x;
                    MouseMoveIndent(this, arg);
                }

                // The event is marked handled even when no MouseMoveIndent subscriber exists,
                // because the view model already holds the new position.
                e.Handled = true;
            }
            #endregion

            #region //-----鼠标移动修改自定义页签-----
            // User-tab dragging is tracked only while a MoveUserTab subscriber exists, and here
            // the pointer is clamped at both edges instead of being ignored past the left bound.
            if (ViewModel.ModifyUserTabType != UserTabType.None
                && this.MoveUserTab != null)   //可修改类型
            {
                Point position = e.GetPosition(this);//鼠标的坐标

                double x = position.X;

                //最大值、最小值
                double leftX = GetMinPosition();
                double rightX = GetMaxPosition();

                if (x < leftX)
                    x = leftX;
                else if (x > rightX)
                    x = rightX;

                // Builds a hit band in screen DIPs: the rectangle's origin is converted from
                // screen pixels to DIPs, grown 30 above and 30 below, and given the object width;
                // for example, an origin at (100, 200) and a height of 16 give Y 170 and height
                // 76.
                Point p1 = objectRectangle.PointToScreen(new Point(0, 0));
                Point p2 = CoordinateUtil.PixelPointToDipPoint(p1);
                Rect r = new Rect(p2, objectRectangle.RenderSize);
                r.Y -= 30;
                r.Height += 30 * 2;
                r.Width = ViewModel.ObjectEnd - ViewModel.ObjectStart;

                // The pointer goes through the same screen-pixel-to-DIP conversion, so the
                // Contains test compares points in one coordinate space.
                Point p3 = this.PointToScreen(position);
                Point p4 = CoordinateUtil.PixelPointToDipPoint(p3);

                //先点击，再拖动,否则执行插入页签
                if (MoveUserTab != null)
                {
                    HslChangeUserTabEventArgs arg = new HslChangeUserTabEventArgs();

                    // Inside the band the clamped X is reported and IsAddUserTab is set; outside
                    // it IsAddUserTab is cleared and the argument's position is left unset.
                    if (r.Contains(p4))
                    {
                        arg.Position = x;
                        ViewModel.IsAddUserTab = true;
                    }
                    else
                    {
                        ViewModel.IsAddUserTab = false;
                    }

                    MoveUserTab(this, arg);
                }

                e.Handled = true;
            }
            #endregion

            #region //-----鼠标移动修改标准页签-----

            // While a standard tab is being dragged, the clamped pointer X becomes its move
            // position and is reported to MoveStandardTab.
            if (ViewModel.ModifyStandardTabType != StandardTabType.None)   //可修改类型
            {
                Point position = e.GetPosition(this);//鼠标的坐标

                double x = position.X;

                //最大值、最小值
                double leftX = GetMinPosition();
                double rightX = GetMaxPosition();

                if (x < leftX)
                    x = leftX;
                else if (x > rightX)
                    x = rightX;

                ViewModel.TabStandardMovePos = x;

                if (MoveStandardTab != null)
                {
                    HslChangeStandardTabEventArgs arg = new HslChangeStandardTabEventArgs();
                    arg.Position = ViewModel.TabStandardMovePos;
                    MoveStandardTab(this, arg);
                }

                e.Handled = true;
            }
            #endregion
            
        }

        /// <summary>
        /// 标尺上鼠标抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HslHorizontalRulerCtrl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            #region//-----普通缩进-----

            // The committed value is the last stored move position, not the pointer at release, so
            // a release past the left bound commits the last accepted position.
            if (ViewModel.ModifyIndentType != IndentType.None)   //可修改类型
            {
                double x = 0;

                switch (ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:      //首行增减
                        x = ViewModel.SpaceIndentMovePos;
                        break;
                    case IndentType.Tab:        //左缩进
                        x = ViewModel.TabIndentMovePos;
                        break;
                    case IndentType.All:        //悬挂缩进
                        x = ViewModel.TabIndentMovePos;
                        break;
                    default:
                        return;
                }

                if (ChangeIndent != null)
                {
                    HslChangeIndentEventArgs arg = new HslChangeIndentEventArgs();
                    arg.IndentType = ViewModel.ModifyIndentType;
                    arg.Position = x;
                    ChangeIndent(this, arg);
                }

                // The flag is cleared before capture is released, so no later move event is
                // treated as part of this drag.
                ViewModel.ModifyIndentType = IndentType.None;
                this.ReleaseMouseCapture();

                e.Handled = true;
            }
            #endregion

            #region //-----自定义页签-----

            // The insert position is the raw pointer X at release, not clamped, together with the
            // index recorded when the tab image was clicked.
            if (ViewModel.ModifyUserTabType != UserTabType.None)   //可修改类型
            {
                if (InsertUserTab != null)
                {
                    Point position = e.GetPosition((IInputElement)this);//鼠标的坐标

                    HslChangeUserTabEventArgs arg = new HslChangeUserTabEventArgs();
                    arg.Position = position.X;
                    arg.UserTabIndex = editUserTabIndex;
                    InsertUserTab(this, arg);
                }

                ViewModel.ModifyUserTabType = UserTabType.None;
                this.ReleaseMouseCapture();

                e.Handled = true;
            }

            #endregion

            #region //-----标准页签-----

            // The release X is clamped again; this must happen while the flag is still set,
            // because GetMinPosition and GetMaxPosition choose their bounds from the active modify
            // type.
            if (ViewModel.ModifyStandardTabType != StandardTabType.None)   //可修改类型
            {
                Point position = e.GetPosition(this);//鼠标的坐标

                double x = position.X;

                //最大值、最小值
                double leftX = GetMinPosition();
                double rightX = GetMaxPosition();

                if (x < leftX)
                    x = leftX;
                else if (x > rightX)
                    x = rightX;

                ViewModel.TabStandardMovePos = x;

                if (ChangeStandardTab != null)
                {
                    HslChangeStandardTabEventArgs arg = new HslChangeStandardTabEventArgs();
                    arg.Position = ViewModel.TabStandardMovePos;
                    ChangeStandardTab(this, arg);
                }

                // Clearing the flag after ChangeStandardTab is raised ends the drag, so later
                // moves no longer update TabStandardMovePos.
                ViewModel.ModifyStandardTabType = StandardTabType.None;
                this.ReleaseMouseCapture();

                e.Handled = true;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// 刷新标尺
        /// </summary>
        public void UpdateInner()
        {
            // Before the template is applied, or after Dispose, there is no inner ruler and the
            // call does nothing.
            if (innerRuler == null)
                return;

            innerRuler.Render();
        }

        /// <summary>
        /// 刷新用户自定义页签
        /// </summary>
        public void UpdateUserTab()
        {
            // This and the other Update and Hide methods below simply forward to their canvas, and
            // do nothing while the canvas is null.
            if (userTabCanvas == null)
                return;

            userTabCanvas.UpdateTab();
        }

        /// <summary>
        /// 刷新指定的一个用户自定义页签
        /// </summary>
        /// <param name="modifyIndex"></param>
        public void UpdateModifyUserTab(int modifyIndex)
        {
            if (userTabCanvas == null)
                return;

            userTabCanvas.UpdateModifyUserTab(modifyIndex);
        }

        /// <summary>
        /// 隐藏指定的一个用户自定义页签
        /// </summary>
        /// <param name="hideIndex">隐藏的页签索引</param>
        /// <param name="isHide">true：隐藏、false：恢复隐藏</param>
        public void HideUserTab(int hideIndex, bool isHide)
        {
            if (userTabCanvas == null)
                return;

            userTabCanvas.HideUserTab(hideIndex, isHide);
        }

        /// <summary>
        /// 刷新标准页签
        /// </summary>
        public void UpdateStandardTab()
        {
            if (standardTabCanvas == null)
                return;

            standardTabCanvas.UpdateTab();
        }

        /// <summary>
        /// 刷新标准页签正在移动
        /// </summary>
        public void UpdateStandardMoveTab()
        {
            if (standardTabCanvas == null)
                return;

            standardTabCanvas.UpdateMoveTab();
        }

        #region //-----辅助方法-----

        /// <summary>
        /// 取消编辑位置
        /// </summary>
        public bool CancelEditing()
        {
            // Every active drag flag is cleared, and its cancel event is raised with null
            // arguments, so handlers must not read the argument; the stored move positions are
            // left as they are.
            bool edit = false;

            if (ViewModel.ModifyIndentType != IndentType.None)
            {
                if (CancelMoveIndent != null)
                {
                    CancelMoveIndent(this, null);
                }

                ViewModel.ModifyIndentType = IndentType.None;
                edit = true;
            }

            if (ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (CancelMoveUserTab != null)
                {
                    CancelMoveUserTab(this, null);
                }

                ViewModel.ModifyUserTabType = UserTabType.None;
                edit = true;
            }

            if (ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (CancelMoveStandardTab != null)
                {
                    CancelMoveStandardTab(this, null);
                }

                ViewModel.ModifyStandardTabType = StandardTabType.None;
                edit = true;
            }

            // Capture is released only if some drag was active, and the return value tells the
            // caller whether anything was aborted.
            if (edit)
            {
                this.ReleaseMouseCapture();
            }

            return edit;
        }


        #endregion


        /// <summary>
        /// Removing a newly created delegate works because delegate equality compares the target
        /// and the method, so it matches the instance added in OnApplyTemplate.
        /// </summary>
        private void UnregisterEvent()          
        {
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown -= new MouseButtonEventHandler(objectRectangle_MouseLeftButtonDown);
                objectRectangle.MouseLeftButtonUp -= new MouseButtonEventHandler(objectRectangle_MouseLeftButtonUp);
            }

            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown -= new MouseButtonEventHandler(spaceIndentImage_MouseLeftButtonDown);
            }

            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown -= new MouseButtonEventHandler(tabIndentImage_MouseLeftButtonDown);
            }

            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown -= new MouseButtonEventHandler(allIndentImage_MouseLeftButtonDown);
            }

            if (userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage -= new HslUserTabCanvas.ChangeUserTabHandler(userTabCanvas_ClickUserTabImage);
            }

            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab -= new HslRulerStandardTabCanvas.ChangeStandartTabHandler(standardTabCanvas_StartStandardTab);
            }

            this.PreviewMouseWheel -= new MouseWheelEventHandler(HslHorizontalRulerCtrl_PreviewMouseWheel); 
            this.MouseMove -= new MouseEventHandler(HslHorizontalRulerCtrl_MouseMove);
            this.MouseUp -= new MouseButtonEventHandler(HslHorizontalRulerCtrl_MouseUp);
        }

        /// <summary>
        /// 获取最小的边界
        /// </summary>
        /// <returns></returns>
        private double GetMinPosition()
        {
            #region //-----标准页签-----

            // The checks run in a fixed order (standard tab, then user tab, then indent), so with
            // several flags set the standard tab bound wins.
            if (ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (!ViewModel.IsRevertState)
                {
                    // The left bound is ObjectStart minus ViewOffset, plus 20 in the reverted
                    // state; for example, ObjectStart 120 and ViewOffset 20 give 100, or 120 when
                    // reverted.
                    return ViewModel.ObjectStart - ViewModel.ViewOffset;
                }
                else//反向标尺
                {
                    return ViewModel.ObjectStart - ViewModel.ViewOffset + 20;
                }
            }

            #endregion


            #region //-----自定义页签-----

            else if (ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (!ViewModel.IsRevertState)
                {
                    return ViewModel.ObjectStart - ViewModel.ViewOffset;
                }
                else//反向标尺
                {
                    return ViewModel.ObjectStart - ViewModel.ViewOffset + 20;
                }
            }

            #endregion


            #region //-----普通缩进-----

            switch (ViewModel.ModifyIndentType)
            {
                case IndentType.Space:
                case IndentType.Tab:
                    if (!ViewModel.IsRevertState)
                    {
                        return ViewModel.ObjectStart - ViewModel.ViewOffset;
                    }
                    else//反向标尺
                    {
                        return ViewModel.ObjectStart - ViewModel.ViewOffset + 20;
                    }

                // For All, diff is how far the leftmost of the two indent markers sits from the
                // object's start, and the tab marker may move left by no more than that. For
                // example, with start 100, space 110 and tab 130, diff is 10 and the minimum is
                // 120.
                case IndentType.All:
                    double p1 = Math.Min(ViewModel.SpaceIndentPos, ViewModel.TabIndentPos);
                    double diff = p1 - (ViewModel.ObjectStart - ViewModel.ViewOffset);

                    if (!ViewModel.IsRevertState)
                    {
                        return ViewModel.TabIndentPos - diff;
                    }
                    else//反向标尺
                    {
                        return ViewModel.TabIndentPos - diff + 20;
                    }
            }

            #endregion


            // When no drag is active the bound is 0.
            return 0;
        }

        /// <summary>
        /// 获取最大的边界
        /// </summary>
        /// <returns></returns>
        private double GetMaxPosition()
        {
            #region //-----标准页签-----

            // The right bound mirrors the left one, using ObjectEnd and the same ViewOffset shift
            // and reverted-state 20.
            if (ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                if (!ViewModel.IsRevertState)
                {
                    return ViewModel.ObjectEnd - ViewModel.ViewOffset;
                }
                else//反向标尺
                {
                    return ViewModel.ObjectEnd - ViewModel.ViewOffset + 20;
                }
            }

            #endregion


            #region //-----自定义页签-----

            else if (ViewModel.ModifyUserTabType != UserTabType.None)
            {
                if (!ViewModel.IsRevertState)
                {
                    return ViewModel.ObjectEnd - ViewModel.ViewOffset;
                }
                else//反向标尺
                {
                    return ViewModel.ObjectEnd - ViewModel.ViewOffset + 20;
                }
            }

            #endregion


            #region //-----普通缩进-----

            switch (ViewModel.ModifyIndentType)
            {
                case IndentType.Space:
                case IndentType.Tab:
                    if (!ViewModel.IsRevertState)
                    {
                        return ViewModel.ObjectEnd - ViewModel.ViewOffset;
                    }
                    else//反向标尺
                    {
                        return ViewModel.ObjectEnd - ViewModel.ViewOffset + 20;
                    }

                // For All, diff is the gap from the rightmost marker to the object's end, which
                // caps how far the tab marker may move right. For example, with end 500, space 400
                // and tab 380, diff is 100 and the maximum is 480.
                case IndentType.All:
                    double p1 = Math.Max(ViewModel.SpaceIndentPos, ViewModel.TabIndentPos);
                    double diff = ViewModel.ObjectEnd - ViewModel.ViewOffset - p1;

                    if (!ViewModel.IsRevertState)
                    {
                        return ViewModel.TabIndentPos + diff;
                    }
                    else//反向标尺
                    {
                        return ViewModel.TabIndentPos + diff + 20;
                    }
            }

            #endregion


            // When no drag is active this returns 0, the same as GetMinPosition.
            return 0;
        }
    }
}
