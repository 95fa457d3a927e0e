/*
 * Builds a FunctionList from an XML node named FunctionList and returns null for any other node.
 * The common widget attributes are applied first, then the command named in the node's command
 * attribute is looked up and bound as CommandRef.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hcl.Widgets
{
    public class FunctionListLoader : ViewLoader
    {
        public FunctionListLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine) { }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "FunctionList")
                return null;

            var control = new FunctionList(FrameEngine.ControlEngine);
            var cmdName = Talretec.Frame.Loader.Loader.ConvertString(node.Attributes[AttributeName.Command]);
            var cmd = FrameEngine.CommandManager.GetCommand(cmdName);

            SetWidgetAttrs(control, node);
            control.CommandRef = cmd;

            return control;
        }
    }
}
