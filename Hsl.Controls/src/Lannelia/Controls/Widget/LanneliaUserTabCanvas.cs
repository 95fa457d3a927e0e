/*
 * Draws one image per user tab from a LanneliaRulerViewModel onto a Canvas along a horizontal or
 * vertical ruler, and raises ClickUserTabImage when one of them is clicked. UpdateTab rebuilds all
 * tab images. UpdateModifyUserTab moves one image and HideUserTab shows or hides one. Child 0 of
 * the canvas is kept across rebuilds, so tab i of UserTabs lives at child i+1. Each image stores
 * its type, position and index when it is created, and the click handler reads those stored values
 * back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Hsl.Controls.ViewModel;
using Talretec.Controls.Native;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The canvas redraws only when UpdateTab is called, and DataContext must be a
    /// LanneliaRulerViewModel, since it is cast without a type check.
    /// </summary>
    public class LanneliaUserTabCanvas : Canvas,IDisposable
    {
        #region IsVerticalProperty
        public bool IsVertical
        {
            get { return (bool)GetValue(IsVerticalProperty); }
            set { SetValue(IsVerticalProperty, value); }
        }
        // Using a DependencyProperty as the backing store for IsVertical.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(LanneliaUserTabCanvas), new PropertyMetadata(false));
        #endregion

        #region ClickUserImageEvent
        public delegate void ChangeUserTabHandler(object sender, LanneliaChangeUserTabEventArgs e);
        /// <summary>
        /// Raised only when a subscriber exists and the clicked child is a LanneliaUserTabImage.
        /// </summary>
        public event ChangeUserTabHandler ClickUserTabImage;
        #endregion

        public LanneliaUserTabCanvas()
        {
        }

        #region Dispose

        /// <summary>
        /// Repeat calls return at once because of the disposed flag. Once DataContext is cleared,
        /// UpdateTab returns early, and the other methods would fail on the view model cast.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                //在这里 删除相关托管对象
                this.DataContext = null;
            }
            this.disposed = true;
        }

        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// 更新用户游标显示
        /// </summary>
        public void UpdateTab()
        {
            int index;
            if (this.DataContext == null)
            {
                return;
            }
            bool isFirstChild = true;
            //移除
            foreach (LanneliaUserTabImage item in this.Children)
            {
                if (isFirstChild)
                {
                    isFirstChild = false;
                    continue;
                }
                item.MouseLeftButtonDown -= tabImage_MouseDown;
                item.Dispose();
            }
            // Removal happens after the loop, because the loop is still enumerating Children.
            // Index 0 survives, which keeps the +1 offset used by the other methods valid.
            this.Children.RemoveRange(1, this.Children.Count-1);
            LanneliaRulerViewModel viewModel = (LanneliaRulerViewModel)this.DataContext;
            index = 0;
            LanneliaUserTabImage tabImage;
            foreach (LanneliaUserTab userTab in viewModel.UserTabs)
            {
                // index++ numbers the images 0, 1, 2… in UserTabs order. The click event later
                // reports that number as UserTabIndex.
                tabImage = new LanneliaUserTabImage(userTab.Type, userTab.Position, index++);
                tabImage.MouseLeftButtonDown += tabImage_MouseDown;

                if (IsVertical)
                {
                    if (viewModel.IsRevertState == false)
                    {
                        tabImage.SetValue(TopProperty, userTab.Position);
                    }
                    else
                    {
                        // Example: ObjectSize 500 and Position 120 give Top 380, so positions are
                        // measured from the far end.
                        tabImage.SetValue(TopProperty, viewModel.ObjectSize - userTab.Position);
                    }
                        switch (userTab.Type)
                        {
                            case UserTabType.Left:
                                tabImage.Image = viewModel.LeftUserTabImage;
                                if (viewModel.IsRevertState)
                                {
                                    tabImage.Margin = new Thickness(0, 0, 0, 0);
                                }
                                break;
                            case UserTabType.Right:
                                tabImage.Image = viewModel.RightUserTabImage;
                                // The negative margins shift each image back along the ruler axis
                                // from its Position. With Position 100, a Right image starts at 94
                                // and a Center or Decimal image starts at 97. A Left image gets no
                                // offset; in the reversed case its margin is reset to zero.
                                tabImage.Margin = new Thickness(0, -6, 0, 0);
                                break;
                            case UserTabType.Center:
                                tabImage.Image = viewModel.CenterUserTabImage;
                                tabImage.Margin = new Thickness(0, -3, 0, 0);
                                break;
                            case UserTabType.Decimal:
                                tabImage.Image = viewModel.DecimalUserTabImage;
                                tabImage.Margin = new Thickness(0, -3, 0, 0);
                                break;
                        }
                }
                else
                {
                    tabImage.SetValue(LeftProperty, userTab.Position);
                    switch (userTab.Type)
                    {
                        case UserTabType.Left:
                            tabImage.Image = viewModel.LeftUserTabImage;
                            break;
                        case UserTabType.Right:
                            tabImage.Image = viewModel.RightUserTabImage;
                            // Horizontal rulers use the same offsets on the X axis, applied
                            // through Canvas.Left instead of Top.
                            tabImage.Margin = new Thickness(-6, 0, 0, 0);
                            break;
                        case UserTabType.Center:
                            tabImage.Image = viewModel.CenterUserTabImage;
                            tabImage.Margin = new Thickness(-3, 0, 0, 0);
                            break;
                        case UserTabType.Decimal:
                            tabImage.Image = viewModel.DecimalUserTabImage;
                            tabImage.Margin = new Thickness(-3, 0, 0, 0);
                            break;
                    }

                }

                this.Children.Add(tabImage);
            }
        }
        /// <summary>
        /// 更新指定用户游标显示
        /// </summary>
        /// <param name="modifyIndex"></param>
        public void UpdateModifyUserTab(int modifyIndex)
        {
            // The guard makes modifyIndex+1 a valid child index. For example, with 3 children
            // (child 0 plus 2 tabs), modifyIndex 2 gives 3 <= 3, so the method returns.
            if (this.Children.Count <= modifyIndex + 1)
            {
                return;
            }
            LanneliaUserTabImage image;
            // Only the on-screen coordinate changes. The image's stored position field and its
            // picture keep their values from the last UpdateTab, so click events report the old
            // position.
            image = this.Children[modifyIndex+1] as LanneliaUserTabImage;
            if (image != null)
            {
                LanneliaRulerViewModel viewModel = (LanneliaRulerViewModel)this.DataContext;
                if (this.IsVertical)
                {
                    // As in UpdateTab, a reversed vertical ruler mirrors Position by ObjectSize.
                    image.SetValue(TopProperty, viewModel.IsRevertState ? viewModel.ObjectSize - viewModel.UserTabs[modifyIndex].Position : viewModel.UserTabs[modifyIndex].Position);
                }
                else
                {
                    // UserTabs[modifyIndex] is read directly, so the view model's list must still
                    // line up with the children built by the last UpdateTab.
                    image.SetValue(LeftProperty, viewModel.UserTabs[modifyIndex].Position);
                }
            }
        }

        /// <summary>
        /// 隐藏指定用户游标,包括默认游标
        /// </summary>
        /// <param name="hideIndex">-1表示首游标</param>
        /// <param name="isHide"></param>
        public void HideUserTab(int hideIndex, bool isHide)
        {
            // A hideIndex of -1 maps to child 0, the tab kept across rebuilds. Any index at or
            // beyond the last tab is ignored.
            if (this.Children.Count <= hideIndex + 1)
            {
                return;
            }
            LanneliaUserTabImage image;
            image = this.Children[hideIndex+1] as LanneliaUserTabImage;
            if (image != null)
            {
                if (isHide)
                {
                    // A Hidden image is not drawn and gets no mouse input, so it cannot raise
                    // ClickUserTabImage while hidden.
                    image.Visibility = Visibility.Hidden;
                }
                else
                {
                    image.Visibility = Visibility.Visible;
                }
            }

        }

        private void tabImage_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (ClickUserTabImage != null)
            {
                LanneliaUserTabImage tabImage;
                tabImage = sender as LanneliaUserTabImage;
                if (tabImage != null)
                {
                    // The arguments come from the fields stored on the image when it was built,
                    // not from the current view model.
                    LanneliaChangeUserTabEventArgs changeEventArgs = new LanneliaChangeUserTabEventArgs();
                    changeEventArgs.UserTabType = tabImage.tabType;
                    changeEventArgs.Position = tabImage.position;
                    changeEventArgs.UserTabIndex = tabImage.userTabIndex;
                    ClickUserTabImage(this, changeEventArgs);
                    // Marking the event handled stops MouseLeftButtonDown from bubbling to the
                    // canvas and its ancestors.
                    e.Handled = true;
                }
            }
        }
    }

    public class LanneliaUserTabImage : ImageImpl
    {
        public UserTabType tabType;
        public double position;
        /// <summary>
        /// The -1 default stays only for images made with the parameterless constructor. UpdateTab
        /// always assigns a real index.
        /// </summary>
        public int userTabIndex = -1;

        public LanneliaUserTabImage() { }

        public LanneliaUserTabImage(UserTabType tabType, double position, int index)
        {
            this.tabType = tabType;
            this.position = position;
            this.userTabIndex = index;
        }

    }


}
