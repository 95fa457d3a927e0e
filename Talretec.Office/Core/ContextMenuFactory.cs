using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// Creates the context menus of an office app (registered with the context menu manager in
    /// the app's FrameEngine.Init); the manager fills each from its UX XML definition.
    /// </summary>
    public class ContextMenuFactory : IContextMenuFactory
    {
        public ContextMenuFactory(Engine engine)
        {
            Engine = engine;
        }

        protected Engine Engine { get; private set; }

        public virtual ContextMenu Create(string id)
        {
            return new ContextMenu(Engine);
        }
    }
}
