// Stand-in for the views and panes of the native spreadsheet engine (HclEngine) behind
// HclAppModule: the sheet views and the print preview (no window is created and nothing is
// drawn: a view keeps its pane, scroll position and focus, and its "window" is the view object
// itself), the object selection pane's shapes of the active sheet and the user catalog of
// shapes kept for reuse.
using System;
using System.Collections.Generic;
using HclEngine;
using TalretecOfficeUtil;

namespace HclEngine
{
    public class ViewState
    {
        public IntPtr Frame, Parent, Site, Scroll;
        public int Pos, X, Y, ScrollX, ScrollY;
        public bool Focused, Preview;
        public int Skin;

        public void OnScroll(bool vertical, int command, int pos)
        {
            if (vertical) ScrollY = HclNatives.Scrolled(ScrollY, command, pos);
            else ScrollX = HclNatives.Scrolled(ScrollX, command, pos);
        }
    }

    /// <summary>A shape of a sheet; a group's children are the shapes whose Parent is its id.</summary>
    public class ShapeState { public uint Id, Parent; public string Name; public bool Hidden, Selected; }

    public class UserCatalogState
    {
        public class Group { public string Name; public int ThumbType; public uint StartImageNo; public bool Open; public readonly List<string> Items = new List<string>(); }
        public readonly List<Group> Groups = new List<Group>();
        public int HashCode;
        /// <summary>The panels (by hash code) filled since the catalog last changed.</summary>
        public readonly HashSet<int> Filled = new HashSet<int>();
    }

    public unsafe partial class HclNatives
    {
        public static IHclView* HclCreateView(CHclFrame* frame, int viewPos, void* parent, int x, int y, HclAppModule.HclViewSiteProxy* site)
        {
            if (Frame(frame) == null) return null;
            return NativeState.New<IHclView>(new ViewState { Frame = (IntPtr)frame, Pos = viewPos, Parent = (IntPtr)parent, X = x, Y = y, Site = (IntPtr)site });
        }
        public static void HclDestroyView(IHclView* view) { NativeState.Free(view); }
        public static IHclPreviewView* HclCreatePreview(CHclFrame* frame, void* parent, int x, int y, HclAppModule.HclPreviewSiteProxy* site)
        {
            if (Frame(frame) == null) return null;
            return NativeState.New<IHclPreviewView>(new ViewState { Frame = (IntPtr)frame, Parent = (IntPtr)parent, X = x, Y = y, Site = (IntPtr)site, Preview = true });
        }
        public static void HclDestroyPreview(IHclPreviewView* view) { NativeState.Free(view); }

        /// <summary>Scrolls by a scroll command: SB_LINEUP 0, SB_LINEDOWN 1, SB_PAGEUP 2, SB_PAGEDOWN 3, SB_THUMBPOSITION 4, SB_THUMBTRACK 5, SB_TOP 6, SB_BOTTOM 7.</summary>
        public static int Scrolled(int current, int command, int pos)
        {
            switch (command)
            {
                case 0: return Math.Max(0, current - 1);
                case 1: return current + 1;
                case 2: return Math.Max(0, current - 20);
                case 3: return current + 20;
                case 4: case 5: return Math.Max(0, pos);
                case 6: return 0;
                default: return current;
            }
        }

        /// <summary>Each proxy gets its own handle on the app's shapes pane (it frees it).</summary>
        public static IHclWSSelectObjectBase* HclGetWSSelectObject(CHclApp* app) => App(app) == null ? null : NativeState.New<IHclWSSelectObjectBase>(App(app));
        public static IHclWSUserCatalogs* HclGetWSUserCatalogs(CHclApp* app)
        {
            AppState s = App(app);
            if (s == null) return null;
            UserCatalogState catalog = s.Values.Get<UserCatalogState>("UserCatalog", null);
            if (catalog == null) s.Values.Set("UserCatalog", catalog = new UserCatalogState());
            return NativeState.New<IHclWSUserCatalogs>(catalog);
        }
    }
}

public unsafe struct IHclView
{
    public int state;
    ViewState S => NativeState.ByIndex<ViewState>(state);
    public void* GetWindow() { fixed (IHclView* self = &this) return self; }
    public void SetViewPos(int pos) { if (S != null) S.Pos = pos; }
    public void ChangeColorSkin() { if (S != null) S.Skin++; }
    public void SetFocus() { if (S != null) S.Focused = true; }
    public void SetViewScroll(IHclViewScroll* scroll) { if (S != null) S.Scroll = (IntPtr)scroll; }
    public void OnScroll(bool vertical, int command, int pos) { S?.OnScroll(vertical, command, pos); }
    /// <summary>The row header is as wide as the largest row number shown needs: 8 pixels a digit and a margin.</summary>
    public int GetColHeaderWidth() => S == null ? 0 : 16 + 8 * (S.ScrollY + 100).ToString().Length;
}

public unsafe struct IHclPreviewView
{
    public int state;
    ViewState S => NativeState.ByIndex<ViewState>(state);
    public void* GetWindow() { fixed (IHclPreviewView* self = &this) return self; }
    public void SetFocus() { if (S != null) S.Focused = true; }
    public void SetViewScroll(IHclViewScroll* scroll) { if (S != null) S.Scroll = (IntPtr)scroll; }
    public void OnScroll(bool vertical, int command, int pos) { S?.OnScroll(vertical, command, pos); }
}

/// <summary>The shapes of the active sheet of the app's current frame.</summary>
public unsafe struct IHclWSSelectObjectBase
{
    public int state;
    AppState App => NativeState.ByIndex<AppState>(state);
    List<ShapeState> Shapes
    {
        get
        {
            AppState app = App;
            if (app == null || app.Frames.Count == 0) return new List<ShapeState>();
            DocState doc = HclNatives.Frame((CHclFrame*)app.Frames[app.Frames.Count - 1]).Doc;
            List<ShapeState> shapes = doc.Values.Get<List<ShapeState>>("Shapes:" + doc.ActiveSheet, null);
            if (shapes == null) doc.Values.Set("Shapes:" + doc.ActiveSheet, shapes = new List<ShapeState>());
            return shapes;
        }
    }
    ShapeState Find(uint id) => Shapes.Find(s => s.Id == id);
    public int GetShapeCount(uint parent) => Shapes.FindAll(s => s.Parent == parent).Count;
    public uint GetShapeId(uint parent, int i) { List<ShapeState> list = Shapes.FindAll(s => s.Parent == parent); return i >= 0 && i < list.Count ? list[i].Id : 0; }
    public bool IsSelected(uint id) => Find(id)?.Selected ?? false;
    public ushort* GetShapeData(uint id, bool* hidden)
    {
        ShapeState s = Find(id);
        if (s == null) return null;
        *hidden = s.Hidden;
        return HclNatives.Str(s.Name ?? "");
    }
    public void ToggleVisible(uint id) { ShapeState s = Find(id); if (s != null) s.Hidden = !s.Hidden; }
    public bool IsAllShapeHidden() { List<ShapeState> shapes = Shapes; return shapes.Count > 0 && shapes.TrueForAll(s => s.Hidden); }
    public void SetAllShapeHidden(bool hide) { foreach (ShapeState s in Shapes) s.Hidden = hide; }
    public void SetShapeName(uint id, ushort* name) { ShapeState s = Find(id); if (s != null) s.Name = HclNatives.Text(name); }
    public void ClearSelection() { foreach (ShapeState s in Shapes) s.Selected = false; }
    public void SetSelected(uint id, bool select) { ShapeState s = Find(id); if (s != null) s.Selected = select; }
}

public unsafe struct IHclWSUserCatalogs
{
    public int state;
    UserCatalogState S => NativeState.ByIndex<UserCatalogState>(state);
    UserCatalogState.Group Group(uint i) => S != null && i < S.Groups.Count ? S.Groups[(int)i] : null;
    public bool IsUsable() => S != null;
    public void SetUserHashCode(int hashCode) { if (S != null) S.HashCode = hashCode; }
    public bool IsReload() => S != null && !S.Filled.Contains(S.HashCode);
    public void ReloadComplete() { S?.Filled.Add(S.HashCode); }
    public void CategoryClear(int hashCode) { S?.Filled.Remove(hashCode); }
    public uint GetGroupCount(bool includeEmpty) => S == null ? 0u : (uint)S.Groups.FindAll(g => includeEmpty || g.Items.Count > 0).Count;
    public ushort* GetGroupName(uint i) => Group(i) == null ? null : HclNatives.Str(Group(i).Name);
    public uint GetItemCount(uint i) => (uint)(Group(i)?.Items.Count ?? 0);
    public ushort* GetItemName(uint i, uint j) { UserCatalogState.Group g = Group(i); return g == null || j >= g.Items.Count ? null : HclNatives.Str(g.Items[(int)j]); }
    public int GetThumbType(uint i) => Group(i)?.ThumbType ?? 0;
    public uint GetStartImageNo(uint i) => Group(i)?.StartImageNo ?? 0u;
    public bool GetOpenStatus(uint i) => Group(i)?.Open ?? false;
    public void SetOpenStatus(uint i, bool open) { if (Group(i) != null) Group(i).Open = open; }
}
