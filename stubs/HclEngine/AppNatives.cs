// Stand-in for the app object of the native spreadsheet engine (HclEngine) behind
// HclAppModule.HclAppProxy: its managed site, caption, idle processing, the frames and
// workbooks it holds and the clipboard sites it tells of clipboard changes. No cloud drive is
// installed with the stand-in, so no path is a cloud document path.
using System;
using System.Collections.Generic;
using HclEngine;
using TalretecOfficeUtil;

public unsafe partial struct CHclApp
{
    public void SetSite(HclAppModule.HclAppSiteProxy* site) { if (S != null) S.Site = (IntPtr)site; }
    /// <summary>Completes the start: only after InitInstance.</summary>
    public int PostInitInstance()
    {
        AppState s = S;
        if (s == null || !s.Initialized) return 0;
        s.PostInitialized = true;
        return 1;
    }
    public ushort* GetCaption() => S == null ? null : HclNatives.Str(S.Caption);
    public void SetCaption(ushort* caption) { if (S != null) S.Caption = HclNatives.Text(caption) ?? ""; }
    /// <summary>Counts the idle calls; more idle time is wanted only on the first one.</summary>
    public int OnIdle(int idleCount)
    {
        AppState s = S;
        if (s == null) return 0;
        s.Values.Set("IdleCount", idleCount);
        return idleCount < 1 ? 1 : 0;
    }
    /// <summary>
    /// Has each frame's site close its frame (the window closes, and the frame agrees through
    /// OnClosingFrame); a frame without a site is closed in the engine alone. A frame already
    /// gone (closed while another one closed) is passed over. 0 when one is still open.
    /// </summary>
    public int CloseAllFrames()
    {
        AppState s = S;
        if (s == null) return 1;
        bool all = true;
        foreach (IntPtr frame in s.Frames.ToArray())
        {
            if (!s.Frames.Contains(frame)) continue;
            if (HclNatives.CloseFrameBySite((CHclFrame*)frame, 0, out bool closed)) all &= closed;
            else all &= ((CHclFrame*)frame)->OnClosingFrame(0) != 0;
        }
        return all ? 1 : 0;
    }
    public int CanCreateNewFrame() => S != null && S.Initialized ? 1 : 0;

    List<DocState> Books()
    {
        var books = new List<DocState>();
        if (S != null) foreach (IntPtr frame in S.Frames) { FrameState f = HclNatives.Frame((CHclFrame*)frame); if (f != null && !f.Closed) books.Add(f.Doc); }
        return books;
    }
    DocState Book(int i) { List<DocState> books = Books(); return i >= 0 && i < books.Count ? books[i] : null; }
    public int GetBookCount() => Books().Count;
    public ushort* GetBook(int i, uint* id)
    {
        DocState d = Book(i);
        if (d == null) return null;
        *id = (uint)i;
        return HclNatives.Str(d.Title);
    }
    public int GetSheetCount(int book) => Book(book)?.Sheets.Count ?? 0;
    public ushort* GetSheetName(int book, int i) => Book(book)?.Sheet(i) is SheetState sheet ? HclNatives.Str(sheet.Name) : null;
    public int GetSheetIndex(int book, ushort* name) { string n = HclNatives.Text(name); return Book(book)?.Sheets.FindIndex(s => s.Name == n) ?? -1; }
    /// <summary>No cloud drive: null, the path stays as it is.</summary>
    public ushort* ConvertIfNetfficePath(ushort* path, uint* dualFlag) => null;
}

namespace HclEngine
{
    public unsafe partial class HclNatives
    {
        public static void HclRegisterClipboardSite(CHclApp* app, SiteVector* sites, int* site) { App(app)?.ClipboardSites.Add((IntPtr)site); }
        public static void HclUnregisterClipboardSite(CHclApp* app, SiteVector* sites, int* site) { App(app)?.ClipboardSites.Remove((IntPtr)site); }
    }
}
