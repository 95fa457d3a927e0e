/*
 * Holds the context menu and its enable and check styles as static fields. Because they are
 * static, every subclass of this updater reads and writes the same values.
 */
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;

namespace Hcl.Updater.DicSearch
{
    class DicCtrlContextMenuUpdater : HclUpdater
    {
        protected static DicCtrlViewStyle enableStyle = 0;
        protected static DicCtrlViewStyle checkStyle = 0;
        protected static Talretec.Controls.Views.ContextMenu contextMenu = null;

    }
}
