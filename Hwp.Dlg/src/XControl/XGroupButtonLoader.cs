/*
 * Serves two roles for XGroupButton elements. Called with a single ILazyView argument, it fills
 * that view's children from the element's child nodes and returns the lazy view itself. Otherwise
 * it creates an XGroupButton and applies button attributes through LoadAttr.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;

namespace Hwp.XControl
{
    public class XGroupButtonLoader : ButtonLoader
    {
        public XGroupButtonLoader(FrameEngine frameEngine) : base(frameEngine) { }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
	    {   
            if (node == null || "XGroupButton" != node.Name)
				return null;
            
			// PopupList widget 로드
            if (args.Length == 1 && args[0] is ILazyView)
            {
				ILazyView lazyView = args[0] as ILazyView;
				if (node.HasChildNodes == true)
				{
					foreach (XmlNode child in node.ChildNodes)
					{
						if (false == Talretec.Frame.Loader.Loader.IsIgnoringNode(child))
						{
							// Only command items, panels and widgets are loaded. Each is loaded
							// with an empty argument array, so nested loads never take the lazy
							// branch.
							if (IsCommandItem(child) || IsPanel(child) || IsWidget(child))
							{
								lazyView.Children.Add(FrameEngine.UxXmlLoader.LoadView(child, containerType, new object[0]));
							}
						}
					}
				}
				// The as cast returns null if the ILazyView is not also a View.
				return lazyView as View;
            }

			XGroupButton view = XGroupButton.Create(FrameEngine.ControlEngine);
            LoadAttr(view, containerType, node);
            
            return view;
        }
    }
}
