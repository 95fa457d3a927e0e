/*
 * Wraps one native view created for a marker and forwards page, selection, section, zoom, scroll,
 * key and resize calls to it through Module1; each call checks m_Native first. Managed callback
 * interfaces reach the view through 8-byte native site objects built by NewSite, each holding a
 * SiteCell handle in its second slot. A setter frees the previous object before storing a new one,
 * and ReleaseNative frees the view and every such object. Overloads taking System.Windows points
 * and sizes split them into doubles for private helpers. Offsets, sections, selections and the
 * insert cursor are assembled from several scalar native queries.
 */
using System;
using System.Collections.Generic;
using AlbeNia;
using BrineVo;

namespace HslAppModule
{
    /// <summary>
    /// The view proxy's construction, its site objects and the page, section, zoom and scroll
    /// queries of its native view. With no native view each query answers its fallback value.
    /// </summary>
    public partial class HslViewProxy
    {
        /// <summary>
        /// Creates the native view of the given style on the frame's marker, with a native view
        /// site that holds the managed site (at +4).
        /// </summary>
        public unsafe HslViewProxy(HslMarker marker, int viewStyle, IHslViewSiteCli site)
        {
            // The fields are set to known values first, so a proxy built without a native marker
            // keeps null pointers and ReleaseNative has nothing to free.
            this.m_Marker = marker;
            this.m_Native = null;
            this.m_Site = null;
            IHslMarker* nativeMarker = (marker != null) ? marker.GetNativeMarker() : null;
            if (nativeMarker == null)
                return;

            // The site object is allocated before the view because CreateHslView receives it; it
            // stays in m_Site even if the view comes back null, so ReleaseNative still frees it.
            HslViewSite* nativeSite = NewSite<HslViewSite>(site);
            this.m_Site = nativeSite;
            this.m_Native = Module1.CreateHslView(nativeMarker, viewStyle, nativeSite);
        }

        /// <summary>
        /// Releases the native view and every native site object this proxy created; each pointer
        /// is cleared, so a second call does nothing.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            // The view is destroyed before the site objects are deleted, so no site object is
            // deleted while the view it was handed still exists.
            if (this.m_Native != null)
            {
                Module1.DestroyHslView(this.m_Native);
                this.m_Native = null;
            }
            // FreeSite ignores null, so sites that were never set are skipped; each field is
            // cleared after its object is freed, which makes a repeated call a no-op.
            FreeSite((int*)this.m_Site, 8u);
            this.m_Site = null;
            if (this.m_NativeViewScrollSite != null)
            {
                // The scroll site is torn down by its own Destroy before its 8-byte block is
                // deleted, the same sequence SetViewScroll uses when it replaces it.
                this.m_NativeViewScrollSite->Destroy();
                Module1.delete((void*)this.m_NativeViewScrollSite, 8u);
                this.m_NativeViewScrollSite = null;
            }
            FreeSite((int*)this.m_HslViewUpdate, 8u);
            this.m_HslViewUpdate = null;
            FreeSite((int*)this.m_HslViewZoomSite, 8u);
            this.m_HslViewZoomSite = null;
            FreeSite((int*)this.m_HslRulerUpdate, 8u);
            this.m_HslRulerUpdate = null;
            FreeSite((int*)this.m_HslNotifyPropertyChanged, 8u);
            this.m_HslNotifyPropertyChanged = null;
            FreeSite((int*)this.m_HslEditorViewSite, 8u);
            this.m_HslEditorViewSite = null;
            if (this.m_HslTooltip != null)
            {
                // The tooltip object is released through Delete.Call rather than a sized
                // Module1.delete.
                Delete.Call((byte*)this.m_HslTooltip);
                this.m_HslTooltip = null;
            }
        }

        /// <summary>
        /// Reverses NewSite: the SiteCell handle in the second int slot is freed first, then the
        /// block of the given size, which every caller passes as 8. A null site returns at once.
        /// </summary>
        private static unsafe void FreeSite(int* site, uint size)
        {
            if (site == null)
                return;
            SiteCell.Free(ref site[1]);
            Module1.delete((void*)site, size);
        }

        /// <summary>A native site object: an interface slot, then the managed target's cell.</summary>
        private static unsafe T* NewSite<T>(object target) where T : unmanaged
        {
            // Eight bytes hold two 4-byte ints: slot 0 is not written here, and slot 1 takes the
            // handle SiteCell.Alloc returns for the managed target. The block is returned as T*,
            // so T must match this layout.
            int* site = (int*)Module1.@new(8u);
            site[1] = SiteCell.Alloc(target);
            return (T*)site;
        }

        /// <summary>
        /// Each setter follows the same order: free the previous site object, build a new one for
        /// the given target, and hand it to the native view only when one exists. A site set on a
        /// proxy without a view is still kept and freed later by ReleaseNative.
        /// </summary>
        public unsafe void SetViewUpdate(IHslViewUpdateCli viewUpdate)
        {
            FreeSite((int*)this.m_HslViewUpdate, 8u);
            this.m_HslViewUpdate = NewSite<CHslViewUpdate>(viewUpdate);
            if (this.m_Native != null)
                Module1.SetViewUpdate(this.m_Native, (IHslViewUpdate*)this.m_HslViewUpdate);
        }

        /// <summary>
        /// Same replace-then-register order as SetViewUpdate, for the zoom site.
        /// </summary>
        public unsafe void SetViewZoomSite(IHslViewZoomSiteCli viewZoomSite)
        {
            FreeSite((int*)this.m_HslViewZoomSite, 8u);
            this.m_HslViewZoomSite = NewSite<CHslViewZoomSite>(viewZoomSite);
            if (this.m_Native != null)
                Module1.SetViewZoomSite(this.m_Native, (IHslViewZoomSite*)this.m_HslViewZoomSite);
        }

        /// <summary>
        /// Same replace-then-register order, for the ruler update site.
        /// </summary>
        public unsafe void SetRulerUpdate(IHslRulerUpdateCli rulerUpdate)
        {
            FreeSite((int*)this.m_HslRulerUpdate, 8u);
            this.m_HslRulerUpdate = NewSite<CHslRulerUpdate>(rulerUpdate);
            if (this.m_Native != null)
                Module1.SetRulerUpdate(this.m_Native, (IHslRulerUpdate*)this.m_HslRulerUpdate);
        }

        /// <summary>
        /// Same replace-then-register order, for the property-changed notifier.
        /// </summary>
        public unsafe void SetNotifyPropertyChanged(IHslNotifyPropertyChangedCli notifyPropertyChanged)
        {
            FreeSite((int*)this.m_HslNotifyPropertyChanged, 8u);
            this.m_HslNotifyPropertyChanged = NewSite<CHslNotifyPropertyChanged>(notifyPropertyChanged);
            if (this.m_Native != null)
                Module1.SetNotifyPropertyChanged(this.m_Native, (IHslNotifyPropertyChanged*)this.m_HslNotifyPropertyChanged);
        }

        /// <summary>
        /// The previous scroll site is destroyed through its own Destroy before deletion, as in
        /// ReleaseNative; the new one is built by NewSite like the other sites.
        /// </summary>
        public unsafe void SetViewScroll(IHslViewScrollSiteCli viewScrollSite)
        {
            if (this.m_NativeViewScrollSite != null)
            {
                this.m_NativeViewScrollSite->Destroy();
                Module1.delete((void*)this.m_NativeViewScrollSite, 8u);
            }
            this.m_NativeViewScrollSite = NewSite<HslViewScrollSiteProxy>(viewScrollSite);
            if (this.m_Native != null)
                Module1.SetViewScroll(this.m_Native, (IHslViewScroll*)this.m_NativeViewScrollSite);
        }

        /// <summary>
        /// Forwards to the private helper, which reads the thumbnail at the index and gives
        /// IntPtr.Zero without a view.
        /// </summary>
        public IntPtr GetThumbnailImage(int pageIndex)
        {
            return GetThumbnailImageAt(pageIndex);
        }

        /// <summary>
        /// Splits the point into coordinates for the private IsMouseOver, which answers false
        /// without a view.
        /// </summary>
        public bool IsMouseOver(System.Windows.Point point)
        {
            return IsMouseOver(point.X, point.Y);
        }

        /// <summary>
        /// Splits the size into width and height; without a view the private helper does nothing.
        /// </summary>
        public void OnChangingSize(System.Windows.Size viewSize)
        {
            OnChangingSize(viewSize.Width, viewSize.Height);
        }

        /// <summary>
        /// Without a view the fit zoom is 100.0, the same fallback GetZoom uses.
        /// </summary>
        public double GetZoomFit(System.Windows.Size viewSize)
        {
            return GetZoomFit(viewSize.Width, viewSize.Height);
        }

        /// <summary>The scroll offset of the view, boxed as a System.Windows.Point.</summary>
        public ValueType GetOffset()
        {
            // The zero starting values are what the caller gets with no view, because the helper
            // then leaves them untouched.
            double x = 0, y = 0;
            GetOffset(ref x, ref y);
            return new System.Windows.Point(x, y);
        }

        /// <summary>The scroll offset the view has at the given size and zoom, boxed as a Point.</summary>
        public ValueType GetOffset(System.Windows.Size viewSize, double zoom)
        {
            double x = 0, y = 0;
            // Passes the given size and zoom to the native query, which writes both coordinates
            // through pointers; (0, 0) without a view.
            GetOffsetAt(viewSize.Width, viewSize.Height, zoom, ref x, ref y);
            return new System.Windows.Point(x, y);
        }

        public System.Windows.Size GetRenderThumbnailSize()
        {
            // Width and height start at 0, so with no view the result is a 0 by 0 size.
            double width = 0, height = 0;
            GetRenderThumbnailSize(ref width, ref height);
            return new System.Windows.Size(width, height);
        }

        public HslThumbnailInsertCursor GetInsertCursor()
        {
            // Both indexes start at -1 and isValid is false without a view, so the cursor then
            // reads (-1, -1, invalid).
            int groupIndex = -1, itemIndex = -1;
            bool isValid = GetInsertCursor(ref groupIndex, ref itemIndex);
            return new HslThumbnailInsertCursor(groupIndex, itemIndex, isValid);
        }

        public List<int> GetSelectPageIndexs()
        {
            List<int> indexes = new List<int>();
            // Count first, then one native call per position: with three selected pages the loop
            // asks for positions 0, 1 and 2 and collects their page indexes in that order.
            int count = GetSelectPageCount();
            for (int i = 0; i < count; i++)
                indexes.Add(GetSelectPageIndexAt(i));
            return indexes;
        }

        /// <summary>The section at the index; null when there is none.</summary>
        public HslSlideSection GetSlideSection(int index)
        {
            // A null title is taken to mean there is no section at that index, which also covers
            // the case of no view.
            string title = GetSlideSectionTitle(index);
            if (title == null)
                return null;
            // The index's decimal text serves as the section id, so index 2 gives id "2"; the
            // start, end and expanded state each take a separate native call.
            return new HslSlideSection(index.ToString(), title, GetSlideSectionStartIndex(index), GetSlideSectionEndIndex(index), IsSlideSectionExpanded(index));
        }

        /// <summary>The section with the given id (its title); null when there is none.</summary>
        public HslSlideSection GetSlideSection(string sectionId)
        {
            // A negative index from the lookup, including -1 without a view, yields null;
            // otherwise the section is built by index as above.
            int index = GetSlideSectionIndex(sectionId);
            return (index < 0) ? null : GetSlideSection(index);
        }


        public unsafe bool CloseActiveObject()
        {
            if (m_Native == null)
                return false;
            return Module1.CloseActiveObject(m_Native);
        }

        public unsafe bool IsAllSelectSlideSection()
        {
            if (m_Native == null)
                return false;
            return Module1.IsAllSelectSlideSection(m_Native);
        }

        public unsafe bool IsDelayLoad(int pageIndex)
        {
            if (m_Native == null)
                return false;
            return Module1.IsDelayLoad(m_Native, pageIndex);
        }

        public unsafe bool IsSupportScroll(int bar)
        {
            if (m_Native == null)
                return false;
            return Module1.IsSupportScroll(m_Native, bar);
        }

        public unsafe bool OnDropFile(string filePath)
        {
            if (m_Native == null)
                return false;
            bool result;
            // fixed pins the string so the native call gets a stable pointer to its
            // null-terminated UTF-16 characters; a null filePath yields a null pointer.
            fixed (char* filePathPtr = filePath)
            {
                result = Module1.OnDropFile(m_Native, (ushort*)filePathPtr);
            }
            return result;
        }

        public unsafe bool OnKeyEvent(int key, bool isShift, bool isCtrl)
        {
            if (m_Native == null)
                return false;
            // The shift and ctrl flags travel with the key; the result is whatever the native view
            // reports.
            return Module1.OnKeyEvent(m_Native, key, isShift, isCtrl);
        }

        public unsafe bool OnKeyUpEvent(int key)
        {
            if (m_Native == null)
                return false;
            return Module1.OnKeyUpEvent(m_Native, key);
        }

        public unsafe double GetZoom()
        {
            // With no view the zoom reads 100.0, not 0.
            if (m_Native == null)
                return 100.0;
            return Module1.GetZoom(m_Native);
        }

        public unsafe int GetPageCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetPageCount(m_Native);
        }

        public unsafe int GetSelectSlideSectionIndex()
        {
            // -1 stands for no selected section when no view exists.
            if (m_Native == null)
                return -1;
            return Module1.GetSelectSlideSectionIndex(m_Native);
        }

        public unsafe int GetSlideSectionCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSlideSectionCount(m_Native);
        }

        public unsafe int GetStartPageIndex()
        {
            // The start page falls back to 0, while the working page below falls back to -1.
            if (m_Native == null)
                return 0;
            return Module1.GetStartPageIndex(m_Native);
        }

        public unsafe int GetViewID()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetViewID(m_Native);
        }

        public unsafe int GetWorkingPageIndex()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetWorkingPageIndex(m_Native);
        }

        public unsafe int GetZoomMode()
        {
            if (m_Native == null)
                return 0;
            // The zoom mode falls back to 0 without a view.
            return Module1.GetZoomMode(m_Native);
        }

        public unsafe int GetZoomSize(int zoom)
        {
            if (m_Native == null)
                return 0;
            // The zoom argument is passed through unchanged; 0 without a view.
            return Module1.GetZoomSize(m_Native, zoom);
        }

        public unsafe string GetThumbnailTooltip(int pageIndex)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetThumbnailTooltip(m_Native, pageIndex));
        }

        public unsafe string GetPageGUID(int pageIndex)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetPageGUID(m_Native, pageIndex));
        }

        public unsafe int GetPageIndex(string pageGuid)
        {
            if (m_Native == null)
                return -1;
            int result;
            fixed (char* pageGuidPtr = pageGuid)
            {
                // The GUID is pinned the same way as in OnDropFile; a null pageGuid reaches the
                // native lookup as a null pointer.
                result = Module1.GetPageIndex(m_Native, (ushort*)pageGuidPtr);
            }
            return result;
        }

        public unsafe float GetPageSizeRatio()
        {
            if (m_Native == null)
                return 0f;
            return Module1.GetPageSizeRatio(m_Native);
        }

        public unsafe void AddSelectPage(int pageIndex, string pageGuid)
        {
            if (m_Native == null)
                return;
            fixed (char* pageGuidPtr = pageGuid)
            {
                // The page index and its GUID go to the native call together; a null pageGuid
                // arrives as a null pointer.
                Module1.AddSelectPage(m_Native, pageIndex, (ushort*)pageGuidPtr);
            }
        }

        public unsafe void ChangedSkin()
        {
            if (m_Native == null)
                return;
            Module1.ChangedSkin(m_Native);
        }

        public unsafe void DestroyMediaController()
        {
            if (m_Native == null)
                return;
            Module1.DestroyMediaController(m_Native);
        }

        public unsafe void InitEditorViewModel()
        {
            if (m_Native == null)
                return;
            Module1.InitEditorViewModel(m_Native);
        }

        public unsafe void InvalidateView()
        {
            if (m_Native == null)
                return;
            Module1.InvalidateView(m_Native);
        }

        public unsafe void OnChangeLayout()
        {
            if (m_Native == null)
                return;
            Module1.OnChangeLayout(m_Native);
        }

        /// <summary>
        /// Private: callers reach it through the Size overload.
        /// </summary>
        private unsafe void OnChangingSize(double width, double height)
        {
            if (m_Native == null)
                return;
            Module1.OnChangingSize(m_Native, width, height);
        }

        public unsafe void OnResizingCompleted()
        {
            if (m_Native == null)
                return;
            Module1.OnResizingCompleted(m_Native);
        }

        public unsafe void OnResizingStarted()
        {
            if (m_Native == null)
                return;
            Module1.OnResizingStarted(m_Native);
        }

        public unsafe void OnScroll(int bar, int commandType, int pos)
        {
            if (m_Native == null)
                return;
            // Bar, command type and position are passed through as raw ints, unchecked.
            Module1.OnScroll(m_Native, bar, commandType, pos);
        }

        public unsafe void SelectSlideSection(int index)
        {
            if (m_Native == null)
                return;
            Module1.SelectSlideSection(m_Native, index);
        }

        public unsafe void Serialize(bool isSave)
        {
            if (m_Native == null)
                return;
            // isSave is passed to the native Serialize call unchanged.
            Module1.Serialize(m_Native, isSave);
        }

        public unsafe void SetFocus()
        {
            if (m_Native == null)
                return;
            Module1.SetFocus(m_Native);
        }

        public unsafe void SetSlideSectionExpanded(int index, bool isExpanded)
        {
            if (m_Native == null)
                return;
            Module1.SetSlideSectionExpanded(m_Native, index, isExpanded);
        }

        public unsafe void SetVisible(bool isVisible)
        {
            if (m_Native == null)
                return;
            Module1.SetVisible(m_Native, isVisible);
        }

        public unsafe void UpdateViewSize()
        {
            if (m_Native == null)
                return;
            Module1.UpdateViewSize(m_Native);
        }

        private unsafe bool IsMouseOver(double x, double y)
        {
            if (m_Native == null)
                return false;
            return Module1.IsMouseOver(m_Native, x, y);
        }

        private unsafe double GetZoomFit(double width, double height)
        {
            if (m_Native == null)
                return 100.0;
            return Module1.GetZoomFit(m_Native, width, height);
        }

        private unsafe void GetOffset(ref double x, ref double y)
        {
            if (m_Native == null)
                return;
            // The ref doubles are pinned so their addresses can be passed as out-pointers; without
            // a view the caller's values stay as they were.
            fixed (double* xPtr = &x, yPtr = &y)
            {
                Module1.GetOffset(m_Native, xPtr, yPtr);
            }
        }

        private unsafe void GetOffsetAt(double width, double height, double zoom, ref double x, ref double y)
        {
            if (m_Native == null)
                return;
            // Same pinning as GetOffset, with the requested size and zoom passed ahead of the two
            // out-pointers.
            fixed (double* xPtr = &x, yPtr = &y)
            {
                Module1.GetOffsetAt(m_Native, width, height, zoom, xPtr, yPtr);
            }
        }

        private unsafe void GetRenderThumbnailSize(ref double width, ref double height)
        {
            if (m_Native == null)
                return;
            // Width and height are pinned and written by the native call; with no view they keep
            // the caller's zeros.
            fixed (double* widthPtr = &width, heightPtr = &height)
            {
                Module1.GetRenderThumbnailSize(m_Native, widthPtr, heightPtr);
            }
        }

        private unsafe int GetSelectPageCount()
        {
            // Used by GetSelectPageIndexs; the 0 fallback keeps that loop from running.
            if (m_Native == null)
                return 0;
            return Module1.GetSelectPageCount(m_Native);
        }

        private unsafe int GetSelectPageIndexAt(int index)
        {
            // -1 marks no page when there is no view.
            if (m_Native == null)
                return -1;
            return Module1.GetSelectPageIndexAt(m_Native, index);
        }

        private unsafe string GetSlideSectionTitle(int index)
        {
            if (m_Native == null)
                return null;
            // The native string is converted by MarshalUtil.ToNetString; null without a view.
            return MarshalUtil.ToNetString(Module1.GetSlideSectionTitle(m_Native, index));
        }

        private unsafe int GetSlideSectionStartIndex(int index)
        {
            if (m_Native == null)
                return -1;
            return Module1.GetSlideSectionStartIndex(m_Native, index);
        }

        private unsafe int GetSlideSectionEndIndex(int index)
        {
            if (m_Native == null)
                return -1;
            return Module1.GetSlideSectionEndIndex(m_Native, index);
        }

        private unsafe bool IsSlideSectionExpanded(int index)
        {
            // The fallback is true, so with no view a section reads as expanded.
            if (m_Native == null)
                return true;
            return Module1.IsSlideSectionExpanded(m_Native, index);
        }

        private unsafe int GetSlideSectionIndex(string title)
        {
            if (m_Native == null)
                return -1;
            int result;
            fixed (char* titlePtr = title)
            {
                // The argument is pinned and passed as is; GetSlideSection(string) supplies it as
                // the section id.
                result = Module1.GetSlideSectionIndex(m_Native, (ushort*)titlePtr);
            }
            return result;
        }

        private unsafe bool GetInsertCursor(ref int groupIndex, ref int itemIndex)
        {
            if (m_Native == null)
                return false;
            bool result;
            // Both int refs are pinned for the native call, which writes the group and item; with
            // no view both keep their starting values.
            fixed (int* groupIndexPtr = &groupIndex, itemIndexPtr = &itemIndex)
            {
                result = Module1.GetInsertCursor(m_Native, groupIndexPtr, itemIndexPtr);
            }
            return result;
        }

        public unsafe bool IsAnimationTransition(int pageIndex)
        {
            if (m_Native == null)
                return false;
            return Module1.IsAnimationTransition(m_Native, pageIndex);
        }

        public unsafe bool IsHideSlide(int pageIndex)
        {
            if (m_Native == null)
                return false;
            return Module1.IsHideSlide(m_Native, pageIndex);
        }

        public unsafe bool IsEditedSlide(int pageIndex)
        {
            if (m_Native == null)
                return false;
            return Module1.IsEditedSlide(m_Native, pageIndex);
        }

        public unsafe bool IsPreserveMaster(int pageIndex)
        {
            if (m_Native == null)
                return false;
            return Module1.IsPreserveMaster(m_Native, pageIndex);
        }

        public unsafe int GetMasterPageIndex(string pageGuid)
        {
            if (m_Native == null)
                return -1;
            int result;
            fixed (char* pageGuidPtr = pageGuid)
            {
                // Same pinning as GetPageIndex, but the native lookup is for the master page
                // index.
                result = Module1.GetMasterPageIndex(m_Native, (ushort*)pageGuidPtr);
            }
            return result;
        }

        public unsafe bool IsAvailableUpdate()
        {
            if (m_Native == null)
                return false;
            // Unlike the preview proxy's IsAvailableUpdate, this asks the native view instead of
            // only testing the pointer.
            return Module1.IsAvailableUpdate(m_Native);
        }

        public unsafe string GetAutoTransitionTime(int pageIndex)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetAutoTransitionTime(m_Native, pageIndex));
        }

        public unsafe string GetThumbnailImagePath(int pageIndex)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetThumbnailImagePath(m_Native, pageIndex));
        }

        private unsafe IntPtr GetThumbnailImageAt(int pageIndex)
        {
            if (m_Native == null)
                return IntPtr.Zero;
            // Private target of the public GetThumbnailImage; the native pointer is wrapped in an
            // IntPtr.
            return new IntPtr(Module1.GetThumbnailImageAt(m_Native, pageIndex));
        }

        public unsafe IntPtr GetCacheThumbnailImage(int pageIndex)
        {
            if (m_Native == null)
                return IntPtr.Zero;
            // Uses a separate native call from GetThumbnailImageAt, and also gives IntPtr.Zero
            // without a view.
            return new IntPtr(Module1.GetCacheThumbnailImage(m_Native, pageIndex));
        }
    }
}
