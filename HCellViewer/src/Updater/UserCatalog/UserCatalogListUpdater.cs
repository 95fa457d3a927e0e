/*
 * Builds and refreshes a vertical stack of expandable groups, each holding an icon-and-text list
 * of user catalog items taken from the HclWSUserCatalogProxy singleton. OnUpdate first clears
 * every list's selection and registers the widget's hash code with the proxy. It then either
 * rebuilds all groups through RearrangeControl, when the stack is empty or the proxy asks for a
 * reload, or walks the existing groups to reset owner-drawn thumbnails. ImageWidth and ImageHeight
 * are shared state, reassigned for each group from its thumbnail type before any image in that
 * group is created or reset. Thumbnails are filled later through the Image_RequestSource handler
 * attached to each image.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;

namespace Hcl.Updater.UserCatalog
{
    using Data = Talretec.Controls.Data;
    class UserCatalogListUpdater : HclListOwnerDrawUpdater
    {
        /// <summary>
        /// Every group list is laid out with this many columns.
        /// </summary>
        private const int m_ColCount = 5;

        /// <summary>
        /// Values are cast directly from the integers returned by GetUserCatalogThumbType, so the
        /// order must stay 0, 1, 2.
        /// </summary>
        enum Thumb_Type
        {
            Owner = 0,      // 썸네일화가 되있는데 사용자가 별도의 도형으로 변경한 경우
            Icon,           // 아이콘 형태
            ImageType       // 시트에 있던 그림 객체를 이용한 경우
        }
        // 생성자
        public UserCatalogListUpdater()
        {
            // 58x58 is the default thumbnail size; icon groups switch to 30x30 per group.
            ImageWidth = 58;
            ImageHeight = 58;

        }

        protected override void OnUpdate(Widget widget, int flag)
        {

            if (widget == null)
            {
                return;
            }

            Linear linear = widget as Linear;

            if (linear == null)
            {
                return;
            }

            // Each child is cast to Expander, so the stack must hold nothing but the expanders
            // built by RearrangeControl.
            foreach (Widget child in linear.Children)
            {
                List list = ((Expander)child).Child as List;
                if (list != null)
                {
                    list.SelectedIndex = -1;
                }
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            bool IsReload = false;

            // 그룹명과 캡션명을 구한다.
            HclAppModule.HclWSUserCatalogProxy.GetInstance().SetUserHashCode(widget.GetHashCode());
            // An empty stack always forces a full build, whatever the proxy reports.
            if (linear.Count == 0 || HclAppModule.HclWSUserCatalogProxy.GetInstance().IsReloadUserCatalog())
            {
                IsReload = true;
            }

            if (IsReload == true)
            {
                // 컨트롤 재배치
                RearrangeControl(linear, widget.GetHashCode());

                // 다시 Reload가 필요한 컨트롤을 재반영 시키지 않은 상태로 저장
                HclAppModule.HclWSUserCatalogProxy.GetInstance().ReloadComplete();
            }
            else
            {
                //  그 그룹 안에 컨트롤이 탑재되어 있다면 이미지 등을 재구성한다.
                int GroupIndex = 0;
                // GroupIndex follows child order, which matches the group index i used by
                // RearrangeControl, so the proxy's thumb type lines up with each expander.
                foreach (Widget child in linear.Children)
                {
                    Expander expander = (Expander)child;
                    UserCatalogListUpdater.Thumb_Type ThumbType = (UserCatalogListUpdater.Thumb_Type)HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogThumbType(GroupIndex);
                    if (ThumbType == Thumb_Type.Icon)
                    {
                        ImageWidth = 30;
                        ImageHeight = 30;
                    }
                    else
                    {
                        ImageWidth = 58;
                        ImageHeight = 58;
                    }

                    List list = expander.Child as List;
                    if (list != null)
                    {
                        // 잡혀있던 콘트롤 수만큼 돌린다.
                        int index = 0;
                        // index follows ItemsSource order, matching item j from RearrangeControl,
                        // and it is passed to GetAt below.
                        foreach (Data data in list.ItemsSource)
                        {
                            // 그림 객체 그룹인 경우 썸네일 추가를 하지 않는다.
                            if (ThumbType == Thumb_Type.ImageType)
                            {
                                // 다음 컨트럴로 이동
                                index++;
                                continue;
                            }

                            // The width and height set for this group take part in the check, so a
                            // change of size can trigger a reset.
                            if (frame.IsResetOwnerDraw(ActionId, GroupIndex, index, ImageWidth, ImageHeight))
                            {
                                //컨트롤의 그림을 Owner Draw했다고 캐슁정보기록
                                HclApp.ControlEngine.ImageManager.ResetOwnerDraw(ActionId, GroupIndex, index, list.ItemsSource.GetAt(index),
                                new HclOwnerDrawingInfo(GroupIndex, null, 0, null), ImageWidth, ImageHeight,
                                Image_RequestSource);

                                // 컨트롤에 빈그림을 넣어서 Owner Draw되었다고 표시 
                                data.Image = Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
                                // The tag carries the group, the item, the widget hash and the
                                // widget, for the image's request handler.
                                data.Image.Tag = new HclOwnerDrawingInfo(GroupIndex, data, widget.GetHashCode(), widget);
                                data.Image.RequestSource += Image_RequestSource;
                            }
                            // 다음 컨트럴로 이동
                            index++;
                        }
                    }
                    GroupIndex++;
                }
            }
        }
        /// <summary>
        /// Rebuilds the whole stack: it clears it, then creates one expander and one list per
        /// group. Each item's image is either a group PNG or an empty image filled later by
        /// Image_RequestSource.
        /// </summary>
        private void RearrangeControl(Linear linear, int hashCode)
        {
            // The clear runs before the frame checks, so an early return leaves the stack empty.
            linear.Clear();
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            if(frame.FrameProxy == null)
            {
                return;
            }

            // Passing false counts user-created groups; true is used only when that count is 0, to
            // fall back to the default groups.
            uint GroupCount = HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogGroupCount(false);
            if (GroupCount == 0) // DB의 사용자카탈로그에 사용자가 만든 그룹이 하나도 없으면 기본그룹의 갯수를 받아옴
            { 
                GroupCount = HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogGroupCount(true);
            }

            for (uint i = 0; i < GroupCount; i++)
            {
                Expander expander = Expander.Create(HclApp.ControlEngine);
                expander.Caption = HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogGroupName(i);

                List list = List.Create(HclApp.ControlEngine);
                // Only the first group's list gets the fixed id and the context menu; later lists
                // are named by their index, e.g. "2".
                if (i == 0)
                {
                    list.Id = "IDC_UserCatalog";
                    list.ExecuteContextMenu += UserCatalog_ExecuteContextMenu;
                }
                else
                {
                    list.Id = i.ToString();
                }
                list.CommandRef = HclDlgApp.CommandManager.GetCommand("UserCatalogList");
                list.ColCount = m_ColCount;
                list.ContainerType = ContainerType.Vertical;
                // -2d is passed as the width value, which the control library interprets.
                list.Width = -2d;

                UserCatalogListUpdater.Thumb_Type ThumbType = (UserCatalogListUpdater.Thumb_Type)HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogThumbType((int)i);
                list.Style = ListItemStyle.IconText;
                // The size is set before the item loop because every empty image in this group is
                // created at this size.
                if (ThumbType == Thumb_Type.Icon)
                {
                    ImageWidth = 30;
                    ImageHeight = 30;
                }
                else
                {
                    ImageWidth = 58;
                    ImageHeight = 58;
                }
                // The item count is asked for again on every iteration of the loop.
                for (uint j = 0; j < HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogItemCount(i); j++)
				{
					Data data = new Data();
					data.Caption = HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogItemName(i, j);

                    // 그림 객체
                    if (ThumbType == Thumb_Type.ImageType)
                    {
                        // The file number is the group's start image number plus j, e.g. start 10
                        // and j 2 give ws_usercatalog_12.png under the ShapeCatalog\image folder
                        // of SharedDataDir.
                        string ThumbPath = string.Format("{0}\\ShapeCatalog\\image\\ws_usercatalog_" + Convert.ToString(HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogStartImageNo(i) + j) + ".png", PathManager.SharedDataDir);// 진짜 Path
                        Image ImageObj = HclApp.ImageManager.GetFullPathImage(ThumbPath);
                        // A missing file gets an empty image of the group size instead of leaving
                        // Image null, since Tag is set on it next.
                        if (ImageObj == null)
                        {
                            data.Image = Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
                        }
                        else
                        {
                            data.Image = ImageObj;
                        }
                    }
                    else
                    {
                        data.Image = Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
                    }
                    // The tag holds the linear container passed in, whereas the refresh path tags
                    // the updated widget.
                    data.Image.Tag = new HclOwnerDrawingInfo((int)i, data, hashCode, linear);
                    data.Image.RequestSource += Image_RequestSource;
					list.Add(data);
				}

				// An empty group is always collapsed; otherwise the open state is read from the
				// proxy.
				if (0 < list.Count)
				{
					expander.IsExpand = HclAppModule.HclWSUserCatalogProxy.GetInstance().GetUserCatalogOpenStatus(i);
				}
				else
				{
					expander.IsExpand = false;
				}
				expander.Child = list;
                linear.Add(expander);
            }
        }

        /// <summary>
        /// Opens the catalog context menu with the sender widget as both owner and target; it is
        /// hooked only on the first group's list.
        /// </summary>
        void UserCatalog_ExecuteContextMenu(object sender, EventArgs eventArgs)
        {
            Widget widget = sender as Widget;

            HclApp.ContextMenuManager.Open("IDC_UserCatalogMenu", widget, widget, true);
        }
        protected override void OnInitList(List list)
        {
            if (list == null)
            {
                return;
            }
            // -1 leaves the list with no selected item.
            list.SelectedIndex = -1;
        }

        /// <summary>
        /// Returns 0 on every path, with or without a frame.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return 0;
            }
            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();

            return 0;
        }

        /// <summary>
        /// Every id maps to group 0.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        /// <summary>
        /// Returns -1 when there is no frame or UI helper and 1 otherwise, whatever the id.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return -1;
            }

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return -1;
            }

            return 1;
        }
    }
}
