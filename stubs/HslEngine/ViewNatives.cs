// Stand-in for the view entry points of the native presentation engine (HslEngine) behind
// HslAppModule.HslViewProxy: a view of a frame's document (slide, thumbnail, outline or note
// view by style) keeps its size, zoom, scroll offset, visibility and section selection, and
// reads the pages and sections of its frame. It renders nothing, so it hands out no bitmaps.
using System;
using System.IO;
using TalretecOfficeUtil;

namespace HslEngine
{
    /// <summary>A view and the sites its wrapper gave it.</summary>
    public class ViewState
    {
        static int s_NextId;
        public readonly int Id = ++s_NextId;
        public FrameState Frame;
        public int ViewStyle;
        public bool Visible = true, Active, Resizing;
        public double Width, Height, Zoom = 100.0, OffsetX, OffsetY;
        public int ZoomMode, StartPage;
        public int SelectedSection = -1;
        public IntPtr Site, ViewUpdate, ViewZoomSite, RulerUpdate, NotifyPropertyChanged, ViewScroll;
        public readonly Values Values = new Values();
    }

    public unsafe partial class HslNatives
    {
        static ViewState View(IHslView* p) => NativeState.Of<ViewState>(p);

        static T V<T>(IHslView* p, Func<ViewState, T> get, T fallback)
        {
            ViewState v = View(p);
            return v == null ? fallback : get(v);
        }

        /// <summary>A view on the marker's frame.</summary>
        public static IHslView* CreateHslView(IHslMarker* marker, int viewStyle, HslViewSite* site)
        {
            Values m = NativeState.Of<Values>(marker);
            if (m == null) return null;
            CHslFrame* frame = (CHslFrame*)m.Get("Frame", IntPtr.Zero);
            ViewState v = new ViewState { Frame = Frame(frame), ViewStyle = viewStyle, Site = (IntPtr)site };
            IHslView* view = NativeState.New<IHslView>(v);
            v.Frame?.Views.Add((IntPtr)view);
            return view;
        }

        public static void DestroyHslView(IHslView* p)
        {
            ViewState v = View(p);
            v?.Frame?.Views.Remove((IntPtr)p);
            NativeState.Free(p);
        }

        public static void SetViewUpdate(IHslView* p, IHslViewUpdate* site) { ViewState v = View(p); if (v != null) v.ViewUpdate = (IntPtr)site; }
        public static void SetViewZoomSite(IHslView* p, IHslViewZoomSite* site) { ViewState v = View(p); if (v != null) v.ViewZoomSite = (IntPtr)site; }
        public static void SetRulerUpdate(IHslView* p, IHslRulerUpdate* site) { ViewState v = View(p); if (v != null) v.RulerUpdate = (IntPtr)site; }
        public static void SetNotifyPropertyChanged(IHslView* p, IHslNotifyPropertyChanged* site) { ViewState v = View(p); if (v != null) v.NotifyPropertyChanged = (IntPtr)site; }
        public static void SetViewScroll(IHslView* p, IHslViewScroll* site) { ViewState v = View(p); if (v != null) v.ViewScroll = (IntPtr)site; }

        /// <summary>Arrow, Page, Home and End keys move the working slide.</summary>
        static bool KeyMove(ViewState v, int key)
        {
            FrameState f = v.Frame;
            if (f == null || f.Pages.Count == 0) return false;
            int page = f.WorkingPage;
            switch (key)
            {
                case 0x21: case 0x25: case 0x26: page--; break;   // PageUp, Left, Up
                case 0x22: case 0x27: case 0x28: page++; break;   // PageDown, Right, Down
                case 0x24: page = 0; break;                        // Home
                case 0x23: page = f.Pages.Count - 1; break;        // End
                default: return false;
            }
            page = Math.Max(0, Math.Min(f.Pages.Count - 1, page));
            bool moved = page != f.WorkingPage;
            f.WorkingPage = page;
            return moved;
        }

        /// <summary>The zoom, in percent, at which a whole slide fits the given size.</summary>
        static double FitZoom(ViewState v, double width, double height)
        {
            FrameState f = v.Frame;
            if (f == null || f.SlideWidth <= 0 || f.SlideHeight <= 0 || width <= 0 || height <= 0) return 100.0;
            return Math.Min(width / f.SlideWidth, height / f.SlideHeight) * 100.0;
        }

        static int SelectedPage(ViewState v, int index)
        {
            if (v.Frame == null) return -1;
            int n = 0;
            for (int i = 0; i < v.Frame.Pages.Count; i++)
                if (v.Frame.Pages[i].Selected && n++ == index) return i;
            return -1;
        }

        static int SectionStart(ViewState v, int index)
        {
            if (v.Frame == null) return -1;
            return v.Frame.Pages.FindIndex(page => page.SectionIndex == index);
        }

        static int SectionEnd(ViewState v, int index)
        {
            if (v.Frame == null) return -1;
            return v.Frame.Pages.FindLastIndex(page => page.SectionIndex == index);
        }

        public static bool CloseActiveObject(IHslView* p) => V(p, v => v.Active && v.Values.Get("ActiveObject", false) && SetFalse(v.Values, "ActiveObject"), false);
        public static bool IsAllSelectSlideSection(IHslView* p) => V(p, v => v.Frame != null && v.Frame.Sections.Count > 0 && v.SelectedSection == -2, false);
        public static bool IsDelayLoad(IHslView* p, int pageIndex) => false;
        public static bool IsSupportScroll(IHslView* p, int bar) => V(p, v => v.ViewStyle != 0 || bar == 1, false);
        public static bool OnDropFile(IHslView* p, ushort* filePath) => V(p, v => v.Frame != null && v.Frame.Attached && !v.Frame.ReadOnly && File.Exists(Text(filePath)), false);
        public static bool OnKeyEvent(IHslView* p, int key, bool isShift, bool isCtrl) => V(p, v => KeyMove(v, key), false);
        public static bool OnKeyUpEvent(IHslView* p, int key) => false;
        public static double GetZoom(IHslView* p) => V(p, v => v.Zoom, 100.0);
        public static int GetPageCount(IHslView* p) => V(p, v => v.Frame?.Pages.Count ?? 0, 0);
        public static int GetSelectSlideSectionIndex(IHslView* p) => V(p, v => v.SelectedSection, -1);
        public static int GetSlideSectionCount(IHslView* p) => V(p, v => v.Frame?.Sections.Count ?? 0, 0);
        public static int GetStartPageIndex(IHslView* p) => V(p, v => v.StartPage, 0);
        public static int GetViewID(IHslView* p) => V(p, v => v.Id, -1);
        public static int GetWorkingPageIndex(IHslView* p) => V(p, v => v.Frame == null || v.Frame.Pages.Count == 0 ? -1 : v.Frame.WorkingPage, -1);
        public static int GetZoomMode(IHslView* p) => V(p, v => v.ZoomMode, 0);
        public static int GetZoomSize(IHslView* p, int zoom) => V(p, v => zoom, 0);
        public static ushort* GetThumbnailTooltip(IHslView* p, int pageIndex) => Str(V(p, v => v.Frame?.Page(pageIndex)?.Title, null));
        public static ushort* GetPageGUID(IHslView* p, int pageIndex) => Str(V(p, v => v.Frame?.Page(pageIndex)?.Guid, null));
        public static int GetPageIndex(IHslView* p, ushort* pageGuid) => V(p, v => v.Frame?.Pages.FindIndex(page => page.Guid == Text(pageGuid)) ?? -1, -1);
        public static float GetPageSizeRatio(IHslView* p) => V(p, v => v.Frame == null || v.Frame.SlideWidth == 0 ? 0f : v.Frame.SlideHeight / v.Frame.SlideWidth, 0f);
        public static void AddSelectPage(IHslView* p, int pageIndex, ushort* pageGuid) { ViewState v = View(p); PageState page = v?.Frame?.Page(pageIndex); if (page != null) { page.Selected = true; v.Frame.WorkingPage = pageIndex; } }
        public static void ChangedSkin(IHslView* p) { View(p)?.Values.Set("Skin", true); }
        public static void DestroyMediaController(IHslView* p) { View(p)?.Values.Remove("MediaController"); }
        public static void InitEditorViewModel(IHslView* p) { View(p)?.Values.Set("EditorViewModel", true); }
        public static void InvalidateView(IHslView* p) { View(p)?.Values.Set("Invalid", true); }
        public static void OnChangeLayout(IHslView* p) { View(p)?.Values.Set("LayoutChanged", true); }
        public static void OnChangingSize(IHslView* p, double width, double height) { ViewState v = View(p); if (v != null) { v.Width = width; v.Height = height; } }
        public static void OnResizingCompleted(IHslView* p) { ViewState v = View(p); if (v != null) v.Resizing = false; }
        public static void OnResizingStarted(IHslView* p) { ViewState v = View(p); if (v != null) v.Resizing = true; }
        public static void OnScroll(IHslView* p, int bar, int commandType, int pos) { ViewState v = View(p); if (v != null) { if (bar == 1) v.OffsetY = pos; else v.OffsetX = pos; } }
        public static void SelectSlideSection(IHslView* p, int index) { ViewState v = View(p); if (v != null) v.SelectedSection = index; }
        public static void Serialize(IHslView* p, bool isSave) { View(p)?.Values.Set("Serialized", isSave); }
        public static void SetFocus(IHslView* p) { ViewState v = View(p); if (v != null) { v.Active = true; v.Frame?.Values.Set("ActiveEditorViewID", v.Id); } }
        public static void SetSlideSectionExpanded(IHslView* p, int index, bool isExpanded) { View(p)?.Values.Set("SectionExpanded:" + index, isExpanded); }
        public static void SetVisible(IHslView* p, bool isVisible) { ViewState v = View(p); if (v != null) v.Visible = isVisible; }
        public static void UpdateViewSize(IHslView* p) { View(p)?.Values.Set("SizeUpdated", true); }
        public static bool IsMouseOver(IHslView* p, double x, double y) => V(p, v => v.Visible && x >= 0 && y >= 0 && x < v.Width && y < v.Height, false);
        public static double GetZoomFit(IHslView* p, double width, double height) => V(p, v => FitZoom(v, width, height), 100.0);
        public static void GetOffset(IHslView* p, double* x, double* y) { ViewState v = View(p); if (v != null) { *x = v.OffsetX; *y = v.OffsetY; } }
        public static void GetOffsetAt(IHslView* p, double width, double height, double zoom, double* x, double* y) { ViewState v = View(p); if (v != null) { *x = v.OffsetX * zoom / 100.0; *y = v.OffsetY * zoom / 100.0; } }
        public static void GetRenderThumbnailSize(IHslView* p, double* width, double* height) { ViewState v = View(p); if (v != null && v.Frame != null) { *width = 160; *height = v.Frame.SlideWidth == 0 ? 90 : 160 * v.Frame.SlideHeight / v.Frame.SlideWidth; } }
        public static int GetSelectPageCount(IHslView* p) => V(p, v => v.Frame?.Pages.FindAll(page => page.Selected).Count ?? 0, 0);
        public static int GetSelectPageIndexAt(IHslView* p, int index) => V(p, v => SelectedPage(v, index), -1);
        public static ushort* GetSlideSectionTitle(IHslView* p, int index) => Str(V(p, v => index >= 0 && index < (v.Frame?.Sections.Count ?? 0) ? v.Frame.Sections[index] : null, null));
        public static int GetSlideSectionStartIndex(IHslView* p, int index) => V(p, v => SectionStart(v, index), -1);
        public static int GetSlideSectionEndIndex(IHslView* p, int index) => V(p, v => SectionEnd(v, index), -1);
        public static bool IsSlideSectionExpanded(IHslView* p, int index) => V(p, v => v.Values.Get("SectionExpanded:" + index, true), true);
        public static int GetSlideSectionIndex(IHslView* p, ushort* title) => V(p, v => v.Frame?.Sections.IndexOf(Text(title)) ?? -1, -1);
        public static bool GetInsertCursor(IHslView* p, int* groupIndex, int* itemIndex) { ViewState v = View(p); if (v == null || v.Frame == null) return false; *groupIndex = 0; *itemIndex = v.Frame.WorkingPage + 1; return v.Frame.Pages.Count > 0; }
        public static bool IsAnimationTransition(IHslView* p, int pageIndex) => V(p, v => v.Frame?.Values.Get("Transition:" + pageIndex, false) ?? false, false);
        public static bool IsHideSlide(IHslView* p, int pageIndex) => V(p, v => v.Frame?.Page(pageIndex)?.Hidden ?? false, false);
        public static bool IsEditedSlide(IHslView* p, int pageIndex) => V(p, v => v.Frame?.Values.Get("Edited:" + pageIndex, false) ?? false, false);
        public static bool IsPreserveMaster(IHslView* p, int pageIndex) => V(p, v => v.Frame?.Values.Get("PreserveMaster:" + pageIndex, false) ?? false, false);
        public static int GetMasterPageIndex(IHslView* p, ushort* pageGuid) => -1;
        public static bool IsAvailableUpdate(IHslView* p) => V(p, v => v.Visible && !v.Resizing, false);
        public static ushort* GetAutoTransitionTime(IHslView* p, int pageIndex) => Str(V(p, v => v.Frame?.Values.Get("AutoTransitionTime:" + pageIndex, (string)null), null));
        public static ushort* GetThumbnailImagePath(IHslView* p, int pageIndex) => null;
        public static void* GetThumbnailImageAt(IHslView* p, int pageIndex) => null;
        public static void* GetCacheThumbnailImage(IHslView* p, int pageIndex) => null;

        static bool SetFalse(Values values, string key) { values.Set(key, false); return true; }
    }
}
