/*
 * Builds an XStyleListView from an XML layout node: it rejects any other element, defines a
 * two-column table of name and shortcut key whose headers come from localized strings, creates the
 * view, then applies the node's generic widget attributes, command reference and help tooltip.
 */
using System.Collections.Generic;
using System.Data;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using System.Windows;
using System.Xml;

namespace Hwp.XControl
{
	public class XStyleListViewLoader : ViewLoader
	{
		public XStyleListViewLoader(FrameEngine frameEngine) : base(frameEngine)
		{
		}

		public override Talretec.Controls.Views.View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
		{
			// A null node or any other element name yields null instead of an exception.
			if (node == null || "XStyleListView" != node.Name)
				return null;

			// Header data
			var header = new List<ListViewHeaderData>();
			DataTable data = new DataTable();

			// 이름
			var caption = FrameEngine.ControlEngine.StringManager.GetString("IDS_Name");
			// The localized caption doubles as the column field name, so the two captions must
			// differ: DataColumnCollection rejects a second column with the same name.
			var field = caption;
			header.Add(new ListViewHeaderData(caption,
				field,
				ListViewItemStyle.Title));
			data.Columns.Add(new DataColumn(field));

			// 단축키
			caption = FrameEngine.ControlEngine.StringManager.GetString("IDS_MacroShortKey");
			field = caption;
			header.Add(new ListViewHeaderData(caption,
				field,
				ListViewItemStyle.Title));
			data.Columns.Add(new DataColumn(field));


			// Create and init ListView
			var listView = XStyleListView.Create(FrameEngine.ControlEngine, header, data);

			// Attributes
			var rowCount = Loader.ConvertInt(node.Attributes[AttributeName.RowCount]);
			var colCount = Loader.ConvertInt(node.Attributes[AttributeName.ColCount]);
			var isFixedColCount = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsFixedColCount]);
			var selectionMode = Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);
			var selectedIndex = Loader.ConvertInt(node.Attributes[AttributeName.SelectedIndex]);
			var style = Loader.ConvertListItemStyle(node.Attributes[AttributeName.Style]);
			var itemSizeStyle = Loader.ConvertItemSizeStyle(node.Attributes[AttributeName.ItemSizeStyle]);
			var command = FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));



                // -- attr
            SetWidgetAttrs(listView, node);
            listView.CommandRef = command;
			// containerType is passed only to SetHelpToolTip; unlike XTreeViewLoader, the view's
			// ContainerType is not set here.
			SetHelpToolTip(listView, containerType);

			return listView;
		}
	}
}
