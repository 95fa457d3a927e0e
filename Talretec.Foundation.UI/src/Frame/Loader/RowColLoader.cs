/*
 * Builds a RowCol view from a markup node. The command is always assigned, even when the lookup
 * finds none. The minimum and maximum row and column counts are set only where the node gives
 * them, and the help tooltip for the container is applied last.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using AttributeName = Talretec.Frame.UxXml.AttributeName;

namespace Talretec.Frame.Loader
{
	internal sealed class RowColLoader : ViewLoader
	{
		public RowColLoader(FrameEngine frameEngine)
			: base(frameEngine)
		{
		}

		public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params Object[] args)
		{
			RowCol rowCol = new RowCol(FrameEngine.ControlEngine);

			Command command = FrameEngine.CommandManager.GetCommand(ConvertString(node.Attributes[AttributeName.Command]));
			Int32? minRowCount = ConvertInt(node.Attributes[AttributeName.MinRowCount]);
			Int32? minColCount = ConvertInt(node.Attributes[AttributeName.MinColCount]);
			Int32? maxRowCount = ConvertInt(node.Attributes[AttributeName.MaxRowCount]);
			Int32? maxColCount = ConvertInt(node.Attributes[AttributeName.MaxColCount]);

			SetWidgetAttrs(rowCol, node);
			rowCol.CommandRef = command;

			// Each bound is applied as given, rows first and then columns, and minimum and maximum
			// are not compared here.
			if (minRowCount.HasValue)
			{
				rowCol.MinRowCount = minRowCount.Value;
			}
			if (maxRowCount.HasValue)
			{
				rowCol.MaxRowCount = maxRowCount.Value;
			}
			if (minColCount.HasValue)
			{
				rowCol.MinColCount = minColCount.Value;
			}
			if (maxColCount.HasValue)
			{
				rowCol.MaxColCount = maxColCount.Value;
			}

			SetHelpToolTip(rowCol, containerType);

			return rowCol;
		}
	}
}
