/*
 * Builds a Bookmark widget from a layout XML node. It resolves the node's Command attribute
 * through the frame engine's CommandManager, applies the shared widget attributes, and then
 * attaches the command and any default width and height.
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
    /// BookmarkLoader for FrameEngine
    /// </summary>
    internal sealed class BookmarkLoader : ViewLoader
    {
        public BookmarkLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }


        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            Bookmark bookmark = new Bookmark(this.FrameEngine.ControlEngine);

            Command command = this.FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));

            double? defaultWidth = ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);

            // This runs before the command and default sizes are assigned, so those later
            // assignments win over anything it sets for the same properties.
            this.SetWidgetAttrs(bookmark, node);

            bookmark.CommandRef = command;

            if (defaultWidth.HasValue)
                bookmark.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue)
                bookmark.DefaultHeight = defaultHeight;

            return bookmark;
        }
    }
}
