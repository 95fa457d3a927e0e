/*
 * Builds the viewer's context menus on top of OfficeContextMenuManager. OnInit registers the menu
 * ids the viewer uses, with their resource names, before the base initialisation. OnModify refills
 * the slide and document navigator submenus each time a menu with one of those ids is prepared,
 * and passes every other id to the base class. The navigator items are buttons labelled with the
 * titles or page names from the current frame's show marker, routed to the NavigatorDocList and
 * NavigatorPageList commands with their list index as id. A submenu with 15 or more entries is set
 * to scroll.
 */
using System.Collections.Generic;
using Talretec.Office.Controls.Manager;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hsl
{
    /// <summary>
    /// 뷰어 컨텍스트 관리
    /// </summary>
    public sealed class HslContextMenuManager : OfficeContextMenuManager
    {
        #region Constructors
        /// <summary>
        /// 뷰어 컨텍스트 현재메뉴 관리 초기화
        /// </summary>
        /// <param name="engine">Engine</param>
        public HslContextMenuManager(Engine engine)
            : base(engine)
        {
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// 뷰어 컨텍스트 메뉴 초기화
        /// </summary>
        /// <param name="menuMap">메뉴맵</param>
        protected override void OnInit(IDictionary<int, string> menuMap)
        {
            // A null map returns before base.OnInit, so the base class sets nothing up either.
            if (menuMap == null)
            {
                return;
            }
            
            // 메뉴 세팅하기
            menuMap.Add(2, "IDC_ShowPopupPreviewMenu");
            // IDictionary.Add throws ArgumentException for a key that is already present, so none
            // of these ids may already be in the map when OnInit runs.
            menuMap.Add(3, "IDC_ShowPopupViewerMenu");
            menuMap.Add(5, "IDC_ShowPointerPopupMenu");
            menuMap.Add(6, "IDC_ShowInkPopupMenu");
            menuMap.Add(41, "IDC_ShowPopupMenu");
            menuMap.Add(42, "IDC_ShowPopupMultidocumentMenu");
            menuMap.Add(45, "IDC_ShowSlidePopupMenu");
            menuMap.Add(46, "IDC_ShowSlidePopupMultidocumentMenu");
            menuMap.Add(47, "IDC_ShowTouchframeSlidePopupMenu");
            menuMap.Add(48, "IDC_ShowTouchframeSlidePopupMultidocumentMenu");

            // base.OnInit runs after the viewer ids are in the map, so it sees them.
            base.OnInit(menuMap);
        }

        /// <summary>
        /// 컨텍스트 메뉴 모듈
        /// </summary>
        /// <param name="menu">ContextMenu</param>
        /// <param name="id">메뉴 ID</param>
        /// <param name="style">콘텍스트 명령 스타일</param>
        protected override void OnModify(ContextMenu menu, int id, ulong style)
        {
            // Ids 3, 41, 45 and 47 hold only the slide navigator; ids 42, 46 and 48 hold both
            // navigators. For these ids the base OnModify is not called.
            switch (id)
            {
                case 3: // 연결보기 뷰어/미리보기
                case 41:
                case 45:
                case 47:
                    {
                        Button navigator = menu.Find("SlideNavigator", true) as Button;
                        if (navigator != null)
                        {
                            bool isScroll = false;
                            // For example, a show with 14 pages leaves the submenu at SubmenuNone,
                            // while 15 or more sets SubmenuScroll. When the list cannot be built
                            // the count is 0, so scrolling is switched off.
                            if (InitNavigatorPageList(navigator) >= 15) { isScroll = true; }
                            ButtonScroll(navigator, isScroll);
                        }
                    }
                    break;
                case 42: // 다문서뷰어 선택문서/미리보기
                case 46:
                case 48:
                    {
                        // The document navigator is filled before the slide navigator. Each is
                        // found with a recursive Find, and a menu that lacks one simply skips it.
                        Button docNavigator = menu.Find("DocumentNavigator", true) as Button;
                        if (docNavigator != null)
                        {
                            bool isScroll = false;
                            if (InitNavigatorDocumentList(docNavigator) >= 15) { isScroll = true; }
                            ButtonScroll(docNavigator, isScroll);
                        }

                        Button navigator = menu.Find("SlideNavigator", true) as Button;
                        if (navigator != null)
                        {
                            bool isScroll = false;
                            if (InitNavigatorPageList(navigator) >= 15) { isScroll = true; }
                            ButtonScroll(navigator, isScroll);
                        }
                    }
                    break;
                default:
                    base.OnModify(menu, id, style);
                    break;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame != null && frame.FrameWindow.Engine.Framework.IsOleServerMode())
            {
                menu.HideCommandItem("SmartSearchPen", true);
            }

            if (menu != null)
            {
                menu.HideCommandItem("SmartSearchPen", true);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// 연결보기 문서 버튼 메뉴추가 함수
        /// </summary>
        /// <param name="menuItem">메뉴아이템</param>
        /// <returns>생성 갯수</returns>
        private int InitNavigatorDocumentList(MenuItemBase menuItem)
        {
            // Each early return leaves the item's existing children in place, because Clear runs
            // only once a title list is in hand.
            if (menuItem == null) { return 0; }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) { return 0; }

            HslAppModule.HslShowMarker hslShowMarker = frame.GetShowMarker();
            if (hslShowMarker == null) { return 0; }

            List<string> docNames = hslShowMarker.GetNavigatorDocumentTitles();
            if (docNames == null) { return 0; }

            menuItem.Clear();
            int count = 0;
            foreach (string item in docNames)
            {
                // Each title becomes a submenu button whose Id is its position as text ("0", "1",
                // ...), tied to the NavigatorDocList command, which InitDelayCommands gives action
                // ID 35585.
                Button button = Button.Create(HslApp.ControlEngine);
                button.ContainerType = ContainerType.TriggerSubmenuButton;
                button.Caption = item;
                button.Id = string.Format("{0}", count++);
                menuItem.Add(button, "NavigatorDocList");
            }

            // The count equals the number of titles and drives the scroll decision in OnModify.
            return count;
        }

        /// <summary>
        /// 연결보기 페이지 버튼 초기화 함수
        /// </summary>
        /// <param name="menuItem">메뉴아이템</param>
        /// <returns>생성 갯수</returns>
        private int InitNavigatorPageList(MenuItemBase menuItem)
        {
            if (menuItem == null) { return 0; }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) { return 0; }

            HslAppModule.HslShowMarker hslShowMarker = frame.GetShowMarker();
            if (hslShowMarker == null) { return 0; }

            List<string> pageNames = hslShowMarker.GetNavigatorPageNames();
            if (pageNames == null) { return 0; }

            menuItem.Clear();
            int count = 0;
            foreach (string item in pageNames)
            {
                // Built the same way as the document list, but tied to NavigatorPageList (action
                // 35074); an empty page list clears the item and returns 0.
                Button button = Button.Create(HslApp.ControlEngine);
                button.ContainerType = ContainerType.TriggerSubmenuButton;
                button.Caption = item;
                button.Id = string.Format("{0}", count++);
                menuItem.Add(button, "NavigatorPageList");
            }

            return count;
        }

        /// <summary>
        /// 버튼 내 스크롤 여부
        /// </summary>
        /// <param name="button">버튼</param>
        /// <param name="isScroll">스크롤 여부</param>
        private void ButtonScroll(Button button, bool isScroll)
        {
            // Both branches write the property, so the value the button held before is replaced on
            // every call.
            if (isScroll)
            {
                button.SubmenuResizeType = Talretec.Controls.Native.ResizeType.SubmenuScroll;
            }
            else
            {
                button.SubmenuResizeType = Talretec.Controls.Native.ResizeType.SubmenuNone;
            }
        }
        #endregion
    }
}
