/*
 * Loads a dialog button from markup in one of two modes. When a single lazy view is the only extra
 * argument, it fills that view's children from the node and returns the view. Otherwise it builds
 * a DialogButton with the inherited button attribute loading and an optional default flag.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using UxXml = Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
	internal sealed class DialogButtonLoader : ButtonLoader
	{
		public DialogButtonLoader(FrameEngine frameEngine)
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
						lazyView.Children.Add(FrameEngine.UxXmlLoader.LoadView(child, containerType));
					}
				}

				return lazyView as View;
			}
			else
			{
				DialogButton button = new DialogButton(FrameEngine.ControlEngine);

				// Attributes are loaded with the dialog-button container type, whatever type the
				// caller passed.
				LoadAttr(button, ContainerType.DialogButton, node);

				Boolean? isDefault = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsDefault]);
				if (isDefault.HasValue)
				{
					button.IsDefault = isDefault.Value;
				}

				return button;
			}
		}
	}
}
