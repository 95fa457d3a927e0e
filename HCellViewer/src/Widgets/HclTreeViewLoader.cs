using System.Xml;
using Talretec.Controls;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hcl.Widgets
{
    /// <summary>
    /// Loads an "HclTreeView" layout node as the framework's TreeView, with its attributes, tree
    /// agent and items.
    /// </summary>
    public class HclTreeViewLoader : ViewLoader
    {
        public HclTreeViewLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine) { }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HclTreeView")
                return null;

            return FrameEngine.UxXmlLoader.LoadView(HclRichEditLoader.Rename(node, ElementName.TreeView), containerType, args);
        }
    }
}
