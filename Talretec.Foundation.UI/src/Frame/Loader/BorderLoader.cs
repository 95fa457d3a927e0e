/*
 * Builds a Border view from a markup node. It reads three optional attributes and applies the
 * shared widget attributes, then overwrites the control's defaults only with values the node
 * actually gives. At most one child node is loaded through the frame's markup loader to become the
 * border's content.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using UxXml = Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
	internal sealed class BorderLoader : ViewLoader
	{
		public BorderLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			Border border = new Border(FrameEngine.ControlEngine);

			Boolean? hasBorder = ConvertNullableBool(node.Attributes[UxXml.AttributeName.HasBorder]);
			Boolean? isSpace = ConvertNullableBool(node.Attributes[UxXml.AttributeName.IsSpace]);
			System.Windows.Media.Color? background = ConvertColor(node.Attributes[UxXml.AttributeName.Background]);

			SetWidgetAttrs(border, node);

			if (hasBorder.HasValue)
			{
				border.BorderVisibility = hasBorder.Value;
			}

			if (isSpace.HasValue)
			{
				border.Space = isSpace.Value;
			}

			if (background.HasValue)
			{
				border.Background = background.Value;
			}

			if (HasChildNodes(node))
			{
				// A border holds a single content view, so the loop stops after the first child
				// and any later children are ignored.
				foreach (XmlNode child in node.ChildNodes)
				{
					border.SetContent(FrameEngine.UxXmlLoader.LoadView(child, containerType));
					break;
				}
			}

			return border;
		}
	}
}
