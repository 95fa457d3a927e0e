/*
 * Creates a CustomControlHost widget and applies the node's common widget attributes. Unlike the
 * AppInfoList loader, it does not check the node or its element name first.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Talretec.Frame.Loader
{
    internal sealed class CustomControlHostLoader : ViewLoader
    {
        #region Constructor

        public CustomControlHostLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        #endregion //Constructor

        #region ViewLoader Impl

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            CustomControlHost widget = CustomControlHost.Create(FrameEngine.ControlEngine);
            SetWidgetAttrs(widget, node);

            return widget;
        }
        
        #endregion //ViewLoader Impl
    }
}
