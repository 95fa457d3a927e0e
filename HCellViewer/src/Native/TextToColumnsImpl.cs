/*
 * Shows lines of text in a WPF DataGrid and splits them into columns, either by delimiter
 * characters or by break positions measured in character-width units. Callers load rows with
 * SetTextInfos and move through ViewMode. OnViewModeChanged and the delimiter setters call
 * RecalcColumns, which rewrites each TextInfo's TextArr and rebuilds columns bound to TextArr[i].
 * BreakLines holds cumulative break positions in half-width units, which are scaled by fixedWidth
 * pixels per unit. Format choices are kept per column index in columnTypes and shown as header
 * labels. IsEventLock keeps the selection handlers from reacting while the control changes its own
 * selection or rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Hcl.Widgets;
using TextInfo = Hcl.Widgets.TextInfo;
using Talretec.Controls;
using Talretec.Controls.Native;

namespace Hcl.Native
{
	public sealed class TextToColumnsImpl : DataGrid, IDisposable, Talretec.Controls.Widgets.IEventLocker
    {
        #region Member Variables
        /// <summary>
        /// Filled in by OnApplyTemplate. It is null before the template is applied and again after
        /// Dispose.
        /// </summary>
        private ScrollViewerEx partScrollViewer;
		private ScrollBarImpl partVScrollBar;
		private const char delimiterTab = '\t';
        private const char delimiterSemicolon = ';';
        private const char delimiterComma = ',';
        private const char delimiterSpace = ' ';
		/// <summary>
		/// Indexed by the integer value of BunchType, so any BunchType other than None must map to
		/// 0 or 1.
		/// </summary>
		private char[] bunch = new char[2] { '\"', '\'' };
        /// <summary>
        /// Created by the first SetTextInfos call and used as ItemsSource. RecalcColumns,
        /// SelectColumn and MakeBreakLine iterate it directly, so they depend on SetTextInfos
        /// having run.
        /// </summary>
        private ObservableCollection<TextInfo> rows;
        /// <summary>
        /// Grows on demand with Standard entries in GetDataFormatType and SetDataFormatType, so
        /// columns that were never set read as Standard.
        /// </summary>
        private List<DataFormatType> columnTypes;
		private DelimiterType delimiterType = DelimiterType.Tab;
		private DataType dataType;
		private char? delimiterEtc;
		private bool isReDelimiterToOne;
		/// <summary>
		/// Used here only to size the vertical scrollbar range in OnApplyTemplate.
		/// </summary>
		public int mTotalRows = 0;
        private BunchType bunchType;
		/// <summary>
		/// Pixels per half-width character unit. It converts BreakLines positions to pixels and is
		/// set by InitFixedWidthFontInfos to match the chosen font.
		/// </summary>
		private int fixedWidth = 6;
		/// <summary>
		/// Display index of the last column picked in SetDataFormat view. LayoutUpdated restores it
		/// when the selection becomes empty.
		/// </summary>
		private int selectedColIdx = -1;
		/// <summary>
		/// Pixel width per column. In delimited mode it holds the widest cell text plus padding. In
		/// fixed-width mode it holds the gap between consecutive breaks times fixedWidth.
		/// </summary>
		private List<double> widthList = new List<double>();
		/// <summary>
		/// Sum of the column ActualWidths recorded at the last render size change.
		/// SetColumnWidthForFixedWidth uses it to pad the last column.
		/// </summary>
		private double oldTotalWidth = 0;
		private bool disposed = false;
		#endregion

		#region Properties
		private Engine Engine { get; set; }

		public bool IsEventLock { get; set; }
		#endregion

		#region Constructors
		static TextToColumnsImpl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TextToColumnsImpl), new FrameworkPropertyMetadata(typeof(TextToColumnsImpl)));
		}

		/// <summary>
		/// InitTextToColumns runs first, so ViewMode is Base when the delimiter setters fire; their
		/// ChangeDelimiter calls return early and never touch the rows or columnTypes, which are
		/// not created yet.
		/// </summary>
		public TextToColumnsImpl(Engine engine)
        {
            Engine = engine;

            this.AutoGenerateColumns = false;
            this.CanUserResizeColumns = false;
            this.CanUserResizeRows = false;
            this.CanSelectMultipleItems = true;
            this.HeadersVisibility = DataGridHeadersVisibility.Row;
            InitTextToColumns();
            InitFixedWidthFontInfos(Engine.PathManager.CultureName);
			this.LayoutUpdated += TextToColumnsImpl_LayoutUpdated;
			this.SelectedCellsChanged += TextToColumnsImpl_SelectedCellsChanged;
			columnTypes = new List<DataFormatType>();
        }

		public ViewMode ViewMode
		{
			get { return (ViewMode)GetValue(ViewModeProperty); }
			set { SetValue(ViewModeProperty, value); }
		}

		public DataType DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}

		public DelimiterType DelimiterType
		{
			get { return delimiterType; }
			set { delimiterType = value; ChangeDelimiter(); }
		}

		public char? DelimiterEtc
		{
			get { return delimiterEtc; }
			set { delimiterEtc = value; ChangeDelimiter(); }
		}

		public bool IsReDelimiterToOne
		{
			get { return isReDelimiterToOne; }
			set { isReDelimiterToOne = value; ChangeDelimiter(); }
		}

		public BunchType BunchType
		{
			get { return bunchType; }
			set { bunchType = value; ChangeDelimiter(); }
		}

        public ObservableCollection<int> BreakLines
        {
            get { return (ObservableCollection<int>)GetValue(BreakLinesProperty); }
            set { SetValue(BreakLinesProperty, value); }
        }
		#endregion

		#region Events
		public event EventHandler SelectedColumnChanged;

		public event ScrollChangedEventHandler ScrollChanged;

		public event RoutedPropertyChangedEventHandler<double> VScrollChanged;
		#endregion

		#region DependencyProperties
		/// <summary>
		/// Changes are routed to OnViewModeChanged, which rebuilds columns only for the transitions
		/// it names.
		/// </summary>
		public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register("ViewMode", typeof(ViewMode), typeof(TextToColumnsImpl), new PropertyMetadata(ViewMode.Base, OnViewModeChanged));

		public static readonly DependencyProperty BreakLinesProperty = DependencyProperty.Register("BreakLines", typeof(ObservableCollection<int>), typeof(TextToColumnsImpl), new PropertyMetadata(null, null));
		#endregion

		#region Event Handler
		private void TextToColumnsImpl_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
		{
			// Column tracking only matters in SetDataFormat view, and CurrentCell.Column is null
			// when no cell has focus.
			if (ViewMode != ViewMode.SetDataFormat || rows == null || this.CurrentCell.Column == null)
			{
				return;
			}

			selectedColIdx = this.CurrentCell.Column.DisplayIndex;
		}

		private void TextToColumnsImpl_LayoutUpdated(object sender, EventArgs e)
		{
			// The grid can lose its selection during layout. This handler reselects the remembered
			// column. If the column count shrank, for example selectedColIdx 3 with only 2
			// columns, it falls back to column 0.
			if (ViewMode != ViewMode.SetDataFormat || rows == null || this.SelectedCells.Count != 0 || IsEventLock == true)
			{
				return;
			}

			if (this.Columns.Count <= selectedColIdx)
			{
				selectedColIdx = 0;
			}

			SelectColumn(selectedColIdx);
		}

		/// <summary>
		/// Widens the last column so the columns fill the visible area. The available width is
		/// ActualWidth minus margins, padding, the row header and 20 pixels. Example: ActualWidth
		/// 500, no margins or padding, a 30-pixel row header gives 450. If widthList is {100, 80,
		/// 60}, only the first two entries are summed (180), so the last column gets MinWidth 270.
		/// </summary>
		private void RecalcColumnsHeaderSize()
		{
			double columnsTotalWidth = 0;

			if (this.Columns.Count == 1)
			{
				if (this.Columns[0].ActualWidth < this.ActualWidth - this.Margin.Left - this.Margin.Right - this.Padding.Left - this.Padding.Right - RowHeaderActualWidth - 20)
				{
					this.Columns[0].MinWidth = this.ActualWidth - this.Margin.Left - this.Margin.Right - this.Padding.Left - this.Padding.Right - RowHeaderActualWidth - 20;
					this.InvalidateVisual();
				}
			}
			else if (this.Columns.Count > 1)
			{
				for (int columnsIndex = 0; columnsIndex < widthList.Count - 1; columnsIndex++)
				{
					columnsTotalWidth += widthList[columnsIndex];
				}

				if (columnsTotalWidth < this.ActualWidth - this.Margin.Left - this.Margin.Right - this.Padding.Left - this.Padding.Right - RowHeaderActualWidth - 20)
				{
					this.Columns[this.Columns.Count - 1].MinWidth = this.ActualWidth - this.Margin.Left - this.Margin.Right - this.Padding.Left - this.Padding.Right - RowHeaderActualWidth - 20 - columnsTotalWidth;
					this.InvalidateVisual();
				}
			}
		}
		#endregion

		#region IDisposable Support 
		/// <summary>
		/// Refits the last column after a resize, then records the new total column width for the
		/// next fixed-width layout.
		/// </summary>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			
			base.OnRenderSizeChanged(sizeInfo);
			RecalcColumnsHeaderSize();
			oldTotalWidth = 0;

			for (int nWidthLoop = 0; nWidthLoop < Columns.Count; nWidthLoop ++)
            {
				oldTotalWidth += Columns[nWidthLoop].ActualWidth;
			}
		}

		public void Dispose()
        {
            Dispose(disposing: true);
        }
        
		/// <summary>
		/// Can be called any number of times because disposed short-circuits repeat calls. Events
		/// are unregistered before the collections are cleared so no handler runs against
		/// half-cleared state.
		/// </summary>
		private void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                //여기에 disposing 가능 이벤트들 및 메모리 해지.
                UnregisterEvent();

                Columns.Clear();
                
                if(columnTypes != null)
                {
                    columnTypes.Clear();
                    columnTypes = null;
                }
                if (rows != null)
                {
					rows.Clear();
					rows = null;
				}
				partScrollViewer = null;
                partVScrollBar = null;
                // BreakLines is a dependency property, so it is emptied rather than set to null.
                if (BreakLines != null)
				{
					BreakLines.Clear();
				}

                if (widthList != null)
                {
                    widthList.Clear();
                    widthList = null;
                }

                Engine = null;
            }
            disposed = true;
        }

        /// <summary>
        /// Setting the event fields to null drops every outside subscriber at once.
        /// </summary>
        private void UnregisterEvent()
        {
            SelectedColumnChanged = null;

            ScrollChanged = null;
            VScrollChanged = null;

            this.LayoutUpdated -= TextToColumnsImpl_LayoutUpdated;
            this.SelectedCellsChanged -= TextToColumnsImpl_SelectedCellsChanged;

			if (partScrollViewer != null)
			{
				partScrollViewer.ScrollChanged -= partScrollViewer_ScrollChanged;
			}
		
			if (partVScrollBar != null)
			{
				partVScrollBar.ValueChanged -= partVScrollBar_ValueChanged;
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Every template application replaces BreakLines with an empty collection, which discards
		/// any breaks computed earlier.
		/// </summary>
		public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BreakLines = new ObservableCollection<int>();

			partScrollViewer = GetTemplateChild("DG_ScrollViewer") as ScrollViewerEx;
			if (partScrollViewer != null)
			{
				partScrollViewer.ScrollChanged += partScrollViewer_ScrollChanged;

				partScrollViewer.FixedWidth = fixedWidth;
				// The inner ScrollViewerEx must apply its own template before FindName can locate
				// PART_VerticalScroll.
				partScrollViewer.ApplyTemplate();

				partVScrollBar = partScrollViewer.Template.FindName("PART_VerticalScroll", partScrollViewer) as ScrollBarImpl;
				if (partVScrollBar != null)
				{
					partVScrollBar.ValueChanged += partVScrollBar_ValueChanged;
					partVScrollBar.SmallChange = 1;
					// The range covers the first-visible-row offsets. Example: 100 total rows with
					// 20 loaded gives a Maximum of 81.
					partVScrollBar.Maximum = mTotalRows - rows.Count + 1;
				}
			}
		}
		
		private void partVScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			if (VScrollChanged != null)
			{
				VScrollChanged(sender, e);
			}
		}

        protected override void OnLoadingRow(DataGridRowEventArgs e)
        {
            TextInfo item = e.Row.Item as TextInfo;
            // Rows with a negative RowIndex get no header. SelectColumn skips header-less rows.
            if (item != null && -1 < item.RowIndex)
            {
                e.Row.Header = item.RowIndex;
            }
            base.OnLoadingRow(e);
        }

        /// <summary>
        /// In SetDataFormat view, any cell click is widened to a whole-column selection. The column
        /// comes from the first added cell, or from the first removed cell when cells were only
        /// deselected. In any other view the selection is cleared with -1. The lock is set because
        /// SelectColumn itself changes SelectedCells, which would raise this method again.
        /// </summary>
        protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e)
        {
            base.OnSelectedCellsChanged(e);
            if (IsEventLock == true)
            {
                return;
            }

            int index = -1;
            if (ViewMode == ViewMode.SetDataFormat)
            {
                if (e.AddedCells != null && 0 < e.AddedCells.Count)
                {
                    index = e.AddedCells[0].Column.DisplayIndex;
                }
                else if (e.RemovedCells != null && 0 < e.RemovedCells.Count)
                {
                    index = e.RemovedCells[0].Column.DisplayIndex;
                }
                else
                {
                    return;
                }
            }
            else
            {
                index = -1;
            }

            //SelectedCellsChanged로 인한 컬럼 선택 방지
            IsEventLock = true;
            SelectColumn(index);
            IsEventLock = false;
        }

        /// <summary>
        /// Only the listed transitions do work. Delimited to SetDataFormat just shows column
        /// headers, because the split already exists. FixedWidth to SetDataFormat splits at the
        /// break lines. Leaving SetDataFormat hides the headers and clears the selection; going
        /// back to FixedWidth also collapses to one column. Base to FixedWidth proposes breaks only
        /// when none exist yet.
        /// </summary>
        public static void OnViewModeChanged(object o, DependencyPropertyChangedEventArgs e)
        {
            TextToColumnsImpl tc = o as TextToColumnsImpl;
            ViewMode oldValue = (ViewMode)e.OldValue;
            ViewMode newValue = (ViewMode)e.NewValue;
            if (oldValue == ViewMode.Base)
            {
                if (newValue == ViewMode.Delimited)
                {
                    tc.RecalcColumns();
                }
                else if (newValue == ViewMode.FixedWidth)
                {
                    if (tc.BreakLines != null && tc.BreakLines.Count == 0)
                    {
                        tc.MakeBreakLine();
                    }
                }
            }
            else if (oldValue == ViewMode.Delimited)
            {
                if (newValue == ViewMode.Base)
                {
                    tc.RecalcColumns();
                }
                else if (newValue == ViewMode.SetDataFormat)
                {
                    tc.HeadersVisibility = DataGridHeadersVisibility.All;
                }
            }
            else if (oldValue == ViewMode.FixedWidth)
            {
                if (newValue == ViewMode.SetDataFormat)
                {
                    tc.HeadersVisibility = DataGridHeadersVisibility.All;
                    tc.RecalcColumns();
                }
            }
            else if(oldValue == ViewMode.SetDataFormat)
            {
                tc.HeadersVisibility = DataGridHeadersVisibility.Row;
                tc.SelectColumn(-1);
                if(newValue == ViewMode.FixedWidth)
                {
                    tc.RecalcColumns();
                }
            }
        }

		private void partScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (ScrollChanged != null)
			{
				ScrollChanged(this, e);
			}
		}
		#endregion
		
		#region Local Methods
		/// <summary>
		/// Picks a font and its per-unit pixel width by culture. ko-KR gets its own font with 6
		/// pixels per unit. Every other culture, en-US included, gets Courier New with 7.
		/// </summary>
		private void InitFixedWidthFontInfos(string cultureName)
        {
            switch (cultureName)
            {
                case "ko-KR": // 한국어
                    FontFamily = new FontFamily("돋움체");
                    this.fixedWidth = 6;
                    break;
                case "en-US": // 영어
                    FontFamily = new FontFamily("Courier New");
                    this.fixedWidth = 7;
                    break;
				default: // 영어
					FontFamily = new FontFamily("Courier New");
					this.fixedWidth = 7;
					break;
			}
        }

        /// <summary>
        /// Slot 0 is left in place by ClearTextArr, so the first cell overwrites it and later cells
        /// are appended. isFirst is flipped through ref for the caller's next call.
        /// </summary>
        private void AddTextArr(TextInfo textInfo, string strCell, ref bool isFirst)
        {
            if (isFirst == true)
            {
                textInfo.TextArr[0] = strCell;
                isFirst = false;
            }
            else
            {
                textInfo.TextArr.Add(strCell);
            }
        }

		/// <summary>
		/// Removes entries from the end down to index 1, then puts the whole ConvertText back in
		/// slot 0. This relies on TextArr having at least one entry, which SetTextInfos guarantees.
		/// </summary>
		private void ClearTextArr(TextInfo textInfo)
		{
			for (int nLoop1 = textInfo.TextArr.Count - 1; nLoop1 > 0; nLoop1--)
			{
				textInfo.TextArr.RemoveAt(nLoop1);
			}

			textInfo.TextArr[0] = textInfo.ConvertText;
		}

		/// <summary>
		/// The binding path uses the current column count, so the n-th column added shows
		/// TextArr[n]. This only holds while columns are added in order right after Columns.Clear.
		/// </summary>
		private void AddColumn()
        {
            DataGridTextColumn column = new DataGridTextColumn();
            column.Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
            column.Header = GetDataFormatString(DataFormatType.Standard);
            column.Binding = new Binding("TextArr[" + Columns.Count + "]"); 
            column.DisplayIndex = Columns.Count;
            
            Columns.Add(column);
        }

        private void SetColumnWidthForDeli()
        {
            for (int index = 0; index < Columns.Count; index++)
            {
                Columns[index].Width = new DataGridLength(1, DataGridLengthUnitType.SizeToCells);
                Columns[index].Header = GetDataFormatString(GetDataFormatType(index));
            }
        }

		/// <summary>
		/// Every column except the last gets the exact pixel width from widthList. The last one
		/// sizes to its cells, with at least the width left over from oldTotalWidth. Example:
		/// oldTotalWidth 600 and widthList {60, 42} gives the last column MinWidth 498.
		/// </summary>
		private void SetColumnWidthForFixedWidth()
		{
			double tmpWidth = 0;
			for (int index = 0; index < Columns.Count - 1; index++)
			{
				Columns[index].MinWidth = widthList[index];
				Columns[index].Width = new DataGridLength(1, DataGridLengthUnitType.Pixel, widthList[index], 1);
				Columns[index].Header = GetDataFormatString(GetDataFormatType(index));
				tmpWidth += widthList[index];
			}

			if (oldTotalWidth - tmpWidth > 0)
            {
				Columns[Columns.Count - 1].MinWidth = (oldTotalWidth - tmpWidth);
			}

			Columns[Columns.Count - 1].Width = new DataGridLength(1, DataGridLengthUnitType.SizeToCells);
			Columns[Columns.Count - 1].Header = GetDataFormatString(GetDataFormatType(Columns.Count - 1));
		}

		/// <summary>
		/// Passing -1 only clears the selection and raises nothing. ContainerFromIndex returns null
		/// for rows that have no generated container, so only realized rows with a header get their
		/// cell selected. SelectedColumnChanged is raised under the lock so that selection changes
		/// made by subscribers are not treated as user clicks.
		/// </summary>
		private void SelectColumn(int index)
        {
            SelectedCells.Clear();
			if (index == -1)
			{
				return;
            }

            for (int nItem = 0; nItem < rows.Count; ++nItem)
            {
                DataGridRow rowContainer = ItemContainerGenerator.ContainerFromIndex(nItem) as DataGridRow;
                if (rowContainer != null && rowContainer.Header != null)
                {
                    DataGridCell cell = Talretec.Controls.Views.Util.FindChild<DataGridCellsPresenter>(rowContainer).ItemContainerGenerator.ContainerFromIndex(index) as DataGridCell;
                    if (cell != null)
                    {
                        cell.IsSelected = true;
                    }
                }
            }

            if (SelectedColumnChanged != null)
            {
                IsEventLock = true;
                SelectedColumnChanged(this, EventArgs.Empty);
                IsEventLock = false;
            }
        }

		/// <summary>
		/// Each branch clears and rebuilds Columns. Base and FixedWidth views show the whole line
		/// in a single column. The delimited and SetDataFormat branches split every row first.
		/// </summary>
		private void RecalcColumns()
        {
            if (ViewMode == ViewMode.Base)
            {
                Columns.Clear();
                AddColumn();
                foreach (TextInfo row in rows)
                {
					ClearTextArr(row);
                }

				RecalcColumnsHeaderSize();
			}
            else if (ViewMode == ViewMode.Delimited || (ViewMode == ViewMode.SetDataFormat && DataType == DataType.Delimited))
            {
                Columns.Clear();
                int maxColumnCount = 0;

				widthList.Clear();
				foreach (TextInfo row in rows)
				{
					string strConvert = row.ConvertText;
					string strOrigin = row.OriginText;
					int startIndex = 0;
					bool isFirst = true;
					ClearTextArr(row);

					int index = 0;
					double cellMinWidth = 0;
					// GetDelimiterText advances startPos through the row and hands back one cell
					// per call until the end of the text.
					while (GetDelimiterText(strConvert, strOrigin, ref startIndex, out string cellText) == true)
					{
						if (string.IsNullOrEmpty(cellText))
						{
							cellText = "";
						}

						AddTextArr(row, cellText, ref isFirst);
						// Measured with the grid's own font. Six pixels of padding are added and
						// the result is never below 20. Example: a 10-pixel text gives 20; a
						// 50-pixel text gives 56.
						FormattedText formattedText = new FormattedText(cellText, CultureInfo.CurrentCulture, FlowDirection, new Typeface(this.FontFamily, FontStyle, FontWeight, FontStretch), this.FontSize, Brushes.Black, CoordinateUtil.PixelsPerDip);
						if (formattedText.Width + 6 < 20)
                        {
							cellMinWidth = 20;
                        }
                        else
                        {
							cellMinWidth = formattedText.Width + 6;
						}

						// Keeps the widest cell seen so far for each column index. Because index
						// only grows by one per cell, the Insert in the else branch always
						// appends.
						if (widthList.Count > index)
						{
							if (widthList[index] < cellMinWidth)
                            {
								widthList.RemoveAt(index);
								widthList.Insert(index, cellMinWidth);
							}
						}
						else
                        {
							widthList.Insert(index, cellMinWidth);
                        }

						index += 1;
					}

					maxColumnCount = Math.Max(maxColumnCount, row.TextArr.Count);
				}

                // Pads shorter rows with empty strings so every TextArr has maxColumnCount entries
                // and every TextArr[i] binding resolves.
                foreach (TextInfo row in rows)
                {
					int nCount = row.TextArr.Count;
					for (; nCount < maxColumnCount; nCount++)
                    {
						row.TextArr.Add("");
					}
				}

				for (int columnsIndex = 0; columnsIndex < maxColumnCount; columnsIndex++)
                {
                    AddColumn();
                }

				SetColumnWidthForDeli();
                RecalcColumnsHeaderSize();
            }
            else if (ViewMode == ViewMode.FixedWidth)
            {
                Columns.Clear();
                AddColumn();
                foreach (TextInfo row in rows)
                {
					ClearTextArr(row);
				}

				RecalcColumnsHeaderSize();
			}
            else if (ViewMode == ViewMode.SetDataFormat && DataType == DataType.FixedWidth)
            {
                Columns.Clear();
                int maxColumnCount = 0;
                int breakPos = 0;
                int currPos = 0;

				widthList.Clear();

				// Column pixel widths come from the gaps between cumulative breaks. Example:
				// BreakLines {5, 12} with fixedWidth 7 gives 35 and 49.
				for (int breakLineIndex = 0; breakLineIndex < BreakLines.Count; breakLineIndex++)
                {
                    int nCellWidth;
                    if (breakLineIndex == 0)
                    {
						nCellWidth = BreakLines[breakLineIndex];
					}
                    else
                    {
						nCellWidth = BreakLines[breakLineIndex] - BreakLines[breakLineIndex - 1];
					}

					widthList.Add(nCellWidth * fixedWidth);
				}
				foreach (TextInfo row in rows)
                {
                    string strOrigin = row.ConvertText;
                    int textLength = strOrigin.Length;
                    int charIndex = 0;
                    int prevIndex = 0;
					bool isFirst = true;
					ClearTextArr(row);

					// For each break, prefixes are measured from the start of the line until their
					// rendered width reaches the break's pixel position. The cut falls there, and
					// the cell is the text since the previous cut. Example: if every character
					// renders 7 pixels wide, a break at 5 units (35 pixels) cuts after 5
					// characters. Lines shorter than a break yield empty cells.
					for (int breakLineIndex = 0; breakLineIndex < BreakLines.Count; breakLineIndex++)
                    {
						breakPos = BreakLines[breakLineIndex] * fixedWidth;
                        currPos = 0;
                        charIndex = 0;

						while ((currPos < breakPos) && (charIndex < textLength))
						{
							charIndex = charIndex + 1;
                            currPos = (int)new FormattedText(strOrigin.Substring(0, charIndex), CultureInfo.CurrentCulture, FlowDirection, new Typeface(this.FontFamily, FontStyle, FontWeight, FontStretch), this.FontSize, Foreground, CoordinateUtil.PixelsPerDip).WidthIncludingTrailingWhitespace;
						}

                        AddTextArr(row, strOrigin.Substring(prevIndex, (charIndex - prevIndex)), ref isFirst);
                        prevIndex = charIndex;
                    }

					// Any text past the last break becomes one more cell, so a row has either
					// BreakLines.Count or BreakLines.Count + 1 cells.
					if(textLength - prevIndex > 0)
                    {
                        AddTextArr(row, strOrigin.Substring(prevIndex, (textLength - prevIndex)), ref isFirst);
                    }
                    
                    maxColumnCount = Math.Max(maxColumnCount, row.TextArr.Count);
                }

				foreach (var row in rows)
				{
					int nCount = row.TextArr.Count;
					for (; nCount < maxColumnCount; nCount++)
					{
						row.TextArr.Add("");
					}
				}

				for (int columnIndex = 0; columnIndex < maxColumnCount; columnIndex++)
                {
                    AddColumn();
                }

				SetColumnWidthForFixedWidth();
			}
        }

        /// <summary>
        /// DelimiterType is tested with HasFlag, so several delimiters can be active at once. A
        /// character matches if it equals the character of any enabled flag. While DelimiterEtc is
        /// null, the Etc flag matches nothing.
        /// </summary>
        private bool IsDelimiter(char ch)
        {
            if (!DelimiterType.HasFlag(DelimiterType.Tab) || ch != delimiterTab)
            {
                if (!DelimiterType.HasFlag(DelimiterType.Semicolon) || ch != delimiterSemicolon)
                {
                    if (!DelimiterType.HasFlag(DelimiterType.Comma) || ch != delimiterComma)
                    {
                        if (!DelimiterType.HasFlag(DelimiterType.Space) || ch != delimiterSpace)
                        {
                            if (!DelimiterType.HasFlag(DelimiterType.Etc) || ch != DelimiterEtc)
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Scans originText but copies characters from convertText at the same index, so
        /// convertText must be at least as long as the scanned part. It returns false at the end of
        /// the text or at a '\0', and true for each cell; an empty cell comes back as null. A quote
        /// at the start of a cell turns off delimiters until the matching quote, and a doubled
        /// quote inside yields one quote. Example with a comma: a,"b,c",,d gives a, b,c, empty, d;
        /// with IsReDelimiterToOne it gives a, b,c, d. A trailing delimiter produces no empty last
        /// cell.
        /// </summary>
        private bool GetDelimiterText(string convertText, string originText, ref int startPos, out string strCell)
        {
            strCell = null;

            if (startPos >= originText.Length || originText[startPos] == '\0')
            {
                return false;
            }

            bool isBunched = false;
            if (BunchType != BunchType.None && originText[startPos] == bunch[(int)BunchType])
            {
                isBunched = true;
                ++startPos;
            }

            while (startPos < originText.Length && originText[startPos] != '\0')
            {
                if (isBunched == true)
                {
                    if (originText[startPos] == bunch[(int)BunchType])
                    {
                        // Doubled quote: the first is skipped and the second falls through to be
                        // copied as text.
                        if (startPos + 1 < originText.Length && originText[startPos + 1] == bunch[(int)BunchType])
                        {
                            ++startPos;
                        }
                        else
                        {
                            isBunched = false;
                            ++startPos;
                            continue;
                        }
                    }
                }
                else
                {
                    if (IsDelimiter(originText[startPos]) == true)
                    {
                        ++startPos;
                        // Swallows a run of consecutive delimiters so that together they close
                        // only one cell.
                        if (IsReDelimiterToOne)
                        {
                            while (startPos < originText.Length)
                            {
                                if (originText[startPos] == '\0' || IsDelimiter(originText[startPos]) == false)
                                {
                                    break;
                                }

                                ++startPos;
                            }
                        }
                        break;
                    }
                }

                strCell += convertText[startPos++].ToString();
            }

            return true;
        }

        /// <summary>
        /// Outside Delimited view the new settings are only stored; they take effect at the next
        /// RecalcColumns.
        /// </summary>
        private void ChangeDelimiter()
        {
            if (ViewMode != ViewMode.Delimited)
                return;

            // 각각의 텍스트를 구분할 때 토큰을 인식하기위한 작업
            RecalcColumns();
        }
        
		/// <summary>
		/// Proposes break positions, in half-width units, where every row has a space. Each row's
		/// width is accumulated at 1 unit per half-width character and 2 otherwise. A space ending
		/// at position p adds a break at p: always for the first row, and for later rows only
		/// beyond the last break. Any other character ending at p removes a break equal to p, along
		/// with the break at p-1 when that character is 2 units wide. Example: rows "ab cd" and
		/// "abc d" give {3}, then 'c' removes 3, then the space adds 4, ending as {4}.
		/// </summary>
		private void MakeBreakLine()
		{
			int nCellWidth = 0;
			int nLoop1 = 0;
			int nWidth = 0;
			int oldCellWidth = 0;
			int prevBreakLine = 0;
			int nTmpWidth;
			int nTotalWidth = 0;
			int nMaxTextLength = 0;
			string sTextLine;

			for (nLoop1 = 0; nLoop1 < rows.Count; nLoop1++)
			{
				sTextLine = rows[nLoop1].ConvertText;
				nMaxTextLength = sTextLine.Length;
				nCellWidth = 0;
				nTotalWidth = 0;
				for (; nCellWidth < nMaxTextLength; nCellWidth++)
				{
					if (IsHalfWidth(sTextLine[nCellWidth]) == true)
						nTmpWidth = 1;
					else
						nTmpWidth = 2;

					nTotalWidth += nTmpWidth;
					if (sTextLine[nCellWidth] == ' ')
					{
						if (nLoop1 == 0)
							BreakLines.Add(nTotalWidth);
						else
						{
							if (BreakLines.Count == 0)
							{
								BreakLines.Add(nTotalWidth);
							}
							else
							{
								if (BreakLines.Count > 0 && BreakLines[BreakLines.Count - 1] < nTotalWidth)
									BreakLines.Add(nTotalWidth);
							}
						}
					}
					else
					{
						oldCellWidth = 0;
						// The search stops once it passes a break larger than p, because breaks
						// are kept in ascending order.
						for (nWidth = 0; nWidth < BreakLines.Count && oldCellWidth <= nTotalWidth; nWidth++)
						{
							oldCellWidth = BreakLines[nWidth];
							if (nTotalWidth == oldCellWidth)
							{
								BreakLines.RemoveAt(nWidth);
								if (nWidth > 0 && nTmpWidth == 2 && BreakLines[nWidth - 1] == oldCellWidth - 1)
									BreakLines.RemoveAt(nWidth - 1);
								break;
							}
						}
					}
				}
			}

			// Walks the list from the end and removes any break that sits exactly one unit after
			// its predecessor. The first comparison is against 0, so it never matches.
			nWidth = BreakLines.Count;
			for (; nWidth > 0; nWidth--)
			{
				oldCellWidth = BreakLines[nWidth - 1];
				if (oldCellWidth == (prevBreakLine - 1))
					BreakLines.RemoveAt(nWidth);

				prevBreakLine = oldCellWidth;
			}
		}

		/// <summary>
		/// Characters in the listed ranges count as one unit for MakeBreakLine; all others count as
		/// two.
		/// </summary>
		private bool IsHalfWidth(char ch)
        {
            // '0' ~ '9'
            // ' ' ~ '~'
            // 8361 : ₩, 8216 : ‘, 8217 : ’, 8220 : “, 8221 : ”, 43092, 43093, 65377 ~ 65380, 160 ~ 255, 65512 ~ 65518
            if ((48 <= ch && 57 >= ch) || (32 <= ch && 126 >= ch) || 8361 == ch || 8216 == ch || 8217 == ch || 8220 == ch || 8221 == ch || 43092 == ch || 43093 == ch
                || (65377 <= ch && 65380 >= ch) || (160 <= ch && 255 >= ch) || (65512 <= ch && 65518 >= ch))
            {
                return true;
            }

            // 65381 ~ 65439
            if (65381 <= ch && 65439 >= ch)
            {
                return true;
            }

            // 65440 ~ 65500
            if (65440 <= ch && 65500 >= ch)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the localized header label for a format. A value without a case yields null.
        /// </summary>
        private string GetDataFormatString(DataFormatType dataFormatType)
        {
            string strResult = null;

            switch (dataFormatType)
            {
                case DataFormatType.Standard:
                    strResult = Engine.StringManager.GetString("IDS_General", ContainerType.HCell, false);
                    break;
                case DataFormatType.String:
                    strResult = Engine.StringManager.GetString("IDS_StringFunctionList", ContainerType.HCell, false);
                    break;
                case DataFormatType.Date:
                    strResult = Engine.StringManager.GetString("IDS_Date", ContainerType.HCell, false);
                    break;
                case DataFormatType.Except:
                    strResult = Engine.StringManager.GetString("IDS_IncludeNone", ContainerType.HCell, false);
                    break;
            }

            return strResult;
        }
		#endregion

		#region Public Method
		/// <summary>
		/// Pads columnTypes with Standard up to index before storing. Example: a count of 1 and
		/// index 3 adds entries 1 through 3. Columns[index] must already exist.
		/// </summary>
		public void SetDataFormatType(int index, DataFormatType dataFormatType)
        {
            for (int nLoop1 = columnTypes.Count; nLoop1 <= index; nLoop1++)
            {
				columnTypes.Add(DataFormatType.Standard);
			}

            columnTypes[index] = dataFormatType;
            Columns[index].Header = GetDataFormatString(dataFormatType);
        }

        /// <summary>
        /// Reading grows columnTypes in the same way, so any non-negative index returns a value,
        /// Standard if it was never set.
        /// </summary>
        public DataFormatType GetDataFormatType(int index)
        {
			for (int nLoop1 = columnTypes.Count; nLoop1 <= index; nLoop1++)
			{
				columnTypes.Add(DataFormatType.Standard);
			}

			return columnTypes[index];
        }

        public int GetBreakLinePos(int index)
        {
            // An index past the end, or an empty list, yields 0 instead of throwing.
            if (BreakLines.Count < 1 || BreakLines.Count - 1 < index)
                return 0;

            return BreakLines[index];
        }

        /// <summary>
        /// ViewMode is reset to Base before the delimiter setters, so their ChangeDelimiter calls
        /// do not re-split the rows.
        /// </summary>
        public void InitTextToColumns()
        {
            ViewMode = ViewMode.Base;
            DataType = DataType.Delimited;
            DelimiterType = DelimiterType.Tab;
            DelimiterEtc = null;
            IsReDelimiterToOne = false;
            BunchType = BunchType.DoubleQuote;
        }

        /// <summary>
        /// rows is created and bound only once; later calls refill the same collection. Each
        /// TextArr is reset to the single ConvertText entry that ClearTextArr and AddTextArr rely
        /// on. The lock keeps selection handlers from reacting to collection changes. BreakLines
        /// and columnTypes are left as they are.
        /// </summary>
        public void SetTextInfos(List<TextInfo> textInfos)
        {
            if (rows == null)
            {
                rows = new ObservableCollection<TextInfo>();
                this.ItemsSource = rows;
            }

            IsEventLock = true;
            rows.Clear();
            IsEventLock = false;

            foreach (TextInfo textInfo in textInfos)
            {
				textInfo.TextArr.Clear();
				textInfo.TextArr.Add(textInfo.ConvertText);
				IsEventLock = true;
                rows.Add(textInfo);
				IsEventLock = false;
			}

            RecalcColumns();
        }
		
		/// <summary>
		/// Returns the display index of the first selected cell, or -1 when nothing is selected.
		/// </summary>
		public int GetSelectedColumnIndex()
        {
            if (this.SelectedCells == null || 0 == this.SelectedCells.Count)
            {
                return -1;
            }

            return this.SelectedCells[0].Column.DisplayIndex;
        }
		#endregion
	}
}
