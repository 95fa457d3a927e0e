/*
 * Builds a Grid panel from an XML element. It reads the grid's own attributes and applies the
 * common panel attributes, then walks the children in document order. Column-definition elements
 * add columns, and each Row element adds a row and places its command-item, panel or widget
 * children into cells. Each cell's content is built by the engine's UxXmlLoader with the caller's
 * container type, so nested panels load recursively in the same pass. Placement relies on two
 * counters: a row index that advances once per Row element, and a running column within each row.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using static Talretec.Foundation.Interface.AttrType;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// Widgetローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class GridLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public GridLoader(FrameEngine frameEngine) : base(frameEngine) { }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// ローダ
        /// </summary>
        /// <param name="node">読み込み対象Xml</param>
        /// <param name="containerType">格納先コンテナの種類</param>
        /// <returns>Widgetのデータモデル</returns>
        //-----------------------------------------------------------
        //***********************************************************
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // A new grid is created on every call, and the args array is not read.
            Grid grid = new Grid(this.FrameEngine.ControlEngine);

            // Each attribute is converted before anything is applied. A missing attribute gives an
            // empty result, and the matching grid property then keeps its default.
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            string commandName = ConvertString(node.Attributes[AttributeName.Command]);
            string updaterName = ConvertString(node.Attributes[AttributeName.Updater]);

            bool? isRadioOwner = ConvertNullableBool(node.Attributes[AttributeName.IsRadioOwner]);

            // This runs before the grid-specific assignments, so if it sets any of the same
            // properties, the values below replace them.
            SetPanelAttrs(grid, node);
 
            if (hasBorder.HasValue)
            {
                grid.BorderVisibility = hasBorder.Value;
            }
            // Missing and empty names are both skipped, so an empty Command attribute leaves
            // CommandRef as it was.
            if (!String.IsNullOrEmpty(commandName))
            {
                // The command is looked up once, at load time, in the engine's command manager.
                grid.CommandRef = this.FrameEngine.CommandManager.GetCommand(commandName);
            }
            if (!String.IsNullOrEmpty(updaterName))
            {
                // The updater is looked up by name in the control engine's UpdaterManager, also
                // only at load time.
                grid.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updaterName);
            }

            if (isRadioOwner.HasValue)
            {
                grid.IsRadioOwner = isRadioOwner.Value;
            }

            // Rows are counted only for Row elements, so column definitions between rows do not
            // shift row indexes.
            int row = 0;

            // Children that are neither column definitions nor rows are skipped. They add no
            // column and take no row index.
            foreach (XmlNode child in node.ChildNodes)
            {
                if (IsColDef(child))
                {
                    // Sizes go through ConvertSize, so widths are doubles and not the integers
                    // that ConvertInt gives.
                    double? colWidth = ConvertSize(child.Attributes[AttributeName.Width]);
                    double? colMinWidth = ConvertSize(child.Attributes[AttributeName.MinWidth]);

                    // A missing width is passed as -1 and a missing minimum as 0; AddRow below
                    // follows the same rule.
                    grid.AddCol(
                        colWidth.HasValue ? colWidth.Value : -1, false,
                        colMinWidth.HasValue ? colMinWidth.Value : 0);
                }
                else if (IsRow(child))
                {
                    // Row sizes follow the same conversion as the columns.
                    double? rowHeight = ConvertSize(child.Attributes[AttributeName.Height]);
                    double? rowMinHeight = ConvertSize(child.Attributes[AttributeName.MinHeight]);
                    // The row is added before its cells are placed, so the current value of row
                    // already names an existing row when grid.Add uses it.
                    grid.AddRow(
                        rowHeight.HasValue ? rowHeight.Value : -1, false,
                        rowMinHeight.HasValue ? rowMinHeight.Value : 0);

                    // よそがあわなかったのでインデックスを追加。

                    int effectiveCol = 0;
                    // A cell without ColIndex is placed right after the previous cell's span. For
                    // example, cells with spans 2 and 1 and no indexes land in columns 0 and 2.
                    foreach (XmlNode cell in child.ChildNodes)
                    {
                        // Comment nodes are dropped before any attribute is read, and they do not
                        // advance effectiveCol.
                        if (cell.NodeType == XmlNodeType.Comment)
                        {
                            continue;
                        }
                        
                        // Text and other node kinds in a row are ignored and take up no column.
                        if (IsCommandItem(cell) || IsPanel(cell) || IsWidget(cell))
                        {
                            // ColIndex may be absent, and the fallback is resolved at the grid.Add
                            // call. ColSpan and RowSpan default to 1, so a bare cell covers one
                            // column of one row.
                            int? colIndex = ConvertInt(cell.Attributes[AttributeName.ColIndex]);
                            int? colSpan = ConvertInt(cell.Attributes[AttributeName.ColSpan]);
                            if (!colSpan.HasValue)
                            {
                                colSpan = 1;
                            }
                            // A RowSpan above 1 reaches into later rows without changing the row
                            // counter. For example, a cell with RowSpan 2 in row 0 still leaves
                            // the next Row element at index 1.
                            int? rowSpan = ConvertInt(cell.Attributes[AttributeName.RowSpan]);
                            if (!rowSpan.HasValue)
                            {
                                rowSpan = 1;
                            }

                            // The grid's own container type is passed down, so cells inside a
                            // toolbox grid are also loaded as toolbox content.
                            Widget childView = this.FrameEngine.UxXmlLoader.LoadView(cell, containerType) as Widget;
                            // A Button loaded under a submenu has its container type changed to
                            // SubmenuPanel only after it is built.
                            if (containerType == ContainerType.Submenu && childView != null && childView is Button)
                            {
                                (childView as Button).ContainerType = ContainerType.SubmenuPanel;
                            }
                            if (childView != null)
                            {
                                // All three toolbox variants get the same vertical centering.
                                if (containerType == ContainerType.ToolBox ||
                                    containerType == ContainerType.ToolBoxSmall ||
                                    containerType == ContainerType.ToolBoxHorizSmall)
                                {
                                    // Unlike Linear, separators here are centered too.
                                    childView.VertAlign = Talretec.Foundation.Interface.AttrType.VertAlign.Middle;
                                }
                            }

                            // HACK: ColIndexがもしなかったかもしれないかどうかをこのタイミングで判断するのは物凄く強引……
                            grid.Add(childView, row, colIndex.HasValue ? colIndex.Value : effectiveCol, colSpan.Value, rowSpan.Value, 0);
                            // effectiveCol always advances by the span, even when the cell had an
                            // explicit ColIndex, so later unindexed cells follow the running total
                            // and not that index.
                            effectiveCol += colSpan.Value;
                        }
                    }

                    // The counter advances once per Row element even when the row has no cells, so
                    // an empty row still takes its index.
                    row++;
                }
            }

            // The grid returns with every column, row and cell placed, and nothing is deferred.
            return grid;
        }
    }
}
