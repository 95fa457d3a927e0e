/*
 * Builds a HorizSymbol widget from a layout XML node. After the shared widget attributes are
 * applied, it attaches the command named by the Command attribute and an optional default width.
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
    /// HorizSymbolLoader for FrameEngine
    /// </summary>
    internal sealed class HorizSymbolLoader : ViewLoader
    {
        public HorizSymbolLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }


        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            HorizSymbol horizSymbol = new HorizSymbol(this.FrameEngine.ControlEngine);

            Command command = this.FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));

            // Only a width is read here, and no DefaultHeight attribute is consulted, so the
            // height keeps the widget's own default.
            double? defaultWidth = ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);

            this.SetWidgetAttrs(horizSymbol, node);

            horizSymbol.CommandRef = command;

            if (defaultWidth.HasValue)
                horizSymbol.DefaultWidth = defaultWidth;

            return horizSymbol;
        }
    }
}
