/*
 * A WPF ruler control that runs along the vertical axis and lets the user drag paragraph indent
 * markers, user tab stops and a standard tab stop with the mouse. OnApplyTemplate finds the named
 * template parts and hooks their press handlers. Each press records which kind of edit is in
 * progress on the shared HslRulerViewModel and captures the mouse. The control-level MouseMove and
 * MouseUp handlers then read that mode, clamp the pointer's Y coordinate to the visible object
 * range and raise the matching public events. CancelEditing clears every active mode instead, and
 * Dispose unhooks the handlers and disposes the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;
using Talretec.Controls;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;
using Talretec.Controls.Native;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Works along Y: every raised position is a Y coordinate relative to this control, and the
    /// drag limits come from the view model's object start and end minus ViewOffset.
    /// </summary>
    public class HslVerticalRulerCtrl : ContentControl, IDisposable
    {
        /// <summary>
        /// 调整缩进事件
        /// </summary>
        public delegate void ChangeIndentHandler(object sender, HslChangeIndentEventArgs e);

        /// <summary>
        /// 调整标准制表位
        /// </summary>
        public delegate void ChangeStandartTabHandler(object sender, HslChangeStandardTabEventArgs e);

        /// <summary>
        /// 调整自定义制表位
        /// </summary>
        public delegate void ChangeUserTabHandler(object sender, HslChangeUserTabEventArgs e);

        /// <summary>
        /// Template parts resolved in OnApplyTemplate; each stays null when the template lacks a
        /// matching named part, and the public Update methods then do nothing.
        /// </summary>
        private HslVerticalRulerInner innerRuler;
        private Rectangle objectRectangle;
        private ImageImpl spaceIndentImage;
        private ImageImpl tabIndentImage;
        private ImageImpl allIndentImage;
        private HslUserTabCanvas userTabCanvas;
        private HslRulerStandardTabCanvas standardTabCanvas;

        /// <summary>
        /// Registered with a null default; the instance constructor assigns a fresh view model, so
        /// each control gets its own instance rather than a shared default.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register("ViewModel", typeof(HslRulerViewModel), typeof(HslVerticalRulerCtrl), new PropertyMetadata(null));

        static  HslVerticalRulerCtrl()
        {
            // Points the default style key at this type, so the theme style for
            // HslVerticalRulerCtrl supplies the template that holds the PART_ and Part_ elements
            // looked up in OnApplyTemplate.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslVerticalRulerCtrl), new FrameworkPropertyMetadata(typeof(HslVerticalRulerCtrl)));
        }

        public HslRulerViewModel ViewModel
        {
            set { SetValue(ViewModelProperty, value); }
            get { return (HslRulerViewModel)GetValue(ViewModelProperty); }
        }

        /// <summary>
        /// Raised when an indent marker is pressed; a listener must set Handled to true for the
        /// drag to begin, otherwise the press is swallowed and no mode is set.
        /// </summary>
        public event ChangeIndentHandler StartMoveIndent;

        /// <summary>
        /// Raised on each mouse move during an indent drag, with the clamped Y position.
        /// </summary>
        public event ChangeIndentHandler MouseMoveIndent;

        /// <summary>
        /// Raised on mouse up with the final indent position, before the indent mode is reset to
        /// None.
        /// </summary>
        public event ChangeIndentHandler ChangeIndent;

        /// <summary>
        /// Raised by CancelEditing with null arguments, so listeners must not dereference e.
        /// </summary>
        public event ChangeIndentHandler CancelMoveIndent;

        /// <summary>
        /// Raised when the object area is pressed; as with StartMoveIndent, the listener must set
        /// Handled to true or the mouse is not captured.
        /// </summary>
        public event ChangeUserTabHandler ClickUserTab;

        /// <summary>
        /// Raised on mouse up after a user tab drag; carries the raw (unclamped) Y and the index
        /// recorded from the last tab image click.
        /// </summary>
        public event ChangeUserTabHandler InsertUserTab;

        /// <summary>
        /// Raised on every move during a user tab drag; Position is only set when the pointer lies
        /// inside the widened object rectangle.
        /// </summary>
        public event ChangeUserTabHandler MoveUserTab;

        /// <summary>
        /// Raised by CancelEditing with null arguments.
        /// </summary>
        public event ChangeUserTabHandler CancelMoveUserTab;

        /// <summary>
        /// Forwarded from the user tab canvas when a tab image is pressed.
        /// </summary>
        public event ChangeUserTabHandler ClickUserTabImage;

        /// <summary>
        /// Forwarded from the standard tab canvas after the mode is set and the mouse captured; the
        /// listener's Handled value is not read.
        /// </summary>
        public event ChangeStandartTabHandler StartStandardTab;

        /// <summary>
        /// Raised on mouse up with the clamped final position of the standard tab.
        /// </summary>
        public event ChangeStandartTabHandler ChangeStandardTab;

        /// <summary>
        /// Raised on each move during a standard tab drag with the clamped position.
        /// </summary>
        public event ChangeStandartTabHandler MoveStandardTab;

        /// <summary>
        /// Raised by CancelEditing with null arguments.
        /// </summary>
        public event ChangeStandartTabHandler CancelMoveStandardTab;

        /// <summary>
        /// Index of the user tab whose image was last clicked, passed to InsertUserTab on release;
        /// -1 until a click is recorded while a ClickUserTabImage listener exists, and not reset
        /// afterwards.
        /// </summary>
        private int editUserTabIndex = -1;
        public HslVerticalRulerCtrl()
        {
            // The view model is built from the shared engine held by
            // HslControlEngineSite.Instance, and Dispose later disposes it.
            ViewModel = new HslRulerViewModel(HslControlEngineSite.Instance.Engine, true);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed;
        /// <summary>
        /// Repeated calls are ignored through the disposed flag. Handlers are unhooked first so no
        /// mouse event can reach a half-cleared control, then the parts are released and the view
        /// model disposed; the ViewModel property itself still holds the disposed instance
        /// afterwards.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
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
                DataContext = null;
                if (ViewModel != null)
                {
                    ViewModel.Dispose();
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Looks up each named part and subscribes to its press event; parts not present are
        /// skipped. The control's own wheel, move and up handlers are attached here too, so
        /// dragging only works once the template has been applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            innerRuler = HslSearchControl.GetDescendantByName(this, "PART_Inner") as HslVerticalRulerInner;

            objectRectangle = HslSearchControl.GetDescendantByName(this, "PART_Object") as Rectangle;
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown += objectRectangle_MouseLeftButtonDown;
                objectRectangle.MouseLeftButtonUp += objectRectangle_MouseLeftButtonUp;
            }
            spaceIndentImage = HslSearchControl.GetDescendantByName(this, "Part_SpaceIndentImage") as ImageImpl;
            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown += spaceIndentImage_MouseLeftButtonDown;
            }
            tabIndentImage = HslSearchControl.GetDescendantByName(this, "Part_TabIndentImage") as ImageImpl;
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown += tabIndentImage_MouseLeftButtonDown;
            }
            allIndentImage = HslSearchControl.GetDescendantByName(this, "Part_AllIndentImage") as ImageImpl;
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown += allIndentImage_MouseLeftButtonDown;
            }
            userTabCanvas = HslSearchControl.GetDescendantByName(this, "PART_UserTab") as HslUserTabCanvas;
            if (userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage += userTabCanvas_ClickUserTabImage;
            }
            standardTabCanvas = HslSearchControl.GetDescendantByName(this, "PART_StarndardTab") as HslRulerStandardTabCanvas;
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab += standardTabCanvas_StartStandardTab;
            }
            this.PreviewMouseWheel += HslVerticalRulerCtrl_PreviewMouseWheel;
            this.MouseMove += HslHorizontalRulerCtrl_MouseMove;
            this.MouseUp += HslHorizontalRulerCtrl_MouseUp;
        }

        /// <summary>
        /// Marking the tunnelling wheel event handled also marks the paired bubbling MouseWheel, so
        /// scrolling over the ruler does not reach the template parts or scroll an ancestor such as
        /// a ScrollViewer.
        /// </summary>
        void HslVerticalRulerCtrl_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Starting a user tab insert is allowed only in RulerStyleVert and while fewer than 20
        /// user tabs exist. This method only captures the mouse; it does not set ModifyUserTabType,
        /// so MouseMove and MouseUp treat the drag as a user tab edit only once that mode has been
        /// set elsewhere.
        /// </summary>
        private void objectRectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel.RulerStyle != RulerStyle.RulerStyleVert)
            {
                return;
            }
            if (this.ViewModel.UserTabCount >= 20)
            {
                return;
            }
            if (this.ClickUserTab != null)
            {
                Point pos = e.GetPosition(this);
                var evt = new HslChangeUserTabEventArgs();
                evt.Position = pos.Y;
                this.ClickUserTab(this, evt);
                if (!evt.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Releases capture taken on press; the control-level MouseUp handler may also release it,
        /// which does no harm.
        /// </summary>
        private void objectRectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ReleaseMouseCapture();
            e.Handled = true;
        }

        private void userTabCanvas_ClickUserTabImage(object sender, HslChangeUserTabEventArgs e)
        {
            // Capture is taken even without a listener, so later move and up events come to this
            // control while the canvas owns the press.
            CaptureMouse();
            if (this.ClickUserTabImage != null)
            {
                editUserTabIndex = e.UserTabIndex;
                this.ClickUserTabImage(this, e);
            }

        }

        private void standardTabCanvas_StartStandardTab(object sender, HslChangeStandardTabEventArgs e)
        {
            CaptureMouse();
            // The mode must be set before the event is raised, since GetMinPosition,
            // GetMaxPosition and the move and up handlers all branch on ModifyStandardTabType.
            ViewModel.ModifyStandardTabType = StandardTabType.Standard;

            if (this.StartStandardTab != null)
            {
                this.StartStandardTab(this, e);
            }
        }

        private void spaceIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Seeds the moving position with the current one, so a release without any move
            // reports the unchanged indent.
            ViewModel.SpaceIndentMovePos = ViewModel.SpaceIndentPos;
            if (this.StartMoveIndent != null)
            {
                var evt = new HslChangeIndentEventArgs();
                evt.IndentType = IndentType.Space;
                evt.Position = ViewModel.SpaceIndentMovePos;
                this.StartMoveIndent(this, evt);
                if (!evt.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            // Set only after the listener has accepted the drag; MouseMove does nothing for
            // indents while this stays None.
            ViewModel.ModifyIndentType = IndentType.Space;

            CaptureMouse();
            e.Handled = true;
        }

        private void tabIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same sequence as the space indent press, but for the tab indent marker and its own
            // move position.
            this.ViewModel.TabIndentMovePos = ViewModel.TabIndentPos;
            if (this.StartMoveIndent != null)
            {
                var evt = new HslChangeIndentEventArgs();
                evt.IndentType = IndentType.Tab;
                evt.Position = ViewModel.TabIndentMovePos;
                this.StartMoveIndent(this, evt);
                if (!evt.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            ViewModel.ModifyIndentType = IndentType.Tab;

            CaptureMouse();
            e.Handled = true;
        }

        private void allIndentImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both moving positions are seeded because the pair moves together; the event reports
            // the tab indent position, which is the one MouseMove updates for IndentType.All.
            ViewModel.SpaceIndentMovePos = ViewModel.SpaceIndentPos;
            ViewModel.TabIndentMovePos = ViewModel.TabIndentPos;

            if (this.StartMoveIndent != null)
            {
                var evt = new HslChangeIndentEventArgs();
                evt.IndentType = IndentType.All;
                evt.Position = ViewModel.TabIndentMovePos;
                this.StartMoveIndent(this, evt);
                if (!evt.Handled)
                {
                    e.Handled = true;
                    return;
                }
            }

            ViewModel.ModifyIndentType = IndentType.All;

            CaptureMouse();
            e.Handled = true;
        }

        /// <summary>
        /// Up to three independent blocks run, one per active mode. For indents, a Y above the
        /// minimum is ignored (the marker stays where it was) while a Y below the maximum is
        /// clamped; user tabs and the standard tab clamp at both ends. Each block marks the event
        /// handled.
        /// </summary>
        private void HslHorizontalRulerCtrl_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                Point pos = e.GetPosition(this);
                double posY = pos.Y;
                double minPos = GetMinPosition();
                double maxPos = GetMaxPosition();
                if (posY < minPos)
                {
                    return;
                }
                else if (posY > maxPos)
                {
                    posY = maxPos;
                }

                switch (ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                        // Space and Tab each move their own marker; All moves only the tab indent
                        // position, and the limits from GetMinPosition and GetMaxPosition keep the
                        // space indent in range when the listener shifts both by the same amount.
                        ViewModel.SpaceIndentMovePos = posY;
                        break;
                    case IndentType.Tab:
                        ViewModel.TabIndentMovePos = posY;
                        break;
                    case IndentType.All:
                        ViewModel.TabIndentMovePos = posY;
                        break;
                    default:
                        return;
                }

                if(this.MouseMoveIndent != null)
                {
                    var evt = new HslChangeIndentEventArgs();
                    evt.IndentType = this.ViewModel.ModifyIndentType;
                    evt.Position = posY;
                    this.MouseMoveIndent(this, evt);
                }
                e.Handled = true;
            }

            //触发鼠标移动事件
            if (this.ViewModel.ModifyUserTabType != UserTabType.None && this.MoveUserTab != null)
            {
                Point pos = e.GetPosition(this);
                double posY = pos.Y;
                double minPos = GetMinPosition();
                double maxPos = GetMaxPosition();
                if (posY < minPos)
                {
                    posY = minPos;
                }
                else if (posY > maxPos)
                {
                    posY = maxPos;
                }

                // Builds the object's bounds in screen DIPs and widens them 30 on each side (width
                // grows by 60), so dragging a little beyond the object still counts as inside;
                // both points go through the same pixel-to-DIP conversion so Contains compares
                // like with like.
                Point ppos = objectRectangle.PointToScreen(new Point(0, 0));
                Point dippos = CoordinateUtil.PixelPointToDipPoint(ppos);
                Rect targetRect = new Rect(dippos, objectRectangle.RenderSize);
                targetRect.X -= 30;
                targetRect.Width += 60;
                // In the revert state, end is below start, so the size of the difference is used.
                targetRect.Height = Math.Abs(this.GetObjectEnd() - this.GetObjectStart());
                Point pos1 = this.PointToScreen(pos);
                Point dipPos1 = CoordinateUtil.PixelPointToDipPoint(pos1);

                if (this.MoveUserTab != null)
                {
                    var evt = new HslChangeUserTabEventArgs();
                    // Outside the rectangle, Position keeps its default and IsAddUserTab is false,
                    // which tells the listener the tab is being dragged off the ruler.
                    if(targetRect.Contains(dipPos1))
                    {
                        evt.Position = posY;
                        ViewModel.IsAddUserTab = true;
                    }
                    else
                    {
                        ViewModel.IsAddUserTab = false;
                    }
                    this.MoveUserTab(this, evt);
                }

                e.Handled = true;
            }

            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                Point pos = e.GetPosition(this);
                double posY = pos.Y;
                double minPos = GetMinPosition();
                double maxPos = GetMaxPosition();
                if (posY < minPos)
                {
                    posY = minPos;
                }
                else if (posY > maxPos)
                {
                    posY = maxPos;
                }

                ViewModel.TabStandardMovePos = posY;
                if (this.MoveStandardTab != null)
                {
                    var evt = new HslChangeStandardTabEventArgs();
                    evt.Position = ViewModel.TabStandardMovePos;
                    this.MoveStandardTab(this, evt);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Commits every active mode: raises the final event, resets the mode to None and releases
        /// capture. The user tab block passes pos.Y unclamped, unlike the indent and standard tab
        /// blocks.
        /// </summary>
        private void HslHorizontalRulerCtrl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                double newPos = 0;

                switch (ViewModel.ModifyIndentType)
                {
                    case IndentType.Space:
                        newPos = this.ViewModel.SpaceIndentMovePos;
                        break;
                    case IndentType.Tab:
                        newPos = this.ViewModel.TabIndentMovePos;
                        break;
                    case IndentType.All:
                        newPos = this.ViewModel.TabIndentMovePos;
                        break;
                    default:
                        return;
                }

                if(this.ChangeIndent != null)
                {
                    var evt = new HslChangeIndentEventArgs();
                    evt.IndentType = this.ViewModel.ModifyIndentType;
                    evt.Position = newPos;
                    this.ChangeIndent(this, evt);
                }
                this.ViewModel.ModifyIndentType = IndentType.None;
                ReleaseMouseCapture();
                e.Handled = true;
            }

            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                //触发鼠标抬起
                if (this.InsertUserTab != null)
                {
                    Point pos = e.GetPosition(this);
                    var evt = new HslChangeUserTabEventArgs();
                    evt.Position = pos.Y;
                    evt.UserTabIndex = this.editUserTabIndex;
                    this.InsertUserTab(this, evt);
                }
                this.ViewModel.ModifyUserTabType = UserTabType.None;
                ReleaseMouseCapture();
                e.Handled = true;
            }

            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                Point pos = e.GetPosition(this);
                double posY = pos.Y;
                double minPos = GetMinPosition();
                double maxPos = GetMaxPosition();
                if (posY < minPos)
                {
                    posY = minPos;
                }
                else if (posY > maxPos)
                {
                    posY = maxPos;
                }

                ViewModel.TabStandardMovePos = posY;
                if (this.ChangeStandardTab != null)
                {
                    var evt = new HslChangeStandardTabEventArgs();
                    evt.Position = ViewModel.TabStandardMovePos;
                    this.ChangeStandardTab(this, evt);
                }
                this.ViewModel.ModifyStandardTabType = StandardTabType.None;
                ReleaseMouseCapture();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The Update and Hide methods forward to the inner ruler or a tab canvas and are silent
        /// no-ops before the template is applied or after Dispose.
        /// </summary>
        public void UpdateInner()
        {
            if (innerRuler == null)
            {
                return;
            }
            innerRuler.Render();
        }

        public void UpdateUserTab()
        {
            if (userTabCanvas == null)
            {
                return;
            }
            userTabCanvas.UpdateTab();
        }


        public void UpdateModifyUserTab(int modifyIndex)
        {
            if (userTabCanvas == null)
            {
                return;
            }

            userTabCanvas.UpdateModifyUserTab(modifyIndex);
        }

        public void HideUserTab(int hideIndex, bool isHide)
        {
            if (userTabCanvas == null)
            {
                return;
            }

            userTabCanvas.HideUserTab(hideIndex, isHide);
        }

        public void UpdateStandardTab()
        {
            if (standardTabCanvas == null)
            {
                return;
            }
            standardTabCanvas.UpdateTab();
        }
        public void UpdateStandardMoveTab()
        {
            if (standardTabCanvas == null)
            {
                return;
            }

            standardTabCanvas.UpdateMoveTab();
        }

        /// <summary>
        /// Aborts whatever drag is active, raising the matching cancel event with null arguments
        /// before resetting the mode. Returns true if at least one mode was active, and only then
        /// releases mouse capture; a false result means nothing was being edited.
        /// </summary>
        public bool CancelEditing()
        {
            bool ret = false;
            if (this.ViewModel.ModifyIndentType != IndentType.None)
            {
                if (this.CancelMoveIndent != null)
                {
                    this.CancelMoveIndent(this, null);
                }
                this.ViewModel.ModifyIndentType = IndentType.None;

                ret = true;
            }
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                //取消修改
                if (this.CancelMoveUserTab != null)
                {
                    this.CancelMoveUserTab(this, null);
                }
                this.ViewModel.ModifyUserTabType = UserTabType.None;

                ret = true;
            }

            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                //取消修改
                if (this.CancelMoveStandardTab != null)
                {
                    this.CancelMoveStandardTab(this, null);
                }
                this.ViewModel.ModifyStandardTabType = StandardTabType.None;

                ret = true;
            }

            if (ret)
            {
                ReleaseMouseCapture();
            }

            return ret;
        }

        /// <summary>
        /// Mirrors every subscription made in OnApplyTemplate, including the control's own mouse
        /// handlers.
        /// </summary>
        private void UnregisterEvent()
        {
            if (objectRectangle != null)
            {
                objectRectangle.MouseLeftButtonDown -= objectRectangle_MouseLeftButtonDown;
                objectRectangle.MouseLeftButtonUp -= objectRectangle_MouseLeftButtonUp;
            }
            if (spaceIndentImage != null)
            {
                spaceIndentImage.MouseLeftButtonDown -= spaceIndentImage_MouseLeftButtonDown;
            }
            if (tabIndentImage != null)
            {
                tabIndentImage.MouseLeftButtonDown -= tabIndentImage_MouseLeftButtonDown;
            }
            if (allIndentImage != null)
            {
                allIndentImage.MouseLeftButtonDown -= allIndentImage_MouseLeftButtonDown;
            }
            if (userTabCanvas != null)
            {
                userTabCanvas.ClickUserTabImage -= userTabCanvas_ClickUserTabImage;
            }
            if (standardTabCanvas != null)
            {
                standardTabCanvas.StartStandardTab -= standardTabCanvas_StartStandardTab;
            }

            this.PreviewMouseWheel -= HslVerticalRulerCtrl_PreviewMouseWheel;
            this.MouseMove -= HslHorizontalRulerCtrl_MouseMove;
            this.MouseUp -= HslHorizontalRulerCtrl_MouseUp;
        }

        /// <summary>
        /// For standard tabs, user tabs and single indents the minimum is the object start shifted
        /// by ViewOffset. For All, the tab marker may only rise until the upper of the two markers
        /// reaches that point. Example: space 40, tab 60, object start 100, offset 80 gives visible
        /// start 20; realMinPos 40, offset 20, result 60 - 20 = 40. Returns 0 when no mode is
        /// active.
        /// </summary>
        private double GetMinPosition()
        {
            double objectStart = GetObjectStart();
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                return objectStart - this.ViewModel.ViewOffset;
            }
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                return objectStart - this.ViewModel.ViewOffset;
            }
            switch (this.ViewModel.ModifyIndentType)
            {
                case IndentType.Space:
                case IndentType.Tab:
                    return objectStart - this.ViewModel.ViewOffset;

                case IndentType.All:
                    double realMinPos = Math.Min(this.ViewModel.SpaceIndentPos, this.ViewModel.TabIndentPos);
                    double offset = realMinPos - (objectStart - this.ViewModel.ViewOffset);
                    double visibleMinPos = this.ViewModel.TabIndentPos - offset;
                    return visibleMinPos;
            }

            return 0;
        }

        /// <summary>
        /// Mirror of GetMinPosition for the lower bound. Example for All: object end 500, offset 80
        /// gives visible end 420; with space 70 and tab 60, realMaxPos 70, offset 350, result 60 +
        /// 350 = 410, so the space marker lands exactly at 420.
        /// </summary>
        private double GetMaxPosition()
        {
            double objectEnd = GetObjectEnd();
            if (this.ViewModel.ModifyStandardTabType != StandardTabType.None)
            {
                return objectEnd - this.ViewModel.ViewOffset;
            }
            if (this.ViewModel.ModifyUserTabType != UserTabType.None)
            {
                return objectEnd - this.ViewModel.ViewOffset;
            }
            switch (this.ViewModel.ModifyIndentType)
            {
                case IndentType.Space:
                case IndentType.Tab:
                    return objectEnd - this.ViewModel.ViewOffset;

                case IndentType.All:
                    double realMaxPos = Math.Max(this.ViewModel.SpaceIndentPos, this.ViewModel.TabIndentPos);
                    double offset = (objectEnd - this.ViewModel.ViewOffset) - realMaxPos;
                    double visibleminPos = this.ViewModel.TabIndentPos + offset;
                    return visibleminPos;
            }

            return 0;
        }

        /// <summary>
        /// 获取对象的起始坐标
        /// 此坐标是绝对坐标
        /// </summary>
        /// <returns></returns>
        private double GetObjectStart()
        {
            // In the revert state the stored start and end are swapped, so this always returns the
            // end nearer the ruler's top and GetMinPosition stays below GetMaxPosition.
            if (this.ViewModel.IsRevertState)
            {
                return this.ViewModel.ObjectEnd;
            }
            else
            {
                return this.ViewModel.ObjectStart;
            }
        }

        private double GetObjectEnd()
        {
            // Counterpart of GetObjectStart, returning ObjectStart in the revert state so the pair
            // stays ordered.
            if (this.ViewModel.IsRevertState)
            {
                return this.ViewModel.ObjectStart;
            }
            else
            {
                return this.ViewModel.ObjectEnd;
            }
        }
    }
}
