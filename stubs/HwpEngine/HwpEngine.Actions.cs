// Stand-in for what the HWP engine does when an action runs. An action the app implements (its
// framework site answers GetDefault for it) goes back to the app through the site's entry points:
// GetDefault, Modify (the app's dialog) and, on OK, Execute. The engine's own actions that the
// viewer's commands reach work on the active view's document: page moves, go to a page, zoom,
// find and find again, select all and copy, a print job of the pages chosen in the app's print
// dialog and the document information, both dialogs shown through the XControl manager the app
// handed the engine. After a move or a zoom the engine tells the active frame's site to update
// its figures. Any other action is only recorded. The status-bar indicators read page, line and
// character from the caret.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using HwpEngineNative;
using TalretecOfficeUtil;

namespace HwpEngineNative
{
    /// <summary>
    /// The app's side of the engine's own dialogs, as the app hands it (its XControl manager): the
    /// managed dialog that stands for one of the engine's dialog ids.
    /// </summary>
    public interface IDialogSite
    {
        /// <summary>Shows the dialog of dialogId modally; true when the user confirms it.</summary>
        bool DoModal(string dialogId);

        /// <summary>The text of the control ctrlId in the open dialog of dialogId; null when none is open.</summary>
        string GetText(string dialogId, string ctrlId);
    }

    /// <summary>The app frame as the engine tells it of changed figures (the frame site the wrapper hands it).</summary>
    public interface IFrameUpdateSite
    {
        /// <summary>Updates the frame's widgets that follow flags (UpdateFlag bits); sync: at once.</summary>
        void OnUpdateUI(int flags, bool sync);
    }
}

public static unsafe partial class HwpEngine
{
    // The engine's action ids, as the app's command table names them.
    public const int ActionFileSummary = 32848, ActionPrint = 33024, ActionGoto = 33840, ActionCopy = 33937, ActionSelectAll = 33968;
    public const int ActionFind = 33792, ActionRepeatFind = 33824, ActionRepeatFindReverse = 33825, ActionRepeatFindForward = 33826, ActionRepeatFindBackward = 33827, ActionQuickFind = 35203;
    public const int ActionMoveDocumentBegin = 33674, ActionMoveDocumentEnd = 33675, ActionMovePageUp = 33680, ActionMovePageDown = 33681, ActionMovePageBegin = 33689, ActionMovePageEnd = 33690;
    public const int ActionGotoFirstPage = 54544, ActionGotoPrevPage = 54545, ActionGotoNextPage = 54546, ActionGotoLastPage = 54547;
    public const int ActionZoom = 34560, ActionZoomNormal = 34561, ActionZoomFitPage = 34562, ActionZoomFitWidth = 34563, ActionZoomShrink = 53632, ActionZoomMagnify = 53633;
    public const int IndicatorPageInfo = 54793, IndicatorLineInfo = 54795, IndicatorCharUnit = 54796;

    /// <summary>
    /// The sets of the engine's actions that take one: go to (what to go to and its number), the
    /// view options (zoom type and ratio) and the quick find (the text).
    /// </summary>
    public const int SetInsertNumber = 0x8010, SetViewOptions = 0x8011, SetQuickFind = 8;
    public const uint ItemGotoCode = 0x4002, ItemGotoNumber = 0x4005, ItemZoomType = 0x4003, ItemZoomRatio = 0x4004, ItemFindText = 6;
    /// <summary>Go-to code of a page; zoom types: a ratio, the page width, the whole page (and both within the view's limits).</summary>
    public const int GotoPage = 1, ZoomCustom = 0, ZoomFitWidth = 1, ZoomFitPage = 2, ZoomFitWidthLimited = 3, ZoomFitPageLimited = 4;
    /// <summary>The app's dialogs of the document information and of printing (its range of pages: "n" or "n-m", empty for all).</summary>
    public const string DocInfoDialog = "DocInfoDlg", PrintDialog = "PrintSheetDlg", PrintRangeControl = "PrintBasePage::IDC_PRINT_RANGE";
    const int IdOk = 1;
    /// <summary>The frame's update flags the engine sends: after a zoom, after the caret or page moved.</summary>
    const int UpdateZoom = 0x4, UpdateMoved = 0x20;

    /// <summary>The set ids of the engine's own actions that take a set.</summary>
    static void RegisterEngineSets(ActionManagerState state)
    {
        state.SetIds[ActionGoto] = SetInsertNumber;
        state.SetIds[ActionZoom] = SetViewOptions;
        state.SetIds[ActionQuickFind] = SetQuickFind;
    }

    /// <summary>
    /// Hands an action the app implements back to the app through its framework site: the site's
    /// defaults (false when the app does not implement the action), its dialog, and on OK the run.
    /// False when the app did not take the action; result is the app's answer.
    /// </summary>
    static bool RunBySite(int actionId, out bool result)
    {
        result = false;
        OfficeFrameworkSiteProxy* site = (OfficeFrameworkSiteProxy*)App(GetApp()).OfficeFrameworkSite;
        if (site == null) return false;
        NativeState.Of<ActionManagerState>(GetActionManager()).SetIds.TryGetValue(actionId, out int setId);
        CTalretecParameterSet* set = Natives.ParameterSetCreate(setId);
        // each entry point wraps the set and releases its hold when the call ends
        Natives.ParameterAddRef(set);
        bool taken = BrineVo.Module1.GetActionDefault(site, actionId, set, null);
        if (taken)
        {
            Natives.ParameterAddRef(set);
            if (BrineVo.Module1.ModifyAction(site, actionId, set, null) == IdOk)
            {
                Natives.ParameterAddRef(set);
                result = BrineVo.Module1.ExecuteAction(site, actionId, set, null);
            }
        }
        Natives.ParameterRelease(set);
        return taken;
    }

    /// <summary>
    /// Runs one of the engine's own actions on the active view with the values in set (null: the
    /// values the action holds). An action that is none of those is recorded and answers true.
    /// </summary>
    static bool RunEngineAction(int actionId, CTalretecParameterSet* set)
    {
        ViewState v = View(ActiveAppView());
        MarkerState m = v == null ? null : Marker((CHwpMarker*)v.Marker);
        DocState d = Doc(ActiveAppDoc());
        switch (actionId)
        {
            case ActionMovePageUp: case ActionGotoPrevPage: return MoveToPage(v, m, d, m == null ? 0 : m.Page - 1);
            case ActionMovePageDown: case ActionGotoNextPage: return MoveToPage(v, m, d, m == null ? 0 : m.Page + 1);
            case ActionGotoFirstPage: return MoveToPage(v, m, d, 0);
            case ActionGotoLastPage: return MoveToPage(v, m, d, d == null ? 0 : d.PageCount - 1);
            case ActionMovePageBegin: return MoveToPage(v, m, d, m == null ? 0 : m.Page);
            case ActionMovePageEnd:
                if (m == null || d == null) return false;
                Select(v, m, d, LineEndOf(d.Text, Math.Min((m.Page + 1) * LinesPerPage, LineCount(d.Text)) - 1), -1);
                return true;
            case ActionMoveDocumentBegin: case ActionMoveDocumentEnd:
                if (m == null || d == null) return false;
                Select(v, m, d, actionId == ActionMoveDocumentBegin ? 0 : d.Text.Length, -1);
                return true;
            case ActionGoto: return set == null ? GotoByDialog(v, m, d) : Goto(v, m, d, set);
            case ActionZoom: case ActionZoomNormal: case ActionZoomFitPage: case ActionZoomFitWidth: case ActionZoomShrink: case ActionZoomMagnify:
                return Zoom(v, actionId, set);
            case ActionQuickFind: return Find(v, m, d, set == null ? null : Natives.Text(Natives.bcu(set, ItemFindText)), false);
            case ActionFind: case ActionRepeatFind: case ActionRepeatFindForward: return Find(v, m, d, null, false);
            case ActionRepeatFindReverse: case ActionRepeatFindBackward: return Find(v, m, d, null, true);
            case ActionSelectAll:
                if (m == null || d == null) return false;
                Select(v, m, d, d.Text.Length, 0);
                return true;
            case ActionCopy: return m != null && Copy(m.SelectedText);
            case ActionPrint: return Print(d);
            case ActionFileSummary: return d != null && !d.Empty && App(GetApp()).XControlManager is IDialogSite dialogs && dialogs.DoModal(DocInfoDialog);
            default: return true;
        }
    }

    /// <summary>The defaults of an engine action: the view's zoom, the caret's page to go to, the last text searched.</summary>
    public static bool ActionGetDefault(int actionId, CTalretecParameterSet* set)
    {
        ViewState v = View(ActiveAppView());
        MarkerState m = v == null ? null : Marker((CHwpMarker*)v.Marker);
        switch (actionId)
        {
            case ActionZoom:
                if (v == null) return false;
                Natives.bco(set, ItemZoomType, 6, (uint)v.ZoomType);
                Natives.bco(set, ItemZoomRatio, 9, (uint)v.Zoom);
                return true;
            case ActionGoto:
                if (m == null) return false;
                Natives.bco(set, ItemGotoCode, 6, GotoPage);
                Natives.bco(set, ItemGotoNumber, 9, (uint)(m.Page + 1));
                return true;
            case ActionQuickFind:
                if (m == null) return false;
                IntPtr text = Marshal.StringToHGlobalUni(m.FindText);
                Natives.ParameterSetString(set, ItemFindText, (ushort*)text);
                Marshal.FreeHGlobal(text);
                return true;
            default:
                return true;
        }
    }

    static int LineCount(string text) => text.Split('\n').Length;
    static int LineEndOf(string text, int line) { int start = PlainText.LineStartOf(text, line), i = text.IndexOf('\n', start); return i < 0 ? text.Length : i; }

    /// <summary>
    /// Puts the caret at caret and the selection's other end at anchor (-1: no selection); line,
    /// page and the selected text follow, and the view scrolls to the caret's page.
    /// </summary>
    static void Select(ViewState v, MarkerState m, DocState d, int caret, int anchor)
    {
        string text = d.Text;
        m.Caret = Math.Max(0, Math.Min(caret, text.Length));
        m.Anchor = anchor < 0 ? m.Caret : Math.Max(0, Math.Min(anchor, text.Length));
        m.Line = PlainText.LineOf(text, m.Caret);
        m.Page = Math.Min(d.PageCount - 1, m.Line / LinesPerPage);
        int from = Math.Min(m.Anchor, m.Caret);
        m.SelectedText = text.Substring(from, Math.Max(m.Anchor, m.Caret) - from);
        if (v != null) v.VertPos = m.Page * PageHeight * v.Zoom / 100;
        UpdateFrame(UpdateMoved);
    }

    /// <summary>Tells the active frame's site to update the widgets that follow flags.</summary>
    static void UpdateFrame(int flags) => (Frame(ActiveFrame())?.Site as IFrameUpdateSite)?.OnUpdateUI(flags, false);

    /// <summary>The caret to the first line of page (from 0); false outside the document.</summary>
    static bool MoveToPage(ViewState v, MarkerState m, DocState d, int page)
    {
        if (m == null || d == null || page < 0 || page >= d.PageCount) return false;
        Select(v, m, d, PlainText.LineStartOf(d.Text, page * LinesPerPage), -1);
        m.Page = page;
        return true;
    }

    /// <summary>Goes to the page the set names (counted from 1); other go-to codes move nothing.</summary>
    static bool Goto(ViewState v, MarkerState m, DocState d, CTalretecParameterSet* set)
    {
        if (set == null || !Natives.ParameterItemExist(set, ItemGotoNumber)) return false;
        int code = Natives.ParameterItemExist(set, ItemGotoCode) ? (int)Natives.bcx(set, ItemGotoCode) : GotoPage;
        return code == GotoPage && MoveToPage(v, m, d, (int)Natives.bcx(set, ItemGotoNumber) - 1);
    }

    /// <summary>
    /// Zoom by 10% steps, to 100%, to the set's ratio or type; the fit types compute the ratio at
    /// which an A4 page (794 by 1123 pixels at 100%) fits the view by width or whole. 10% to 500%.
    /// </summary>
    static bool Zoom(ViewState v, int actionId, CTalretecParameterSet* set)
    {
        if (v == null) return false;
        int type = ZoomCustom, ratio = v.Zoom;
        switch (actionId)
        {
            case ActionZoomNormal: ratio = 100; break;
            case ActionZoomFitPage: type = ZoomFitPage; break;
            case ActionZoomFitWidth: type = ZoomFitWidth; break;
            case ActionZoomMagnify: ratio = (v.Zoom / 10 + 1) * 10; break;
            case ActionZoomShrink: ratio = (v.Zoom - 1) / 10 * 10; break;
            default:
                if (set == null) return false;
                if (Natives.ParameterItemExist(set, ItemZoomType)) type = (int)Natives.bcx(set, ItemZoomType);
                if (Natives.ParameterItemExist(set, ItemZoomRatio)) ratio = (int)Natives.bcx(set, ItemZoomRatio);
                break;
        }
        double width = v.Width > 0 ? v.Width : 1000, height = v.Height > 0 ? v.Height : 700;
        if (type == ZoomFitWidth || type == ZoomFitWidthLimited) ratio = (int)(width * 100 / 794);
        else if (type == ZoomFitPage || type == ZoomFitPageLimited) ratio = (int)Math.Min(width * 100 / 794, height * 100 / 1123);
        v.ZoomType = type;
        v.Zoom = Math.Max(10, Math.Min(500, ratio));
        UpdateFrame(UpdateZoom);
        return true;
    }

    /// <summary>
    /// Selects the next match of text (null: the last text searched) after the selection, or the
    /// one before it backward, from the other end again past the last one; case is ignored.
    /// </summary>
    static bool Find(ViewState v, MarkerState m, DocState d, string text, bool backward)
    {
        if (m == null || d == null) return false;
        if (string.IsNullOrEmpty(text)) text = m.FindText;
        if (string.IsNullOrEmpty(text)) return false;
        m.FindText = text;
        List<int> matches = PlainText.Matches(d.Text, text);
        if (matches.Count == 0) return false;
        int start = Math.Min(m.Anchor, m.Caret);
        int next = backward ? matches.FindLastIndex(i => i < start) : matches.FindIndex(i => i > start || (i == start && m.Anchor == m.Caret));
        if (next < 0) next = backward ? matches.Count - 1 : 0;
        Select(v, m, d, matches[next] + text.Length, matches[next]);
        return true;
    }

    /// <summary>The first and last page (from 1) chosen in the print dialog.</summary>
    static int s_PrintFrom, s_PrintTo;

    /// <summary>
    /// Shows the app's print dialog over the active document; on OK queues a print job of the
    /// pages chosen there. False without the app's dialogs or when the dialog is cancelled.
    /// </summary>
    static bool Print(DocState d)
    {
        if (d == null || d.Empty || string.IsNullOrEmpty(d.FilePath) || !(App(GetApp()).XControlManager is IDialogSite dialogs)) return false;
        s_PrintFrom = 1;
        s_PrintTo = d.PageCount;
        if (!dialogs.DoModal(PrintDialog)) return false;
        FramePrint(ActiveFrame(), new PrintJob { FromPage = s_PrintFrom, ToPage = s_PrintTo });
        return true;
    }

    /// <summary>
    /// The print dialog's OK asks the engine to take its values (UpdateData): its range text gives
    /// the pages to print. A range the document does not have is refused: result item 1 is 0,
    /// which keeps the dialog open.
    /// </summary>
    static bool TakePrintRange(CTalretecParameterSet* result)
    {
        DocState d = Doc(ActiveAppDoc());
        string range = (App(GetApp()).XControlManager as IDialogSite)?.GetText(PrintDialog, PrintRangeControl) ?? "";
        string[] ends = range.Trim().Length == 0 ? new string[0] : range.Split('-');
        int from = 1, to = d == null ? 0 : d.PageCount;
        bool valid = d != null && ends.Length <= 2
            && (ends.Length == 0 || int.TryParse(ends[0], out from) && int.TryParse(ends[ends.Length - 1], out to))
            && 1 <= from && from <= to && to <= d.PageCount;
        if (valid)
        {
            s_PrintFrom = from;
            s_PrintTo = to;
        }
        if (result != null) Natives.bcp(result, 1, 4, valid ? 1 : 0);
        return true;
    }

    /// <summary>Puts text on the Windows clipboard and into the office clipboard's list; false without text.</summary>
    static bool Copy(string text)
    {
        if (string.IsNullOrEmpty(text)) return false;
        System.Windows.Forms.Clipboard.SetText(text);
        Natives.ClipboardManagerAddItem(text);
        return true;
    }

    /// <summary>
    /// The text a status-bar indicator shows: the caret's page of all pages, its line on the page
    /// and its character on the line; null for other actions or without a document.
    /// </summary>
    public static string IndicatorText(int actionId)
    {
        ViewState v = View(ActiveAppView());
        MarkerState m = v == null ? null : Marker((CHwpMarker*)v.Marker);
        DocState d = Doc(ActiveAppDoc());
        if (m == null || d == null || d.Empty) return null;
        switch (actionId)
        {
            case IndicatorPageInfo: return string.Format(CultureInfo.InvariantCulture, "Page {0}/{1}", m.Page + 1, d.PageCount);
            case IndicatorLineInfo: return string.Format(CultureInfo.InvariantCulture, "Line {0}", m.Line % LinesPerPage + 1);
            case IndicatorCharUnit: return string.Format(CultureInfo.InvariantCulture, "Char {0}", m.Caret - PlainText.LineStartOf(d.Text, m.Line) + 1);
            default: return null;
        }
    }

    /// <summary>What the engine asks the shown dialogs to do, per dialog id (a method and its argument set).</summary>
    static readonly Dictionary<string, List<KeyValuePair<string, IntPtr>>> s_DialogCalls = new Dictionary<string, List<KeyValuePair<string, IntPtr>>>();

    /// <summary>The calls waiting for the dialog of dialogId; the caller owns the argument sets.</summary>
    public static List<KeyValuePair<string, IntPtr>> TakeDialogCalls(string dialogId)
    {
        if (dialogId == null || !s_DialogCalls.TryGetValue(dialogId, out var calls)) return new List<KeyValuePair<string, IntPtr>>();
        s_DialogCalls.Remove(dialogId);
        return calls;
    }

    static void CallDialog(string dialogId, string method, CTalretecParameterSet* args)
    {
        if (!s_DialogCalls.TryGetValue(dialogId, out var calls)) s_DialogCalls[dialogId] = calls = new List<KeyValuePair<string, IntPtr>>();
        calls.Add(new KeyValuePair<string, IntPtr>(method, (IntPtr)args));
    }

    /// <summary>
    /// The document information dialog is filled when it starts: characters with and without
    /// spaces, hanja, words, lines, paragraphs and pages of the active document, the 200-character
    /// manuscript sheets they fill, no frame objects.
    /// </summary>
    static void FillDocumentInfo()
    {
        DocState d = Doc(ActiveAppDoc());
        if (d == null) return;
        string text = d.Text.Replace("\r", "");
        int withSpaces = 0, withoutSpaces = 0, hanja = 0, words = 0;
        bool inWord = false;
        foreach (char c in text)
        {
            if (c == '\n') { inWord = false; continue; }
            withSpaces++;
            if (char.IsWhiteSpace(c)) { inWord = false; continue; }
            withoutSpaces++;
            if (c >= '\u4E00' && c <= '\u9FFF') hanja++;
            if (!inWord) words++;
            inWord = true;
        }
        int lines = text.Length == 0 ? 0 : text.TrimEnd('\n').Split('\n').Length;
        int paragraphs = 0;
        foreach (string line in text.Split('\n')) if (line.Trim().Length > 0) paragraphs++;
        CTalretecParameterSet* args = Natives.ParameterSetCreate(0);
        Natives.bcp(args, 1, 6, 0);
        int[] counts = { hanja, withSpaces, withoutSpaces, words, lines, paragraphs, d.PageCount, (withSpaces + 199) / 200, 0 };
        for (int i = 0; i < counts.Length; i++)
        {
            IntPtr s = Marshal.StringToHGlobalUni(counts[i].ToString(CultureInfo.InvariantCulture));
            Natives.ParameterSetString(args, (uint)(i + 2), (ushort*)s);
            Marshal.FreeHGlobal(s);
        }
        CallDialog(DocInfoDialog, "UDM_SetStatisticData", args);
    }
}
