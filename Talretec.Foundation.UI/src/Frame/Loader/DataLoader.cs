/*
 * Turns a data element into a Data item, which becomes a ToolTipData when the tooltip is
 * non-empty. Caption, image and tag are assigned only when they are non-null. The first child
 * node, of any kind, is loaded as a view through the engine's UxXmlLoader and cast to Widget to
 * become the description.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class DataLoader : Loader
    {
        public DataLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public Data Load(XmlNode node)
        {
            if (node == null || ElementName.Data != node.Name)
                return null;

            Data data;

            string tooltip = GetCaption(node.Attributes[AttributeName.Tooltip]
                                             , ContainerType.None);
            if (string.IsNullOrEmpty(tooltip))
            {
                data = new Data();
            }
            else
            {
                data = new ToolTipData(tooltip);
            }

            string caption = GetCaption(node.Attributes[AttributeName.Caption], ContainerType.None);
            bool isCustom = false;
            Controls.Image image = GetImage(node.Attributes[AttributeName.Image], ref isCustom);
            string tag = ConvertString(node.Attributes[AttributeName.Tag]);

            // Null checks leave the Data's own values in place for absent attributes.
            if (caption != null)
                data.Caption = caption;

            if (image != null)
                data.Image = image;

            if (tag != null)
                data.Tag = tag;

            if (node.HasChildNodes)
            {
                // The loop runs at most once because of the break, so only the first child is used
                // and later children are ignored.
                foreach (XmlNode child in node.ChildNodes)
                {
                    data.Desc = (Widget)FrameEngine.UxXmlLoader.LoadView(child, ContainerType.None);
                    break;
                }
            }

            return data;
        }
    }
}
