/*
 * Creates a WebViewerEx widget with an empty URL. If the node's Url attribute is present and
 * non-empty, it becomes the widget's Url; then the common widget attributes are applied.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    internal sealed class WebViewerExLoader : ViewLoader
    {
        #region Constructor

        public WebViewerExLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        #endregion //Constructor

        #region ViewLoader Impl

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            WebViewerEx widget = WebViewerEx.Create(FrameEngine.ControlEngine, string.Empty);
            // A missing or empty Url attribute leaves the URL given at creation in place instead
            // of overwriting it with an empty value.
            string url = Loader.ConvertString(node.Attributes[AttributeName.Url]);
			if (string.IsNullOrEmpty(url) == false)
            {
                widget.Url = url;
            }

            SetWidgetAttrs(widget, node);
			

            return widget;
        }

        #endregion //ViewLoader Impl
    }
}
