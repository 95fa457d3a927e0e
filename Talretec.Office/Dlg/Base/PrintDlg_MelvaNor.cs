/*
 * Moves values between a parameter set and the controls of the base print dialog. OnLoadSet fills
 * the document name, printer name, print-to-PDF check, pages text and range from the set.
 * OnSaveSet writes them back and then raises CommitPrinterInfo. The overrides OnCheckPrintRange,
 * OnPrinterProperty and OnPrinterChanged each pack what the set or the printer list knows into
 * event args and let a handler decide. The Set and the two looked-up controls are the shared
 * state, and each step handles either one being absent.
 */
using System;
using BriraTor;
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Print dialog of the presentation viewer. The app follows the chosen printer
    /// (ExecutePrinterList), shows its settings (ExecuteSetting), checks the pages text
    /// (CheckPrintRange) and takes the copies on OK (CommitPrinterInfo); the set carries the
    /// printer, the range and the print-to-PDF choice (IDC_PrintToPDF).
    /// </summary>
    public class PrintDlg_MelvaNor : PrintDlgBase
    {
        /// <summary>
        /// Where the dialog was opened from.
        /// </summary>
        public enum PrintDlgStatus
        {
            Normal = 0,
            OnlineView = 1
        }

        /// <summary>
        /// Item ids of the dialog set. The range flags are 0 or 1; FirstPage and LastPage bound
        /// the page numbers the pages text may use.
        /// </summary>
        public enum ItemId
        {
            PrintAll = 1,
            PrintCurrent = 2,
            PageRange = 3,
            PrintSelection = 5,
            DocumentName = 38,
            PrinterName = 39,
            PrintToPdf = 40,
            FirstPage = 41,
            LastPage = 42
        }

        public delegate void PrinterPropertyDlgEventHandler(object sender, PrinterPropertyDlgArgs e);

        public delegate void ChangePrintListEventHandler(object sender, ChangePrintListEventArgs e);

        public delegate void CheckPrintRangeEventHandler(object sender, CheckPrintRangeEventArgs e);

        public delegate void CommitPrinterInfoEventHandler(object sender, CommitPrinterInfoEventArgs e);

        /// <summary>
        /// The settings of the chosen printer: the app shows the driver's dialog and reports
        /// whether it was confirmed and, for a virtual printer, the paper sources.
        /// </summary>
        public class PrinterPropertyDlgArgs : EventArgs
        {
            /// <summary>
            /// VirtualIndex is -1 for a real printer, otherwise the count of virtual printers
            /// listed before it, as GetDefaultSourceParameter computes it; DefaultSource is the
            /// entry's source narrowed to short.
            /// </summary>
            public PrinterPropertyDlgArgs(int virtualIndex, short defaultSource, bool isVirtualType)
            {
                VirtualIndex = virtualIndex;
                DefaultSource = defaultSource;
                IsVirtualType = isVirtualType;
            }

            public int VirtualIndex { get; private set; }
            public short DefaultSource { get; private set; }
            public bool IsVirtualType { get; private set; }
            /// <summary>
            /// The handler fills these four; OnPrinterProperty stores the new and old sources back
            /// only when IsClickedOkButton is true and PrinterType is the virtual printer type.
            /// </summary>
            public PrinterType PrinterType { get; set; }
            public short OldDefaultSource { get; set; }
            public short NewDefaultSource { get; set; }
            public bool IsClickedOkButton { get; set; }
        }

        public class ChangePrintListEventArgs : EventArgs
        {
            public ChangePrintListEventArgs(string printerName)
            {
                PrinterName = printerName;
            }

            public string PrinterName { get; private set; }
        }

        /// <summary>
        /// The pages text and the page numbers it may use; Result starts true and the app clears
        /// it for an invalid text.
        /// </summary>
        public class CheckPrintRangeEventArgs : EventArgs
        {
            public CheckPrintRangeEventArgs(string range, int startIndex, int endIndex)
            {
                Range = range;
                StartIndex = startIndex;
                EndIndex = endIndex;
                // Starting true means that with no CheckPrintRange handler every pages text is
                // accepted.
                Result = true;
            }

            public string Range { get; private set; }
            public int StartIndex { get; private set; }
            public int EndIndex { get; private set; }
            public bool Result { get; set; }
        }

        public class CommitPrinterInfoEventArgs : EventArgs
        {
            public CommitPrinterInfoEventArgs(bool isPDF, bool isCollate, int copies)
            {
                IsPDF = isPDF;
                IsCollate = isCollate;
                Copies = copies;
            }

            public bool IsPDF { get; private set; }
            public bool IsCollate { get; private set; }
            public int Copies { get; private set; }
        }

        /// <summary>
        /// Looked up by id on load; either may stay null when the layout lacks it, and every use
        /// checks for that.
        /// </summary>
        private Check printToPdf;
        private Label documentName;

        public PrintDlg_MelvaNor(FrameEngine frameEngine, PrintDlgStatus status)
            : base(frameEngine, "common_print_dlg_melvanor.xml")
        {
            Status = status;
        }

        public PrintDlgStatus Status { get; private set; }

        public event PrinterPropertyDlgEventHandler ExecuteSetting;

        public event ChangePrintListEventHandler ExecutePrinterList;

        public event CheckPrintRangeEventHandler CheckPrintRange;

        public event CommitPrinterInfoEventHandler CommitPrinterInfo;

        /// <summary>
        /// Dropping the handlers releases the subscribers the dialog holds through its events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ExecuteSetting = null;
                ExecutePrinterList = null;
                CheckPrintRange = null;
                CommitPrinterInfo = null;
            }
            base.Dispose(disposing);
        }

        protected override void OnLoadSet()
        {
            // Keyed on printToPdf alone, so a layout without IDC_PrintToPDF repeats both lookups
            // on every load.
            if (printToPdf == null)
            {
                printToPdf = Find("IDC_PrintToPDF", true) as Check;
                documentName = Find("IDC_DocumentName", true) as Label;
            }
            // Without a set nothing is read and the controls keep what they show.
            if (Set == null)
            {
                return;
            }
            if (documentName != null)
            {
                documentName.Caption = GetString(ItemId.DocumentName);
            }
            PrinterName = GetString(ItemId.PrinterName);
            // When the set has no PrintToPdf item the check keeps its current state.
            if (printToPdf != null && Set.ItemExist((int)ItemId.PrintToPdf))
            {
                printToPdf.IsChecked = Set.GetUInt((int)ItemId.PrintToPdf) != 0;
            }
            RangeText = GetString(ItemId.PageRange);
            // Current wins over Selection, and Selection over Pages; Pages needs PrintAll clear
            // and a non-empty pages text, else Range stays as it was. Example: all three flags 0
            // with text "2-4" gives Pages.
            if (GetFlag(ItemId.PrintCurrent))
            {
                Range = PrintRange.Current;
            }
            else if (GetFlag(ItemId.PrintSelection))
            {
                Range = PrintRange.Selection;
            }
            else if (!GetFlag(ItemId.PrintAll) && RangeText.Length > 0)
            {
                Range = PrintRange.Pages;
            }
        }

        protected override void OnSaveSet()
        {
            // Read outside the set check so the commit event gets the choice even without a set.
            bool isPdf = IsPrintToPdf();
            if (Set != null)
            {
                PrintRange range = Range;
                // One flag is 1 for each fixed range and all three are 0 for Pages, which alone
                // keeps the trimmed pages text; e.g. Pages with " 1,3 " stores "1,3", and the next
                // load reads that back as Pages because the flags are clear and the text is
                // non-empty.
                Set.SetUInt((int)ItemId.PrintAll, Def.PIT_UI1, range == PrintRange.All ? 1 : 0);
                Set.SetUInt((int)ItemId.PrintCurrent, Def.PIT_UI1, range == PrintRange.Current ? 1 : 0);
                Set.SetUInt((int)ItemId.PrintSelection, Def.PIT_UI1, range == PrintRange.Selection ? 1 : 0);
                Set.SetString((int)ItemId.PageRange, range == PrintRange.Pages ? RangeText.Trim() : string.Empty);
                Set.SetString((int)ItemId.PrinterName, PrinterName ?? string.Empty);
                Set.SetUInt((int)ItemId.PrintToPdf, Def.PIT_UI1, isPdf ? 1 : 0);
            }
            // Raised whether or not a set exists, so the handler gets the PDF choice, collation
            // and copies on every save.
            if (CommitPrinterInfo != null)
            {
                CommitPrinterInfo(this, new CommitPrinterInfoEventArgs(isPdf, IsCollate, Copies));
            }
        }

        protected override bool OnCheckPrintRange(string range)
        {
            // Without FirstPage or LastPage in the set the bounds are 1 and int.MaxValue, so only
            // the handler limits the pages.
            int startIndex = 1;
            int endIndex = int.MaxValue;
            if (Set != null && Set.ItemExist((int)ItemId.FirstPage))
            {
                startIndex = Set.GetUInt((int)ItemId.FirstPage);
            }
            if (Set != null && Set.ItemExist((int)ItemId.LastPage))
            {
                endIndex = Set.GetUInt((int)ItemId.LastPage);
            }
            CheckPrintRangeEventArgs args = new CheckPrintRangeEventArgs(range.Trim(), startIndex, endIndex);
            if (CheckPrintRange != null)
            {
                CheckPrintRange(this, args);
            }
            // The handler clears Result to reject the text.
            return args.Result;
        }

        protected override void OnPrinterProperty()
        {
            int index = SelectedPrinterIndex;
            // The list entry's type decides whether the printer is virtual;
            // GetDefaultSourceParameter then fills the index among virtual printers and the paper
            // source, or leaves -1 and 0 when the index has no entry.
            bool isVirtual = PrinterListHelper.GetPrinterType(index) == PrinterType.PRT_Virtual_Printer;
            int virtualIndex = -1;
            int defaultSource = 0;
            PrinterListHelper.GetDefaultSourceParameter(ref virtualIndex, ref defaultSource, isVirtual, index);
            PrinterPropertyDlgArgs args = new PrinterPropertyDlgArgs(virtualIndex, (short)defaultSource, isVirtual);
            if (ExecuteSetting != null)
            {
                ExecuteSetting(this, args);
            }
            if (args.IsClickedOkButton && args.PrinterType == PrinterType.PRT_Virtual_Printer)
            {
                PrinterListHelper.SetDMDefaultSource(index, args.NewDefaultSource, args.OldDefaultSource);
            }
            // Runs whether or not the settings were confirmed.
            UpdatePrinterStatus();
        }

        protected override void OnPrinterChanged()
        {
            // Read before the base handling; an empty or null name skips the event.
            string name = PrinterName;
            if (ExecutePrinterList != null && !string.IsNullOrEmpty(name))
            {
                ExecutePrinterList(this, new ChangePrintListEventArgs(name));
            }
            base.OnPrinterChanged();
            // After the base step, the check follows the printer info's print-to-PDF choice when
            // that info exists.
            if (printToPdf != null && PrinterInfo != null && PrinterInfo.IsExistPrinterInfo())
            {
                printToPdf.IsChecked = PrinterInfo.IsSelectedExtPrintToPDF();
            }
        }

        private bool IsPrintToPdf()
        {
            // Only a checked box counts as PDF, and a missing control counts as not.
            return printToPdf != null && printToPdf.IsChecked == true;
        }

        private string GetString(ItemId item)
        {
            // A missing item or a null string gives empty text, so callers can use Length and Trim
            // directly.
            if (Set == null || !Set.ItemExist((int)item))
            {
                return string.Empty;
            }
            return Set.GetString((int)item) ?? string.Empty;
        }

        private bool GetFlag(ItemId item)
        {
            // A missing item or set reads as a clear flag.
            return Set != null && Set.ItemExist((int)item) && Set.GetUInt((int)item) != 0;
        }
    }
}
