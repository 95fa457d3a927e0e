using System.Xml;
using Talretec.Controls;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hcl.Widgets
{
    /// <summary>
    /// Loads an "HclRichEdit" layout node as the framework's RichEdit, with all its attributes.
    /// </summary>
    public class HclRichEditLoader : ViewLoader
    {
        public HclRichEditLoader(Talretec.Frame.FrameEngine frameEngine) : base(frameEngine) { }

        public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            if (node == null || node.Name != "HclRichEdit")
                return null;

            return FrameEngine.UxXmlLoader.LoadView(Rename(node, ElementName.RichEdit), containerType, args);
        }

        /// <summary>
        /// A copy of the node under the framework's element name, with its attributes and children.
        /// </summary>
        internal static XmlNode Rename(XmlNode node, string name)
        {
            XmlElement element = node.OwnerDocument.CreateElement(name);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                element.Attributes.Append((XmlAttribute)attribute.Clone());
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                element.AppendChild(child.Clone());
            }
            return element;
        }
    }
}
