/*
 * Creates a GridSplitter for a layout XML node and configures it only through the shared widget
 * attributes; it reads no command, size or other node-specific attribute.
 */
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    internal sealed class GridSplitterLoader : ViewLoader
    {
        public GridSplitterLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            var gridSplitter = new GridSplitter(this.FrameEngine.ControlEngine);

            this.SetWidgetAttrs(gridSplitter, node);

            return gridSplitter;
        }
    }
}
