using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A tab of the frame's menu bar; choosing it shows the toolbox named by ToolBoxId.
    /// </summary>
    public class MainMenuItem : MenuItemBase
    {
        public MainMenuItem(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Creates a menu tab with its native element ready.
        /// </summary>
        public static MainMenuItem Create(Engine engine)
        {
            MainMenuItem item = new MainMenuItem(engine);
            item.Init();
            return item;
        }

        /// <summary>
        /// The kind of tab: a fixed one, a case tab shown with its context, an object tab...
        /// </summary>
        public MainMenuItemStyle ItemStyle { get; set; }

        /// <summary>
        /// The id of the toolbox the tab shows.
        /// </summary>
        public string ToolBoxId { get; set; }

        protected override MenuItemBaseImpl CreateImpl()
        {
            return new MainMenuItemImpl();
        }
    }
}
