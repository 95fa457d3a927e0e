/*
 * Builds an AppInfoList widget from an AppInfoList XML element. It applies the element's common
 * widget attributes and binds the command named by its Command attribute.
 */
using Talretec.Controls.Widgets;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using System.Xml;

namespace Talretec.Frame.Loader
{
    internal sealed class AppInfoListLoader : ViewLoader
    {
        public AppInfoListLoader(FrameEngine frameEngine) : base(frameEngine)
        {
        }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // Returns null for a missing node or any other element name, so only AppInfoList
            // elements produce a widget.
            if (node == null || ElementName.AppInfoList != node.Name)
                return null;

            AppInfoList appInfoList = AppInfoList.Create(FrameEngine.ControlEngine);
            Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
            SetWidgetAttrs(appInfoList, node);
            appInfoList.CommandRef = command;

            return appInfoList;
        }
    }
}
