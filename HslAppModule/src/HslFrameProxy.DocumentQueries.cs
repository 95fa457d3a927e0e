/*
 * Wraps the native frame's document, slide, selection, transition and show queries for managed
 * callers, and sets up and tears down the native site that lets the native frame call back into
 * managed code. SetFrameSite builds the site proxy and its automation object on the native heap,
 * hands them to the frame and registers the callback entries; FreeUnManagedResource, reached
 * through Destroy, releases them together with the frame. Almost every other method checks
 * m_Native, returns a fixed fallback when no native frame is attached, and otherwise passes the
 * shifted base-frame pointer to a Module1 function. Strings go in as pinned UTF-16 buffers and
 * come back through MarshalUtil.ToNetString. Ref outputs are pinned so the native side writes
 * straight into the caller's variables.
 */
using System;
using System.Collections.Generic;
using AlbeNia;
using BrineVo;
using BriraTor;

namespace HslAppModule
{
    /// <summary>
    /// The document, slide, selection, transition and show queries of the frame proxy. Each goes
    /// to the base-frame part of the native frame (0x44 bytes in) and answers its fallback value
    /// when no native frame is attached.
    /// </summary>
    public partial class HslFrameProxy
    {
        /// <summary>
        /// Detaches the native frame from its site and frees it. The site proxy is released with
        /// it, so the native side no longer calls back into the managed frame.
        /// </summary>
        public void Destroy()
        {
            // The managed side is released before the native frame and its site are freed.
            FreeManagedResource();
            FreeUnManagedResource();
        }

        /// <summary>
        /// Frees the native frame and then the native site proxy. Both pointers are set to null
        /// afterwards, so a second call finds nothing left to free and does nothing.
        /// </summary>
        private unsafe void FreeUnManagedResource()
        {
            if (m_Native != null)
            {
                // The native frame is destroyed first, while the site proxy it was given in
                // SetFrameSite still exists; that proxy is freed only further down.
                Module1.DestroyHslFrame(m_Native);
                // The frame block is released with a size of 140 bytes. m_Native is then cleared,
                // so every query on this proxy afterwards takes its fallback path.
                Module1.delete((void*)m_Native, 140u);
                m_Native = null;
            }
            // The site is read into a local so that exactly that pointer is freed and then
            // cleared. This block runs whether or not a frame was present above.
            HslFrameSiteProxy* site = m_NativeSite;
            if (site != null)
            {
                // Releases the cell that keeps the managed frame site reachable from native code.
                SiteCell.Free(ref site->site);
                // The automation object is its own 8-byte native block with the automation site's
                // cell in its second int. Its cell and block are released before the proxy that
                // points to it.
                if (site->automation != IntPtr.Zero)
                {
                    SiteCell.Free(ref ((int*)site->automation)[1]);
                    Module1.delete((void*)site->automation, 8u);
                }
                // The proxy is freed with the same sizeof(HslFrameSiteProxy) that SetFrameSite
                // used to allocate it.
                Module1.delete((void*)site, (uint)sizeof(HslFrameSiteProxy));
                m_NativeSite = null;
            }
        }

        /// <summary>
        /// Gives the native frame its site: a native proxy holding the managed frame (at +4) and
        /// the automation site (at +8). The frame's marker, font helper and workspace manager are
        /// created from the native frame here, once it has its site.
        /// </summary>
        public unsafe void SetFrameSite(IHslFrameSiteCli site, BrineVo.IFrameAutomationSiteCli automationSite)
        {
            // The managed site is kept even when no native frame exists yet. In that case nothing
            // native is built and the method returns early.
            m_Site = site;
            if (m_Native == null)
                return;

            // The proxy lives on the native heap so the native frame can hold a plain pointer to
            // it; FreeUnManagedResource releases it.
            HslFrameSiteProxy* proxy = (HslFrameSiteProxy*)Module1.@new((uint)sizeof(HslFrameSiteProxy));
            // SiteCell.Alloc returns an int handle, stored in the proxy, that keeps the managed
            // site reachable from native code.
            proxy->site = SiteCell.Alloc(site);
            // The automation site is a native site object with the managed site's cell at +4.
            int* automation = (int*)Module1.@new(8u);
            // A missing automation site leaves the cell as 0 instead of skipping the object, so on
            // this path the proxy's automation pointer is never IntPtr.Zero.
            automation[1] = (automationSite != null) ? SiteCell.Alloc(automationSite) : 0;
            proxy->automation = (IntPtr)automation;
            m_NativeSite = proxy;
            // Both cells are filled before the proxy is handed to the frame, so the frame is never
            // given a half-built proxy.
            Module1.SetFrameSite((CHslBaseFrame*)((byte*)m_Native + 0x44), (IHslFrameSite*)proxy);
            // The site's entry points the native frame calls, as its interface slots.
            Module1.SetFrameSiteEntries((CHslBaseFrame*)((byte*)m_Native + 0x44),
                (delegate*<HslFrameSiteProxy*, int, bool, bool>)&Module1.InitFrameLayout,
                (delegate*<HslFrameSiteProxy*, int, bool, void>)&Module1.SetActiveFrameLayout,
                (delegate*<HslFrameSiteProxy*, ushort*, void>)&Module1.SetCaption2,
                (delegate*<HslFrameSiteProxy*, void>)&Module1.DestroyFrame);

            // The marker wrapper is made only once. A later SetFrameSite call keeps the existing
            // marker rather than wrapping the native one again.
            if (m_Marker == null)
                m_Marker = new HslMarker(Module1.GetFrameMarker((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        /// <summary>
        /// Gets the slide-show marker of the running show; null when no show runs.
        /// </summary>
        public unsafe HslShowMarker GetShowMarker()
        {
            if (m_Native == null)
                return null;

            // The native show marker is looked up on every call.
            Show.IHslShowMarker* native = Module1.GetShowMarker((CHslBaseFrame*)((byte*)m_Native + 0x44));
            // A new HslShowMarker wraps it each time. Wrappers are not cached, so two calls give
            // two distinct objects over the same native marker.
            return (native != null) ? new HslShowMarker(native) : null;
        }

        /// <summary>
        /// Gets the rehearsal manager, created once from the native frame.
        /// </summary>
        public unsafe HslRehearsalManagerProxy GetRehearsalManager()
        {
            // The proxy is cached after its first successful lookup. If the native frame returns
            // null, nothing is cached and the next call asks again. Without a native frame, the
            // cached value, possibly null, is returned.
            if (m_RehearsalManager == null && m_Native != null)
            {
                IHslRehearsalManager* native = Module1.GetRehearsalManager((CHslBaseFrame*)((byte*)m_Native + 0x44));
                if (native != null)
                    m_RehearsalManager = new HslRehearsalManagerProxy(native);
            }
            return m_RehearsalManager;
        }

        /// <summary>
        /// Gets the user sound list of the document; the caller owns the proxy.
        /// </summary>
        public unsafe HslSoundList GetSoundList()
        {
            if (m_Native == null)
                return null;

            // The native sound list is fetched on every call.
            CHslUserSoundList* native = Module1.GetUserSoundList((CHslBaseFrame*)((byte*)m_Native + 0x44));
            // A fresh HslSoundList wraps it each time, so the frame keeps no reference to the
            // proxy it hands out.
            return (native != null) ? new HslSoundList(native) : null;
        }

        /// <summary>
        /// Builds the list by index up to GetSlideMasterCount. With no native frame the count is 0,
        /// so the result is an empty list, never null.
        /// </summary>
        public List<string> GetSlideMasterNames()
        {
            List<string> names = new List<string>();
            int count = GetSlideMasterCount();
            for (int i = 0; i < count; i++)
                names.Add(GetSlideMasterNameAt(i));
            return names;
        }

        /// <summary>
        /// Same pattern for the layouts of one master. The same masterIndex is passed to the count
        /// and to every name lookup.
        /// </summary>
        public List<string> GetSlideLayoutNames(int masterIndex)
        {
            List<string> names = new List<string>();
            int count = GetSlideLayoutCount(masterIndex);
            for (int i = 0; i < count; i++)
                names.Add(GetSlideLayoutNameAt(masterIndex, i));
            return names;
        }

        /// <summary>
        /// Gets the IDs of the selected shapes; an empty array when nothing is selected.
        /// </summary>
        public unsafe TalretecParameterArray GetSelectShapeIDs()
        {
            // Without a native frame this returns null, not an empty array.
            if (m_Native == null)
                return null;

            // The array is sized from the current selection count before the native call fills it.
            // Count and fill are two separate native calls over the same selection.
            int count = GetSelectShapeCount();
            TalretecParameterArray array = new TalretecParameterArray(count);
            Module1.GetSelectShapeIDs((CHslBaseFrame*)((byte*)m_Native + 0x44), array.GetNative());
            return array;
        }

        /// <summary>
        /// Gets the pen colour of the running show as a colour parameter set.
        /// </summary>
        public unsafe TalretecParameterSet GetShowPenColor()
        {
            if (m_Native == null)
                return null;

            // The native call writes the colour into a freshly made parameter set, which then goes
            // to the caller.
            TalretecParameterSet set = new TalretecParameterSet(0);
            Module1.GetShowPenColor((CHslBaseFrame*)((byte*)m_Native + 0x44), (CTalretecParameterSet*)set.GetNative());
            return set;
        }

        /// <summary>
        /// Gets the index of the working slide; -1 when no document is open.
        /// </summary>
        public int GetSlidePageIndex()
        {
            // Forwards to GetWorkingPageIndex, which gives -1 without a native frame.
            return GetWorkingPageIndex();
        }

        /// <summary>
        /// Gets the index of the slide with the given GUID; -1 when there is none.
        /// </summary>
        public int GetSlidePageIndex(string pageGuid)
        {
            // Forwards to GetSlidePageIndexByGUID. A null GUID is pinned as a null pointer and
            // passed through to the native lookup.
            return GetSlidePageIndexByGUID(pageGuid);
        }


        public unsafe int GetActiveViewStyle()
        {
            // -1 is the no-frame value for the view style.
            if (m_Native == null)
                return -1;
            return Module1.GetActiveViewStyle((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool CheckWebURL(string url)
        {
            if (m_Native == null)
                return false;
            bool result;
            // A fixed statement over a null string yields a null pointer, so a null url reaches
            // the native check as null rather than throwing here.
            fixed (char* urlPtr = url)
            {
                result = Module1.CheckWebURL((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)urlPtr);
            }
            return result;
        }

        public unsafe bool IsMail(string url)
        {
            if (m_Native == null)
                return false;
            bool result;
            fixed (char* urlPtr = url)
            {
                result = Module1.IsMail((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)urlPtr);
            }
            return result;
        }

        /// <summary>
        /// The transition flags below all report false without a native frame.
        /// </summary>
        public unsafe bool GetTransitionIsDelayed()
        {
            if (m_Native == null)
                return false;
            return Module1.GetTransitionIsDelayed((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool GetTransitionIsMouseClick()
        {
            if (m_Native == null)
                return false;
            return Module1.GetTransitionIsMouseClick((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool GetTransitionIsSoundRepeat()
        {
            if (m_Native == null)
                return false;
            return Module1.GetTransitionIsSoundRepeat((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Without a native frame this reports false, and nothing is initialised.
        /// </summary>
        public unsafe bool InitializeVFSPath()
        {
            if (m_Native == null)
                return false;
            return Module1.InitializeVFSPath((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsAnimationSpeedSupport()
        {
            if (m_Native == null)
                return false;
            return Module1.IsAnimationSpeedSupport((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsAttachDocument()
        {
            if (m_Native == null)
                return false;
            return Module1.IsAttachDocument((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsClosePathAnimationAddOn()
        {
            if (m_Native == null)
                return false;
            return Module1.IsClosePathAnimationAddOn((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsEncrypt()
        {
            if (m_Native == null)
                return false;
            return Module1.IsEncrypt((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsFileTypeModified()
        {
            if (m_Native == null)
                return false;
            return Module1.IsFileTypeModified((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsInk()
        {
            if (m_Native == null)
                return false;
            return Module1.IsInk((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Reports false without a native frame, so a detached proxy never reports unsaved changes.
        /// </summary>
        public unsafe bool IsModifiedDocument()
        {
            if (m_Native == null)
                return false;
            return Module1.IsModifiedDocument((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsOLEServerMode()
        {
            if (m_Native == null)
                return false;
            return Module1.IsOLEServerMode((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// A detached proxy reports the file as not read-only.
        /// </summary>
        public unsafe bool IsReadOnlyFile()
        {
            if (m_Native == null)
                return false;
            return Module1.IsReadOnlyFile((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsRTLView()
        {
            if (m_Native == null)
                return false;
            return Module1.IsRTLView((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsSavePassword()
        {
            if (m_Native == null)
                return false;
            return Module1.IsSavePassword((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsSaveTempFolder()
        {
            if (m_Native == null)
                return false;
            return Module1.IsSaveTempFolder((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsSupportSplitScreen()
        {
            if (m_Native == null)
                return false;
            return Module1.IsSupportSplitScreen((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsValidActivePrinter()
        {
            if (m_Native == null)
                return false;
            return Module1.IsValidActivePrinter((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe bool IsValidSaveFile()
        {
            if (m_Native == null)
                return false;
            return Module1.IsValidSaveFile((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Pins the path for the native pre-save step; PostSaveDocument further down takes its path
        /// the same way.
        /// </summary>
        public unsafe bool PreSaveDocument(string filePath)
        {
            if (m_Native == null)
                return false;
            bool result;
            fixed (char* filePathPtr = filePath)
            {
                result = Module1.PreSaveDocument((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)filePathPtr);
            }
            return result;
        }

        /// <summary>
        /// Passes the action ID to the native frame's OLE command handling; false without a native
        /// frame.
        /// </summary>
        public unsafe bool ProcessOleCmdMsg(int actionID)
        {
            if (m_Native == null)
                return false;
            return Module1.ProcessOleCmdMsg((CHslBaseFrame*)((byte*)m_Native + 0x44), actionID);
        }

        /// <summary>
        /// False without a native frame, as when there is no preview show to stop.
        /// </summary>
        public unsafe bool StopPreviewShow()
        {
            if (m_Native == null)
                return false;
            return Module1.StopPreviewShow((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// The caller's shapeID is pinned so the native call writes the ID straight into it.
        /// Without a native frame it keeps its value and false is returned.
        /// </summary>
        public unsafe bool GetPageShapeIdAt(int index, ref int shapeID)
        {
            if (m_Native == null)
                return false;
            bool result;
            fixed (int* shapeIDPtr = &shapeID)
            {
                result = Module1.GetPageShapeIdAt((CHslBaseFrame*)((byte*)m_Native + 0x44), index, shapeIDPtr);
            }
            return result;
        }

        /// <summary>
        /// Same as above: comboIndex is written in place by the native call and left unchanged when
        /// there is no frame.
        /// </summary>
        public unsafe bool GetPageShapeIndexById(int shapeID, ref int comboIndex)
        {
            if (m_Native == null)
                return false;
            bool result;
            fixed (int* comboIndexPtr = &comboIndex)
            {
                result = Module1.GetPageShapeIndexById((CHslBaseFrame*)((byte*)m_Native + 0x44), shapeID, comboIndexPtr);
            }
            return result;
        }

        /// <summary>
        /// Unlike the two above, shapeName is set from the native string even when the native call
        /// returns false. It is left unchanged only when there is no native frame.
        /// </summary>
        public unsafe bool GetPageShapeNameAt(int index, ref string shapeName)
        {
            if (m_Native == null)
                return false;
            bool result;
            // The native string starts zeroed and is released only after the conversion, so the
            // managed string is produced before the native buffer is freed.
            CTalretecStringW shapeNameNative = default(CTalretecStringW);
            result = Module1.GetPageShapeNameAt((CHslBaseFrame*)((byte*)m_Native + 0x44), index, &shapeNameNative);
            shapeName = MarshalUtil.ToNetString(&shapeNameNative);
            CTalretecStringW.Release(&shapeNameNative);
            return result;
        }

        /// <summary>
        /// ConvertAttToDir and ConvertDirToAtt map between a transition's attribute ID and a
        /// direction value, for the given transitionID. Both answer -1 without a native frame.
        /// </summary>
        public unsafe int ConvertAttToDir(int transitionID, int attributeID)
        {
            if (m_Native == null)
                return -1;
            return Module1.ConvertAttToDir((CHslBaseFrame*)((byte*)m_Native + 0x44), transitionID, attributeID);
        }

        public unsafe int ConvertDirToAtt(int transitionID, int direction)
        {
            if (m_Native == null)
                return -1;
            return Module1.ConvertDirToAtt((CHslBaseFrame*)((byte*)m_Native + 0x44), transitionID, direction);
        }

        /// <summary>
        /// -1 without a native frame.
        /// </summary>
        public unsafe int GetActiveEditorViewID()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetActiveEditorViewID((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Counts report 0 and IDs -1 without a native frame, so a loop from 0 up to the count does
        /// not run at all.
        /// </summary>
        public unsafe int GetAttributeCount(int transitionID)
        {
            if (m_Native == null)
                return 0;
            return Module1.GetAttributeCount((CHslBaseFrame*)((byte*)m_Native + 0x44), transitionID);
        }

        public unsafe int GetAttributeID(int transitionID, int index)
        {
            if (m_Native == null)
                return -1;
            return Module1.GetAttributeID((CHslBaseFrame*)((byte*)m_Native + 0x44), transitionID, index);
        }

        public unsafe int GetAttributeType(int transitionID)
        {
            if (m_Native == null)
                return -1;
            return Module1.GetAttributeType((CHslBaseFrame*)((byte*)m_Native + 0x44), transitionID);
        }

        /// <summary>
        /// 0 without a native frame. GetCustomShowsFirstIndex and GetCustomShowsName take an index
        /// of a custom show.
        /// </summary>
        public unsafe int GetCustomShowsCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetCustomShowsCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetCustomShowsFirstIndex(int index)
        {
            if (m_Native == null)
                return -1;
            return Module1.GetCustomShowsFirstIndex((CHslBaseFrame*)((byte*)m_Native + 0x44), index);
        }

        /// <summary>
        /// The page index is passed through as given. -1 is the no-frame value, which matches
        /// GetWorkingPageIndex.
        /// </summary>
        public unsafe int GetLayoutIndexAtWorkingPage(int pageIndex)
        {
            if (m_Native == null)
                return -1;
            return Module1.GetLayoutIndexAtWorkingPage((CHslBaseFrame*)((byte*)m_Native + 0x44), pageIndex);
        }

        public unsafe int GetPageShapeCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetPageShapeCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetSelectAnimationAddOnCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectAnimationAddOnCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetSelectPageCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectPageCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetSelectShapeAnimationDelay()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectShapeAnimationDelay((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetSelectShapeAnimationDuration()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectShapeAnimationDuration((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// A null parameter set is passed to the native call as a null pointer rather than
        /// rejected.
        /// </summary>
        public unsafe int GetSelectShapeAnimationProperty(TalretecParameterSet set)
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectShapeAnimationProperty((CHslBaseFrame*)((byte*)m_Native + 0x44), (set != null) ? (CTalretecParameterSet*)set.GetNative() : null);
        }

        public unsafe int GetSelectShapeAnimationStartBy()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectShapeAnimationStartBy((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// GetSelectShapeIDs uses this count to size the array the native side fills.
        /// </summary>
        public unsafe int GetSelectShapeCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSelectShapeCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// GetSlideLayoutNames bounds its loop with this count for the same masterIndex.
        /// </summary>
        public unsafe int GetSlideLayoutCount(int masterIndex)
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSlideLayoutCount((CHslBaseFrame*)((byte*)m_Native + 0x44), masterIndex);
        }

        /// <summary>
        /// GetSlideMasterNames bounds its loop with this count.
        /// </summary>
        public unsafe int GetSlideMasterCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSlideMasterCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetSlidePageCount()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetSlidePageCount((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetTransitionDelayedTime()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetTransitionDelayedTime((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Direction, transition ID and sound index use -1 as their no-frame value, while delayed
        /// time and duration use 0.
        /// </summary>
        public unsafe int GetTransitionDirection()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetTransitionDirection((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetTransitionDuration()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetTransitionDuration((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetTransitionID()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetTransitionID((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetTransitionSoundIndex()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetTransitionSoundIndex((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Path and password are both pinned; a null password reaches the native open as a null
        /// pointer. Without a native frame the result is -1, and otherwise the native result is
        /// returned unchanged.
        /// </summary>
        public unsafe int OpenDocument(string filePath, string password, bool isRecover, bool isReadOnly, bool isShowOnly)
        {
            if (m_Native == null)
                return -1;
            int result;
            fixed (char* filePathPtr = filePath, passwordPtr = password)
            {
                result = Module1.OpenDocument((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)filePathPtr, (ushort*)passwordPtr, isRecover, isReadOnly, isShowOnly);
            }
            return result;
        }

        /// <summary>
        /// -1 without a native frame. Otherwise the native save result comes back unchanged, and
        /// isSaveAs and isResetPassword are passed through as given.
        /// </summary>
        public unsafe int SaveDocument(string filePath, bool isSaveAs, bool isResetPassword)
        {
            if (m_Native == null)
                return -1;
            int result;
            fixed (char* filePathPtr = filePath)
            {
                result = Module1.SaveDocument((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)filePathPtr, isSaveAs, isResetPassword);
            }
            return result;
        }

        /// <summary>
        /// String getters return null without a native frame. Otherwise the native string is turned
        /// into a .NET string by MarshalUtil.ToNetString.
        /// </summary>
        public unsafe string GetCustomShowsName(int index)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetCustomShowsName((CHslBaseFrame*)((byte*)m_Native + 0x44), index));
        }

        public unsafe string GetDocumentPath()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetDocumentPath((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        public unsafe string GetDocumentTitle()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetDocumentTitle((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        public unsafe string GetHptPathName()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetHptPathName((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        public unsafe string GetLayoutNameAtWorkingPage()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetLayoutNameAtWorkingPage((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        public unsafe string GetOLEClientAppName()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetOLEClientAppName((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        public unsafe string GetServerFileId()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetServerFileId((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        public unsafe string GetSlideMasterName()
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetSlideMasterName((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        /// <summary>
        /// GetSlideMasterNames calls this with indexes from 0 to GetSlideMasterCount minus one.
        /// </summary>
        public unsafe string GetSlideMasterNameAt(int index)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetSlideMasterNameAt((CHslBaseFrame*)((byte*)m_Native + 0x44), index));
        }

        /// <summary>
        /// GetSlideLayoutNames calls this with indexes from 0 to GetSlideLayoutCount(masterIndex)
        /// minus one.
        /// </summary>
        public unsafe string GetSlideLayoutNameAt(int masterIndex, int index)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetSlideLayoutNameAt((CHslBaseFrame*)((byte*)m_Native + 0x44), masterIndex, index));
        }

        public unsafe string GetSlideNoteText(int pageIndex)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetSlideNoteText((CHslBaseFrame*)((byte*)m_Native + 0x44), pageIndex));
        }

        public unsafe string GetSlidePageGUID(int pageIndex)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetSlidePageGUID((CHslBaseFrame*)((byte*)m_Native + 0x44), pageIndex));
        }

        public unsafe string GetSlidePageTitle(int pageIndex, bool isForceUseTitle)
        {
            if (m_Native == null)
                return null;
            return MarshalUtil.ToNetString(Module1.GetSlidePageTitle((CHslBaseFrame*)((byte*)m_Native + 0x44), pageIndex, isForceUseTitle));
        }

        /// <summary>
        /// -1 without a native frame. The GUID goes to the native lookup as a pinned UTF-16 buffer.
        /// </summary>
        public unsafe int GetSlidePageIndexByGUID(string pageGuid)
        {
            if (m_Native == null)
                return -1;
            int result;
            fixed (char* pageGuidPtr = pageGuid)
            {
                result = Module1.GetSlidePageIndexByGUID((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)pageGuidPtr);
            }
            return result;
        }

        /// <summary>
        /// GetSlidePageIndex() forwards here, so both report -1 without a native frame.
        /// </summary>
        public unsafe int GetWorkingPageIndex()
        {
            if (m_Native == null)
                return -1;
            return Module1.GetWorkingPageIndex((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetObjectTypeAtFirst()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetObjectTypeAtFirst((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// The show-state, cursor, pen, stamp and slide-type getters use 0 as their no-frame value.
        /// </summary>
        public unsafe int GetShowStateEditorMode()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetShowStateEditorMode((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetShowCursorType()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetShowCursorType((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetShowPenType()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetShowPenType((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetShowStampType()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetShowStampType((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe int GetWorkPageSlideType()
        {
            if (m_Native == null)
                return 0;
            return Module1.GetWorkPageSlideType((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// The show view comes back as a raw native pointer in an IntPtr, or IntPtr.Zero without a
        /// native frame.
        /// </summary>
        public unsafe IntPtr GetActiveShowView()
        {
            if (m_Native == null)
                return IntPtr.Zero;
            return new IntPtr(Module1.GetActiveShowView((CHslBaseFrame*)((byte*)m_Native + 0x44)));
        }

        /// <summary>
        /// These void calls do nothing at all when no native frame is attached.
        /// </summary>
        public unsafe void ChangedCulture()
        {
            if (m_Native == null)
                return;
            Module1.ChangedCulture((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe void ClearFindAllData()
        {
            if (m_Native == null)
                return;
            Module1.ClearFindAllData((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe void CreateBackupFile()
        {
            if (m_Native == null)
                return;
            Module1.CreateBackupFile((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// width and height are pinned and written by the native call. Without a native frame they
        /// keep the values the caller passed in, so callers should set them first.
        /// </summary>
        public unsafe void GetSlideSize(ref float width, ref float height)
        {
            if (m_Native == null)
                return;
            fixed (float* widthPtr = &width, heightPtr = &height)
            {
                Module1.GetSlideSize((CHslBaseFrame*)((byte*)m_Native + 0x44), widthPtr, heightPtr);
            }
        }

        /// <summary>
        /// Same in-place pattern as GetSlideSize, for the note page size.
        /// </summary>
        public unsafe void GetSlideNoteSize(ref float width, ref float height)
        {
            if (m_Native == null)
                return;
            fixed (float* widthPtr = &width, heightPtr = &height)
            {
                Module1.GetSlideNoteSize((CHslBaseFrame*)((byte*)m_Native + 0x44), widthPtr, heightPtr);
            }
        }

        public unsafe void InitDocTemplate()
        {
            if (m_Native == null)
                return;
            Module1.InitDocTemplate((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// This is the managed request to lay out the frame. The InitFrameLayout entry registered
        /// in SetFrameSite is a separate callback that takes the site proxy.
        /// </summary>
        public unsafe void InitFrameLayout(bool isRegisterFilePath)
        {
            if (m_Native == null)
                return;
            Module1.InitFrameLayout((CHslBaseFrame*)((byte*)m_Native + 0x44), isRegisterFilePath);
        }

        public unsafe void OnMenuTabChanged()
        {
            if (m_Native == null)
                return;
            Module1.OnMenuTabChanged((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Counterpart of PreSaveDocument. It returns nothing, so a failure here is not reported to
        /// the caller.
        /// </summary>
        public unsafe void PostSaveDocument(string filePath)
        {
            if (m_Native == null)
                return;
            fixed (char* filePathPtr = filePath)
            {
                Module1.PostSaveDocument((CHslBaseFrame*)((byte*)m_Native + 0x44), (ushort*)filePathPtr);
            }
        }

        public unsafe void SetFocusMainView()
        {
            if (m_Native == null)
                return;
            Module1.SetFocusMainView((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe void UpdateChangedSize()
        {
            if (m_Native == null)
                return;
            Module1.UpdateChangedSize((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        public unsafe void ResetSpellingDlg()
        {
            if (m_Native == null)
                return;
            Module1.ResetSpellingDlg((CHslBaseFrame*)((byte*)m_Native + 0x44));
        }

        /// <summary>
        /// Unlike the other flags, the no-frame answer here is true, so a detached proxy reports
        /// the trial as over.
        /// </summary>
        public unsafe bool IsTrialDaysOver()
        {
            if (m_Native == null)
                return true;
            bool result;
            result = Module1.IsTrialDaysOver((CHslBaseFrame*)((byte*)m_Native + 0x44));
            return result;
        }

        /// <summary>
        /// Also answers true without a native frame, so a detached proxy reports this as expired.
        /// </summary>
        public unsafe bool IsNetfficeExpired()
        {
            if (m_Native == null)
                return true;
            bool result;
            result = Module1.IsNetfficeExpired((CHslBaseFrame*)((byte*)m_Native + 0x44));
            return result;
        }
    }
}
