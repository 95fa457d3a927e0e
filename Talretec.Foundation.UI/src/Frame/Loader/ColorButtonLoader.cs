/*
 * Loads ColorButton views with the same two paths as ButtonLoader. A single ILazyView argument
 * fills that view with the node's non-CompatOptions children. Otherwise a new ColorButton is
 * built, given all the shared attributes through LoadAttr, and then given the optional IsColorFill
 * attribute.
 */
namespace Talretec.Frame.Loader
{
    using System.Xml;
    using Talretec.Frame.UxXml;

    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;

    /// <summary>
    /// ColorButton 의 Helper 클래스.
    /// </summary>
    internal sealed class ColorButtonLoader : ButtonLoader
    {
        public ColorButtonLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node,
            ContainerType containerType = ContainerType.None, params object[] args)
        {
            // 지연 로딩의 경우.
            if (args.Length == 1 && args[0] is ILazyView)
            {
                // Lazy branch. Only an args list of exactly one ILazyView reaches it, and the
                // result is null if that object is not a View.
                ILazyView lazyView = args[0] as ILazyView;

                if (ViewLoader.HasChildNodes(node) == true)
                {
                    // 모든 자식을 로딩.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (child.Name == ElementName.CompatOptions)
                            continue;
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(
                            child, containerType));
                    }
                }

                return lazyView as View;
            }
            
            // LoadAttr runs first, so the button style, command and lazy child info are set before
            // the color-specific attribute.
            ColorButton button = new ColorButton(this.FrameEngine.ControlEngine);
            this.LoadAttr(button, containerType, node);

            // IsColorFill is applied only when the attribute is present.
            bool? isColorFill = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsColorFill]);
            if (isColorFill.HasValue == true)
            {
                button.IsColorFill = isColorFill.Value;
            }

            return button;
        }
    }
}
