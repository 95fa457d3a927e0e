/*
 * Builds a Tab container from a markup node. Header and measuring options are applied where
 * present. Each tab item child is then loaded and added in document order. A common panel child is
 * attached at its given position when its first child is a panel, and other child elements are
 * ignored.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using AttributeName = Talretec.Frame.UxXml.AttributeName;
using ElementName = Talretec.Frame.UxXml.ElementName;

namespace Talretec.Frame.Loader
{
	internal sealed class TabLoader : ViewLoader
	{
		public TabLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			Tab tab = new Tab(FrameEngine.ControlEngine);

			Int32? selectedIndex = ConvertInt(node.Attributes[AttributeName.SelectedIndex]);
			Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
			TabHeaderStyle? headerStyle = ConvertTabHeaderStyle(node.Attributes[AttributeName.HeaderStyle]);
			Boolean? isMeasureVisible = ConvertNullableBool(node.Attributes[AttributeName.IsMeasureVisible]);
			Boolean? isDelayMeasure = ConvertNullableBool(node.Attributes[AttributeName.IsDelayMeasure]);
			Boolean? hasWaitCursor = ConvertNullableBool(node.Attributes[AttributeName.HasWaitCursor]);

			SetWidgetAttrs(tab, node);
			tab.CommandRef = command;

			tab.ContainerType = containerType;

			if (selectedIndex.HasValue)
			{
				// The selected index is assigned before any tab items are added, so it is set
				// while the tab still has no items.
				tab.SelectedIndex = selectedIndex.Value;
			}
			if (headerStyle.HasValue)
			{
				tab.HeaderStyle = headerStyle.Value;
			}
			if (isMeasureVisible.HasValue)
			{
				tab.IsMeasureVisible = isMeasureVisible.Value;
			}
			if (isDelayMeasure.HasValue)
			{
				tab.IsDelayMeasure = isDelayMeasure.Value;
			}
			if (hasWaitCursor.HasValue)
			{
				tab.HasWaitCursor = hasWaitCursor.Value;
			}

			if (HasChildNodes(node))
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == ElementName.TabItem)
					{
						// The loaded view is cast with as, so a tab item element that loads as
						// another view type is passed on as null.
						tab.AddTabItem(FrameEngine.UxXmlLoader.LoadView(child, containerType) as TabItem);
						continue;
					}
					else if (child.Name == ElementName.CommonPanel)
					{
						// The position is read even when the panel below is skipped. A common
						// panel element whose first child is not a panel attaches nothing.
						CommonPanelPosition position = ConvertPosition(child.Attributes[AttributeName.Position]);

						if (IsPanel(child.FirstChild))
						{
							tab.SetCommonPanel(FrameEngine.UxXmlLoader.LoadView(child.FirstChild, containerType)
								as Talretec.Controls.Panels.Panel, position);
						}
					}
				}
			}

			return tab;
		}
	}
}
