/*
 * Builds a Radio view from a markup node. Attribute values are converted up front and the shared
 * widget and compatibility settings applied. Then the command, the style and each attribute
 * present on the node are set. Child elements other than compatibility options become the radio's
 * sub-panel.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using ElementName = Talretec.Frame.UxXml.ElementName;
using AttributeName = Talretec.Frame.UxXml.AttributeName;

namespace Talretec.Frame.Loader
{
	internal sealed class RadioLoader : ViewLoader
	{
		public RadioLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			Radio radio = new Radio(FrameEngine.ControlEngine);
			Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
			String caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, command);
			Boolean? isChecked = ConvertNullableBool(node.Attributes[AttributeName.IsChecked]);
			Boolean hasCheckMark = false;
			// Only the caption lookup is given the command; this image lookup is not.
			Image image = GetImage(node.Attributes[AttributeName.Image], ref hasCheckMark);
			Boolean? isGroupStyle = ConvertNullableBool(node.Attributes[AttributeName.IsGroupStyle]);
			Boolean? hasCaption = ConvertNullableBool(node.Attributes[AttributeName.HasCaption]);
			Boolean? autoSubPanelEnabled = ConvertNullableBool(node.Attributes[AttributeName.IsAutoSubPanelEnabled]);
			String groupName = ConvertString(node.Attributes[AttributeName.GroupName]);
			// The style is a plain value, not nullable, so it is assigned below even when the node
			// has no style attribute.
			RadioStyle style = ConvertRadioStyle(node.Attributes[AttributeName.Style]);

			SetWidgetAttrs(radio, node);
			SetCompatOptions(radio, node.FirstChild);

			radio.CommandRef = command;
			SetHelpToolTip(radio, containerType);

			radio.Style = style;

			if (caption != null)
			{
				radio.Caption = caption;
			}
			if (image != null)
			{
				radio.Image = image;
			}
			if (isGroupStyle.HasValue)
			{
				radio.IsGroupStyle = isGroupStyle.Value;
			}
			if (hasCaption.HasValue)
			{
				radio.CaptionVisibility = hasCaption.Value;
			}
			if (isChecked.HasValue)
			{
				radio.IsChecked = isChecked;
			}
			// Only null is skipped, so an empty group name is still applied.
			if (groupName != null)
			{
				radio.GroupName = groupName;
			}
			if (autoSubPanelEnabled.HasValue)
			{
				radio.AutoSubPanelEnabled = autoSubPanelEnabled.Value;
			}

			// Each non-compatibility child is loaded and cast to Panel. Each assignment replaces
			// the one before, so the last such child becomes the sub-panel.
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == ElementName.CompatOptions)
				{
					continue;
				}

				radio.SubPanel = (Panel)FrameEngine.UxXmlLoader.LoadView(child, containerType);
			}

			return radio;
		}
	}
}
