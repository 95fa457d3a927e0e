using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// List view 구성을 로딩하는 ViewLoader
    /// </summary>
    public class ListLoader : ViewLoader
    {
        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public ListLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 List를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // DataSource.
            string dsId = Loader.ConvertId(node.Attributes[AttributeName.DataSource]);
            // The data source is looked up by id and passed to Create, so the list is bound from
            // the start.
            Talretec.Controls.DataSource ds = this.FrameEngine.DataSourceManager.GetAt(dsId);

            // Create is virtual so subclasses can return their own List type while reusing all of
            // the attribute handling below.
            List createdView = this.Create(ds);

            // RowCount 설정.
            int? rowCount = Loader.ConvertInt(node.Attributes[AttributeName.RowCount]);
            // ColCount 설정.
            int? colCount = Loader.ConvertInt(node.Attributes[AttributeName.ColCount]);
            // IsFixedColCount 설정.
            bool? isFixedColCount = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsFixedColCount]);
            // Items align 설정.
            ItemsAlignType? itemsAlign = Loader.ConvertItemsAlign(node.Attributes[AttributeName.ItemsAlign]);
            // Selection mode 설정.
            ListSelectionMode selMode = Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);
            // Selected index 설정.
            int? selIndex = Loader.ConvertInt(node.Attributes[AttributeName.SelectedIndex]);
            // Item style 설정.
            Talretec.Controls.Widgets.ListItemStyle itemStyle = Loader.ConvertListItemStyle(node.Attributes[AttributeName.Style]);
            // Item size style 설정.
            ItemSizeStyle itemSizeStyle = Loader.ConvertItemSizeStyle(node.Attributes[AttributeName.ItemSizeStyle]);
            // Item width 설정.
            double? itemWidth = Loader.ConvertDouble(node.Attributes[AttributeName.ItemWidth]);
            // Item height  설정.
            double? itemHeight = Loader.ConvertDouble(node.Attributes[AttributeName.ItemHeight]);
            // Is strecth image 설정.
            bool? isStretchImage = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsStretchImage]);
            // List background 설정.
            Color? listBackground = Loader.ConvertColor(node.Attributes[AttributeName.Background]);
            // Is delay rendering 설정.
            bool? isDelayRender = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsDelayRender]);
            // Horizontal scroll bar visibility 설정
            ScrollBarVisibility? hScrollVis = Loader.ConvertScrollBarVisibility(node.Attributes[AttributeName.HorizScrollBarVisibility]);
            // Vertical scroll bar visibility 설정.
            ScrollBarVisibility? vScrollVis = Loader.ConvertScrollBarVisibility(node.Attributes[AttributeName.VertScrollBarVisibility]);
            //Default width 설정.
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            //Default height 설정.
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            // Synchronize select item and focus item 설정.
            bool? isSyncSelectAndFocus = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsSyncSelectAndFocus]);
            // Show tooltip on item 설정.
            bool? hasToolTip = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasTooltip]);
            // Show item border 설정.
            bool? hasItemBorder = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasItemBorder]);
            // IconOnly Image Horizontal align 설정
            Talretec.Foundation.Interface.AttrType.HorizAlign iconOnlyImageHAlign = Loader.ConvertHorizAlign(node.Attributes[AttributeName.IconOnlyImageHorizAlign]);
            // Image stretch 설정.
            Stretch? launcherImageStretch = Loader.ConvertStretch(node.Attributes[AttributeName.ImageStretch]);
            // Submenu list items scrollbar 강제 표출
            bool? isForceVirtual = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsForcedVirtual]);

            // The command is resolved after every attribute read, but before any of them is
            // applied to the view.
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));

            // WidgetView attributes 설정.
            SetWidgetAttrs(createdView, node);
            // Only the first child node is checked for compatibility options.
            SetCompatOptions(createdView, node.FirstChild);           // 특별 지원 항목 설정.
            createdView.CommandRef = cmd;
            SetHelpToolTip(createdView, containerType);                  // Help, ToolTip 설정.
            // Style and ItemSizeStyle are assigned even without attributes, because their
            // converters always return a value.
            createdView.Style = itemStyle;
            createdView.ItemSizeStyle = itemSizeStyle;
            createdView.ContainerType = containerType; // maximum menu에서 사용 Control의 속성이 변경됨
            if (isDelayRender != null) createdView.IsDelayRender = isDelayRender.Value;
            createdView.SelectionMode = selMode;
            // SelectedIndex is set after SelectionMode so the index is applied under the mode read
            // from the XML.
            if (selIndex != null) createdView.SelectedIndex = selIndex.Value;
            if (listBackground != null) createdView.Background = listBackground.Value;
            if (hasToolTip != null) createdView.ToolTipVisibility = hasToolTip.Value;
            if (hasItemBorder != null) createdView.ItemBorderVisibility = hasItemBorder.Value;
            // HorizAlign.None means the attribute was absent, so the view's own alignment is kept.
            if (iconOnlyImageHAlign != Talretec.Foundation.Interface.AttrType.HorizAlign.None) createdView.IconOnlyImageHorizAlign = iconOnlyImageHAlign;

            if (itemsAlign != null) createdView.ItemsAlign = itemsAlign.Value;
            if (isStretchImage != null) createdView.IsStretchImage = isStretchImage.Value;

            // Row count, Col count, Col fixed.
            if (node.Name == ElementName.HorizList || node.Name == "XPrinterList")
            {
                // Extra UX language.
                createdView.IsWrap = false;
            }
            else if (node.Name == ElementName.VertList)
            {
                // A vertical list is forced to a single fixed column; RowCount, ColCount, item
                // size and image stretch attributes are ignored for it.
                createdView.IsFixColCount = true;
                createdView.ColCount = 1;

                if (defaultWidth != null)
                    createdView.DefaultWidth = defaultWidth.Value;
                // DefaultHeight stays nullable while DefaultWidth is unwrapped.
                if (defaultHeight != null)
                    createdView.DefaultHeight = defaultHeight;
                if (hScrollVis != null)
                    createdView.HorizontalScrollBarVisibility = hScrollVis.Value;
                if (vScrollVis != null)
                    createdView.VerticalScrollBarVisibility = vScrollVis.Value;
                else if (containerType == ContainerType.Submenu)
                {
                    // With no VertScrollBarVisibility in a submenu, a Height of -2 turns the
                    // vertical scroll bar on; any other height leaves the default.
                    int? height = Loader.ConvertSize(node.Attributes[AttributeName.Height]);
                    // When height equals -2 it is already non-null, so the second test adds
                    // nothing.
                    if (height == -2 && height != null)
                    {
                        createdView.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                    }
                }
                if (isForceVirtual != null)
                    createdView.IsForcedVirtual = isForceVirtual.Value;
            }
            else
            {
                // For a plain list, RowCount and ColCount are applied only when given.
                if (rowCount != null)
                    createdView.RowCount = rowCount.Value;
                if (colCount != null)
                    createdView.ColCount = colCount.Value;
                // If only one item dimension is given the other becomes 0; for example, ItemWidth
                // 80 alone gives an ItemSize of 80 by 0.
                if ((itemWidth != null) || (itemHeight != null))
                {
                    Size iSize = new Size();
                    iSize.Width = itemWidth != null ? itemWidth.Value : 0;
                    iSize.Height = itemHeight != null ? itemHeight.Value : 0;
                    createdView.ItemSize = iSize;
                }
                if (isFixedColCount != null)
                    createdView.IsFixColCount = isFixedColCount.Value;

                if (vScrollVis != null)
                    createdView.VerticalScrollBarVisibility = vScrollVis.Value;
                else if (containerType == ContainerType.Submenu)
                {
                    // Same submenu rule as the vertical list: a Height of -2 with no explicit
                    // setting shows the vertical scroll bar.
                    int? height = Loader.ConvertSize(node.Attributes[AttributeName.Height]);
                    if (height == -2 && height != null)
                    {
                        createdView.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                    }
                }
                if (launcherImageStretch != null)
                    createdView.LauncherImageStretch = launcherImageStretch.Value;
            }

            // Change selected item as focused item when allowing focus item and selection mode is single and default.
            if (isSyncSelectAndFocus != null)
                createdView.ChangeSelectAsFocus = isSyncSelectAndFocus.Value;
            else if (createdView.Style == Talretec.Controls.Widgets.ListItemStyle.TextOnly ||
                     createdView.Style == Talretec.Controls.Widgets.ListItemStyle.CheckableTextOnly)
            {
                // Without an explicit setting, text-only lists in the default (Single) selection mode outside a
                // submenu make the selected item follow the focused item.
                if ((selMode == ListSelectionMode.Single) &&
                    (containerType != ContainerType.Submenu))
                {
                    createdView.ChangeSelectAsFocus = true;
                }
            }

            return createdView;
        }

        /// <summary>
        /// List widget 인스턴스를 생성하여 반환.
        /// 확장성을 위해 정의하였음.
        /// </summary>
        /// <param name="ds">Data source</param>
        /// <returns>List widget instance</returns>
        protected virtual Talretec.Controls.Widgets.List Create(Talretec.Controls.DataSource ds)
        {
            // Default factory; subclasses override it to supply a derived List.
            return new Talretec.Controls.Widgets.List(this.FrameEngine.ControlEngine, ds);
        }

        /// <summary>
        /// XmlNode를 이용하여 유효한 구문인지 검사
        /// 확장성을 위해 정의하였음.
        /// </summary>
        /// <param name="node">검사할 xmlNode</param>
        /// <returns>유효한지 여부</returns>
        protected virtual bool CheckXmlValidatation(XmlNode node)
        {
            // Accepts only List, VertList and HorizList elements; a null node is rejected.
            if (node == null)
                return false;

            if ((ElementName.List != node.Name) &&
                (ElementName.VertList != node.Name) &&
                (ElementName.HorizList != node.Name))
                return false;

            return true;
        }
    }

    /// <summary>
    /// Builds a ListView whose columns come from Header children and whose data table schema comes
    /// from Col children.
    /// </summary>
    internal sealed class ListViewLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public ListViewLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 ListView를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // Headers and table columns are collected separately, so their counts and order need
            // not match.
            List<ListViewHeaderData> headerList = new List<ListViewHeaderData>();
            System.Data.DataTable table = new System.Data.DataTable();

            // A node with no children gives a ListView with no headers and an empty table.
            if (HasChildNodes(node) == true)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // CompatOptions children are skipped here and applied later through
                    // SetCompatOptions.
                    if (childNode.Name == ElementName.CompatOptions)
                    {
                        // 처리하지 않음. 호환성 유지를 위해서.
                    }
                    else if (childNode.Name == ElementName.Header)
                    {
                        string strCaption = GetCaption(childNode.Attributes[AttributeName.Caption], containerType);
                        string strBinding = Loader.ConvertString(childNode.Attributes[AttributeName.BindingName]);
                        ListViewItemStyle vItemStyle = Loader.ConvertListViewStyle(childNode.Attributes[AttributeName.ItemStyle]);
                        double? dDefaultWidth = Loader.ConvertDouble(childNode.Attributes[AttributeName.DefaultWidth]);
                        TextAlignment vTextAlinment = Loader.ConvertTextAlign(childNode.Attributes[AttributeName.TextAlign]);

                        // A header without DefaultWidth gets NaN, so that column has no fixed
                        // width.
                        if (dDefaultWidth != null)
                            headerList.Add(new ListViewHeaderData(strCaption, strBinding, vItemStyle, dDefaultWidth.Value, vTextAlinment));
                        else
                            headerList.Add(new ListViewHeaderData(strCaption, strBinding, vItemStyle, double.NaN, vTextAlinment));
                    }
                    else if (childNode.Name == ElementName.Col)
                    {
                        string strBinding = Loader.ConvertString(childNode.Attributes[AttributeName.BindingName]);
                        Type cellType = Loader.ConvertType(childNode.Attributes[AttributeName.Type]);

                        // DataTable rejects a duplicate column name, so two Col children with the
                        // same binding name stop the load.
                        System.Data.DataColumn column = new System.Data.DataColumn(strBinding, cellType);
                        table.Columns.Add(column);
                    }
                }
            }

            // The view is built from the headers and table, then the remaining attributes are
            // applied.
            Talretec.Controls.Widgets.ListView view = new Talretec.Controls.Widgets.ListView(this.FrameEngine.ControlEngine, headerList, table);

            // WidgetView attributes 설정.
            SetWidgetAttrs(view, node);
            // Only the first child is used for compatibility options, so CompatOptions should come
            // before Header and Col.
            SetCompatOptions(view, node.FirstChild);           // 특별 지원 항목 설정.

            //Show header
            bool? bShowHeader = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasHeader]);
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));

            // Selection mode 설정.
            ListSelectionMode selMode = Loader.ConvertSelectionMode(node.Attributes[AttributeName.SelectionMode]);

            // Default width 설정.
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            // Default height 설정.
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            // Show gripper 설정.
            bool? bShowGripper = Loader.ConvertNullableBool(node.Attributes[AttributeName.HasGripper]);
            // Vertical scroll bar visibility 설정.
            ScrollBarVisibility? vScrollVis = Loader.ConvertScrollBarVisibility(node.Attributes[AttributeName.VertScrollBarVisibility]);
            // Is keyboard focus in item 설정.
            bool? isKeyboardFocusInItem = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsKeyboardFocusInItem]);

            view.CommandRef = cmd;
            // SelectionMode is always assigned, replacing the view's initial default with the
            // parsed mode.
            view.ContainerType = containerType; // maximum menu에서 사용 Control의 속성이 변경됨

            // 초기에는 default로 설정되어 있어서 체크 항목을 제거한다.
            view.SelectionMode = selMode;

            // Show header 체크.
            if (bShowHeader != null) view.HeaderVisibility = bShowHeader.Value;
            // Show gripper 체크.
            if (bShowGripper != null) view.GripperVisibility = bShowGripper.Value;
            //Default width 체크.
            if (defaultWidth != null) view.DefaultWidth = defaultWidth;
            //Default height 체크.
            if (defaultHeight != null) view.DefaultHeight = defaultHeight;
            // Vertical scroll bar visibility 체크.
            if (vScrollVis != null) view.VerticalScrollBarVisibility = vScrollVis.Value;
            // Is keyboard focus in item 체크.
            if (isKeyboardFocusInItem != null) view.IsKeyboardFocusInItem = isKeyboardFocusInItem.Value;

            return view;
        }
    }
}
