using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Marks the widgets whose chosen option the file format being saved cannot keep: the widget
    /// gets a red frame (CompatErrors) with a tooltip telling why, and is listed in the frame's
    /// CompatWindow. The dialog the widget sits in (ICompatListener) decides what is compatible.
    /// </summary>
    public sealed class CompatManager : IDisposable
    {
        private readonly Dictionary<FrameWindow, CompatWindow> compatWindows = new Dictionary<FrameWindow, CompatWindow>();
        private readonly Dictionary<Widget, CompatErrors> errors = new Dictionary<Widget, CompatErrors>();
        private bool disposed;

        public CompatManager(Engine engine)
        {
            this.Engine = engine;
        }

        private Engine Engine { get; set; }

        /// <summary>
        /// Checks the widget's options for the current frame's format and lists or unlists it.
        /// </summary>
        public void SetCompatibility(Widget widget, List<CompatItem> compatItems)
        {
            CompatWindow compatWindow = GetCompatWindow(this.Engine.FrameSite.CurrentFrame);
            if (compatWindow == null)
                return;

            if (GetIncompatibleItem(widget, compatItems, compatWindow) != null)
                compatWindow.AddCompat(widget);
            else
                compatWindow.RemoveCompat(widget);
        }

        /// <summary>
        /// Shows the red frame and, with showToolTip, opens its tooltip, when the widget is
        /// incompatible.
        /// </summary>
        public void OpenToolTip(Widget widget, List<CompatItem> compatItems, bool showToolTip)
        {
            CompatWindow compatWindow = GetCompatWindow(this.Engine.FrameSite.CurrentFrame);
            if (compatWindow == null)
                return;

            CompatItem item = GetIncompatibleItem(widget, compatItems, compatWindow);
            if (item == null)
                return;

            CompatErrors error;
            if (!this.errors.TryGetValue(widget, out error))
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(widget.GetNativeImpl());
                if (layer == null)
                    return;

                string msg = this.Engine.StringManager.GetString(item.Msg);
                error = new CompatErrors(widget, string.IsNullOrEmpty(msg) ? item.Msg : msg, item.Style);
                layer.Add(error);
                this.errors.Add(widget, error);
            }

            ToolTip toolTip = error.ToolTip as ToolTip;
            if (showToolTip && toolTip != null && widget.IsEnabled)
                toolTip.IsOpen = true;
        }

        /// <summary>
        /// Closes the tooltip; the red frame is removed too unless keepFrame is set, and with
        /// removeCompat the widget leaves the frame's list.
        /// </summary>
        public void CloseToolTip(Widget widget, List<CompatItem> compatItems, bool removeCompat, bool keepFrame)
        {
            CompatErrors error;
            if (this.errors.TryGetValue(widget, out error))
            {
                ToolTip toolTip = error.ToolTip as ToolTip;
                if (toolTip != null)
                    toolTip.IsOpen = false;

                if (!keepFrame)
                    RemoveError(widget, error);
            }

            if (removeCompat)
            {
                CompatWindow compatWindow;
                FrameWindow frame = this.Engine.FrameSite.CurrentFrame;
                if (frame != null && this.compatWindows.TryGetValue(frame, out compatWindow))
                    compatWindow.RemoveCompat(widget);
            }
        }

        /// <summary>
        /// Removes the red frames of every widget listed for the frame.
        /// </summary>
        public void CloseAllToolTip(FrameWindow frame)
        {
            CompatWindow compatWindow;
            if (frame == null || !this.compatWindows.TryGetValue(frame, out compatWindow))
                return;

            foreach (Widget widget in compatWindow.CompatList)
            {
                CompatErrors error;
                if (this.errors.TryGetValue(widget, out error))
                    RemoveError(widget, error);
            }
        }

        /// <summary>
        /// Whether the frame has incompatible widgets listed.
        /// </summary>
        public bool IsCompatWindow(FrameWindow frame)
        {
            CompatWindow compatWindow;
            return frame != null && this.compatWindows.TryGetValue(frame, out compatWindow) && compatWindow.CompatList.Count > 0;
        }

        public void RemoveFrame(FrameWindow frame)
        {
            CompatWindow compatWindow;
            if (frame == null || !this.compatWindows.TryGetValue(frame, out compatWindow))
                return;

            CloseAllToolTip(frame);
            this.compatWindows.Remove(frame);
            compatWindow.Dispose();
        }

        private CompatWindow GetCompatWindow(FrameWindow frame)
        {
            if (frame == null)
                return null;

            CompatWindow compatWindow;
            if (!this.compatWindows.TryGetValue(frame, out compatWindow))
            {
                compatWindow = new CompatWindow(frame, "ms");
                this.compatWindows.Add(frame, compatWindow);
            }
            return compatWindow;
        }

        /// <summary>
        /// The first item of the current option that the widget's dialog finds incompatible.
        /// </summary>
        private static CompatItem GetIncompatibleItem(Widget widget, List<CompatItem> compatItems, CompatWindow compatWindow)
        {
            if (compatItems == null)
                return null;

            ICompatListener listener = FindListener(widget);
            if (listener == null)
                return null;

            foreach (CompatItem item in compatItems)
            {
                if (item.Option != compatWindow.CurrentOptionName)
                    continue;
                if (listener.IsProcessCompatChecking(item.DlgId, widget) && !listener.IsCompat(item.Option, widget))
                    return item;
            }
            return null;
        }

        private static ICompatListener FindListener(Widget widget)
        {
            ITalretecView view = widget;
            while (view != null)
            {
                if (view is ICompatListener)
                    return (ICompatListener)view;
                View parent = view as View;
                view = parent == null ? null : parent.Parent;
            }
            return null;
        }

        private void RemoveError(Widget widget, CompatErrors error)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(widget.GetNativeImpl());
            if (layer != null)
                layer.Remove(error);
            this.errors.Remove(widget);
            error.Dispose();
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            foreach (KeyValuePair<Widget, CompatErrors> pair in new List<KeyValuePair<Widget, CompatErrors>>(this.errors))
                RemoveError(pair.Key, pair.Value);
            foreach (CompatWindow compatWindow in this.compatWindows.Values)
                compatWindow.Dispose();
            this.compatWindows.Clear();
            this.Engine = null;
            this.disposed = true;
        }
    }
}
