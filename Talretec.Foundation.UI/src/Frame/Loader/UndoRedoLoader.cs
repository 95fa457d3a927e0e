/*
 * Builds an UndoRedo widget from a layout XML node. It resolves the node's Command attribute
 * through the frame engine's CommandManager and attaches that command after the shared widget
 * attributes are applied.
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
    /// UndoRedoLoader for FrameEngine
    /// </summary>
    internal sealed class UndoRedoLoader : ViewLoader
    {
        public UndoRedoLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }


        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            UndoRedo undoRedo = new UndoRedo(this.FrameEngine.ControlEngine);

            Command command = this.FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));

            this.SetWidgetAttrs(undoRedo, node);

            // Assigned after SetWidgetAttrs, so this command takes precedence over any CommandRef
            // those attributes set.
            undoRedo.CommandRef = command;

            return undoRedo;
        }
    }
}
