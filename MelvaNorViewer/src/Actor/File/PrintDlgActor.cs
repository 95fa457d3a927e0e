/*
 * Drives the print dialog for an engine print action. OnCreateParameterSetConverter builds the
 * converter that turns the engine set into a dialog set (ToDlgSet) and turns the dialog result
 * back into an engine set (ToEngineSet). The print options travel in sub-set 16384 and the
 * watermark in sub-set 16385. When the dialog is a PrintDlg_MelvaNor, the same method also gives
 * it an HslPrinterInfo and hooks up four event handlers. ActivePrinter is the state they share:
 * ExecutePrinterList sets it, while the settings, commit and printer-info paths read it and do
 * nothing, or return false or 0, while it is null.
 */
using System;
using System.Text;

using Talretec.Controls;
using Talretec.Office.Dlg;
using Talretec.Util;

using BrineVo;

using Hsl.Define;
using Hsl.Resource;

namespace Hsl.Actor.File
{
    /// <summary>
    /// Print dialog. Maps the engine's print-option subset 16384 to dialog ids and back, and tracks
    /// the selected printer.
    /// </summary>
    class PrintDlgActor : HslDlgActor
    {
        #region properties
        /// <summary>
        /// Written only by PrintDlgActor_ExecutePrinterList. A failed lookup there assigns null,
        /// which replaces the printer chosen before.
        /// </summary>
        public HslAppModule.HslPrinter ActivePrinter
        {
            get;
            private set;
        }
        #endregion

        #region dlgconvert
        /// <summary>
        /// Holds the ids given to the new sets it creates. OnCreateParameterSetConverter passes 0
        /// for the dialog set and the actor's SetId for the engine set.
        /// </summary>
        class PrintDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId = 0;
            int engineSetId = 0;
            public PrintDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Builds a new dialog set and only reads engineSet. Each engine item is copied only
            /// when it exists, so any absent item leaves the dialog's own value for it.
            /// </summary>
            public BriraTor.TalretecParameterSet ToDlgSet(BriraTor.TalretecParameterSet engineSet)
            {
                BriraTor.TalretecParameterSet dlgSet = new BriraTor.TalretecParameterSet(dlgSetId);

                BriraTor.TalretecParameterSet printSet = null;
                // Reads only the print sub-set. If there is none, the dialog opens with its own
                // defaults.
                if (engineSet.ItemExist(16384))
                    printSet = engineSet.GetItemSet(16384);

                if (printSet == null)
                    return dlgSet; //기본값을 그대로 사용

                if (printSet.ItemExist(16389))
                    dlgSet.SetString(38, printSet.GetString(16389));

                if (printSet.ItemExist(16413))
                {
                    dlgSet.SetString(39, printSet.GetString(16413));
                    // Sets the print-to-PDF checkbox from the printer named in 16413.
                    if (HslApp.Instance.AppProxy.GetPrinterManager().IsEnabledPrintToPDF(printSet.GetString(16413)))
                        dlgSet.SetUInt(40, 6 /*OFD_BOOL*/, (int)TalretecFlagDefine.CheckedState.CHECKED);
                    else
                        dlgSet.SetUInt(40, 6 /*OFD_BOOL*/, (int)TalretecFlagDefine.CheckedState.UNCHECKED);
                }

                if (printSet.ItemExist(16390))
                    dlgSet.SetUInt(1, 6 /*OFD_BOOL*/, printSet.GetUInt(16390));

                // Here 16384 is an item inside printSet, not the sub-set key of the same number on
                // engineSet. It maps to dialog item 2, and ToEngineSetPrintOption maps it back.
                if (printSet.ItemExist(16384))
                    dlgSet.SetUInt(2, 6 /*OFD_BOOL*/, printSet.GetUInt(16384));

                if (printSet.ItemExist(16385))
                    dlgSet.SetString(3, printSet.GetString(16385));

                // The item array is passed through whole, with no type tag, unlike the scalar
                // items around it.
                if (printSet.ItemExist(16405))
                    dlgSet.SetItemArray(4, printSet.GetItemArray(16405));

                if (printSet.ItemExist(16406))
                    dlgSet.SetUInt(5, 6 /*OFD_BOOL*/, printSet.GetUInt(16406));

                // These two are carried as iterator values (type 8), not as booleans.
                if (printSet.ItemExist(16398))
                    dlgSet.SetUInt(41, 8 /*OFD_Iter*/, printSet.GetUInt(16398));

                if (printSet.ItemExist(16399))
                    dlgSet.SetUInt(42, 8 /*OFD_Iter*/, printSet.GetUInt(16399));

                // From here on the dialog ids do not follow the engine ids in order, for example
                // 16392 goes to 8 and 16414 goes to 9. Both directions of the mapping must be
                // changed together.
                if (printSet.ItemExist(16386))
                    dlgSet.SetUInt(6, 6 /*OFD_BOOL*/, printSet.GetUInt(16386));

                if (printSet.ItemExist(16387))
                    dlgSet.SetUInt(7, 6 /*OFD_BOOL*/, printSet.GetUInt(16387));

                if (printSet.ItemExist(16388))
                    dlgSet.SetUInt(12, 6 /*OFD_BOOL*/, printSet.GetUInt(16388));

                if (printSet.ItemExist(16393))
                    dlgSet.SetUInt(10, 6 /*OFD_BOOL*/, printSet.GetUInt(16393));

                if (printSet.ItemExist(16392))
                    dlgSet.SetUInt(8, 6 /*OFD_BOOL*/, printSet.GetUInt(16392));

                if (printSet.ItemExist(16400))
                    dlgSet.SetUInt(11, 6 /*OFD_BOOL*/, printSet.GetUInt(16400));

                if (printSet.ItemExist(16395))
                    dlgSet.SetUInt(13, 6 /*OFD_BOOL*/, printSet.GetUInt(16395));

                if (printSet.ItemExist(16397))
                    dlgSet.SetUInt(14, 6 /*OFD_BOOL*/, printSet.GetUInt(16397));

                if (printSet.ItemExist(16396))
                    dlgSet.SetUInt(15, 6 /*OFD_BOOL*/, printSet.GetUInt(16396));

                if (printSet.ItemExist(16404))
                    dlgSet.SetUInt(16, 6 /*OFD_BOOL*/, printSet.GetUInt(16404));

                if (printSet.ItemExist(16407))
                    dlgSet.SetUInt(17, 6 /*OFD_BOOL*/, printSet.GetUInt(16407));

                if (printSet.ItemExist(16414))
                    dlgSet.SetUInt(9, 6 /*OFD_BOOL*/, printSet.GetUInt(16414));

                if (printSet.ItemExist(16394))
                {
                    int hndoutOrder = printSet.GetUInt(16394);
                    int hodoOrderToHhndoutOrdet = 0;
                    // Reverses the handout order for the dialog: 0 becomes 2, 1 stays 1, 2 becomes
                    // 0. Any other value becomes 0.
                    switch (hndoutOrder)
                    {
                        case 0:
                            hodoOrderToHhndoutOrdet = 2;
                            break;
                        case 1:
                            hodoOrderToHhndoutOrdet = 1;
                            break;
                        case 2:
                            hodoOrderToHhndoutOrdet = 0;
                            break;
                    }
                    // Together with the switch in ToEngineSetPrintOption this round-trips 0, 1 and
                    // 2: for example, engine 0 becomes dialog 2 and then engine 0 again.
                    dlgSet.SetUInt(18, 6 /*OFD_BOOL*/, hodoOrderToHhndoutOrdet);
                }

                if (printSet.ItemExist(16412))
                    dlgSet.SetUInt(19, 6 /*OFD_BOOL*/, printSet.GetUInt(16412));
            
                return dlgSet;
            }

            /// <summary>
            /// The print options and the watermark go into separate sub-sets, 16384 and 16385.
            /// </summary>
            public BriraTor.TalretecParameterSet ToEngineSet(BriraTor.TalretecParameterSet dlgSet)
            {
                // The new set gets engineSetId, which is the actor's SetId, whatever id dlgSet
                // has.
                BriraTor.TalretecParameterSet engineSet = new BriraTor.TalretecParameterSet(engineSetId);

                //워터마크 전에 프린트 옵션을 엔진 셋으로 올림
                ToEngineSetPrintOption(dlgSet, engineSet);
                // Each helper adds one sub-set to engineSet under its own key, 16384 for the print
                // options and 16385 for the watermark.
                ToEngineSetWatermark(dlgSet, engineSet);


                // Dialog item 37 goes onto the top-level engine set, not into either sub-set.
                if (dlgSet.ItemExist(37))
                    engineSet.SetUInt(16411, 6 /*OFD_BOOL*/, dlgSet.GetUInt(37));

                return engineSet;
            }

            /// <summary>
            /// Only the keys found in the dialog set are copied. Items 4, 38, 39, 40, 41 and 42 are
            /// never written back to the engine.
            /// </summary>
            private void ToEngineSetPrintOption(BriraTor.TalretecParameterSet dlgSet, BriraTor.TalretecParameterSet engineSet)
            {
                // printSet is attached at the end even when no dialog item is found, so the engine
                // set always holds a 16384 sub-set, possibly an empty one.
                BriraTor.TalretecParameterSet printSet = new BriraTor.TalretecParameterSet(16384);

                if (dlgSet.ItemExist(1))
                    printSet.SetUInt(16390, 6 /*OFD_BOOL*/, dlgSet.GetUInt(1));

                if (dlgSet.ItemExist(2))
                    printSet.SetUInt(16384, 6 /*OFD_BOOL*/, dlgSet.GetUInt(2));

                if (dlgSet.ItemExist(3))
                    printSet.SetString(16385, dlgSet.GetString(3));

                if (dlgSet.ItemExist(5))
                    printSet.SetUInt(16406, 6 /*OFD_BOOL*/, dlgSet.GetUInt(5));

                if (dlgSet.ItemExist(6))
                    printSet.SetUInt(16386, 6 /*OFD_BOOL*/, dlgSet.GetUInt(6));

                if (dlgSet.ItemExist(7))
                    printSet.SetUInt(16387, 6 /*OFD_BOOL*/, dlgSet.GetUInt(7));

                if (dlgSet.ItemExist(12))
                    printSet.SetUInt(16388, 6 /*OFD_BOOL*/, dlgSet.GetUInt(12));

                if (dlgSet.ItemExist(10))
                    printSet.SetUInt(16393, 6 /*OFD_BOOL*/, dlgSet.GetUInt(10));

                if (dlgSet.ItemExist(8))
                    printSet.SetUInt(16392, 6 /*OFD_BOOL*/, dlgSet.GetUInt(8));

                if (dlgSet.ItemExist(13))
                    printSet.SetUInt(16395, 6 /*OFD_BOOL*/, dlgSet.GetUInt(13));

                if (dlgSet.ItemExist(14))
                    printSet.SetUInt(16397, 6 /*OFD_BOOL*/, dlgSet.GetUInt(14));

                if (dlgSet.ItemExist(15))
                    printSet.SetUInt(16396, 6 /*OFD_BOOL*/, dlgSet.GetUInt(15));

                if (dlgSet.ItemExist(16))
                    printSet.SetUInt(16404, 6 /*OFD_BOOL*/, dlgSet.GetUInt(16));

                if (dlgSet.ItemExist(17))
                    printSet.SetUInt(16407, 6 /*OFD_BOOL*/, dlgSet.GetUInt(17));

                if (dlgSet.ItemExist(9))
                    printSet.SetUInt(16414, 6 /*OFD_BOOL*/, dlgSet.GetUInt(9));

                if (dlgSet.ItemExist(18))
                {
                    int uiTaskIdx = dlgSet.GetUInt(18);
                    // The reverse of the mapping in ToDlgSet. An unknown dialog index falls back
                    // to 2, which matches case 0.
                    int enumTaskIdx = 2;
                    switch(uiTaskIdx)
                    {
                        case 0:
                            enumTaskIdx = 2;
                            break;
                        case 1:
                            enumTaskIdx = 1;
                            break;
                        case 2:
                            enumTaskIdx = 0;
                            break;
                    }
                    printSet.SetUInt(16394, 6 /*OFD_BOOL*/, enumTaskIdx);
                }

                if (dlgSet.ItemExist(19))
                    printSet.SetUInt(16412, 6 /*OFD_BOOL*/, dlgSet.GetUInt(19));
                
                // Attaching the sub-set under key 16384 is what makes these options visible to the
                // engine.
                engineSet.SetItemSet(16384, printSet);
            }

            private void ToEngineSetWatermark(BriraTor.TalretecParameterSet dlgSet, BriraTor.TalretecParameterSet engineSet)
            {
                // Built and attached the same way as printSet. It ends with at least one fixed
                // item, so it is never empty.
                BriraTor.TalretecParameterSet wmarkSet = new BriraTor.TalretecParameterSet(16385);

                // Items 20 and 36 carry type 9, not the type 6 that the other booleans use.
                if (dlgSet.ItemExist(20))
                    wmarkSet.SetUInt(16384, 9 /*OFD_BOOL26*/, dlgSet.GetUInt(20));

                // Any non-zero dialog value is stored as 1, so 5 becomes 1 and 0 stays 0.
                if (dlgSet.ItemExist(36))
                    wmarkSet.SetUInt(16386, 9 /*OFD_BOOL26*/, dlgSet.GetUInt(36) == 0 ? 0 : 1);

                if (dlgSet.ItemExist(21))
                    wmarkSet.SetString(16405, dlgSet.GetString(21));

                // Dialog items 22 to 25 go to engine items out of order: 22 to 16409, 23 to 16406,
                // 24 to 16407 and 25 to 16408.
                if (dlgSet.ItemExist(22))
                    wmarkSet.SetInt(16409, 5 /*OFD_INT*/, dlgSet.GetInt(22));

                if (dlgSet.ItemExist(23))
                    wmarkSet.SetInt(16406, 5 /*OFD_INT*/, dlgSet.GetInt(23));

                if (dlgSet.ItemExist(24))
                    wmarkSet.SetInt(16407, 5 /*OFD_INT*/, dlgSet.GetInt(24));

                if (dlgSet.ItemExist(25))
                    wmarkSet.SetInt(16408, 5 /*OFD_INT*/, dlgSet.GetInt(25));

                // Scales 0–100 to 0–255, with truncation; for example, 50 gives 127.
                if (dlgSet.ItemExist(26))
                    wmarkSet.SetInt(16389, 5 /*OFD_INT*/, (int)(dlgSet.GetInt(26) * 2.55));

                if (dlgSet.ItemExist(28))
                    wmarkSet.SetString(16425, dlgSet.GetString(28));

                if (dlgSet.ItemExist(29))
                    wmarkSet.SetString(16426, dlgSet.GetString(29));

                if (dlgSet.ItemExist(32))
                    wmarkSet.SetUInt(16428, 6 /*OFD_BOOL*/, dlgSet.GetUInt(32));

                // Item 30 is stored as a signed value (type 4), while the other integers here use
                // type 5.
                if (dlgSet.ItemExist(30))
                    wmarkSet.SetInt(16429, 4 /*OFD_SIGNED*/, dlgSet.GetInt(30));

                if (dlgSet.ItemExist(31))
                    wmarkSet.SetUInt(16438, 8 /*OFD_Iter*/, dlgSet.GetUInt(31));

                if (dlgSet.ItemExist(34))
                    wmarkSet.SetUInt(16440, 6 /*OFD_BOOL*/, dlgSet.GetUInt(34));

                if (dlgSet.ItemExist(33))
                    wmarkSet.SetInt(16439, 5 /*OFD_INT*/, dlgSet.GetInt(33));

                // Uses the same 2.55 scaling with truncation as item 26; for example, 10 gives 25.
                if (dlgSet.ItemExist(35))
                    wmarkSet.SetInt(16388, 5 /*OFD_INT*/, (int)(dlgSet.GetInt(35) * 2.55));

                //고정
                wmarkSet.SetUInt(16434, 6 /*OFD_BOOL*/, 0);

                // This runs after the unconditional 16434 item is set, so that item is always sent
                // as 0.
                engineSet.SetItemSet(16385, wmarkSet);
            }

        }
        #endregion

        #region dlgProxy
        /// <summary>
        /// Lets the dialog query the active printer. Every method returns false or 0 when there is
        /// no actor or no printer.
        /// </summary>
        class HslPrinterInfo : IPrintDlgPrinterInfo
        {
            PrintDlgActor dlgActor = null;
            /// <summary>
            /// With no actor, every query of this instance returns false or 0.
            /// </summary>
            public HslPrinterInfo()
            {
                this.dlgActor = null;
            }

            /// <summary>
            /// Keeps the actor itself rather than its printer, so each query sees the ActivePrinter
            /// of that moment, including one chosen after the dialog opened.
            /// </summary>
            public HslPrinterInfo(PrintDlgActor actor)
            {
                dlgActor = actor;
            }

            public bool IsExistPrinterInfo()
            {
                if (dlgActor == null)
                    return false;

                if (dlgActor.ActivePrinter != null)
                    return true;

                return false;
            }

            public bool IsSelectedExtPrintToPDF()
            {
                if (dlgActor == null)
                    return false;

                if (dlgActor.ActivePrinter == null)
                    return false;

                // Asked only once a printer exists, so the answer comes from that printer's own
                // state.
                return dlgActor.ActivePrinter.IsSelectedExtPrintToPDF();
            }

            public int GetMaxCopies()
            {
                if (dlgActor == null)
                    return 0;

                if (dlgActor.ActivePrinter == null)
                    return 0;

                return dlgActor.ActivePrinter.GetMaxCopies();
            }
        }
        /// <summary>
        /// If Dlg is not a PrintDlg_MelvaNor, the converter is still returned, but the dialog gets
        /// no printer info and no handlers.
        /// </summary>
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            PrintDlgActor.PrintDlgParameterSetConvert converter = new PrintDlgParameterSetConvert(0, this.SetId);

            // The dialog reads the chosen printer through the actor, and hands it the printer
            // list changes, the printer settings, the pages text to check and the printer to use.
            PrintDlg_MelvaNor dlg = this.Dlg as PrintDlg_MelvaNor;
            if (dlg != null)
            {
                dlg.PrinterInfo = new HslPrinterInfo(this);
                dlg.ExecutePrinterList += PrintDlgActor_ExecutePrinterList;
                dlg.ExecuteSetting += PrintDlgActor_ExecuteSetting;
                dlg.CheckPrintRange += PrintDlgActor_CheckPrintRange;
                dlg.CommitPrinterInfo += PrintDlgActor_CommitPrinterInfo;
            }

            return converter;
        }
        #endregion

        #region dlg div events
        private void PrintDlgActor_ExecuteSetting(object sender, PrintDlg_MelvaNor.PrinterPropertyDlgArgs e)
        {
            // Does nothing until a printer has been chosen from the list.
            if (ActivePrinter == null)
                return;

            int virtualIndex = e.VirtualIndex;
            short defSource = e.DefaultSource;
            bool isVirtualType = e.IsVirtualType;
            // The virtual-printer flag is passed as false, together with the index and default
            // source from the event, before the property dialog opens.
            ActivePrinter.SetVirtualPrinter(false, virtualIndex, defSource);

            // The property dialog is owned by the current frame's window, and its result decides
            // the branch below.
            int result = ActivePrinter.DoPrinterPropertyDlg(HslApp.FrameManager.CurrentFrame.GetWindowHandle(true));

            // Only a result of 1 updates the event and the printer status; anything else leaves
            // the event unchanged.
            if (result == 1)
            {
                // For a virtual printer, GetDefaultSource returns the old source and fills
                // nDefaultSource with the new one. The event carries both back to the dialog.
                if (isVirtualType)
                {
                    e.PrinterType = PrinterType.PRT_Virtual_Printer;

                    short nDefaultSource = 0;
                    e.OldDefaultSource = ActivePrinter.GetDefaultSource(ref nDefaultSource);
                    e.NewDefaultSource = nDefaultSource;
                }

                ((PrintDlg_MelvaNor)this.Dlg).SelectedPrinter.Status = (PrinterStatusFlag)ActivePrinter.GetStatus();
                // Tells the dialog that the property dialog was confirmed. When the result is not
                // 1 this stays as it was.
                e.IsClickedOkButton = true;
            }
        }

        private void PrintDlgActor_ExecutePrinterList(object sender, PrintDlg_MelvaNor.ChangePrintListEventArgs e)
        {
            if (e == null)
                return;

            // A missing or empty name returns before the lookup, so ActivePrinter keeps its
            // earlier value.
            if (String.IsNullOrEmpty(e.PrinterName))
                return;

            // The printer lookup result may be null. The status is updated only when a printer is
            // found.
            this.ActivePrinter = HslApp.Instance.AppProxy.GetPrinterManager().FindPrinter(e.PrinterName);

            // The cast holds because this handler is attached only when Dlg is a
            // PrintDlg_MelvaNor.
            if (ActivePrinter != null)
                ((PrintDlg_MelvaNor)this.Dlg).SelectedPrinter.Status = (PrinterStatusFlag)ActivePrinter.GetStatus();
        }

        private void PrintDlgActor_CheckPrintRange(object sender, PrintDlg_MelvaNor.CheckPrintRangeEventArgs e)
        {
            // An empty range skips validation, so e.Result keeps the value it had on entry.
            if (!String.IsNullOrEmpty(e.Range))
                e.Result = HslApp.Instance.AppProxy.GetPrinterManager().IsValidCheckPageNumber(e.Range, e.StartIndex, e.EndIndex);

            // The warning also shows when the range is empty but e.Result was already false on
            // entry.
            if (!e.Result)
            {
                String message = HslApp.ControlEngine.StringManager.GetString(StringId.IDS_InvalidPage);
                String title = HslApp.ControlEngine.StringManager.GetString(StringId.IDS_PrintTitle);
                // The message box uses the control engine's strings, so its text follows the app's
                // resources.
                MessageBox.Show(HslApp.ControlEngine, message, title, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Warning);
            }
        }

        private void PrintDlgActor_CommitPrinterInfo(object sender, PrintDlg_MelvaNor.CommitPrinterInfoEventArgs e)
        {

            if (ActivePrinter == null)
                return;

            // The dev mode is committed before the printer becomes active, and copy and collate
            // are set after that.
            this.ActivePrinter.CommitDevMode();

            // The printer manager's active printer is set by name, from the actor's ActivePrinter.
            HslApp.Instance.AppProxy.GetPrinterManager().SetActivePrinter(ActivePrinter.GetPrinterName());

            // The PDF, collate and copies values come from the dialog's event.
            this.ActivePrinter.SetProperty(e.IsPDF, e.IsCollate, e.Copies);

        }
        #endregion
    }
}
