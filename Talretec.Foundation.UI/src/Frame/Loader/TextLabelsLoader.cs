/*
 * Builds a TextLabels widget from a layout XML node. After the shared widget attributes, it
 * applies an optional default width and height and then calls AutoScroll on the finished widget.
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
    /// TextLabelsLoader for FrameEngine
    /// </summary>
    internal sealed class TextLabelsLoader : ViewLoader
    {
        public TextLabelsLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }


        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {

            TextLabels textLabels = new TextLabels(this.FrameEngine.ControlEngine);

            double? defaultWidth = ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);

            this.SetWidgetAttrs(textLabels, node);

            if (defaultWidth.HasValue)
                textLabels.DefaultWidth = defaultWidth;
            if (defaultHeight.HasValue)
                textLabels.DefaultHeight = defaultHeight;

            // This is called last, after the attributes and default sizes are in place, so it acts
            // on the fully configured widget rather than the bare constructed one.
            textLabels.AutoScroll();

            return textLabels;
        }
    }
}
