/*
 * Turns a markup node into a Check view, unless the check sits in a submenu outside a panel, in
 * which case the button loader builds it instead. Attribute values are converted first and the
 * shared widget and compatibility settings applied. Then the command, caption and flags are set
 * where the markup gave them, and the remaining child elements are loaded as the check's
 * sub-panel.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using ElementName = Talretec.Frame.UxXml.ElementName;
using AttributeName = Talretec.Frame.UxXml.AttributeName;

namespace Talretec.Frame.Loader
{
	internal sealed class CheckLoader : ViewLoader
	{
		public CheckLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			if (containerType == ContainerType.Submenu)
			{
				// Inside a submenu a check becomes a Check widget only when its parent element is
				// a panel; otherwise the same node and arguments produce an ordinary button.
				if (!IsPanel(node.ParentNode))
				{
					return new ButtonLoader(FrameEngine).Load(node, containerType, args);
				}
			}

			Check check = new Check(FrameEngine.ControlEngine);
			Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
			String caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, command);
			Boolean? isChecked = ConvertNullableBool(node.Attributes[AttributeName.IsChecked]);
			Boolean? isGroup = ConvertNullableBool(node.Attributes[AttributeName.IsGroupStyle]);
			Boolean? autoSubPanelEnabled = ConvertNullableBool(node.Attributes[AttributeName.IsAutoSubPanelEnabled]);

			SetWidgetAttrs(check, node);
			SetCompatOptions(check, node.FirstChild);

			check.ContainerType = containerType;
			check.CommandRef = command;
			SetHelpToolTip(check, containerType);

			if (caption != null)
			{
				check.Caption = caption;
			}
			if (isChecked.HasValue)
			{
				check.IsChecked = isChecked;
			}
			if (isGroup.HasValue)
			{
				check.IsGroupStyle = isGroup.Value;
			}
			if (autoSubPanelEnabled.HasValue)
			{
				check.AutoSubPanelEnabled = autoSubPanelEnabled.Value;
			}

			// Every child except the compatibility-options element is loaded and cast to Panel.
			// Each assignment replaces the one before, so with several such children the last one
			// becomes the sub-panel.
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child.Name == ElementName.CompatOptions)
				{
					continue;
				}

				check.SubPanel = (Panel)FrameEngine.UxXmlLoader.LoadView(child, containerType);
			}

			return check;
		}
	}
}
