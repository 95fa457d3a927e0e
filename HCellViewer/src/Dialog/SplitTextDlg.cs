/*
 * Runs a three-step wizard that splits the text in one column of cells into several columns and
 * previews a few rows at a time. OnInitDialog reads the row range and column from the parameter
 * set, wires the option widgets to the TextToColumns preview, and fills the preview from a cell
 * scan. The Previous and Next buttons move between levels One and Three, and UpdateWizard changes
 * the tab page, caption and preview mode for each level. OnOK writes the column count, the
 * per-column formats, the split mode and either the delimiter options or the break positions back
 * into the set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using HclAppModule;
using HclEngineWrapper;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hcl.Widgets;
using DataType = Hcl.Widgets.DataType;


namespace Hcl.Dialog
{

    /// <summary>
    /// Parameter-set dialog built from hcell_split_text_dlg.xml. The preview widget holds every
    /// split setting until OnOK copies them into Set.
    /// </summary>
    public class SplitTextDlg : HclParameterSetDlg
    {

        /// <param name="engine">Talretec.Controls.Engine</param>
        public SplitTextDlg(Engine engine)
            : base(engine, "hcell_split_text_dlg.xml")
        {
        }

        public enum SetId
        {
            Main = 0,
        }

        public enum ItemId
        {
            None = -1,
        }

        /// <summary>
        /// Start and One share the value 1, and Three and Finish share 3, so levels run from 1 to 3
        /// and a case for Start also handles One.
        /// </summary>
        public enum WizardLevel
        {
            None = 0,
            Start = 1,
            One = 1,
            Two = 2,
            Three = 3,
            Finish = 3,
        }

        /// <summary>
        /// Row range and column are 1-based as read from Set, and UpdateTextToColumns converts them
        /// to 0-based for the scan.
        /// </summary>
        int startRealRow;
        int endRealRow;
        int realColPos;
        /// <summary>
        /// Current wizard step, kept between One and Three by the Previous and Next handlers.
        /// </summary>
        WizardLevel curLevel;
        /// <summary>
        /// Number of rows the preview shows at once; a shorter scan is padded up to this count.
        /// </summary>
        int viewItemCount = 4;

        TabPanel tabPanel;

        TextToColumns textToColumnsWidget;

        DialogButton previousWidget;
        DialogButton nextWidget;

        /// <summary>
        /// Created in OnInitDialog from the document proxy and released in Dispose. While it is
        /// null, UpdateTextToColumns leaves the preview unfilled.
        /// </summary>
        CellScanManagerProxy cellScan;

        Radio asDelimeterWidget;
        Radio asWidthWidget;
        Check othersWidget;
        Edit othersTextWidget;
        Combo textBindingSignWidget;
        ITalretecSelectEditable formatTypeWidget;

        /// <summary>
        /// Text of the padding rows added after a short scan.
        /// </summary>
        readonly string dummy = "";

        /// <summary>
        /// Set by UpdateWizard so that the next tab page Loaded event moves focus to the default
        /// control once.
        /// </summary>
        bool tabPanelFocus;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        bool disposed = false;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Widget references are dropped only on an explicit dispose, while the scanner below
            // is released on both paths.
            if (disposing)
            {
                asDelimeterWidget = null;
                asWidthWidget = null;
                othersWidget = null;
                othersTextWidget = null;
                textBindingSignWidget = null;
                formatTypeWidget = null;
                tabPanel = null;
                textToColumnsWidget = null;
                previousWidget = null;
                nextWidget = null;
            }

            if (cellScan != null)
            {
                cellScan.Dispose();
                cellScan = null;
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        ///     대화상자를 메모리에 생성하며 대화상자의 Action을 초기화 하며 일어난다.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Without a parameter set, no widget is wired, no value is read and nothing is
            // scanned.
            if (Set == null)
                return;

            // These three values decide which rows and which column the preview scans.
            startRealRow = Set.GetUInt(0x0000400E);
            endRealRow = Set.GetUInt(0x0000400F);
            realColPos = Set.GetUInt(0x0000400D);

            tabPanel = this.Find("IDC_TabPanel", true) as TabPanel;

            // Text File Name
            var textFileNameWidget = this.Find("IDC_Label_TextFileName", true) as Label;
            // The label stays hidden unless the set holds a non-blank path. Only the part after
            // the last backslash is appended, so dir\a.txt adds a.txt, and a path with no
            // backslash is appended whole.
            if (textFileNameWidget != null)
            {
                textFileNameWidget.Visibility = AttrType.Visibility.Hide;
                if (Set.ItemExist(0x00004010))
                {
                    var path = Set.GetString(0x00004010);
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        textFileNameWidget.Caption += path.Substring(path.LastIndexOf('\\') + 1);
                        textFileNameWidget.Visibility = AttrType.Visibility.Show;
                    }
                }
            }

            asDelimeterWidget = this.Find("IDC_DataTypeDelimeter", true) as Radio;
            if (asDelimeterWidget != null)
                asDelimeterWidget.Commanding += SplitTextDlg_AsDelimeterWidget_Commanding;

            asWidthWidget = this.Find("IDC_DataTypeWidth", true) as Radio;
            if (asWidthWidget != null)
                asWidthWidget.Commanding += SplitTextDlg_AsWidthWidget_Commanding;

            var tab = this.Find("IDC_Tab", true) as Check;
            if (tab != null)
            {
                // Checked as a default here, then replaced below by the preview's own Tab flag.
                tab.IsChecked = true;
                tab.Commanding += tabCheck_Commanding;
            }


            var semicolon = this.Find("IDC_Semicolon", true) as Check;
            if (semicolon != null)
                semicolon.Commanding += semicolonCheck_Commanding;

            var comma = this.Find("IDC_Comma", true) as Check;
            if (comma != null)
                comma.Commanding += commaCheck_Commanding;

            var space = this.Find("IDC_Space", true) as Check;
            if (space != null)
                space.Commanding += spaceCheck_Commanding;

            othersWidget = this.Find("IDC_Others", true) as Check;
            if (othersWidget != null)
                othersWidget.Commanding += SplitTextDlg_OthersWidget_Commanding;

            othersTextWidget = this.Find("IDC_OthersText", true) as Edit;
            if (othersTextWidget != null)
            {
                // The custom delimiter box holds one character, which SetOthersText takes as the
                // delimiter.
                othersTextWidget.MaxLength = 1;
                othersTextWidget.Commanding += SplitTextDlg_OthersTextWidget_Commanding;
                othersTextWidget.TextChanged += SplitTextDlg_OthersTextWidget_TextChanged;
            }

            var reDelimeterToOneWidget = this.Find("IDC_ReDelimeterToOne", true) as Check;
            if (reDelimeterToOneWidget != null)
                reDelimeterToOneWidget.Commanding += reDelimeterCheck_Commanding;

            textBindingSignWidget = this.Find("IDC_Combo_TextBindingSign", true) as Combo;
            if (textBindingSignWidget != null)
                textBindingSignWidget.Commanding += SplitTextDlg_TextBindingSignWidget_Commanding;

            // Fixed width message
            var l1 = this.Find("IDC_Label_FixedWidthMsg2", true) as Label;
            var l2 = this.Find("IDC_Label_FixedWidthMsg3", true) as Label;
            var l3 = this.Find("IDC_Label_FixedWidthMsg4", true) as Label;
            // Joins the second, third and fourth fixed-width message captions into the first label
            // as three lines, and collapses the other two labels.
            l1.Caption = string.Format("{0:s}\n{1:s}\n{2:s}", l1.Caption, l2.Caption, l3.Caption);
            l2.Visibility = AttrType.Visibility.Collapse;
            l3.Visibility = AttrType.Visibility.Collapse;

            // The format radio group's indexes 0 to 3 map to the four data format types in the
            // handler below.
            formatTypeWidget = Find("IDC_Radio_General", true) as ITalretecSelectEditable;
            if (formatTypeWidget != null)
                formatTypeWidget.Commanding += SplitTextDlg_FormatTypeWidget_Commanding;

            textToColumnsWidget = this.Find("IDC_TextToColumns", true) as TextToColumns;
            if (textToColumnsWidget != null)
                textToColumnsWidget.SelectedColumnChanged += SplitTextDlg_TextToColumnsWidget_SelectedColumnChanged;

            // Previous button
            previousWidget = Find("IDC_Prev", true) as DialogButton;
            if (previousWidget != null)
                previousWidget.Commanding += SplitTextDlg_PreviousWidget_Commanding;

            // Next button
            nextWidget = Find("IDC_Next", true) as DialogButton;
            if (nextWidget != null)
                nextWidget.Commanding += SplitTextDlg_NextWidget_Commanding;

            // Tab
            if (textToColumnsWidget != null && tab != null)
                tab.IsChecked = Convert.ToBoolean(textToColumnsWidget.DelimiterType & DelimiterType.Tab);

            // InitTextBindingSign must run before InitTextToColumns, which reads the combo's
            // selection. The scanner must also exist before the first preview fill.
            InitTextBindingSign();
            cellScan = new CellScanManagerProxy(Marker.GetDocProxy());
            InitTextToColumns();

            // Hooks the Loaded event of every tab page, so the focus request made by UpdateWizard
            // is served when the newly selected page loads.
            for (int i = 0; i < tabPanel.Children.Count; i++)
                tabPanel.Children[i].GetNativeImpl().Loaded += SplitTextDlg_Loaded;

            // The wizard opens at the first level, which also disables Previous.
            curLevel = WizardLevel.Start;
            UpdateWizard(curLevel);
        }

        /// <summary>
        /// Moves focus only after a level change, then clears the request so that later loads leave
        /// focus alone.
        /// </summary>
        void SplitTextDlg_Loaded(object sender, RoutedEventArgs e)
        {
            if (tabPanelFocus)
            {
                SetDefaultFocus();
                tabPanelFocus = false;
            }
        }

        /// <summary>
        /// The two radio handlers switch the preview between delimited and fixed-width splitting,
        /// and UpdateWizard reads this mode to pick the page at level Two.
        /// </summary>
        void SplitTextDlg_AsDelimeterWidget_Commanding(object sender, EventArgs e)
        {
            if (textToColumnsWidget == null)
                return;

            textToColumnsWidget.DataType = DataType.Delimited;
        }

        void SplitTextDlg_AsWidthWidget_Commanding(object sender, EventArgs e)
        {
            if (textToColumnsWidget == null)
                return;

            textToColumnsWidget.DataType = DataType.FixedWidth;
        }

        /// <summary>
        /// Checking adds the Tab flag with OR. Unchecking applies XOR, which removes the flag when
        /// it is set. The semicolon, comma and space handlers below follow the same pattern.
        /// </summary>
        void tabCheck_Commanding(object sender, EventArgs e)
        {
            if ((sender as Check).IsChecked == true)
                textToColumnsWidget.DelimiterType |= DelimiterType.Tab;

            else
                textToColumnsWidget.DelimiterType ^= DelimiterType.Tab;
        }

        void semicolonCheck_Commanding(object sender, EventArgs e)
        {
            if ((sender as Check).IsChecked == true)
                textToColumnsWidget.DelimiterType |= DelimiterType.Semicolon;

            else
                textToColumnsWidget.DelimiterType ^= DelimiterType.Semicolon;
        }

        void commaCheck_Commanding(object sender, EventArgs e)
        {
            if ((sender as Check).IsChecked == true)
                textToColumnsWidget.DelimiterType |= DelimiterType.Comma;

            else
                textToColumnsWidget.DelimiterType ^= DelimiterType.Comma;
        }

        void spaceCheck_Commanding(object sender, EventArgs e)
        {
            if ((sender as Check).IsChecked == true)
                textToColumnsWidget.DelimiterType |= DelimiterType.Space;

            else
                textToColumnsWidget.DelimiterType ^= DelimiterType.Space;
        }

        /// <summary>
        /// Passes the Others checkbox state to SetOthers, which also sets or clears the custom
        /// delimiter character.
        /// </summary>
        void SplitTextDlg_OthersWidget_Commanding(object sender, EventArgs e)
        {
            if (othersWidget == null)
                return;

            SetOthers(othersWidget.IsChecked == true);
        }

        void SplitTextDlg_OthersTextWidget_Commanding(object sender, EventArgs e)
        {
            if (othersTextWidget == null)
                return;

            SetOthersText(othersTextWidget.Text);
        }

        void SplitTextDlg_OthersTextWidget_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (othersWidget == null || othersTextWidget == null)
                return;

            // When a second character appears, one is dropped. If the selection equals the first
            // character, the second one is kept, otherwise the first one is kept. For example,
            // "ab" with "a" selected becomes "b", and the caret goes after the remaining
            // character.
            if ((sender as Edit).Text.Length == 2)
            {
                if ((sender as Edit).SelectedText == (sender as Edit).Text.Substring(0, 1))
                    (sender as Edit).Text = (sender as Edit).Text.Substring(1, 1);

                else
                    (sender as Edit).Text = (sender as Edit).Text.Substring(0, 1);

                (sender as Edit).CaretIndex = 1;
            }

            // Any edit checks Others, even one that empties the box; SetOthers then clears the
            // character because the text is empty.
            othersWidget.IsChecked = true;
            SetOthers(true);
        }

        void reDelimeterCheck_Commanding(object sender, EventArgs e)
        {
            if ((sender as Check).IsChecked == true)
                textToColumnsWidget.IsReDelimiterToOne = true;

            else
                textToColumnsWidget.IsReDelimiterToOne = false;
        }

        void SplitTextDlg_TextBindingSignWidget_Commanding(object sender, EventArgs e)
        {
            if (textToColumnsWidget == null)
                return;

            var widget = sender as ITalretecSelectable;
            if (widget == null)
                return;

            // The combo index is cast directly to BunchType, so the item order set in
            // InitTextBindingSign must match the enum order.
            textToColumnsWidget.BunchType = (BunchType)widget.SelectedIndex;
        }

        void SplitTextDlg_FormatTypeWidget_Commanding(object sender, EventArgs e)
        {
            if (textToColumnsWidget == null)
                return;

            var widget = sender as ITalretecSelectable;
            if (widget == null)
                return;

            DataFormatType type = DataFormatType.Standard;

            // Indexes 0 to 3 map to Standard, String, Date and Except, and any other index returns
            // without changing the column's format.
            switch (widget.SelectedIndex)
            {
                case 0:
                    type = DataFormatType.Standard;
                    break;

                case 1:
                    type = DataFormatType.String;
                    break;

                case 2:
                    type = DataFormatType.Date;
                    break;

                case 3:
                    type = DataFormatType.Except;
                    break;

                default:
                    return;
            }

            textToColumnsWidget.SetDataFormatType(type);
        }

        /// <summary>
        /// Reverses the format handler's mapping so the radio group shows the format of the newly
        /// selected column. An unknown type leaves the selection unchanged.
        /// </summary>
        void SplitTextDlg_TextToColumnsWidget_SelectedColumnChanged(object sender, EventArgs e)
        {
            if (textToColumnsWidget == null || formatTypeWidget == null)
                return;

            switch (textToColumnsWidget.GetDataFormatType())
            {
                case DataFormatType.Standard:
                    formatTypeWidget.SelectedIndex = 0;
                    break;

                case DataFormatType.String:
                    formatTypeWidget.SelectedIndex = 1;
                    break;

                case DataFormatType.Date:
                    formatTypeWidget.SelectedIndex = 2;
                    break;

                case DataFormatType.Except:
                    formatTypeWidget.SelectedIndex = 3;
                    break;

                default:
                    return;
            }
        }

        void SplitTextDlg_PreviousWidget_Commanding(object sender, EventArgs e)
        {
            // Level One is the lower bound, so Previous does nothing there.
            if (curLevel <= WizardLevel.One)
                return;

            curLevel--;
            UpdateWizard(curLevel);
        }

        void SplitTextDlg_NextWidget_Commanding(object sender, EventArgs e)
        {
            // Level Three is the upper bound, so Next does nothing there.
            if (WizardLevel.Three <= curLevel)
                return;

            curLevel++;
            UpdateWizard(curLevel);
        }

        protected override void OnOK()
        {
            // Without the set or the preview, nothing is written and base.OnOK is not called.
            if (Set == null || textToColumnsWidget == null)
                return;

            // When OK is pressed at level Two, the preview is first switched to the data-format
            // view used by level Three, and then the column count and formats are read.
            if (curLevel == WizardLevel.Two)
                textToColumnsWidget.ViewMode = ViewMode.SetDataFormat;

            Set.SetUInt(0x00004002, 9, textToColumnsWidget.ColumnsCount);
            // The per-column format array is resized to the column count and then filled with each
            // column's DataFormatType as an integer.
            var columnDataTypeArray = Set.GetItemArray(0x00004005);
            columnDataTypeArray.SetCount(textToColumnsWidget.ColumnsCount);
            for (int i = 0, n = columnDataTypeArray.GetCount(); i < n; i++)
                columnDataTypeArray.SetUInt(i, 9, (int)textToColumnsWidget.GetDataFormatType(i));

            Set.SetUInt(0x00004003, 9, (int)textToColumnsWidget.DataType);

            // Only the options of the active split mode are written. The custom delimiter is
            // written only when a character is set, and the boolean is stored as 0 or 1.
            if (textToColumnsWidget.DataType == DataType.Delimited)
            {
                Set.SetUInt(0x00004006, 9, (int)textToColumnsWidget.DelimiterType);
                if (textToColumnsWidget.DelimiterEtc.HasValue)
                    Set.SetString(0x00004007, textToColumnsWidget.DelimiterEtc.ToString());
                Set.SetUInt(0x00004008, 9, Convert.ToInt32(textToColumnsWidget.IsReDelimiterToOne));
                Set.SetUInt(0x00004009, 9, Convert.ToInt32((int)textToColumnsWidget.BunchType));
            }

            else
            {
                var breakLinePositionArray = Set.GetItemArray(0x00004004);
                // Fixed width needs one break fewer than there are columns, so 3 columns are split
                // at 2 positions.
                breakLinePositionArray.SetCount(textToColumnsWidget.ColumnsCount - 1);
                for (int i = 0, n = breakLinePositionArray.GetCount(); i < n; i++)
                    breakLinePositionArray.SetUInt(i, 9, textToColumnsWidget.GetBreakLinePos(i));
            }

            base.OnOK();
        }

        /// <summary>
        /// The item order double quote, single quote, none gives indexes 0, 1 and 2, which the
        /// handlers cast to BunchType. The saved selection is read from the same item that OnOK
        /// writes BunchType to.
        /// </summary>
        void InitTextBindingSign()
        {
            if (textBindingSignWidget == null)
                return;

            textBindingSignWidget.Add(new Data("\""));
            textBindingSignWidget.Add(new Data("'"));
            textBindingSignWidget.Add(new Data(Engine.StringManager.GetString("IDS_None")));

            if (Set != null)
                textBindingSignWidget.SelectedIndex = Set.GetUInt(0x00004009);
        }

        /// <summary>
        /// Prepares the preview for the full row range, hooks scrolling, applies the current
        /// binding sign and fills the first page with scroll offset 0.
        /// </summary>
        void InitTextToColumns()
        {
            if (textToColumnsWidget == null)
                return;

            textToColumnsWidget.InitTextToColumns(startRealRow, endRealRow);
            textToColumnsWidget.VScrollChanged += textToColumnsWidget_VScrollChanged;

            if (textBindingSignWidget != null && 0 <= textBindingSignWidget.SelectedIndex)
                textToColumnsWidget.BunchType = (BunchType)textBindingSignWidget.SelectedIndex;

            UpdateTextToColumns(textToColumnsWidget, cellScan, startRealRow, endRealRow, realColPos, viewItemCount, 0);
        }

        void textToColumnsWidget_VScrollChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<double> e)
        {
            // Scrolling refills the preview from the new position, which is truncated to a whole
            // row offset.
            UpdateTextToColumns(textToColumnsWidget, cellScan, startRealRow, endRealRow, realColPos, viewItemCount, (int)e.NewValue);
        }

        void UpdateWizard(WizardLevel level)
        {
            switch (level)
            {
                // Start has the same value as One. The split-mode radio follows the preview's
                // current type and Previous is disabled; Next is left as it was.
                case WizardLevel.Start:
                    // Caption
                    Caption = Engine.StringManager.GetString("IDS_TextManager1");

                    // TabPanel
                    tabPanel.SelectChildPanel(0);

                    // check first radio button in TabPanel 1 
                    if (textToColumnsWidget.DataType == DataType.Delimited)
                        asDelimeterWidget.IsChecked = true;

                    else if (textToColumnsWidget.DataType == DataType.FixedWidth)
                        asWidthWidget.IsChecked = true;

                    // TextToColumns
                    textToColumnsWidget.ViewMode = ViewMode.Base;

                    // Previous button
                    previousWidget.IsEnabled = false;
                    break;
                // Level Two shows page 1 for delimited or page 2 for fixed width, sets the
                // matching preview mode and enables both buttons.
                case WizardLevel.Two:
                    // Caption
                    Caption = Engine.StringManager.GetString("IDS_TextManager2");

                    // TabPanel and TextToColumns
                    if (textToColumnsWidget.DataType == DataType.Delimited)
                    {
                        tabPanel.SelectChildPanel(1);
                        textToColumnsWidget.ViewMode = ViewMode.Delimited;
                    }

                    else if (textToColumnsWidget.DataType == DataType.FixedWidth)
                    {
                        tabPanel.SelectChildPanel(2);
                        textToColumnsWidget.ViewMode = ViewMode.FixedWidth;
                    }

                    previousWidget.IsEnabled = true;
                    nextWidget.IsEnabled = true;
                    break;
                // Level Three shows page 3 in data-format mode and disables Next.
                case WizardLevel.Three:
                    // Caption
                    Caption = Engine.StringManager.GetString("IDS_TextManager3");

                    // TabPanle and TextToColumns
                    tabPanel.SelectChildPanel(3);
                    textToColumnsWidget.ViewMode = ViewMode.SetDataFormat;

                    // Next button
                    nextWidget.IsEnabled = false;
                    break;
            }

            // Every level change asks for focus on the next tab page load.
            tabPanelFocus = true;
        }

        /// <summary>
        /// Scans one page of cells and gives the preview one TextInfo per shown row.
        /// </summary>
        void UpdateTextToColumns(TextToColumns widget, CellScanManagerProxy cellScanManager, int startRow, int endRow, int column, int viewRowCount, int scrollOffset)
        {
            if (widget == null || cellScanManager == null)
                return;

            var viewRowValue = scrollOffset;

            // Example: startRow 5, scroll 2 and viewRowCount 4 give rows 7 to 10. With endRow 9
            // the end is clamped to 9, and Scan receives the 0-based rows 6 to 8.
            var scanStartRow = startRow + viewRowValue;
            var scanEndRow = scanStartRow + (viewRowCount - 1);
            if (endRow < scanEndRow)
                scanEndRow = endRow;

            // column-- : from [1-indexed] to [0-indexed]
            var scanResult = cellScanManager.Scan(scanStartRow - 1, scanEndRow - 1, column - 1, Convert.ToInt32(CellScanFlag.Num | CellScanFlag.Text | CellScanFlag.Normalized));
            // A negative scan result leaves the preview as it was.
            if (scanResult < 0)
                return;

            var infos = new List<TextInfo>();

            string text = null;
            string textOfShowingAlw = null;
            for (int i = 0, n = scanResult; i < n; i++)
            {
                text = cellScan.GetScanText(i);
                // Tabs and line breaks are replaced by visible marks in the shown text, while the
                // raw text is kept as well. A null text gives a null display string.
                if (text != null)
                    textOfShowingAlw = text.Replace('\t', '◦').Replace('\n', '◙');

                // Each entry carries its 1-based row number, so the example above yields rows 7, 8
                // and 9.
                infos.Add(new Widgets.TextInfo(startRow + viewRowValue + i, textOfShowingAlw, text));

                // Reset so that a null text on the next row does not reuse the previous row's
                // display string.
                text = null;
                textOfShowingAlw = null;
            }

            // Add dummy TextInfo as scanResult < viewRowCount
            if (scanResult < viewRowCount)
            {
                // Padding keeps the preview at viewRowCount entries. With 3 scanned rows out of 4,
                // one entry with row -1 and empty text is added.
                for (int i = 0, n = viewRowCount - scanResult; i < n; i++)
                    infos.Add(new Widgets.TextInfo(-1, dummy, dummy));
            }

            widget.SetTextInfos(infos);
        }

        void SetOthers(bool check)
        {
            if (textToColumnsWidget == null)
                return;

            // Checking adds the Etc flag and uses the box's text as the delimiter. Unchecking
            // applies XOR to the flag and passes null, which clears the character.
            if (check)
                textToColumnsWidget.DelimiterType |= DelimiterType.Etc;
            else
                textToColumnsWidget.DelimiterType ^= DelimiterType.Etc;

            if (othersTextWidget == null)
                return;

            SetOthersText(check ? othersTextWidget.Text : null);
        }

        void SetOthersText(string text)
        {
            // Null or empty text clears the custom delimiter. Otherwise only the first character
            // is used, so "ab" would give 'a'.
            if (text == null || text == "")
            {
                textToColumnsWidget.DelimiterEtc = null;
                return;
            }

            textToColumnsWidget.DelimiterEtc = text[0];
        }
    }
}
