/*
 * Task panel whose usability is decided entirely by the IsUsable result of the
 * HclWSUserCatalogProxy instance.
 */
using HclAppModule;
using Talretec.Controls.Views;

namespace Hcl.Workspace
{
    /// <summary>
    /// 用户字典任务面板
    /// </summary>
    class UserCatalogWS : WorkspaceItem
    {
        public UserCatalogWS() : base(HclDlgApp.ControlEngine)
        {

        }

        public override bool IsUsable()
        {
            return HclWSUserCatalogProxy.GetInstance().IsUsable();
        }
    }
}
