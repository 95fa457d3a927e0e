/*
 * Lets the user pick a window on the desktop and keep a picture of it. When the dialog opens,
 * OnInitDialog asks ScreenShotUtil for the capturable windows, turns each window's GDI bitmap into
 * an Image, and fills the list and the bitmaps field side by side, so that list item n and
 * bitmaps[n] are the same window. OK, or a double-click on an item, copies the bitmap at the
 * list's selected index into selectedBitmap, which GetSelectedBitmap hands back after the dialog
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    // Inside the namespace, so that the framework's NativeMethods wins over the native
    // utility's global one.
    using Talretec.Controls.Native;

    /// <summary>
    /// Shows a picture of each window on the desktop; OK keeps the picked one
    /// (GetSelectedBitmap).
    /// </summary>
    public class ScreenShotDlg : Dialog
    {
        /// <summary>
        /// Kept parallel to the list's items: an entry is added only together with a list item, so
        /// the list's SelectedIndex indexes this list too.
        /// </summary>
        private readonly List<BitmapSource> bitmaps = new List<BitmapSource>();
        private List list;
        private BitmapSource selectedBitmap;
        private bool disposed;

        public ScreenShotDlg(Engine engine)
            : base(engine, "common_screenshot_dlg.xml")
        {
        }

        /// <summary>
        /// The picture of the window picked with OK, or null.
        /// </summary>
        public BitmapSource GetSelectedBitmap()
        {
            return selectedBitmap;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (list != null)
                {
                    list.ItemDoubleClick -= new MouseButtonEventHandler(list_ItemDoubleClick);
                    list = null;
                }
                bitmaps.Clear();
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// The windows are pictured once, when the dialog opens.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The list is looked up and the double-click handler attached only the first time, so
            // a repeated OnInitDialog does not add the handler twice; the contents below are still
            // rebuilt on each call.
            if (list == null)
            {
                list = Find("IDC_WindowList") as List;
                if (list != null)
                {
                    list.ItemDoubleClick += new MouseButtonEventHandler(list_ItemDoubleClick);
                }
            }
            if (list == null)
            {
                return;
            }

            list.Clear();
            bitmaps.Clear();
            selectedBitmap = null;

            foreach (KeyValuePair<string, IntPtr> window in ScreenShotUtil.EnumWindows())
            {
                IntPtr hBitmap = ScreenShotUtil.CreateWindowScreenShot(window.Value);
                // A window that could not be drawn gets no entry at all, neither a picture nor a
                // title.
                if (hBitmap == IntPtr.Zero)
                {
                    continue;
                }

                Image image;
                try
                {
                    image = Image.CreateFromHBitmap(Engine, hBitmap);
                }
                finally
                {
                    // Deleted in finally, so each window's GDI bitmap is freed inside the loop
                    // even when the conversion throws.
                    NativeMethods.DeleteObject(hBitmap);
                }
                if (image == null)
                {
                    continue;
                }

                bitmaps.Add(image.Source as BitmapSource);
                list.Add(new Data(window.Key, image));
            }

            if (bitmaps.Count > 0)
            {
                list.SelectedIndex = 0;
            }
        }

        protected override void OnOK()
        {
            int index = list != null ? list.SelectedIndex : -1;
            // With no selection (-1) or an index past the bitmaps, OK returns without calling
            // base.OnOK and selectedBitmap keeps its earlier value.
            if (index < 0 || index >= bitmaps.Count)
            {
                return;
            }

            selectedBitmap = bitmaps[index];
            base.OnOK();
        }

        private void list_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnOK();
        }
    }
}
