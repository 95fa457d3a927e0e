/*
 * Builds a Combo from a markup node. The item list comes from a registered data source named by an
 * attribute. When none is found and the node has children, a new data source is filled with one
 * entry per child element instead. The combo is made by an overridable factory so a derived loader
 * can supply a subclass, after which the shared widget settings and then each attribute present on
 * the node are applied.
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
	public class ComboLoader : ViewLoader
	{
		public ComboLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			// Inline child items are used only when this lookup returns null; a registered source
			// wins even if the node also has children.
			DataSource dataSource = FrameEngine.DataSourceManager.GetAt(ConvertId(node.Attributes[AttributeName.DataSource]));

			if (dataSource == null && HasChildNodes(node))
			{
				dataSource = new DataSource(FrameEngine.ControlEngine);
				foreach (XmlNode child in node.ChildNodes)
				{
					// The compatibility-options element is not an item, so it is skipped rather
					// than turned into a list entry.
					if (child.Name == ElementName.CompatOptions)
					{
						continue;
					}
					Boolean hasCheckMark = false;
					// Each entry takes the child's own caption and image, with null as its third
					// argument.
					dataSource.Add(new Data(
						GetCaption(child.Attributes[AttributeName.Caption], containerType),
						GetImage(child.Attributes[AttributeName.Image], ref hasCheckMark),
						null));
				}
			}

			// With no registered source and no children, dataSource is still null here and is
			// passed to the factory as such.
			Combo combo = CreateCombo(FrameEngine.ControlEngine, dataSource);

			Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
			String caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, command);
			Boolean hasCheckMark1 = false;
			// The combo's own image lookup receives the command, as the caption lookup does, while
			// the item image lookups above do not.
			Image image = GetImage(node.Attributes[AttributeName.Image], ref hasCheckMark1, command);
			Int32? listHeight = ConvertSize(node.Attributes[AttributeName.ListHeight]);
			Boolean? isEditable = ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);
			Boolean? isSearch = ConvertNullableBool(node.Attributes[AttributeName.IsSearchStyle]);
			Boolean? isMenuStyle = ConvertNullableBool(node.Attributes[AttributeName.IsMenuStyle]);
			Int32? selectedIndex = ConvertInt(node.Attributes[AttributeName.SelectedIndex]);
			ComboItemStyle? style = ConvertComboItemStyle(node.Attributes[AttributeName.Style]);
			Boolean? isNumeric = ConvertNullableBool(node.Attributes[AttributeName.IsNumeric]);
			Boolean? isFixedPopupWidth = ConvertNullableBool(node.Attributes[AttributeName.IsFixedPopupWidth]);

			String emptyText = GetCaption(node.Attributes[AttributeName.EmptyText], containerType);
			Int32? maxLength = ConvertInt(node.Attributes[AttributeName.MaxLength]);

			Boolean? hasTooltip = ConvertNullableBool(node.Attributes[AttributeName.HasTooltip]);

			SetWidgetAttrs(combo, node);
			SetCompatOptions(combo, node.FirstChild);

			combo.CommandRef = command;
			SetHelpToolTip(combo, containerType);
			combo.ContainerType = containerType;

			if (caption != null)
			{
				combo.Caption = caption;
			}
			if (image != null)
			{
				combo.Image = image;
			}
			if (listHeight.HasValue)
			{
				combo.ListHeight = listHeight.Value;
			}
			if (isEditable.HasValue)
			{
				combo.IsEditable = isEditable.Value;
			}
			if (isSearch.HasValue)
			{
				combo.IsSearchStyle = isSearch.Value;
			}
			if (selectedIndex.HasValue)
			{
				// The index is applied after the combo was created with its data source, so it
				// refers into that item list.
				combo.SelectedIndex = selectedIndex.Value;
			}
			if (style.HasValue)
			{
				combo.Style = style.Value;
			}
			if (isMenuStyle.HasValue)
			{
				combo.IsMenuStyle = isMenuStyle.Value;
			}
			if (isNumeric.HasValue)
			{
				combo.IsNumeric = isNumeric.Value;
			}
			if (isFixedPopupWidth.HasValue)
			{
				combo.FixedPopupWidth = isFixedPopupWidth.Value;
			}

			// An empty string counts as absent here, while the caption above is applied whenever
			// it is non-null.
			if (!String.IsNullOrEmpty(emptyText))
			{
				combo.EmptyText = emptyText;
			}
			if (maxLength.HasValue)
			{
				combo.MaxLength = maxLength.Value;
			}

			if (hasTooltip.HasValue)
			{
				combo.ToolTipVisibility = hasTooltip.Value;
			}

			return combo;
		}

		/// <summary>
		/// Creates the combo the node describes; a loader of a derived combo gives its own.
		/// </summary>
		protected virtual Combo CreateCombo(Engine engine, DataSource dataSource)
		{
			return new Combo(engine, dataSource);
		}
	}
}
