/*
 * Targets the IDC_ObjectProperty workspace and, when one of its tabs is selected, moves the
 * IDC_ShapeProperty tab to page 2.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;

using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 표/차트 속성의 개체속성 Tab
	/// </summary>
	class TextPropertyWorkspaceActor : HclWorkspaceViewActor
	{
		public TextPropertyWorkspaceActor()
		{
			WorkspaceId = "IDC_ObjectProperty";
		}

		protected override void OnSelectTab(WorkspaceItem workspaceitem)
		{
			ITalretecView talretec_view = workspaceitem.Find("IDC_ShapeProperty", true);

			Tab tab = null;
			if( talretec_view is Tab )
				tab = talretec_view as Tab;
			// If the found view is missing or is not a Tab, the selection stays as it was.
			if( tab==null )
				return;

			tab.SelectedIndex = 2;
		}
	}
}
