/*
 * Gives managed code access to a native view and its helper objects, handing each out as a pointer
 * to the matching native interface. Destroy drops the marker before calling ReleaseNative, while
 * Dispose(false) calls ReleaseNative directly. The tooltip control is the only helper created on
 * demand here: it is allocated and constructed on first request, then cached. ExecuteAnimationIcon
 * forwards to the native marker only when both the managed marker and its native pointer exist.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public partial class HslViewProxy : IHslUpdateThumbnailSiteCli, IDisposable
    {
        private void Destroy()
        {
            this.m_Marker = null;
            this.ReleaseNative();
        }
        /// <summary>
        /// Returns IntPtr.Zero for every page and size; the method is virtual and can be overridden
        /// by a derived view.
        /// </summary>
        public virtual IntPtr GetThumbnailImage(
        int pageIndex,
        ValueType size)
        {
            return IntPtr.Zero;
        }

        public unsafe IHslView *GetNativeView()
        {
            return this.m_Native;
        }
        
        public HslMarker GetMarker()
        {
            return this.m_Marker;
        }
        
        public unsafe IHslViewScroll *GetViewScroll()
        {
            return (IHslViewScroll *)this.m_NativeViewScrollSite;
        }
        
        public unsafe IHslToolTipCtrl *GetTooltipCtrl()
        {
            if (this.m_HslTooltip == null)
            {
                // Allocates 4 bytes and constructs the tooltip in place. If Construct throws, the
                // finally block deletes the memory and the exception propagates, leaving
                // m_HslTooltip still null.
                CHslTooltip *tooltip = (CHslTooltip *)New.Call(4);
                bool constructed = false;
                CHslTooltip *result;
                try
                {
                    result = tooltip != null ? tooltip->Construct() : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Delete.Call((byte *)tooltip);
                    }
                }
                // A null allocation leaves the field null, so the next call tries again; otherwise
                // later calls return the cached control.
                this.m_HslTooltip = result;
            }
            return (IHslToolTipCtrl *)this.m_HslTooltip;
        }

        public unsafe IHslViewUpdate *GetViewUpdate()
        {
            return (IHslViewUpdate *)this.m_HslViewUpdate;
        }

        public unsafe IHslViewZoomSite *GetViewZoomSite()
        {
            return (IHslViewZoomSite *)this.m_HslViewZoomSite;
        }

        public unsafe IHslRulerUpdate *GetRulerUpdate()
        {
            return (IHslRulerUpdate *)this.m_HslRulerUpdate;
        }

        public unsafe IHslNotifyPropertyChanged *GetNotifyPropertyChanged()
        {
            return (IHslNotifyPropertyChanged *)this.m_HslNotifyPropertyChanged;
        }

        public unsafe IHslEditorViewSite *GetEditorViewSite()
        {
            return (IHslEditorViewSite *)this.m_HslEditorViewSite;
        }

        /// <summary>
        /// pageIndex is cast to uint, so -1 becomes 4294967295. Nothing happens when there is no
        /// marker or it has no native marker.
        /// </summary>
        public unsafe void ExecuteAnimationIcon(int pageIndex)
        {
            IHslMarker *hslMarker;
            HslMarker marker = this.m_Marker;
            if (marker != null)
            {
                hslMarker = marker.GetNativeMarker();
                if (hslMarker != null)
                {
                    hslMarker->ChgViewShowStyle(HslViewShowStyle.AnimationIcon, (uint)pageIndex);
                }
            }
        }

        /// <summary>
        /// Same null handling as ExecuteAnimationIcon, returning null when no marker is set.
        /// </summary>
        private unsafe IHslMarker *GetNativeMarker()
        {
            HslMarker marker = this.m_Marker;
            if (marker == null)
            {
                return null;
            }
            return marker.GetNativeMarker();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.Destroy();
            }
            else
            {
                this.ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private unsafe IHslView *m_Native;
        private unsafe HslViewSite *m_Site;
        private HslMarker m_Marker;
        private unsafe IHslDocTemplate *m_pDocTemplate;
        private unsafe HslViewScrollSiteProxy *m_NativeViewScrollSite;
        /// <summary>
        /// Null until GetTooltipCtrl first creates it.
        /// </summary>
        private unsafe CHslTooltip *m_HslTooltip;
        private unsafe CHslViewUpdate *m_HslViewUpdate;
        private unsafe CHslViewZoomSite *m_HslViewZoomSite;
        private unsafe CHslRulerUpdate *m_HslRulerUpdate;
        private unsafe CHslEditorViewSite *m_HslEditorViewSite;
        private unsafe CHslNotifyPropertyChanged *m_HslNotifyPropertyChanged;
    }
}
