using System;
using System.Windows;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Print dialog of the word processor: printer, copies and range go into the set; the app
    /// checks the pages text (CheckPrintRange) and starts the preview (IDC_Preview, ExecutePreview)
    /// with the settings chosen so far.
    /// </summary>
    public class PrintDlg_HWord : PrintDlgBase
    {
        /// <summary>
        /// Item ids of the dialog set. RangeType is a PrintRange number; PreviewEnabled is 1 when
        /// the preview may be started.
        /// </summary>
        public enum ItemId
        {
            RangeType = 0,
            PageRange = 1,
            Copies = 3,
            Collate = 4,
            PrinterName = 22,
            PreviewEnabled = 33
        }

        public delegate void CheckPrintRangeEventHandler(object sender, CheckPrintRangeEventArgs args);

        /// <summary>
        /// The pages text; result starts true and the app clears it for an invalid text.
        /// </summary>
        public class CheckPrintRangeEventArgs : EventArgs
        {
            public string rangeText;
            public bool result;

            public CheckPrintRangeEventArgs(string rangeText)
            {
                this.rangeText = rangeText;
                result = true;
            }
        }

        private Button preview;
        private bool disposed;

        public PrintDlg_HWord(Engine engine)
            : base(engine, "common_print_dlg_hword.xml")
        {
        }

        public event CheckPrintRangeEventHandler CheckPrintRange;

        /// <summary>
        /// The preview was asked for; Set holds the settings chosen so far. The dialog closes
        /// without printing afterwards.
        /// </summary>
        public event RoutedEventHandler ExecutePreview;

        /// <summary>
        /// The settings button; the app shows the driver's dialog of the chosen printer
        /// (PrinterName of the set after a save).
        /// </summary>
        public event RoutedEventHandler ExecuteSetting;

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                if (preview != null)
                {
                    preview.Commanding -= new EventHandler(Preview_Commanding);
                    preview = null;
                }
                CheckPrintRange = null;
                ExecutePreview = null;
                ExecuteSetting = null;
            }
            disposed = true;
            base.Dispose(disposing);
        }

        protected override void OnLoadSet()
        {
            if (preview == null)
            {
                preview = Find("IDC_Preview", true) as Button;
                if (preview != null)
                {
                    preview.Commanding += new EventHandler(Preview_Commanding);
                }
            }
            if (preview != null)
            {
                preview.IsEnabled = Set != null && Set.ItemExist((int)ItemId.PreviewEnabled) && Set.GetInt((int)ItemId.PreviewEnabled) != 0;
            }
            if (Set == null)
            {
                return;
            }
            if (Set.ItemExist((int)ItemId.PrinterName))
            {
                PrinterName = Set.GetString((int)ItemId.PrinterName);
            }
            if (Set.ItemExist((int)ItemId.Copies))
            {
                Copies = Set.GetInt((int)ItemId.Copies);
            }
            if (Set.ItemExist((int)ItemId.Collate))
            {
                IsCollate = Set.GetInt((int)ItemId.Collate) != 0;
            }
            if (Set.ItemExist((int)ItemId.PageRange))
            {
                RangeText = Set.GetString((int)ItemId.PageRange);
            }
            if (Set.ItemExist((int)ItemId.RangeType))
            {
                int range = Set.GetUInt((int)ItemId.RangeType);
                if (Enum.IsDefined(typeof(PrintRange), range))
                {
                    Range = (PrintRange)range;
                }
            }
        }

        protected override void OnSaveSet()
        {
            if (Set == null)
            {
                return;
            }
            Set.SetUInt((int)ItemId.RangeType, Def.PIT_UI4, (int)Range);
            Set.SetString((int)ItemId.PageRange, Range == PrintRange.Pages ? RangeText.Trim() : string.Empty);
            Set.SetInt((int)ItemId.Copies, Def.PIT_I, Copies);
            Set.SetInt((int)ItemId.Collate, Def.PIT_I, IsCollate ? 1 : 0);
            Set.SetString((int)ItemId.PrinterName, PrinterName ?? string.Empty);
        }

        protected override bool OnCheckPrintRange(string range)
        {
            CheckPrintRangeEventArgs args = new CheckPrintRangeEventArgs(range.Trim());
            if (CheckPrintRange != null)
            {
                CheckPrintRange(this, args);
            }
            return args.result;
        }

        protected override void OnPrinterProperty()
        {
            OnSaveSet();
            if (ExecuteSetting != null)
            {
                ExecuteSetting(this, new RoutedEventArgs());
            }
            UpdatePrinterStatus();
        }

        private void Preview_Commanding(object sender, EventArgs e)
        {
            if (Range == PrintRange.Pages && !OnCheckPrintRange(RangeText))
            {
                return;
            }
            OnSaveSet();
            if (ExecutePreview != null)
            {
                ExecutePreview(this, new RoutedEventArgs());
            }
            OnCancel();
        }
    }
}
