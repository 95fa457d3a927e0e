using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Lets an app create its own context menu class for a menu id.
    /// </summary>
    public interface IContextMenuFactory
    {
        ContextMenu Create(string id);
    }
}
