/*
 * Loads a right-caption button from markup. When a lazy view is the only extra argument, that view
 * is filled with the node's children. Otherwise a RightCaptionButton is built with the inherited
 * button attribute loading under the caller's container type.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using UxXml = Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
	internal sealed class RightCaptionButtonLoader : ButtonLoader
	{
		public RightCaptionButtonLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			if (args.Length == 1 && args[0] is ILazyView)
			{
				ILazyView lazyView = args[0] as ILazyView;

				if (HasChildNodes(node))
				{
					foreach (XmlNode child in node.ChildNodes)
					{
						// Compatibility options are settings, not views, so they are not loaded as
						// lazy children.
						if (child.Name == UxXml.ElementName.CompatOptions)
						{
							continue;
						}

						lazyView.Children.Add(FrameEngine.UxXmlLoader.LoadView(child, containerType));
					}
				}

				return lazyView as View;
			}
			else
			{
				RightCaptionButton button = new RightCaptionButton(FrameEngine.ControlEngine);
				LoadAttr(button, containerType, node);
				return button;
			}
		}
	}
}
