/*
 * Opens the object property workspace. When its IDC_ShapeProperty tab control has children and the
 * first is shown, that first tab is selected. ObjectPropertyWorkspaceActor behaves identically.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
    class ObjectPropertyDlgActor : Hcl.Actor.HclWorkspaceViewActor
    {
        public ObjectPropertyDlgActor()
        {
            this.WorkspaceId = "IDC_ObjectProperty";
        }

        protected override void OnSelectTab(WorkspaceItem workspaceitem)
        {
            ITalretecView obj = workspaceitem.Find("IDC_ShapeProperty", true);

            Tab tab = null;
            if (obj is Tab)
                tab = obj as Tab;

            if (null == tab)
                return;

            if (tab.Children.Count == 0)    // 도형 최신 버전에서 그림, OLE, 표는 탭을 지원하지 않는다.
                return;

            // A hidden first tab leaves the current tab selection untouched.
            if (tab.Children[0].Visibility == AttrType.Visibility.Show)
                tab.SelectedIndex = 0;
        }
    }

    class ObjectPropertyWorkspaceActor : ObjectPropertyDlgActor
    {
    }
}
