/*
 * Builds a Separator from a markup node. Orientation and size are chosen from the container it
 * sits in unless the node says otherwise. A named updater from the control engine's updater
 * manager is attached when one is given.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using AttributeName = Talretec.Frame.UxXml.AttributeName;

namespace Talretec.Frame.Loader
{
	internal sealed class SeparatorLoader : ViewLoader
	{
		public SeparatorLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			Separator separator = new Separator(FrameEngine.ControlEngine);

			String caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);
			Boolean? isVert = ConvertNullableBool(node.Attributes[AttributeName.IsVert]);
			SeparatorSizeStyle? sizeStyle = ConvertSeparatorSizeStyle(node.Attributes[AttributeName.SizeStyle]);
			Boolean? isExpanderStyle = ConvertNullableBool(node.Attributes[AttributeName.IsExpanderStyle]);
			Boolean? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);

			String updater = ConvertString(node.Attributes[AttributeName.Updater]);

			SetWidgetAttrs(separator, node);
			separator.ContainerType = containerType;

			if (caption != null)
			{
				separator.Caption = caption;
			}
			// Separators in menu bars, tool boxes, tool bars and status bars are vertical by
			// default, and an explicit orientation attribute below still overrides this. For
			// example, a separator in a ToolBar whose orientation attribute is false ends up
			// horizontal.
			if (containerType == ContainerType.MenuBar
				|| containerType == ContainerType.ToolBox
				|| containerType == ContainerType.ToolBoxSmall
				|| containerType == ContainerType.ToolBoxHorizSmall
				|| containerType == ContainerType.ToolBar
				|| containerType == ContainerType.StatusBar)
			{
				separator.Vert = true;
			}
			if (isVert.HasValue)
			{
				separator.Vert = isVert.Value;
			}
			if (isExpanderStyle.HasValue)
			{
				separator.IsExpanderStyle = isExpanderStyle.Value;
			}
			// An explicit size style wins. Without one, dialogs get the small style and other
			// containers keep the control's default.
			if (sizeStyle.HasValue)
			{
				separator.SizeStyle = sizeStyle.Value;
			}
			else if (containerType == ContainerType.Dialog)
			{
				separator.SizeStyle = SeparatorSizeStyle.Small;
			}
			if (hasBorder.HasValue)
			{
				separator.Border = hasBorder.Value;
			}

			// A missing or empty updater name skips the updater manager lookup entirely.
			if (!String.IsNullOrEmpty(updater))
			{
				separator.Updater = FrameEngine.ControlEngine.UpdaterManager.GetAt(updater);
			}

			return separator;
		}
	}
}
