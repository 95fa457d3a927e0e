using Talretec.Controls.Views;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// 앱이 등록하는 WorkspaceItem 생성 팩토리. WorkspaceItemLoader가 id로 호출한다.
    /// </summary>
    public interface IWorkspaceItemFactory
    {
        WorkspaceItem Create(string id);
    }
}
