/*
 * Holds the controls that the print dialogs share and drives them; a derived dialog only moves
 * values between these controls and its parameter set. OnInitDialog looks the controls up once,
 * wraps the printer list in a PrinterListHelper and hooks the list, status, settings and range
 * events. It then resets the range, lets the subclass load the set and applies the chosen
 * printer's limits. A printer change updates the copies limit and the status text, and the range
 * radios enable the pages box only for Pages. On OK, a Pages range must pass OnCheckPrintRange
 * before OnSaveSet and the base OnOK run.
 */
using System;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What the print dialogs share: the printer list (IDC_PrinterList) with the chosen printer's
    /// state (IDC_PrinterStatus) and settings button (IDC_PrinterProperty), the copies
    /// (IDC_Copies, IDC_Collate) and the range (radio group IDC_PrintRange in PrintRange order,
    /// with the pages text IDC_PageRange).
    /// </summary>
    public abstract class PrintDlgBase : ParameterSetDlg
    {
        /// <summary>
        /// The radios of IDC_PrintRange, in layout order.
        /// </summary>
        public enum PrintRange
        {
            /// <summary>
            /// The values are the radio indices: Range casts SelectedIndex straight to this enum,
            /// and the setter casts it back.
            /// </summary>
            All = 0,
            Current = 1,
            Selection = 2,
            Pages = 3
        }

        /// <summary>
        /// These are found in OnInitDialog. Each may be null if the layout lacks it, and every
        /// member checks before use.
        /// </summary>
        private List printerList;
        private PrinterListHelper printerListHelper;
        private Label printerStatus;
        private Button printerProperty;
        private Spin copies;
        private Check collate;
        private Radio printRange;
        private Edit pageRange;
        private bool disposed;

        protected PrintDlgBase(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        protected PrintDlgBase(FrameEngine frameEngine, string uxXmlFile)
            : base(frameEngine, uxXmlFile)
        {
        }

        /// <summary>
        /// The printer chosen in the list; its State is set by the app from the driver. Null
        /// before the dialog is initialized.
        /// </summary>
        public PrinterItem SelectedPrinter
        {
            get { return printerListHelper != null ? printerListHelper.SelectedPrinter : null; }
        }

        /// <summary>
        /// The app's answers about the chosen printer (most copies, print to PDF); optional.
        /// </summary>
        public IPrintDlgPrinterInfo PrinterInfo { get; set; }

        protected PrinterListHelper PrinterListHelper
        {
            get { return printerListHelper; }
        }

        protected int SelectedPrinterIndex
        {
            // Returns -1 when there is no list control. PrinterProperty_Commanding treats any
            // negative value as no printer chosen.
            get { return printerList != null ? printerList.SelectedIndex : -1; }
        }

        protected string PrinterName
        {
            get { return printerListHelper != null ? printerListHelper.GetPrinterNameFromSelectedIndex(false) : null; }
            set
            {
                // Null or empty names are ignored, so a set without a printer name keeps the
                // list's current choice.
                if (printerListHelper != null && !string.IsNullOrEmpty(value))
                {
                    printerListHelper.SelectPrinter(value);
                }
            }
        }

        protected int Copies
        {
            // Rounds the spin value and never returns less than 1; with no spin it reports 1. For
            // example, 3.6 gives 4 and 0 gives 1.
            get { return copies != null ? Math.Max(1, (int)Math.Round(copies.Value)) : 1; }
            set
            {
                if (copies != null)
                {
                    // Clamps into 1..Max before writing: with Max 999, 1500 becomes 999, and 0 or
                    // a negative number becomes 1.
                    copies.Value = Math.Max(1, Math.Min(value, (int)copies.Max));
                }
            }
        }

        protected bool IsCollate
        {
            get { return collate != null && collate.IsChecked == true; }
            set
            {
                if (collate != null)
                {
                    collate.IsChecked = value;
                }
            }
        }

        protected PrintRange Range
        {
            get
            {
                // No radio group, or no selection, counts as All.
                if (printRange == null || printRange.SelectedIndex < 0)
                {
                    return PrintRange.All;
                }
                return (PrintRange)printRange.SelectedIndex;
            }
            set
            {
                if (printRange != null)
                {
                    printRange.SelectedIndex = (int)value;
                }
                // Runs even without a radio group. In that case Range reads All and the pages box
                // is disabled.
                UpdatePageRangeState();
            }
        }

        protected string RangeText
        {
            // Never returns null, so callers can Trim without a check.
            get { return pageRange != null ? (pageRange.Text ?? string.Empty) : string.Empty; }
            set
            {
                if (pageRange != null)
                {
                    pageRange.Text = value ?? string.Empty;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers and the helper are released only on the first call.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                if (printerList != null)
                {
                    printerList.Commanding -= new EventHandler(PrinterList_Commanding);
                    printerList = null;
                }
                if (printerListHelper != null)
                {
                    // Unhooks exactly the handlers that OnInitDialog added, before the helper is
                    // disposed.
                    printerListHelper.SelectedPrinter.StatusChanged -= new EventHandler(SelectedPrinter_StatusChanged);
                    printerListHelper.PrintSetting -= new RoutedEventHandler(PrinterListHelper_PrintSetting);
                    printerListHelper.Dispose();
                    printerListHelper = null;
                }
                if (printerProperty != null)
                {
                    printerProperty.Commanding -= new EventHandler(PrinterProperty_Commanding);
                    printerProperty = null;
                }
                if (printRange != null)
                {
                    printRange.Commanding -= new EventHandler(PrintRange_Commanding);
                    printRange = null;
                }
                PrinterInfo = null;
            }
            disposed = true;
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The lookup and the event hooks run only on the first init, so a dialog shown again
            // does not subscribe twice.
            if (printerList == null)
            {
                printerList = Find("IDC_PrinterList", true) as List;
                printerStatus = Find("IDC_PrinterStatus", true) as Label;
                printerProperty = Find("IDC_PrinterProperty", true) as Button;
                copies = Find("IDC_Copies", true) as Spin;
                collate = Find("IDC_Collate", true) as Check;
                printRange = Find("IDC_PrintRange", true) as Radio;
                pageRange = Find("IDC_PageRange", true) as Edit;
                if (printerList != null)
                {
                    // The list is passed by ref, so the helper may replace the control held in the
                    // field.
                    printerListHelper = new PrinterListHelper(ref printerList);
                    printerListHelper.SelectedPrinter.StatusChanged += new EventHandler(SelectedPrinter_StatusChanged);
                    printerListHelper.PrintSetting += new RoutedEventHandler(PrinterListHelper_PrintSetting);
                    printerList.Commanding += new EventHandler(PrinterList_Commanding);
                }
                if (printerProperty != null)
                {
                    printerProperty.Commanding += new EventHandler(PrinterProperty_Commanding);
                }
                if (copies != null)
                {
                    // Spin defaults are 1 to 999 in steps of 1; OnPrinterChanged may lower Max for
                    // each printer.
                    copies.Min = 1;
                    copies.Max = 999;
                    copies.Increase = 1;
                    copies.Value = 1;
                }
                if (printRange != null)
                {
                    printRange.Commanding += new EventHandler(PrintRange_Commanding);
                }
            }
            // Order matters here. The range is reset to All first so that OnLoadSet can override
            // it. OnPrinterChanged runs last so the printer's copy limit clamps the copies just
            // loaded.
            Range = PrintRange.All;
            OnLoadSet();
            OnPrinterChanged();
        }

        protected override void OnOK()
        {
            if (Range == PrintRange.Pages)
            {
                // Blank text, or text the subclass rejects, keeps the dialog open with the pages
                // text focused and selected, and nothing is saved. The untrimmed text is what gets
                // passed to the check.
                if (RangeText.Trim().Length == 0 || !OnCheckPrintRange(RangeText))
                {
                    if (pageRange != null)
                    {
                        pageRange.Focus();
                        pageRange.SelectAll();
                    }
                    return;
                }
            }
            // The set is saved only after the range has passed; then the base handles OK.
            OnSaveSet();
            base.OnOK();
        }

        /// <summary>
        /// Shows the set in the controls.
        /// </summary>
        protected abstract void OnLoadSet();

        /// <summary>
        /// Puts the controls into the set (on OK, after the range was accepted).
        /// </summary>
        protected abstract void OnSaveSet();

        /// <summary>
        /// Asks the app whether the pages text is valid.
        /// </summary>
        protected abstract bool OnCheckPrintRange(string range);

        /// <summary>
        /// The settings button: the app shows the driver's settings of the chosen printer.
        /// </summary>
        protected abstract void OnPrinterProperty();

        /// <summary>
        /// Another printer was chosen: its state and the most copies it takes are shown.
        /// </summary>
        protected virtual void OnPrinterChanged()
        {
            // Applies only when the app reports a known printer with a positive limit; otherwise
            // Max keeps its previous value. For example, copies of 50 and a limit of 10 set both
            // Max and Value to 10.
            if (copies != null && PrinterInfo != null && PrinterInfo.IsExistPrinterInfo())
            {
                int maxCopies = PrinterInfo.GetMaxCopies();
                if (maxCopies > 0)
                {
                    copies.Max = maxCopies;
                    if (copies.Value > maxCopies)
                    {
                        copies.Value = maxCopies;
                    }
                }
            }
            UpdatePrinterStatus();
        }

        protected void UpdatePrinterStatus()
        {
            if (printerStatus != null && printerListHelper != null)
            {
                // The helper picks the message from the selected index.
                printerStatus.Caption = printerListHelper.GetPrinterStatusMessage(SelectedPrinterIndex);
            }
        }

        private void UpdatePageRangeState()
        {
            if (pageRange != null)
            {
                pageRange.IsEnabled = Range == PrintRange.Pages;
            }
        }

        private void PrinterList_Commanding(object sender, EventArgs e)
        {
            OnPrinterChanged();
        }

        private void SelectedPrinter_StatusChanged(object sender, EventArgs e)
        {
            UpdatePrinterStatus();
        }

        private void PrinterProperty_Commanding(object sender, EventArgs e)
        {
            // The button does nothing until a printer is chosen. The helper's PrintSetting path
            // calls OnPrinterProperty without this check.
            if (SelectedPrinterIndex >= 0)
            {
                OnPrinterProperty();
            }
        }

        private void PrinterListHelper_PrintSetting(object sender, RoutedEventArgs e)
        {
            OnPrinterProperty();
        }

        private void PrintRange_Commanding(object sender, EventArgs e)
        {
            // A radio click enables the pages box only when Pages is selected.
            UpdatePageRangeState();
        }
    }
}
