using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;
using System.Windows.Media;
using System.Windows;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Builds a Label with caption, image, font and alignment; FontWeight and TextAlign are always
    /// assigned because their converters return plain values.
    /// </summary>
    internal sealed class LabelLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public LabelLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 Label를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Label label = new Label(this.FrameEngine.ControlEngine);
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            // Caption 설정.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);

            // Image 설정.
            bool isImageApplyOnlyOnNormal = false;
            // The flag is filled by GetImage but the label does not use it.
            Image image = this.GetImage(node.Attributes[AttributeName.Image], ref isImageApplyOnlyOnNormal);

            // HasCaption 설정.
            bool? hasCaption = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasCaption]);
            // Default width 설정.
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            // Is multiline 설정.
            bool? isMultiline = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsMultiline]);
            // Text align 설정.
            TextAlignment align = Loader.ConvertTextAlign(node.Attributes[AttributeName.TextAlign]);
            // Font-weight 설정.
            FontWeight fontWeight = Loader.ConvertFontWeight(node.Attributes[AttributeName.FontWeight]);
            // Font-color 설정.
            Color? color = Loader.ConvertColor(node.Attributes[AttributeName.Foreground]);
            // Updater 설정.
            string updater = Loader.ConvertString(node.Attributes[AttributeName.Updater]);

            // WidgetView attributes 설정.
            SetWidgetAttrs(label, node);
            label.CommandRef = cmd;
            label.ContainerType = containerType;

            if (caption != null) label.Caption = caption;               // Caption 설정.
            if (image != null) label.Image = image;                   // Image 설정.
            // HasCaption controls whether the caption is shown and does not clear the caption
            // text.
            if (hasCaption != null) label.CaptionVisibility = hasCaption.Value;
            if (defaultWidth != null) label.DefaultWidth = defaultWidth;
            if (isMultiline != null) label.Multiline = isMultiline.Value;
            if (color != null) label.FontColor = color.Value;

            // The updater is looked up only for a non-empty name.
            if (!string.IsNullOrEmpty(updater))
            {
                label.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updater);
            }

            label.FontWeight = fontWeight;
            label.TextAlign = align;

            return label;
        }
    }

    /// <summary>
    /// Builds a Hyperlink with caption, image and command only; help and tooltip are not applied.
    /// </summary>
    internal sealed class HyperlinkLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public HyperlinkLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 Hyperlink를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Hyperlink hyperlink = new Hyperlink(this.FrameEngine.ControlEngine);
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            // Caption 설정.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);

            // Image 설정.
            bool isImageApplyOnlyOnNormal = false;
            // The flag filled by GetImage is not used for the hyperlink.
            Image image = this.GetImage(node.Attributes[AttributeName.Image], ref isImageApplyOnlyOnNormal);

            // WidgetView attributes 설정.
            SetWidgetAttrs(hyperlink, node);
            hyperlink.CommandRef = cmd;

            if (caption != null) hyperlink.Caption = caption;               // Caption 설정.
            if (image != null) hyperlink.Image = image;                   // Image 설정.

            return hyperlink;
        }
    }
}
