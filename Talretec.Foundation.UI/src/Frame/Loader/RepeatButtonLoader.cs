/*
 * Loads RepeatButton views with the same two paths as ButtonLoader. A single ILazyView argument is
 * filled with the node's non-CompatOptions children and returned. Otherwise a new RepeatButton
 * gets all its properties from the shared LoadAttr.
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
    /// RepeatButton 의 Helper 클래스.
    /// </summary>
    internal sealed class RepeatButtonLoader : ButtonLoader
    {
        public RepeatButtonLoader(FrameEngine frameEngine)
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
            
            RepeatButton button = new RepeatButton(this.FrameEngine.ControlEngine);
            // No repeat-specific attributes are read. Style, command, images and lazy child info
            // all come from LoadAttr.
            this.LoadAttr(button, containerType, node);
            return button;
        }
    }
}
