// Stand-in for the native parts of the HWP engine around the views: rulers and the ruler tab
// button (windows that follow their view), the outline sub view (it walks the document's numbered
// headings), the document compare manager (it keeps the compared files' names), the meta tags of
// the active document and the UI helper's shared parameter sets.
using System;
using System.Collections.Generic;
using HwpEngineNative;
using TalretecOfficeUtil;

public static unsafe partial class HwpEngine
{
    // ---- rulers ----
    public static CHwpRuler* CreateRuler(IntPtr parent, bool vertical, CHwpRulerTabButton* tabButton) =>
        NativeState.New<CHwpRuler>(new RulerState { Parent = parent, Vertical = vertical, TabButton = (IntPtr)tabButton, Window = NewWindow() });
    public static CHwpRulerTabButton* CreateRulerTabButton(IntPtr parent) =>
        NativeState.New<CHwpRulerTabButton>(new RulerState { Parent = parent, Window = NewWindow() });
    public static RulerState Ruler(void* p) => NativeState.Of<RulerState>(p);

    // ---- sub view (outline) ----
    public static IHwpSubView* CreateSubView(int kind, object site) => NativeState.New<IHwpSubView>(new SubViewState { Kind = kind, Site = site });
    public static SubViewState SubView(IHwpSubView* p) => NativeState.Of<SubViewState>(p);

    /// <summary>The outline list of the sub view's document; empty without one.</summary>
    public static List<Outline> SubViewOutlines(IHwpSubView* p)
    {
        DocState d = Doc((void*)SubView(p).Document);
        return d == null ? new List<Outline>() : d.Outlines;
    }

    /// <summary>Moves the caret of the active view to the outline entry's line.</summary>
    public static bool SubViewGoto(IHwpSubView* p, int outlineId)
    {
        foreach (Outline o in SubViewOutlines(p))
        {
            if (o.Id != outlineId) continue;
            SubView(p).Caret = o.Id;
            ViewState v = View(ActiveAppView());
            MarkerState m = v == null ? null : Marker((CHwpMarker*)v.Marker);
            if (m != null) { m.Line = o.Line; m.Page = o.Line / LinesPerPage; }
            return true;
        }
        return false;
    }

    // ---- compare ----
    public static CHwpFrameCompMgr* CreateCompMgr(object site) => NativeState.New<CHwpFrameCompMgr>(new CompMgrState { Site = site });
    public static CompMgrState CompMgr(CHwpFrameCompMgr* p) => NativeState.Of<CompMgrState>(p);

    // ---- meta tags ----
    /// <summary>The meta tags of the active document: its outline headings, as "type:text".</summary>
    public static List<string> MetaTags()
    {
        List<string> tags = new List<string>();
        DocState d = Doc(ActiveAppDoc());
        if (d != null) foreach (Outline o in d.Outlines) tags.Add("heading:" + o.Text);
        return tags;
    }

    // ---- UI helper ----
    static readonly Dictionary<int, IntPtr> s_GlobalSets = new Dictionary<int, IntPtr>();
    static readonly Dictionary<long, List<IntPtr>> s_UIItems = new Dictionary<long, List<IntPtr>>();
    static readonly Dictionary<long, int> s_UISelected = new Dictionary<long, int>();

    /// <summary>The shared parameter set of one UI parameter type, created empty on first use.</summary>
    public static CTalretecParameterSet* GlobalParameterSet(int type)
    {
        if (!s_GlobalSets.TryGetValue(type, out IntPtr p))
            s_GlobalSets[type] = p = (IntPtr)Natives.ParameterSetCreate(type);
        return (CTalretecParameterSet*)p;
    }

    public static void SetGlobalParameterSet(int type, CTalretecParameterSet* set)
    {
        CTalretecParameterSet* target = GlobalParameterSet(type);
        Natives.ParameterSetRemoveAll(target, type);
        if (set != null) Natives.ParameterSetMerge(target, set);
    }

    static long UIKey(int actionId, int group) => ((long)actionId << 32) | (uint)group;

    /// <summary>The items (each a parameter set) a gallery or list widget of an action shows.</summary>
    public static List<IntPtr> UIItems(int actionId, int group) =>
        s_UIItems.TryGetValue(UIKey(actionId, group), out var list) ? list : new List<IntPtr>();

    public static int UISelectedIndex(int actionId, int group) =>
        s_UISelected.TryGetValue(UIKey(actionId, group), out int i) ? i : -1;

    public static void UISelect(int actionId, int group, int index) => s_UISelected[UIKey(actionId, group)] = index;
}

public static unsafe partial class HwpEngine
{
    /// <summary>The thread that first asked for the app.</summary>
    public static readonly int MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;

    /// <summary>UI filters per dialog id: none is installed with this engine.</summary>
    static readonly Dictionary<int, string> s_DialogUIFilters = new Dictionary<int, string>();

    public static bool ApplyDialogUIFilter(int dialogId, ref string json)
    {
        if (!s_DialogUIFilters.TryGetValue(dialogId, out string filtered)) return false;
        json = filtered;
        return true;
    }

    /// <summary>The outline of the open document at path (or of the active one for an empty path).</summary>
    public static List<Outline> DocumentOutlines(string path)
    {
        foreach (IntPtr f in App(GetApp()).Frames)
            foreach (IntPtr d in Frame((CHwpFrame*)f).AppDocs)
            {
                DocState s = Doc((void*)d);
                if (string.IsNullOrEmpty(path) ? d == (IntPtr)ActiveAppDoc() : string.Equals(s.FilePath, path, StringComparison.OrdinalIgnoreCase))
                    return s.Outlines;
            }
        return new List<Outline>();
    }
}

public static unsafe partial class HwpEngine
{
    /// <summary>Saved bibliography source lists by file path (the engine's own store of what it wrote).</summary>
    static readonly Dictionary<string, IntPtr> s_Bibliographies = new Dictionary<string, IntPtr>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Writes the list's file and keeps a copy of the set for loading it back.</summary>
    public static bool SaveBibliography(string path, CTalretecParameterSet* set)
    {
        try { System.IO.File.WriteAllText(path, "bibliography " + Natives.ParameterItemCount(set) + "\n"); }
        catch (System.IO.IOException) { return false; }
        catch (UnauthorizedAccessException) { return false; }
        CTalretecParameterSet* copy = Natives.ParameterSetCreate(Natives.ParameterSetGetId(set));
        Natives.ParameterSetMerge(copy, set);
        if (s_Bibliographies.TryGetValue(path, out IntPtr old)) Natives.ParameterRelease((void*)old);
        s_Bibliographies[path] = (IntPtr)copy;
        return true;
    }

    /// <summary>Merges a list saved to path into set; false for a file the engine did not write.</summary>
    public static bool LoadBibliography(string path, CTalretecParameterSet* set)
    {
        if (!System.IO.File.Exists(path) || !s_Bibliographies.TryGetValue(path, out IntPtr saved)) return false;
        Natives.ParameterSetMerge(set, (CTalretecParameterSet*)saved);
        return true;
    }
}

public static unsafe partial class HwpEngine
{
    static readonly Dictionary<int, ActionUIState> s_ActionUI = new Dictionary<int, ActionUIState>();

    /// <summary>The widget value of an action, kept from the last change the user made.</summary>
    public static ActionUIState ActionUI(int actionId)
    {
        if (!s_ActionUI.TryGetValue(actionId, out ActionUIState s)) s_ActionUI[actionId] = s = new ActionUIState();
        return s;
    }

    /// <summary>Runs an action for a widget change: the value is kept for the widget only when the action runs.</summary>
    public static bool RunWidgetAction(int actionId, Action<ActionUIState> apply)
    {
        if (!DoAction(actionId)) return false;
        apply(ActionUI(actionId));
        return true;
    }
}

public static unsafe partial class HwpEngine
{
    /// <summary>The values the engine's dialog code holds per dialog control.</summary>
    static readonly Dictionary<string, IntPtr> s_DialogValues = new Dictionary<string, IntPtr>();

    /// <summary>
    /// A dialog call: a "Set..." method keeps a copy of args for the control, a "Get..." method
    /// gives the kept values back in result; the document information dialog is filled when it
    /// starts and the print dialog's range is taken on its OK. False for a control the engine
    /// holds nothing for.
    /// </summary>
    public static bool InvokeDialog(string dialogId, string ctrlId, string method, CTalretecParameterSet* args, CTalretecParameterSet* result)
    {
        if (string.IsNullOrEmpty(method)) return false;
        if (method == "OnInitDialog" && dialogId == DocInfoDialog)
        {
            FillDocumentInfo();
            return true;
        }
        if (method == "UpdateData" && dialogId == PrintDialog) return TakePrintRange(result);
        string key = dialogId + "/" + ctrlId;
        if (method.StartsWith("Set", StringComparison.Ordinal))
        {
            if (args == null) return false;
            if (!s_DialogValues.TryGetValue(key, out IntPtr kept))
                s_DialogValues[key] = kept = (IntPtr)Natives.ParameterSetCreate(Natives.ParameterSetGetId(args));
            Natives.ParameterSetMerge((CTalretecParameterSet*)kept, args);
            return true;
        }
        if (method.StartsWith("Get", StringComparison.Ordinal))
        {
            if (result == null || !s_DialogValues.TryGetValue(key, out IntPtr kept)) return false;
            Natives.ParameterSetMerge(result, (CTalretecParameterSet*)kept);
            return true;
        }
        return false;
    }
}

public static unsafe partial class HwpEngine
{
    static int s_TypedChars;
    static DateTime s_TypingStarted = DateTime.Now;

    /// <summary>Counts characters typed into a document.</summary>
    public static void Typed(int count) => s_TypedChars += count;

    /// <summary>Characters typed per minute since the engine started.</summary>
    public static int TypingSpeed()
    {
        double minutes = (DateTime.Now - s_TypingStarted).TotalMinutes;
        return minutes <= 0 ? 0 : (int)(s_TypedChars / minutes);
    }
}

public static unsafe partial class HwpEngine
{
    /// <summary>The engine's action names and ids, as actions register themselves.</summary>
    static readonly Dictionary<string, int> s_ActionNames = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

    public static void RegisterAction(string name, int actionId, int setId)
    {
        s_ActionNames[name] = actionId;
        NativeState.Of<ActionManagerState>(GetActionManager()).SetIds[actionId] = setId;
    }

    public static int ActionIdFromName(string name) =>
        name != null && s_ActionNames.TryGetValue(name, out int id) ? id : 0;
}
