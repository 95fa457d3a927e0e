using System.Xml;
using Talretec.Controls;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hcl.Widgets
{
    /// <summary>
    /// Builds a PivotTree from a "PivotTree" layout node and binds it to the command named in
    /// that node; its items come from the pivot table, not from the node.
    /// </summary>
    public class PivotTreeLoader : ViewLoader
    {
        public PivotTreeLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine) { }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "PivotTree")
                return null;

            var tree = new PivotTree(FrameEngine.ControlEngine);
            var cmd = FrameEngine.CommandManager.GetCommand(Talretec.Frame.Loader.Loader.ConvertString(node.Attributes[AttributeName.Command]));
            var defaultWidth = Talretec.Frame.Loader.Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            var defaultHeight = Talretec.Frame.Loader.Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);

            SetWidgetAttrs(tree, node);
            tree.CommandRef = cmd;
            tree.ContainerType = containerType;
            if (defaultWidth.HasValue) tree.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue) tree.DefaultHeight = defaultHeight;

            return tree;
        }
    }
}
