using Talretec.Frame;
using Talretec.Frame.Loader;

namespace Talretec.Office.Controls
{
    /// <summary>
    /// Registers the loaders of the office widgets with the app's UX XML loader, so the app's
    /// UX XML can name them (FontNameCombo, IncSearchCombo, Clipboard, DicCtrl). Called from the
    /// app's FrameEngine.Init after the base Init; a name that is already registered keeps its
    /// loader.
    /// </summary>
    public static class LoaderRegister
    {
        public static void Register(FrameEngine frameEngine)
        {
            if (frameEngine == null || frameEngine.UxXmlLoader == null)
            {
                return;
            }

            UxXmlLoader loader = frameEngine.UxXmlLoader;
            loader.Register(UxXmlLoader.NodeType.Widget, IncSearchComboLoader.NodeName, new IncSearchComboLoader(frameEngine));
            loader.Register(UxXmlLoader.NodeType.Widget, FontNameComboLoader.NodeName, new FontNameComboLoader(frameEngine));
            loader.Register(UxXmlLoader.NodeType.Widget, ClipboardLoader.NodeName, new ClipboardLoader(frameEngine));
            loader.Register(UxXmlLoader.NodeType.Widget, DicCtrlLoader.NodeName, new DicCtrlLoader(frameEngine));
        }
    }
}
