using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Loads dialog layouts through the frame site and keeps the open modeless dialogs by key
    /// (the dialog's class name), so a command shows the open one again instead of a second copy.
    /// </summary>
    public sealed class DlgManager : IDisposable
    {
        private readonly Dictionary<string, Dialog> modelessDialogs = new Dictionary<string, Dialog>();
        private bool disposed;

        public DlgManager(Engine engine)
        {
            this.Engine = engine;
        }

        private Engine Engine { get; set; }

        /// <summary>
        /// While set, dialogs report being shown through IsUsedSubDlg (a caller watches whether
        /// its action opened a further dialog).
        /// </summary>
        public bool IsSubDlgMonitoring { get; set; }

        public bool IsUsedSubDlg { get; set; }

        public static string GetDlgKeyName(Dialog dialog)
        {
            return dialog.GetType().Name;
        }

        public void LoadDialog(string uxXmlPath, Dialog dialog)
        {
            this.Engine.FrameSite.LoadDialog(uxXmlPath, dialog);
        }

        /// <summary>
        /// The open modeless dialog of the key; null when none is open.
        /// </summary>
        public Dialog GetModeless(string keyName)
        {
            Dialog dialog;
            this.modelessDialogs.TryGetValue(keyName, out dialog);
            return dialog;
        }

        /// <summary>
        /// Keeps the dialog until it closes; returns the one already registered under its key.
        /// </summary>
        public Dialog RegisterModeless(Dialog dialog)
        {
            string keyName = GetDlgKeyName(dialog);
            Dialog registered;
            if (this.modelessDialogs.TryGetValue(keyName, out registered))
                return registered;

            this.modelessDialogs.Add(keyName, dialog);
            dialog.Closed += OnModelessClosed;
            return dialog;
        }

        /// <summary>
        /// Gives the modeless dialogs the current frame as owner again (after frames changed).
        /// </summary>
        public void UpdateModelessOwner()
        {
            foreach (Dialog dialog in new List<Dialog>(this.modelessDialogs.Values))
                dialog.UpdateOwner();
        }

        /// <summary>
        /// Stores the placement of the open modeless dialogs (before the frame closes).
        /// </summary>
        public void SaveModaless()
        {
            foreach (Dialog dialog in new List<Dialog>(this.modelessDialogs.Values))
                dialog.SaveDialog();
        }

        public Dialog GetModelessFromHwnd(IntPtr hwnd)
        {
            foreach (Dialog dialog in this.modelessDialogs.Values)
            {
                if (dialog.GetHandle() == hwnd)
                    return dialog;
            }
            return null;
        }

        public void BringToTopModeless()
        {
            foreach (Dialog dialog in new List<Dialog>(this.modelessDialogs.Values))
                dialog.BringToTop(true);
        }

        /// <summary>
        /// Closes the open dialogs that are not modeless (another instance handed over a command,
        /// so a modal dialog must not block it).
        /// </summary>
        public void ClearModal()
        {
            if (Application.Current == null)
                return;

            List<IntPtr> modeless = new List<IntPtr>();
            foreach (Dialog dialog in this.modelessDialogs.Values)
                modeless.Add(dialog.GetHandle());

            foreach (Window window in Application.Current.Windows.OfType<Window>().ToList())
            {
                if (window is DialogImpl && window.IsVisible && !modeless.Contains(new WindowInteropHelper(window).Handle))
                    window.Close();
            }
        }

        /// <summary>
        /// Gives the open modeless dialogs the frame's font.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
        {
            foreach (Dialog dialog in this.modelessDialogs.Values)
                dialog.FontFamily = fontFamily;
        }

        /// <summary>
        /// Lays the open modeless dialogs out right to left, or back.
        /// </summary>
        public void UseRtlLayout(bool useRtl)
        {
            foreach (Dialog dialog in this.modelessDialogs.Values)
                dialog.FlowDirection = useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
        }

        private void OnModelessClosed(Dialog dialog)
        {
            dialog.Closed -= OnModelessClosed;
            Dialog registered;
            string keyName = GetDlgKeyName(dialog);
            if (this.modelessDialogs.TryGetValue(keyName, out registered) && registered == dialog)
                this.modelessDialogs.Remove(keyName);
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            foreach (Dialog dialog in this.modelessDialogs.Values)
                dialog.Closed -= OnModelessClosed;
            this.modelessDialogs.Clear();
            this.Engine = null;
            this.disposed = true;
        }
    }
}
