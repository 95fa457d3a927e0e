// Stand-in for the native ini manager of the office utility engine (TalretecOfficeUtil): sections
// of id=value pairs behind a header line, kept in a managed list that the native block points to,
// and written back as a text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using N = TalretecOfficeUtil.Natives;

/// <summary>
/// Keeps an ini store as a GCHandle in data to a managed Data holding an optional header and
/// ordered sections of id=value pairs, addressed by section and item index. IniManager_Construct
/// must run before any other call, and IniManager_Destruct frees the handle. Out-of-range indexes
/// give 0 or null, and successful removals set modified. Saving writes the header, each [section]
/// and its pairs as UTF-16 text, then clears modified.
/// </summary>
public unsafe struct CTalretecIniManager
{
    public IntPtr data;
    public int modified;

    public sealed class Section
    {
        public string Name;
        public readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();
    }

    public sealed class Data
    {
        public string Header;
        public readonly List<Section> Sections = new List<Section>();
    }

    public static Data Of(CTalretecIniManager* p) => (Data)GCHandle.FromIntPtr(p->data).Target;
}

internal static unsafe partial class NativeMethods
{
    static CTalretecIniManager.Section IniSection(CTalretecIniManager* p, int secidx)
    {
        var sections = CTalretecIniManager.Of(p).Sections;
        return secidx >= 0 && secidx < sections.Count ? sections[secidx] : null;
    }

    public static CTalretecIniManager* IniManager_Construct(CTalretecIniManager* p)
    {
        p->data = GCHandle.ToIntPtr(GCHandle.Alloc(new CTalretecIniManager.Data()));
        p->modified = 0;
        return p;
    }
    public static void IniManager_Destruct(CTalretecIniManager* p)
    {
        if (p->data != IntPtr.Zero) GCHandle.FromIntPtr(p->data).Free();
        p->data = IntPtr.Zero;
    }
    /// <summary>1 when a header line is present.</summary>
    public static int IniManager_CheckHeaderInfo(CTalretecIniManager* p) => string.IsNullOrEmpty(CTalretecIniManager.Of(p).Header) ? 0 : 1;
    public static ushort* IniManager_GetHeaderInfo(CTalretecIniManager* p) => N.Str(CTalretecIniManager.Of(p).Header);
    public static int IniManager_RemoveSection(CTalretecIniManager* p, int secidx)
    {
        if (IniSection(p, secidx) == null) return 0;
        CTalretecIniManager.Of(p).Sections.RemoveAt(secidx);
        p->modified = 1;
        return 1;
    }
    public static void IniManager_RemoveAllSecList(CTalretecIniManager* p) { CTalretecIniManager.Of(p).Sections.Clear(); p->modified = 1; }
    public static ushort* IniManager_GetSectionName(CTalretecIniManager* p, int secidx) => N.Str(IniSection(p, secidx)?.Name);
    public static int IniManager_GetSecCount(CTalretecIniManager* p) => CTalretecIniManager.Of(p).Sections.Count;
    public static int IniManager_GetIdCount(CTalretecIniManager* p, int secidx) => IniSection(p, secidx)?.Items.Count ?? 0;
    public static ushort* IniManager_GetIdStr(CTalretecIniManager* p, int secidx, int idx) => idx >= 0 && idx < IniManager_GetIdCount(p, secidx) ? N.Str(IniSection(p, secidx).Items[idx].Key) : null;
    public static ushort* IniManager_GetValueStr(CTalretecIniManager* p, int secidx, int idx) => idx >= 0 && idx < IniManager_GetIdCount(p, secidx) ? N.Str(IniSection(p, secidx).Items[idx].Value) : null;
    public static int IniManager_RemoveId(CTalretecIniManager* p, int secidx, int idx)
    {
        if (idx < 0 || idx >= IniManager_GetIdCount(p, secidx)) return 0;
        IniSection(p, secidx).Items.RemoveAt(idx);
        p->modified = 1;
        return 1;
    }
    public static int IniManager_RemoveAllId(CTalretecIniManager* p, int secidx)
    {
        if (IniSection(p, secidx) == null) return 0;
        IniSection(p, secidx).Items.Clear();
        p->modified = 1;
        return 1;
    }
    public static int IniManager_IsModified(CTalretecIniManager* p) => p->modified;
    public static void IniManager_SetModified(CTalretecIniManager* p, int modified) { p->modified = modified; }

    public static int IniManager_SaveCfgToFile(CTalretecIniManager* p, ushort* path)
    {
        string file = N.Text(path);
        if (file == null) return 3; // INI_ERR_FILE_OPEN
        var data = CTalretecIniManager.Of(p);
        var text = new StringBuilder();
        if (data.Header != null) text.AppendLine(data.Header);
        foreach (var section in data.Sections)
        {
            text.AppendLine("[" + section.Name + "]");
            foreach (var item in section.Items) text.AppendLine(item.Key + "=" + item.Value);
        }
        File.WriteAllText(file, text.ToString(), Encoding.Unicode);
        p->modified = 0;
        return 0;
    }
}
