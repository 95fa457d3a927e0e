// Stand-in for the native equation engine's entry points that the EqAppModule wrapper calls:
// creating the app, taking and returning the data set, the frame and view windows, commands,
// character format, zoom, edit mode, macros and thumbnails. State is kept in EqAppState; the
// templates and symbols the editor's command table (EqAID) names put their script word in at the
// caret, other template and symbol commands are only recorded; the engine does not lay out or
// render equations, so thumbnails are blank.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public unsafe class EqNatives
{
    protected EqNatives() { }

    public const int MinScriptZoomRatio = 100;
    public const int MaxScriptZoomRatio = 500;
    public const int ScriptZoomStep = 10;
    public const int ZoomComboCount = 6;
    public const int DefaultZoomComboIndex = 2;
    public const int MinFontSize = 1;
    public const int MaxFontSize = 127;

    // Command ids the engine answers (the editor's action ids).
    const int FirstMoveCommand = 33784;      // HNCAID_MOVE_LEFT
    const int LastMoveCommand = 33792;       // HNCAID_EQ_SDS_CANCEL
    const int FirstEqCommand = 54784;        // HNCAID_EQ_START
    const int LastEqCommand = 55320;         // HNCAID_EQ_STANDARD9
    const int ZoomMinus = 54801, ZoomPlus = 54802, ZoomDefault = 54803;
    const int Edit1 = 54806, Edit2 = 54807, Exit = 54808;
    const int LineModeChar = 54824, LineModeLine = 54825;
    const int ChangeEditor = 54848;
    const int ScriptCombo = 55301;
    const int ScriptZoomIn = 33789, ScriptZoomOut = 33790;
    const int GoLeft = 54804, GoRight = 54805, GoHome = 55310, GoEnd = 55311;
    const int GreekUpper1 = 55117, GreekLower1 = 55141;

    /// <summary>
    /// The script word of each template and symbol whose EqAID name gives it: the single templates,
    /// the family members the editor's buttons send (EqVec, EqSum, EqIntegral, EqLim, EqRel,
    /// EqMatrix), the column break, and the sub- and superscripts.
    /// </summary>
    static readonly Dictionary<int, string> ScriptWords = new Dictionary<int, string>
    {
        { 54785, "over" },    // HNCAID_EQ_OVER
        { 54786, "sqrt" },    // HNCAID_EQ_SQRT
        { 54787, "sum" },     // HNCAID_EQ_SUM
        { 55046, "sum" },     // HNCAID_EQ_SUM1 (EqSum)
        { 54788, "int" },     // HNCAID_EQ_INTEGRAL
        { 55067, "int" },     // HNCAID_EQ_INTEGRAL1 (EqIntegral)
        { 54789, "lim" },     // HNCAID_EQ_LIM
        { 55073, "lim" },     // HNCAID_EQ_LIM1 (EqLim)
        { 54790, "rel" },     // HNCAID_EQ_REL
        { 55083, "rel" },     // HNCAID_EQ_REL3 (EqRel)
        { 54792, "cases" },   // HNCAID_EQ_CASES
        { 54793, "pile" },    // HNCAID_EQ_PILES
        { 54794, "matrix" },  // HNCAID_EQ_MATRIX
        { 55109, "matrix" },  // HNCAID_EQ_MATRIX5 (EqMatrix)
        { 54795, "&" },       // HNCAID_EQ_AMP
        { 54833, "longdiv" }, // HNCAID_EQ_LONGDIV
        { 54834, "ladder" },  // HNCAID_EQ_LADDER
        { 54835, "sladder" }, // HNCAID_EQ_SLADDER
        { 54850, "^" },       // HNCAID_EQ_SUP
        { 54851, "_" },       // HNCAID_EQ_SUB
        { 54852, "lsub" },    // HNCAID_EQ_LSUB
        { 54853, "lsup" },    // HNCAID_EQ_LSUP
        { 54912, "vec" },     // HNCAID_EQ_DECORATOR1 (EqVec)
    };

    /// <summary>The Greek letters in order: HNCAID_EQ_GREEK_101-124 (capitals) and 201-224.</summary>
    static readonly string[] GreekLetters = { "alpha", "beta", "gamma", "delta", "epsilon", "zeta", "eta", "theta", "iota", "kappa", "lambda", "mu",
        "nu", "xi", "omicron", "pi", "rho", "sigma", "tau", "upsilon", "phi", "chi", "psi", "omega" };

    static EqAppState State(CEqApp* app)
    {
        return (EqAppState)GCHandle.FromIntPtr(app->state).Target;
    }

    public static CEqApp* EqApp_Create()
    {
        CEqApp* app = (CEqApp*)Marshal.AllocHGlobal(sizeof(CEqApp));
        app->state = GCHandle.ToIntPtr(GCHandle.Alloc(new EqAppState()));
        return app;
    }

    public static void EqApp_Delete(CEqApp* app)
    {
        if (app == null)
            return;
        GCHandle.FromIntPtr(app->state).Free();
        Marshal.FreeHGlobal((IntPtr)app);
    }

    /// <summary>Takes the equation from the host's set; fails without one.</summary>
    public static bool EqApp_InitInstance(CEqApp* app, EqEngineSet* set)
    {
        if (set == null)
            return false;
        EqAppState s = State(app);
        s.Script = EqEngineSet.GetText(set->script) ?? "";
        s.FontName = EqEngineSet.GetText(set->fontName) ?? "";
        s.FontSize = set->fontSize;
        s.FontColor = set->fontColor;
        s.LineMode = set->lineMode;
        s.Result = false;
        s.Caret = s.Script.Length;
        return true;
    }

    public static void EqApp_ExitInstance(CEqApp* app)
    {
        EqAppState s = State(app);
        s.Site = null;
        s.ViewHandle = IntPtr.Zero;
        s.FrameHandle = IntPtr.Zero;
    }

    /// <summary>Writes the equation back only when the editor returned one.</summary>
    public static void EqApp_UpdateSet(CEqApp* app, EqEngineSet* set)
    {
        if (set == null)
            return;
        EqAppState s = State(app);
        set->result = s.Result ? 1 : 0;
        if (!s.Result)
            return;
        EqEngineSet.SetText(&set->script, s.Script);
        EqEngineSet.SetText(&set->fontName, s.FontName);
        set->fontSize = s.FontSize;
        set->fontColor = s.FontColor;
        set->lineMode = s.LineMode;
    }

    public static void EqApp_CopyInitDataSet(CEqApp* app) { EqAppState s = State(app); s.InitScript = s.Script; }
    public static bool EqApp_IsModified(CEqApp* app) { EqAppState s = State(app); return s.Script != s.InitScript; }
    public static bool EqApp_GetResult(CEqApp* app) => State(app).Result;
    public static bool EqApp_OnClose(CEqApp* app) { State(app).ViewFocused = false; return true; }

    public static void EqApp_SetFrameSite(CEqApp* app, IEqFrameSite site) { State(app).Site = site; }

    public static bool EqApp_CreateFrame(CEqApp* app, IntPtr frameHandle)
    {
        State(app).FrameHandle = frameHandle;
        return frameHandle != IntPtr.Zero;
    }

    /// <summary>The view is a child window of the frame given to CreateFrame.</summary>
    public static bool EqApp_CreateView(CEqApp* app)
    {
        EqAppState s = State(app);
        if (s.FrameHandle == IntPtr.Zero)
            return false;
        s.ViewHandle = CreateWindowExW(0, "STATIC", "", WS_CHILD | WS_VISIBLE, 0, 0, 0, 0, s.FrameHandle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        return s.ViewHandle != IntPtr.Zero;
    }

    public static IntPtr EqApp_GetViewHandle(CEqApp* app) => State(app).ViewHandle;
    public static void EqApp_SetFocusMainView(CEqApp* app) { State(app).ViewFocused = true; }

    /// <summary>
    /// Answers the editor's action ids; ids outside the engine's ranges (and -1) are refused.
    /// </summary>
    public static bool EqApp_SendCommand(CEqApp* app, int id)
    {
        bool known = (id >= FirstMoveCommand && id <= LastMoveCommand) || (id >= FirstEqCommand && id <= LastEqCommand);
        if (!known)
            return false;
        EqAppState s = State(app);
        s.LastCommand = id;
        switch (id)
        {
            case ZoomMinus: if (s.ZoomComboIndex > 0) s.ZoomComboIndex--; break;
            case ZoomPlus: if (s.ZoomComboIndex < ZoomComboCount - 1) s.ZoomComboIndex++; break;
            case ZoomDefault: s.ZoomComboIndex = DefaultZoomComboIndex; break;
            case Edit1: SetEditMode(s, 0); break;
            case Edit2: SetEditMode(s, 1); break;
            case ChangeEditor: SetEditMode(s, s.CaretPos == 0 ? 1 : 0); break;
            case LineModeChar: s.LineMode = 0; break;
            case LineModeLine: s.LineMode = 1; break;
            case Exit: s.Result = true; break;
            case ScriptCombo: if (s.Site != null) s.Site.SetFocus2ScriptCombo(); break;
            case ScriptZoomIn: SetScriptZoom(s, s.ScriptZoomRatio + ScriptZoomStep); break;
            case ScriptZoomOut: SetScriptZoom(s, s.ScriptZoomRatio - ScriptZoomStep); break;
            case GoLeft: s.Caret = s.Script.LastIndexOf(' ', Math.Max(0, s.Caret - 2)) + 1; break;
            case GoRight: s.Caret = s.Caret >= s.Script.Length - 1 ? s.Script.Length : NextWordEnd(s); break;
            case GoHome: s.Caret = 0; break;
            case GoEnd: s.Caret = s.Script.Length; break;
        }
        string word;
        if (ScriptWords.TryGetValue(id, out word) || (word = GreekLetter(id)) != null)
            Insert(s, word);
        return true;
    }

    static string GreekLetter(int id)
    {
        if (id >= GreekUpper1 && id < GreekUpper1 + GreekLetters.Length)
            return GreekLetters[id - GreekUpper1].ToUpperInvariant();
        if (id >= GreekLower1 && id < GreekLower1 + GreekLetters.Length)
            return GreekLetters[id - GreekLower1];
        return null;
    }

    static int NextWordEnd(EqAppState s)
    {
        int end = s.Script.IndexOf(' ', s.Caret + 1);
        return end < 0 ? s.Script.Length : end;
    }

    /// <summary>Puts the text in at the caret as a word of its own and leaves the caret after it.</summary>
    static void Insert(EqAppState s, string text)
    {
        string before = s.Script.Substring(0, s.Caret).TrimEnd(), after = s.Script.Substring(s.Caret).TrimStart();
        before = before.Length == 0 ? text : before + " " + text;
        s.Script = after.Length == 0 ? before : before + " " + after;
        s.Caret = before.Length;
    }

    static void SetEditMode(EqAppState s, int mode)
    {
        s.CaretPos = mode;
        if (s.Site != null)
            s.Site.OnChangedEditMode();
    }

    static void SetScriptZoom(EqAppState s, int ratio)
    {
        s.ScriptZoomRatio = Math.Max(MinScriptZoomRatio, Math.Min(MaxScriptZoomRatio, ratio));
        if (s.Site != null)
            s.Site.OnChangedScriptZoom();
    }

    public static ushort* EqApp_GetScript(CEqApp* app) => (ushort*)Marshal.StringToHGlobalUni(State(app).Script);

    /// <summary>Typed script and macro scripts go in at the caret.</summary>
    public static void EqApp_InsertScript(CEqApp* app, ushort* script)
    {
        string text = EqEngineSet.GetText(script);
        if (string.IsNullOrEmpty(text))
            return;
        Insert(State(app), text);
    }

    public static ushort* EqApp_GetFontName(CEqApp* app) => (ushort*)Marshal.StringToHGlobalUni(State(app).FontName);

    public static bool EqApp_SetFontName(CEqApp* app, ushort* name)
    {
        string text = EqEngineSet.GetText(name);
        if (string.IsNullOrEmpty(text))
            return false;
        State(app).FontName = text;
        return true;
    }

    public static int EqApp_GetFontSize(CEqApp* app) => State(app).FontSize;

    public static bool EqApp_SetFontSize(CEqApp* app, int size)
    {
        if (size < MinFontSize || size > MaxFontSize)
            return false;
        State(app).FontSize = size;
        return true;
    }

    public static uint EqApp_GetFontColor(CEqApp* app) => State(app).FontColor;
    public static void EqApp_SetFontColor(CEqApp* app, uint color) { State(app).FontColor = color; }

    public static int EqApp_GetZoomComboIndex(CEqApp* app) => State(app).ZoomComboIndex;

    public static bool EqApp_SetZoomComboIndex(CEqApp* app, int index)
    {
        if (index < 0 || index >= ZoomComboCount)
            return false;
        State(app).ZoomComboIndex = index;
        return true;
    }

    public static int EqApp_GetScriptZoomRatio(CEqApp* app) => State(app).ScriptZoomRatio;
    public static void EqApp_SetScriptZoomRatio(CEqApp* app, int ratio) { SetScriptZoom(State(app), ratio); }

    public static int EqApp_GetCaretPos(CEqApp* app) => State(app).CaretPos;
    public static void EqApp_SetCaretPos(CEqApp* app, int pos) { State(app).CaretPos = pos == 0 ? 0 : 1; }

    public static int EqApp_GetDividerPosRatio(CEqApp* app) => State(app).DividerPosRatio;

    public static void EqApp_SetDividerPosRatio(CEqApp* app, int ratio)
    {
        if (ratio > 0 && ratio < 100)
            State(app).DividerPosRatio = ratio;
    }

    public static void EqApp_EnableAutoComplete(CEqApp* app, bool enable) { State(app).AutoComplete = enable; }
    public static int EqApp_GetLineMode(CEqApp* app) => State(app).LineMode;

    public static void EqApp_AddCommandIconImage(CEqApp* app, ushort* name, ushort* path)
    {
        State(app).CommandIcons[EqEngineSet.GetText(name)] = EqEngineSet.GetText(path);
    }

    public static void EqApp_ResetMacroItems(CEqApp* app) { State(app).MacroItems.Clear(); }

    public static void EqApp_AddMacroItem(CEqApp* app, ushort* name, ushort* script)
    {
        State(app).MacroItems.Add(new System.Collections.Generic.KeyValuePair<string, string>(EqEngineSet.GetText(name), EqEngineSet.GetText(script)));
    }

    /// <summary>A blank bitmap of the asked size; the stand-in does not render the script.</summary>
    public static IntPtr EqApp_GetDrawItem(CEqApp* app, ushort* script, int width, int height)
    {
        if (script == null || width <= 0 || height <= 0)
            return IntPtr.Zero;
        using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            return bitmap.GetHbitmap();
    }

    public static void EqApp_FreeString(ushort* text) { if (text != null) Marshal.FreeHGlobal((IntPtr)text); }

    const uint WS_CHILD = 0x40000000, WS_VISIBLE = 0x10000000;

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    static extern IntPtr CreateWindowExW(uint exStyle, string className, string windowName, uint style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, IntPtr param);
}
