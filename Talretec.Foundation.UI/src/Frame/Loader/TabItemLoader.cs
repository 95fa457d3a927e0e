/*
 * Builds a TabItem from a markup node, which may instead point to another file whose root node
 * then supplies the item. Caption, images and help come from the node in use, and help on the
 * referring node overrides them. A leading panel child becomes the tab's page.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using AttributeName = Talretec.Frame.UxXml.AttributeName;
using ElementName = Talretec.Frame.UxXml.ElementName;

namespace Talretec.Frame.Loader
{
	internal sealed class TabItemLoader : ViewLoader
	{
		public TabItemLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
            String rightHelp = string.Empty;
            // Help is read from the referring node first, because the node variable is replaced by
            // the loaded file's node right after, and every later read uses that node.
            if (node.Attributes[AttributeName.Source] != null)
            {
                rightHelp = ConvertString(node.Attributes[AttributeName.Help]);
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            TabItem tabItem = new TabItem(FrameEngine.ControlEngine);

            String caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);
            Boolean hasCheckMark = false;
            Image image = GetImage(node.Attributes[AttributeName.Image], ref hasCheckMark);
			Image selectedImage = GetImage(node.Attributes[AttributeName.SelectedImage], ref hasCheckMark);
			String help = ConvertString(node.Attributes[AttributeName.Help]);

			SetWidgetAttrs(tabItem, node);
			tabItem.ContainerType = containerType;

			if (caption != null)
			{
				tabItem.Caption = caption;
			}
			if (image != null)
			{
				tabItem.Image = image;
			}
			if (selectedImage != null)
			{
				tabItem.SelectedImage = selectedImage;
			}
			if (!String.IsNullOrEmpty(help))
			{
				tabItem.Help = help;
			}

            // Help from the referring node is applied last, so it takes precedence over help
            // inside the referenced file.
            if (!String.IsNullOrEmpty(rightHelp))
            {
                tabItem.Help = rightHelp;
            }

            // Only the first child is checked. If it is not a panel, the item gets no panel even
            // when a later child is one.
            if (HasChildNodes(node) && IsPanel(node.ChildNodes[0]))
			{
				tabItem.Panel = FrameEngine.UxXmlLoader.LoadView(node.ChildNodes[0], containerType)
					as Talretec.Controls.Panels.Panel;
			}
			
			return tabItem;
		}
	}
}
