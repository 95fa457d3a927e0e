using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using HwordAppModule;

namespace Hword
{
    /// <summary>
    /// One pane of a document tab: the host of the engine's document view. The engine draws the
    /// rulers inside its view, so they are shown and hidden through the view proxy.
    /// </summary>
    public class HwordAppView : Grid, IHwordAppViewSiteProxy, HwordDefine.IHwordAppView, IDisposable
    {
        public event EventHandler LoadedViewHost;

        HwordViewHost viewHost;
        bool disposed = false;

        public HwordAppView(HwordFrame frame, HwordDocProxy doc)
        {
            Frame = frame;

            viewHost = new HwordViewHost(this, frame, doc);
            Children.Add(viewHost);
            viewHost.Loaded += viewHost_Loaded;
        }

        private HwordFrame Frame { get; set; }

        public HwordViewHost ViewHost
        {
            get { return viewHost; }
        }

        /// <summary>
        /// The pane's place in its tab, set when the tab registers the view.
        /// </summary>
        public DocumentTabItem.ViewPos ViewPos { get; set; }

        private void viewHost_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedViewHost != null)
                LoadedViewHost(this, e);
        }

        public HwordViewProxy GetViewProxy()
        {
            return viewHost == null ? null : viewHost.ViewProxy;
        }

        public HwordMarkerProxy GetMarkerProxy()
        {
            HwordViewProxy viewProxy = GetViewProxy();
            return viewProxy == null ? null : viewProxy.GetMarker();
        }

        public void FocusViewHost()
        {
            if (viewHost != null)
                viewHost.Focus();
        }

        public void OnScroll(int bar, int command, int pos)
        {
            if (viewHost != null)
                viewHost.OnScroll(bar, command, pos);
        }

        /// <summary>
        /// The engine reports a bar's new range; the frame view moves the scroll bar of this pane.
        /// </summary>
        public void SetScrollInfo(int bar, ScrollInfo scInfo)
        {
            if (Frame != null && Frame.FrameView != null)
                Frame.FrameView.SetScrollInfo(this, bar, scInfo);
        }

        public bool IsRulerVisible(int rulerStyle)
        {
            HwordViewProxy viewProxy = GetViewProxy();
            return viewProxy != null && viewProxy.IsRulerVisible(rulerStyle);
        }

        public void SetVisibleRuler(int rulerStyle, bool visible)
        {
            HwordViewProxy viewProxy = GetViewProxy();
            if (viewProxy != null)
                viewProxy.SetVisibleRuler(rulerStyle, visible);
        }

        public void Dispose()
        {
            if (disposed)
                return;

            if (viewHost != null)
            {
                viewHost.Loaded -= viewHost_Loaded;
                Children.Remove(viewHost);
                viewHost.Dispose();
                viewHost = null;
            }

            Frame = null;
            disposed = true;
        }
    }
}
