// Stand-in for the native Hword engine's actions: the office utility's action objects, of which the
// engine runs those the viewer's commands reach on the marker's view and document (caret, selection
// and page moves, zoom, the grid, find, print, the PDF import) and answers the grid toggle's checked
// state; the engine's other actions keep the utility's plain behaviour (they keep the values they ran with).
using System;
using System.IO;
using TalretecOfficeUtil;

namespace HwordAppModuleApi
{
    public static unsafe partial class HwordEngineApi
    {
        public const int ActionSelectAll = 53768, ActionCancel = 53782, ActionFind = 53800, ActionPrint = 53515, ActionOpenPdf = 53521;
        public const int ActionZoom = 54018, ActionZoom100 = 54019, ActionZoomFit = 54020, ActionZoomWidth = 54021, ActionZoomDec = 54022, ActionZoomInc = 54023, ActionToggleGrid = 54024;
        public const int ActionMovePageFirst = 41472, ActionMovePageUp = 41473, ActionMovePageDown = 41474, ActionMovePageLast = 41475;
        /// <summary>The status bar's page and word figures.</summary>
        public const int ActionPanePageInfo = 36872, ActionPaneWordCount = 36889;
        /// <summary>The caret moves (32768 left ... 32792 next column); the same move extending the selection is 48 further.</summary>
        public const int ActionNavigateFirst = 32768, ActionNavigateLast = 32792, SelectionOffset = 48;
        /// <summary>Items of the zoom set (kind, factor), the find set (text) and the PDF import set (paths).</summary>
        public const uint ItemZoomType = 512, ItemZoomValue = 513, ItemFindText = 512, ItemPrinterName = 513, ItemPdfPath = 1, ItemPdfTempPath = 2;
        /// <summary>Zoom kinds: a factor, full page, page width, text width, several pages.</summary>
        public const int ZoomFactor = 0, ZoomFullPage = 1, ZoomPageWidth = 2, ZoomTextWidth = 3, ZoomMultiPage = 4;
        const int LinesPerPage = 40;

        /// <summary>A new action for actionId on the marker, view and document (any may be null).</summary>
        public static CTalretecAction* ActionCreate(CHwordMarker* marker, CHwordFrameAppView* view, CHwordDoc* doc, int actionId)
        {
            CTalretecAction* action = Natives.ActionCreate(actionId, actionId);
            MarkerState ms = Marker(marker);
            ViewState vs = View(view);
            DocState ds = Doc(doc);
            Func<IntPtr, IntPtr, bool> run = null;
            int move = actionId >= ActionNavigateFirst + SelectionOffset ? actionId - SelectionOffset : actionId;
            if (actionId == ActionOpenPdf)
                run = (a, set) => ImportPdf((CTalretecParameterSet*)set);
            else if (ms != null && ds != null && move >= ActionNavigateFirst && move <= ActionNavigateLast)
                run = (a, set) => Navigate(ms, ds, move, move != actionId);
            else if (ms != null && ds != null && actionId >= ActionMovePageFirst && actionId <= ActionMovePageLast)
                run = (a, set) => MovePage(ms, ds, actionId);
            else if (ms != null && ds != null && (actionId == ActionSelectAll || actionId == ActionCancel))
                run = (a, set) =>
                {
                    ms.Anchor = actionId == ActionSelectAll ? 0 : ms.Caret;
                    SetCaret(ms, ds, actionId == ActionSelectAll ? ds.Text.Length : ms.Caret, true);
                    return true;
                };
            else if (vs != null && actionId >= ActionZoom && actionId <= ActionZoomInc)
                run = (a, set) => Zoom(vs, actionId, (CTalretecParameterSet*)set);
            else if (vs != null && actionId == ActionToggleGrid)
                run = (a, set) => { vs.Grid = !vs.Grid; return true; };
            else if (ms != null && ds != null && actionId == ActionFind)
                run = (a, set) => Find(ms, ds, set == IntPtr.Zero ? null : Natives.Text(Natives.bcu((void*)set, ItemFindText)));
            else if (ds != null && actionId == ActionPrint)
                run = (a, set) => Print(ds, vs, set == IntPtr.Zero ? null : Natives.Text(Natives.bcu((void*)set, ItemPrinterName)));
            if (run != null)
                Natives.ActionHandlers[(IntPtr)action] = run;
            return action;
        }

        /// <summary>Whether an action shows checked: the grid toggle while the view's grid is on; other actions keep no checked state.</summary>
        public static bool ActionIsChecked(CHwordMarker* marker, CHwordFrameAppView* view, CHwordDoc* doc, int actionId)
        {
            ViewState vs = View(view);
            return actionId == ActionToggleGrid && vs != null && vs.Grid;
        }

        static int LineStart(string text, int pos) => pos <= 0 ? 0 : text.LastIndexOf('\n', pos - 1) + 1;
        static int LineEnd(string text, int pos) { int i = text.IndexOf('\n', Math.Min(pos, text.Length)); return i < 0 ? text.Length : i; }
        static bool IsWord(char c) => char.IsLetterOrDigit(c);

        /// <summary>Puts the caret at pos (kept in the text); the page follows the caret's line; the selection is anchor to caret.</summary>
        static void SetCaret(MarkerState ms, DocState ds, int pos, bool extend)
        {
            string text = ds.Text;
            ms.Caret = Math.Max(0, Math.Min(pos, text.Length));
            if (!extend) ms.Anchor = ms.Caret;
            ms.Anchor = Math.Max(0, Math.Min(ms.Anchor, text.Length));
            if (text.Length > 0) ms.CurrentPage = Math.Min(ds.TotalPage - 1, PlainText.LineOf(text, ms.Caret) / LinesPerPage);
            int from = Math.Min(ms.Anchor, ms.Caret);
            ms.SelectedText = text.Substring(from, Math.Max(ms.Anchor, ms.Caret) - from);
        }

        static bool Navigate(MarkerState ms, DocState ds, int move, bool extend)
        {
            string t = ds.Text;
            int c = Math.Min(ms.Caret, t.Length), line = PlainText.LineOf(t, c), column = c - LineStart(t, c), pos = c;
            int page = ms.CurrentPage;
            switch (move - ActionNavigateFirst)
            {
                case 0: pos = c - 1; break;                                             // left
                case 2: pos = c + 1; break;                                             // right
                case 1: case 3:                                                          // up, down
                    {
                        int target = line + (move - ActionNavigateFirst == 1 ? -1 : 1);
                        if (target < 0) { pos = 0; break; }
                        int start = PlainText.LineStartOf(t, target);
                        pos = Math.Min(start + column, LineEnd(t, start));
                        break;
                    }
                case 4: case 17:                                                         // previous word
                    pos = c;
                    while (pos > 0 && !IsWord(t[pos - 1])) pos--;
                    while (pos > 0 && IsWord(t[pos - 1])) pos--;
                    break;
                case 5: case 18:                                                         // next word
                    pos = c;
                    while (pos < t.Length && IsWord(t[pos])) pos++;
                    while (pos < t.Length && !IsWord(t[pos])) pos++;
                    break;
                case 6: case 19: pos = LineStart(t, c); break;                          // line / paragraph begin
                case 7: case 20: pos = LineEnd(t, c); break;                            // line / paragraph end
                case 8: case 9:                                                          // a view up, down
                    pos = PlainText.LineStartOf(t, Math.Max(0, line + (move - ActionNavigateFirst == 8 ? -LinesPerPage : LinesPerPage)));
                    page = Math.Max(0, Math.Min(ds.TotalPage - 1, page + (move - ActionNavigateFirst == 8 ? -1 : 1)));
                    break;
                case 10: pos = PlainText.LineStartOf(t, Math.Max(0, (c == LineStart(t, c) ? line - 1 : line))); break; // previous paragraph
                case 11: pos = PlainText.LineStartOf(t, line + 1); break;                         // next paragraph
                case 12: pos = 0; page = 0; break;                                      // document begin
                case 13: pos = t.Length; page = ds.TotalPage - 1; break;                // document end
                case 14: case 23:                                                        // previous page (or column: one a page)
                    page = Math.Max(0, page - 1); pos = PlainText.LineStartOf(t, page * LinesPerPage); break;
                case 15: case 24:                                                        // next page (or column)
                    page = Math.Min(ds.TotalPage - 1, page + 1); pos = PlainText.LineStartOf(t, page * LinesPerPage); break;
                case 21: pos = PlainText.LineStartOf(t, page * LinesPerPage); break;             // view begin
                case 22: pos = LineEnd(t, PlainText.LineStartOf(t, page * LinesPerPage + LinesPerPage - 1)); break; // view end
                default: return false;
            }
            SetCaret(ms, ds, pos, extend);
            if (t.Length == 0) ms.CurrentPage = page;
            return true;
        }

        static bool MovePage(MarkerState ms, DocState ds, int actionId)
        {
            int last = ds.TotalPage - 1;
            int page = actionId == ActionMovePageFirst ? 0 : actionId == ActionMovePageLast ? last
                : Math.Max(0, Math.Min(last, ms.CurrentPage + (actionId == ActionMovePageUp ? -1 : 1)));
            SetCaret(ms, ds, PlainText.LineStartOf(ds.Text, page * LinesPerPage), false);
            ms.CurrentPage = page;
            return true;
        }

        /// <summary>The factor at which rows by cols A4 pages (794 by 1123 pixels) fit a 1000 by 700 pixel view, by page or by width.</summary>
        public static float ViewComputeZoom(int rows, int cols, bool fitPage)
        {
            const float pageWidth = 794f, pageHeight = 1123f, viewWidth = 1000f, viewHeight = 700f;
            float byWidth = viewWidth / (pageWidth * Math.Max(1, cols));
            return fitPage ? Math.Min(byWidth, viewHeight / (pageHeight * Math.Max(1, rows))) : byWidth;
        }

        /// <summary>Steps of 10% between 10% and 500%; the fit kinds compute their factor.</summary>
        static bool Zoom(ViewState vs, int actionId, CTalretecParameterSet* set)
        {
            int type = ZoomFactor;
            float zoom = vs.Zoom;
            switch (actionId)
            {
                case ActionZoom100: zoom = 1f; break;
                case ActionZoomFit: type = ZoomFullPage; break;
                case ActionZoomWidth: type = ZoomPageWidth; break;
                case ActionZoomInc: zoom = (float)Math.Round(vs.Zoom + 0.1f, 2); break;
                case ActionZoomDec: zoom = (float)Math.Round(vs.Zoom - 0.1f, 2); break;
                case ActionZoom:
                    if (set == null) return false;
                    type = (int)Natives.bcx(set, ItemZoomType);
                    zoom = Natives.bcw(set, ItemZoomValue);
                    break;
                default: return false;
            }
            switch (type)
            {
                case ZoomFactor: break;
                case ZoomPageWidth: zoom = ViewComputeZoom(1, 1, false); break;
                case ZoomFullPage: zoom = ViewComputeZoom(1, 1, true); break;
                case ZoomTextWidth: zoom = ViewComputeZoom(1, 1, false) * 1.1f; break;
                case ZoomMultiPage: zoom = ViewComputeZoom(1, 2, true); break;
                default: return false;
            }
            if (zoom < 0.1f || zoom > 5f)
                return false;
            vs.ZoomType = type;
            vs.Zoom = zoom;
            return true;
        }

        /// <summary>
        /// Selects the next match of text (null: the last text searched) after the selection,
        /// from the document's start again after the last one; case is ignored.
        /// </summary>
        static bool Find(MarkerState ms, DocState ds, string text)
        {
            if (string.IsNullOrEmpty(text)) text = ms.FindText;
            if (string.IsNullOrEmpty(text)) return false;
            if (text != ms.FindText)
            {
                ms.FindText = text;
                ms.FindVisited = 0;
                ms.FindCurrent = -1;
            }
            ms.FindMatches.Clear();
            ms.FindMatches.AddRange(PlainText.Matches(ds.Text, text));
            if (ms.FindMatches.Count == 0)
            {
                ms.FindCurrent = -1;
                return false;
            }
            int from = ms.SelectedText.Length > 0 ? Math.Min(ms.Anchor, ms.Caret) + 1 : ms.Caret;
            int next = ms.FindMatches.FindIndex(i => i >= from);
            ms.FindCurrent = next < 0 ? 0 : next;
            ms.FindVisited = Math.Min(ms.FindMatches.Count, ms.FindVisited + 1);
            ms.Anchor = ms.FindMatches[ms.FindCurrent];
            SetCaret(ms, ds, ms.Anchor + text.Length, true);
            return true;
        }

        /// <summary>Queues a print job of the document on printerName (null or empty: the default printer) with the document's settings.</summary>
        static bool Print(DocState ds, ViewState vs, string printerName)
        {
            FrameState fs = vs == null ? null : Frame((CHwordFrame*)vs.Frame);
            if (fs == null || string.IsNullOrEmpty(ds.FilePath)) return false;
            fs.PrintJobs.Add(new PrintJob { FilePath = ds.FilePath, PrinterName = string.IsNullOrEmpty(printerName) ? null : printerName, DefaultSetting = false, Pages = ds.TotalPage });
            return true;
        }

        /// <summary>
        /// Imports a PDF file ("%PDF" at its start) into the temporary document path: the engine has
        /// no PDF reader here, so the document keeps the file's bytes and opens with one page.
        /// </summary>
        static bool ImportPdf(CTalretecParameterSet* set)
        {
            if (set == null) return false;
            string pdf = Natives.Text(Natives.bcu(set, ItemPdfPath)), temp = Natives.Text(Natives.bcu(set, ItemPdfTempPath));
            if (string.IsNullOrEmpty(pdf) || string.IsNullOrEmpty(temp) || !File.Exists(pdf)) return false;
            byte[] data = File.ReadAllBytes(pdf);
            if (data.Length < 4 || data[0] != (byte)'%' || data[1] != (byte)'P' || data[2] != (byte)'D' || data[3] != (byte)'F') return false;
            File.WriteAllBytes(temp, data);
            return true;
        }
    }
}
