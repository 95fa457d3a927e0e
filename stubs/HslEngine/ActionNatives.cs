// Stand-in for the native presentation engine's (HslEngine) actions on the viewer's document,
// computed on the frame's slides and views: the show's start, end, slide moves (also to a slide
// of its navigator or slide list), popup menu, pointer, pen, black or white screen and ink,
// printing, zoom, find (also the menu bar's search box) and the document information.
// CreateAction (AppNatives.cs) hands each action its handler; an action's defaults are the
// values it starts with.
using System;
using System.IO;
using System.Text.RegularExpressions;
using TalretecOfficeUtil;

namespace HslEngine
{
    public unsafe partial class HslNatives
    {
        /// <summary>The show's slide moves and its popup menu.</summary>
        public const int ActionShowPrevious = 34503, ActionShowNext = 34504, ActionShowFirst = 34509, ActionShowLast = 34510, ActionShowPopupMenu = 34519;
        /// <summary>The set of a show from the current slide (ShowCurrent), and the show's popup menu (IDC_ShowPopupMenu).</summary>
        public const int SetShowFromCurrent = 0x25e, MenuShowPopup = 41;
        /// <summary>
        /// The show's go-to actions: to the slide the set names (its item 16385), and the
        /// navigator's entries, one action a slide from the first slide's on.
        /// </summary>
        public const int ActionShowGotoPageIndex = 0x8901, ActionShowGotoPageBegin = 0x8902, ActionShowGotoPageEnd = 0x8AFF;
        public const uint ItemGotoPage = 16385;
        public const int ActionDocInfo = 32771, ActionPrint = 32784, ActionFind = 32928, ActionTotalFind = 32931;
        /// <summary>
        /// The show's arrow and pen pointer, its black and white screens (each toggles), the
        /// visibility of its ink (toggles) and the erase of its ink.
        /// </summary>
        public const int ActionShowArrow = 34477, ActionShowPenPointer = 34536, ActionShowBlackScreen = 34465, ActionShowWhiteScreen = 34466,
            ActionShowVisibleInk = 34467, ActionShowEraseInk = 34475;
        /// <summary>Cursor types of the show: none (the arrow), the first and last of the pens (the eraser last), the pen pointer.</summary>
        public const int CursorNone = 0, CursorPen = 10, CursorEraser = 14, CursorPenPointer = 19;
        /// <summary>The text item of the menu bar's search (TOTALFIND_SEARCHTEXT).</summary>
        public const uint ItemTotalFindText = 28672;
        public const int ActionZoom = 53324, ActionZoomValue = 53335, ActionZoomFit = 53416, ActionZoomInc = 53417, ActionZoomDec = 53418;
        /// <summary>The print action's option set and its items.</summary>
        public const uint ItemPrintOption = 16384, ItemPrintCurrent = 16384, ItemPageRange = 16385, ItemDocumentName = 16389,
            ItemPrintAll = 16390, ItemFirstPage = 16398, ItemLastPage = 16399, ItemPrintSelection = 16406, ItemPrinterName = 16413;
        /// <summary>Items of the document information: path, creation and last write time, slide and hidden slide counts.</summary>
        public const uint ItemDocPath = 4, ItemDocCreated = 16, ItemDocModified = 17, ItemDocSlides = 20, ItemDocHiddenSlides = 21;
        /// <summary>Items of the zoom set (kind, percent) and of the find set (text, match case, whole word, backward).</summary>
        public const uint ItemZoomType = 0, ItemZoomValue = 1, ItemFindText = 0, ItemMatchCase = 1, ItemWholeWord = 2, ItemBackward = 3;
        /// <summary>Zoom kinds of the set: the user's percent and fit to the window; zoom modes of a view.</summary>
        public const int ZoomUser = 5, ZoomFitPage = 7, ZoomModeRatio = 0, ZoomModeFit = 1;
        /// <summary>The slide view, the one zoom acts on.</summary>
        public const int ViewStyleSlide = 1;
        const double ZoomMin = 10, ZoomMax = 500, ZoomStep = 10;

        /// <summary>The handler of an action on the frame's document; null for the actions the stand-in only records.</summary>
        static Func<IntPtr, IntPtr, bool> DocumentAction(FrameState f, CTalretecAction* action, int actionID)
        {
            if (actionID >= ActionShowGotoPageBegin && actionID <= ActionShowGotoPageEnd)
                return (a, set) => GotoShow(f, actionID - ActionShowGotoPageBegin);
            switch (actionID)
            {
                case ActionRunShow:
                    return (a, set) => StartShow(f, (CTalretecParameterSet*)set);
                case ActionFinishShow:
                    return (a, set) => { bool running = f.ShowMode >= 0; f.ShowMode = -1; return running; };
                case ActionShowPrevious: case ActionShowNext: case ActionShowFirst: case ActionShowLast:
                    return (a, set) => MoveShow(f, actionID);
                case ActionShowGotoPageIndex:
                    return (a, set) => set != IntPtr.Zero && GotoShow(f, (int)bcx((void*)set, ItemGotoPage));
                case ActionShowPopupMenu:
                    return (a, set) => f.ShowMode >= 0 && PopupMenu(MenuShowPopup);
                case ActionShowCursor: case ActionShowPen:
                    return (a, set) => f.ShowMode >= 0 && set != IntPtr.Zero && ShowCursor(f, (int)bcx((void*)set, ItemCursorType));
                case ActionShowArrow: case ActionShowPenPointer:
                    return (a, set) => f.ShowMode >= 0 && ShowCursor(f, actionID == ActionShowArrow ? CursorNone : CursorPenPointer);
                case ActionShowBlackScreen: case ActionShowWhiteScreen: case ActionShowVisibleInk: case ActionShowEraseInk:
                    return (a, set) => f.ShowMode >= 0 && ShowScreenOrInk(f, actionID);
                case ActionPrint:
                    PrintDefaults(f, action->m_pValues);
                    return (a, set) => Print(f, (CTalretecParameterSet*)set);
                case ActionDocInfo:
                    DocInfoDefaults(f, action->m_pValues);
                    return null;
                case ActionZoom: case ActionZoomValue: case ActionZoomFit: case ActionZoomInc: case ActionZoomDec:
                    ViewState view = SlideView(f);
                    if (view != null)
                    {
                        bco(action->m_pValues, ItemZoomType, ParameterTypeUInt, (uint)(view.ZoomMode == ZoomModeFit ? ZoomFitPage : ZoomUser));
                        bcn(action->m_pValues, ItemZoomValue, ParameterTypeFloat, (float)view.Zoom);
                    }
                    return (a, set) => Zoom(f, actionID, (CTalretecParameterSet*)set);
                case ActionFind:
                    return (a, set) => Find(f, (CTalretecParameterSet*)set);
                case ActionTotalFind:
                    return (a, set) => set != IntPtr.Zero && FindText(f, Text(bcu((void*)set, ItemTotalFindText)), false, false, false);
            }
            return null;
        }

        /// <summary>Item types: a number, an unsigned number and a float.</summary>
        const ushort ParameterTypeInt = 4, ParameterTypeUInt = 8, ParameterTypeFloat = 10;

        /// <summary>Starts the show at the first slide, or at the working slide with the ShowCurrent set; a document without slides has no show.</summary>
        static bool StartShow(FrameState f, CTalretecParameterSet* set)
        {
            if (f.Pages.Count == 0) return false;
            f.ShowPage = set != null && ParameterSetGetId(set) == SetShowFromCurrent ? Math.Min(f.WorkingPage, f.Pages.Count - 1) : 0;
            f.ShowMode = 0;
            f.ShowScreen = f.ShowInk = 0;
            f.ShowInkHidden = false;
            return true;
        }

        /// <summary>
        /// Chooses the show's pointer or pen by its cursor type; a pen or the eraser is also the
        /// show's pen type (its number among the pens, from 1), a pointer leaves no pen.
        /// </summary>
        static bool ShowCursor(FrameState f, int cursorType)
        {
            f.Values.Set("GetShowCursorType", cursorType);
            f.Values.Set("GetShowPenType", cursorType >= CursorPen && cursorType <= CursorEraser ? cursorType - CursorPen + 1 : 0);
            return true;
        }

        /// <summary>Toggles the show's black or white screen (one replaces the other) or its ink's visibility, or erases its ink.</summary>
        static bool ShowScreenOrInk(FrameState f, int actionID)
        {
            if (actionID == ActionShowVisibleInk) f.ShowInkHidden = !f.ShowInkHidden;
            else if (actionID == ActionShowEraseInk) f.ShowInk = 0;
            else f.ShowScreen = f.ShowScreen == actionID ? 0 : actionID;
            return true;
        }

        /// <summary>Whether a show action is chosen: its ink visible; null for the other actions.</summary>
        static bool? IsCheckedShowAction(FrameState f, int actionID) =>
            actionID == ActionShowVisibleInk ? f.ShowMode >= 0 && !f.ShowInkHidden : null;

        /// <summary>Moves the running show to its first, previous, next or last slide, within the slides.</summary>
        static bool MoveShow(FrameState f, int actionID)
        {
            if (f.ShowMode < 0 || f.Pages.Count == 0) return false;
            int last = f.Pages.Count - 1;
            int page = actionID == ActionShowFirst ? 0 : actionID == ActionShowLast ? last : f.ShowPage + (actionID == ActionShowNext ? 1 : -1);
            f.ShowPage = Math.Max(0, Math.Min(last, page));
            return true;
        }

        /// <summary>Moves the running show to the slide of the index; false for an index that is no slide.</summary>
        static bool GotoShow(FrameState f, int index)
        {
            if (f.ShowMode < 0 || index < 0 || index >= f.Pages.Count) return false;
            f.ShowPage = index;
            return true;
        }

        /// <summary>The office framework site the app handed over (its managed framework); null without one.</summary>
        static BrineVo.IOfficeFrameworkSiteCli FrameworkSite()
        {
            AppState s = App(s_App);
            return s == null ? null : OfficeFrameworkSiteProxy.ManagedSite(s.OfficeFrameworkSite) as BrineVo.IOfficeFrameworkSiteCli;
        }

        /// <summary>Opens one of the app's context menus, by its number, through the office framework site.</summary>
        static bool PopupMenu(int menuId)
        {
            BrineVo.IOfficeFrameworkSiteCli site = FrameworkSite();
            if (site == null) return false;
            site.PopupMenu(menuId, 0, 0, 0, null);
            return true;
        }

        /// <summary>The printer made active (SetActivePrinter); null: the default one.</summary>
        static string ActivePrinter() => NativeState.Of<Values>(GetHslPrinterManager())?.Get("Active", (string)null);

        /// <summary>The print set's defaults: the document, the active printer and every slide.</summary>
        static void PrintDefaults(FrameState f, CTalretecParameterSet* values)
        {
            CTalretecParameterSet* option = ParameterSetCreate((int)ItemPrintOption);
            ParameterSetString(option, ItemDocumentName, Str(f.Title));
            if (ActivePrinter() != null) ParameterSetString(option, ItemPrinterName, Str(ActivePrinter()));
            bco(option, ItemPrintAll, ParameterTypeUInt, 1);
            bco(option, ItemFirstPage, ParameterTypeUInt, 1);
            bco(option, ItemLastPage, ParameterTypeUInt, (uint)f.Pages.Count);
            ParameterSetObject(values, ItemPrintOption, ParameterItems.PIT_SET, option);
            ParameterRelease(option);
        }

        /// <summary>
        /// Queues a print job of the slides the set names: all of them, the working slide, the
        /// selected ones or those of the page range ("1,3-4"), on the active printer.
        /// </summary>
        static bool Print(FrameState f, CTalretecParameterSet* set)
        {
            AppState s = App(s_App);
            if (s == null || !f.Attached || f.Pages.Count == 0) return false;
            CTalretecParameterSet* option = set == null ? null : (CTalretecParameterSet*)ParameterGetObject(set, ItemPrintOption, ParameterItems.PIT_SET);
            System.Collections.Generic.List<int[]> range = option == null ? null : RangeParts(Text(bcu(option, ItemPageRange)));
            PrintJob job = new PrintJob { FilePath = f.Path, PrinterName = ActivePrinter() };
            for (int i = 0; i < f.Pages.Count; i++)
            {
                bool print = option == null || bcx(option, ItemPrintAll) != 0 ? true
                    : bcx(option, ItemPrintCurrent) != 0 ? i == f.WorkingPage
                    : bcx(option, ItemPrintSelection) != 0 ? f.Pages[i].Selected
                    : range != null && range.Exists(part => part[0] <= i + 1 && i + 1 <= part[1]);
                if (print) job.Slides.Add(i + 1);
            }
            if (option != null) ParameterRelease(option);
            if (job.Slides.Count == 0) return false;
            s.PrintJobs.Add(job);
            return true;
        }

        /// <summary>The document information the dialog shows: the path, the file's times and the slide counts.</summary>
        static void DocInfoDefaults(FrameState f, CTalretecParameterSet* values)
        {
            ParameterSetString(values, ItemDocPath, Str(f.Path));
            if (File.Exists(f.Path))
            {
                ParameterSetString(values, ItemDocCreated, Str(File.GetCreationTime(f.Path).ToString("yyyy-MM-dd HH:mm")));
                ParameterSetString(values, ItemDocModified, Str(File.GetLastWriteTime(f.Path).ToString("yyyy-MM-dd HH:mm")));
            }
            bcp(values, ItemDocSlides, ParameterTypeInt, f.Pages.Count);
            bcp(values, ItemDocHiddenSlides, ParameterTypeInt, f.Pages.FindAll(page => page.Hidden).Count);
        }

        /// <summary>The frame's slide view; null while it has none.</summary>
        static ViewState SlideView(FrameState f)
        {
            foreach (IntPtr view in f.Views)
            {
                ViewState v = View((IHslView*)view);
                if (v != null && v.ViewStyle == ViewStyleSlide) return v;
            }
            return null;
        }

        /// <summary>
        /// Zooms the slide view: to fit the view (the fit action, or the set's kind), a step in or
        /// out, or to the set's percent; the zoom stays within 10% and 500%.
        /// </summary>
        static bool Zoom(FrameState f, int actionID, CTalretecParameterSet* set)
        {
            ViewState v = SlideView(f);
            if (v == null) return false;
            bool fit = actionID == ActionZoomFit || (set != null && (actionID == ActionZoom || actionID == ActionZoomValue) && bcx(set, ItemZoomType) == ZoomFitPage);
            double zoom;
            if (fit) zoom = FitZoom(v, v.Width, v.Height);
            else if (actionID == ActionZoomInc || actionID == ActionZoomDec) zoom = v.Zoom + (actionID == ActionZoomInc ? ZoomStep : -ZoomStep);
            else if (set != null && ParameterItemExist(set, ItemZoomValue)) zoom = bcv(set, ItemZoomValue);
            else return false;
            v.Zoom = Math.Max(ZoomMin, Math.Min(ZoomMax, zoom));
            v.ZoomMode = fit ? ZoomModeFit : ZoomModeRatio;
            return true;
        }

        /// <summary>Finds the find set's text with its options (match case, whole word, backward).</summary>
        static bool Find(FrameState f, CTalretecParameterSet* set) =>
            set != null && FindText(f, Text(bcu(set, ItemFindText)), bcx(set, ItemMatchCase) != 0, bcx(set, ItemWholeWord) != 0, bcx(set, ItemBackward) != 0);

        /// <summary>
        /// Finds the text in the slide titles from the slide after the working one (before it,
        /// backward) round to the working slide; the slide found becomes the working and the only
        /// selected one.
        /// </summary>
        static bool FindText(FrameState f, string text, bool matchCase, bool wholeWord, bool backward)
        {
            if (string.IsNullOrEmpty(text) || f.Pages.Count == 0) return false;
            string pattern = wholeWord ? @"\b" + Regex.Escape(text) + @"\b" : Regex.Escape(text);
            Regex regex = new Regex(pattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            int step = backward ? -1 : 1, count = f.Pages.Count;
            for (int n = 1; n <= count; n++)
            {
                int i = ((f.WorkingPage + n * step) % count + count) % count;
                if (!regex.IsMatch(f.Pages[i].Title)) continue;
                foreach (PageState page in f.Pages) page.Selected = false;
                f.Pages[i].Selected = true;
                f.WorkingPage = i;
                return true;
            }
            return false;
        }
    }
}
