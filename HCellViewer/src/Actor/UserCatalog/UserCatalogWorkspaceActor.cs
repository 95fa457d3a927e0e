/*
 * A workspace view actor whose constructor binds it to the IDC_UserCatalog workspace id.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.UserCatalog
{
	internal class UserCatalogWorkspaceActor : HclWorkspaceViewActor
	{
		public UserCatalogWorkspaceActor()
		{
			WorkspaceId = "IDC_UserCatalog";
		}
	}
}
