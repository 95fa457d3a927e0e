// Stand-in for the native equation data set (the engine set the word processor passes to the
// equation editor, wrapped by BrineVo.CEqDataSet): the equation's script and character format,
// and the editor's result.
using System.Runtime.InteropServices;

public unsafe struct EqEngineSet
{
    /// <summary>Script text, allocated with Marshal.StringToHGlobalUni; null for none.</summary>
    public ushort* script;
    public ushort* fontName;
    public int fontSize;
    /// <summary>0x00BBGGRR, as a native COLORREF.</summary>
    public uint fontColor;
    public int lineMode;
    /// <summary>Set to nonzero when the editor returns an equation to insert.</summary>
    public int result;

    /// <summary>Allocates a set as the host does before it starts the editor.</summary>
    public static EqEngineSet* Create(string script, string fontName, int fontSize, uint fontColor)
    {
        EqEngineSet* set = (EqEngineSet*)Marshal.AllocHGlobal(sizeof(EqEngineSet));
        *set = default(EqEngineSet);
        SetText(&set->script, script);
        SetText(&set->fontName, fontName);
        set->fontSize = fontSize;
        set->fontColor = fontColor;
        return set;
    }

    public static void Delete(EqEngineSet* set)
    {
        if (set == null)
            return;
        SetText(&set->script, null);
        SetText(&set->fontName, null);
        Marshal.FreeHGlobal((System.IntPtr)set);
    }

    public static string GetText(ushort* text)
    {
        return text == null ? null : new string((char*)text);
    }

    public static void SetText(ushort** field, string text)
    {
        if (*field != null)
            Marshal.FreeHGlobal((System.IntPtr)(*field));
        *field = text == null ? null : (ushort*)Marshal.StringToHGlobalUni(text);
    }
}
