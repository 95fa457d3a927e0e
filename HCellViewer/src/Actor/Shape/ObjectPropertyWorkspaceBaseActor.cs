namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Controls;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    /// <summary>개체 속성 - 풀장도장패널 관련 Workspace 의 기본 Actor</summary>
    internal class ObjectPropertyWorkspaceBaseActor : HclWorkspaceViewActor
    {
        /// <summary>개체 속성 탭별 인덱스 열거형
        /// </summary>
        protected enum ObjectPropertyTab
        {
            Shape = 0,                  // 도형
            ShapeEffect,                // 도형 효과
            Text,                       // 텍스트
            TextEffect,                 // 텍스트 효과
            Picture,                    // 그림
            SizeProperty,               // 크기 및 속성
            ChartSeriesOption,          // 차트 계열 옵션 Zone 
            ChartAxisOption,            // 차트 축 옵션 Zone 
            ChartAxisDateOption,        // 차트 서식 옵션 Zone 
            ChartDataLabel,             // 차트 데이터 레이블
            ChartDataLegend,            // 차트 데이터 범례
            Chart3DRotation,            // 차트 3차원회전
        }

        /// <summary>생성자</summary>
        public ObjectPropertyWorkspaceBaseActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }

        /// <summary>선택할 개체 속성 탭 인덱스</summary>
        protected int TabIndex
        {
            get;
            set;
        }

        /// <summary>선택할 세부 Zone식별자</summary>
        protected string ZoneId
        {
            get;
            set;
        }

        /// <summary>선택할 세부탭 식별자</summary>
        protected string DetailTabId
        {
            get;
            set;
        }

        /// <summary>선택할 세부탭 인덱스</summary>
        protected int DetailTabIndex
        {
            get;
            set;
        }

        /// <summary>서브 워크스페이스가 선택된 후 처리</summary>
        /// <param name="workspaceitem">선택된 서브 워크스페이스</param>
        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            // Walks from the object property workspace down to its shape property tab, then the
            // zone, then the detail tab. It stops quietly at the first missing level, so a wrong
            // id only means that less gets selected.
            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);

            Tab tab = null;
            if (view is Tab)
                tab = view as Tab;

            if (tab == null)
                return;

            // The tab has to be selected first, because SelectedTabItem reflects this index and
            // the zone is looked up inside it.
            tab.SelectedIndex = TabIndex;

            TabItem tabitem = tab.SelectedTabItem;
            if (tabitem == null)
                return;

            // An empty ZoneId stops the walk after choosing the main tab.
            if (string.IsNullOrEmpty(ZoneId))
                return;

            view = tabitem.Find(ZoneId, true);

            Zone zone = null;
            if (view is Zone)
                zone = view as Zone;

            if (zone == null)
                return;

            // The zone is expanded before its detail tab is looked up, so the chosen page is
            // visible once it is selected.
            zone.IsExpanded = true;

            // An empty DetailTabId leaves the zone expanded with no detail tab chosen.
            if (string.IsNullOrEmpty(DetailTabId))
                return;

            view = zone.Find(DetailTabId, true);

            Tab detailTab = null;
            if (view is Tab)
                detailTab = view as Tab;

            if (detailTab == null)
                return;

            detailTab.SelectedIndex = DetailTabIndex;
        }
    }
}
