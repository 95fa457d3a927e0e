/*
 * Creates a WebBrowserCtrl for a layout XML node using the frame engine's ControlEngine and
 * applies only the shared widget attributes; no command or size attribute is read from the node.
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
    /// WebBrowserCtrlLoader for FrameEngine
    /// </summary>
    internal sealed class WebBrowserCtrlLoader : ViewLoader
    {
        public WebBrowserCtrlLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            WebBrowserCtrl webBrowserCtrl = new WebBrowserCtrl(this.FrameEngine.ControlEngine);

            this.SetWidgetAttrs(webBrowserCtrl, node);

            return webBrowserCtrl;
        }
    }
}
