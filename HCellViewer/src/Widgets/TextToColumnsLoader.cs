/*
 * Builds a TextToColumns widget from an XML node named TextToColumns and returns null for any
 * other node. The command named in the node's command attribute is looked up and bound to the new
 * widget.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml;
using Hcl.Native;
using Talretec.Controls;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hcl.Widgets
{
    public class TextToColumnsLoader : ViewLoader
    {
        public TextToColumnsLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine)
        {
        }

        #region Public 함수

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if ((node == null) || (node.Name != "TextToColumns"))
            {
                return null;
            }

            var control = new TextToColumns(FrameEngine.ControlEngine);
            var cmdName = Loader.ConvertString(node.Attributes[AttributeName.Command]);
            var cmd = FrameEngine.CommandManager.GetCommand(cmdName);

            // The node's widget attributes are applied before the command is bound, the same order
            // the FunctionList loader uses.
            SetWidgetAttrs(control, node);
            control.CommandRef = cmd;

            return control;
        }

        #endregion
    }
}
