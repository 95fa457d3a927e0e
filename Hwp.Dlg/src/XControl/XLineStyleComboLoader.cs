/*
 * Builds an XLineStyleCombo from an element of that name. The item source is the data source named
 * by the DataSource attribute; if none is found, one is built from child Data elements. If neither
 * exists, the combo is created without a source so that InitializeData fills it later. After
 * generic attributes, command, tooltip, selection and caption, the loader sets DataSourceManager,
 * which InitializeData needs.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Frame.Loader;
using Talretec.Frame.UxXml;
using BriraTor;
using XControl;

namespace Hwp.XControl
{
    public class XLineStyleComboLoader : ViewLoader
    {
        public XLineStyleComboLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        { 
            if (node == null || "XLineStyleCombo" != node.Name)
				return null;
			
			DataSource source = FrameEngine.DataSourceManager.GetAt(Talretec.Frame.Loader.Loader.ConvertId(node.Attributes[AttributeName.DataSource]));
            // Children are read only when no data source was found by id.
            if (source == null && HasChildNodes(node))
			{
				source = new DataSource(FrameEngine.ControlEngine);
				foreach (XmlNode child in node.ChildNodes)
				{
					bool hasMask = false;
					// Only non-ignored Data elements become entries, each carrying its caption and
					// image.
					if (false == Talretec.Frame.Loader.Loader.IsIgnoringNode(child) && child.Name == ElementName.Data)
					{
						source.Add(new Talretec.Controls.Data(GetCaption(child.Attributes[AttributeName.Caption], containerType), GetImage(child.Attributes[AttributeName.Image], ref hasMask)));
					}
				}
			}
			
			// Whether source is null here decides m_UseDataSource inside the combo, and with it
			// whether InitializeData rebuilds the items.
			XLineStyleCombo view = XLineStyleCombo.Create(FrameEngine.ControlEngine, source);
			Nullable<int> rowCount = Talretec.Frame.Loader.Loader.ConvertInt(node.Attributes[AttributeName.RowCount]);
			Nullable<int> colCount = Talretec.Frame.Loader.Loader.ConvertInt(node.Attributes[AttributeName.ColCount]);
			Nullable<bool> isFixedColCount = Talretec.Frame.Loader.Loader.ConvertNullableBool(node.Attributes[AttributeName.IsFixedColCount]);
			Nullable<ListSelectionMode> selectionMode = Talretec.Frame.Loader.Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);
			Nullable<int> selectedIndex = Talretec.Frame.Loader.Loader.ConvertInt(node.Attributes[AttributeName.SelectedIndex]);
			Nullable<ListItemStyle> style = Talretec.Frame.Loader.Loader.ConvertListItemStyle(node.Attributes[AttributeName.Style]);
			var itemSize = Talretec.Frame.Loader.Loader.ConvertItemSizeStyle(node.Attributes[AttributeName.ItemSizeStyle]);
          
			Command command = FrameEngine.CommandManager.GetCommand(Talretec.Frame.Loader.Loader.ConvertString(node.Attributes[AttributeName.Command]));
			string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, command);
			
			SetWidgetAttrs(view, node);
			SetCompatOptions(view, node.FirstChild);
			view.CommandRef = command;
			SetHelpToolTip(view, containerType);
			if (null != selectedIndex)
				view.SelectedIndex = selectedIndex.Value;
			if (null != caption)
				view.Caption = caption;
			view.ContainerType = containerType;
			
            // InitializeData reads this manager when the combo was created without a data source.
            view.DataSourceManager = FrameEngine.DataSourceManager;
			return view;
        }
    }
}
