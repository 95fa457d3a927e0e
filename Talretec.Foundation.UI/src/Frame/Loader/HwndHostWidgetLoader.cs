/*
 * Creates an HwndHostWidget for a layout XML node, bound to the frame engine's ControlEngine, and
 * applies only the shared widget attributes; no command, data or sizing attribute is read from the
 * node.
 */
using System.Xml;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// HwndHostWidgetLoader for FrameEngine
    /// </summary>
    internal sealed class HwndHostWidgetLoader : ViewLoader
    {
        public HwndHostWidgetLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }


        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            HwndHostWidget hwndHostWidget = new HwndHostWidget(this.FrameEngine.ControlEngine);

            this.SetWidgetAttrs(hwndHostWidget, node);

            return hwndHostWidget;
        }
    }
}
