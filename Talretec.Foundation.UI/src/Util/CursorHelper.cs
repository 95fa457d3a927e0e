/*
 * Turns vector cursor artwork from an engine's skin dictionary into Win32 mouse cursors.
 * SetCustomCursor looks up a DrawingImage by cursor type and renders it into a 64×64 bitmap at the
 * current DPI. It then passes the bitmap through PNG into a GDI+ bitmap, and InternalCreateCursor
 * builds a cursor from that. Cursors are cached per type and per PixelsPerDip, so later calls at
 * the same DPI reuse them, and each instance keeps its own cache.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.Util
{
    public class CursorHelper
    {
        public enum CustomCursorType
        {
            Default,
            RulerTab
        }

        static CursorHelper s_Instance = null;

        public static CursorHelper Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new CursorHelper();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// Outer key is the cursor type and inner key is the PixelsPerDip at creation. For example,
        /// "RulerTab" used at 1.0 and then at 1.5 gets two cursors, because a bitmap cursor does
        /// not rescale.
        /// </summary>
        private Dictionary<string, Dictionary<double, Cursor>> cursors;

        public CursorHelper()
        {
            cursors = new Dictionary<string, Dictionary<double, Cursor>>();
        }

        ~CursorHelper()
        {
            if (cursors != null)
            {
                foreach (var item in cursors)
                {
                    if (item.Value != null)
                    {
                        foreach (var dip in item.Value)
                        {
                            if (dip.Value != null)
                            {
                                dip.Value.Dispose();
                            }
                        }
                        item.Value.Clear();
                    }
                }

                cursors.Clear();
                cursors = null;
            }
        }

        /// <summary>
        /// GetIconInfo copies the icon's color and mask bitmaps, and the info is switched to a
        /// cursor (fIcon false) with hotspot 0,0, so the click point is the image's top-left pixel.
        /// CreateIconIndirect then makes the handle that the WPF Cursor wraps.
        /// </summary>
        private Cursor InternalCreateCursor(Bitmap bitmap)
        {
            NativeMethods.IconInfo tmp = new NativeMethods.IconInfo();
            IntPtr ptr = bitmap.GetHicon();
            NativeMethods.GetIconInfo(ptr, ref tmp);
            tmp.xHotspot = 0;
            tmp.yHotspot = 0;
            tmp.fIcon = false;
            Cursor result = CursorInteropHelper.Create(NativeMethods.CreateIconIndirect(ref tmp));

            // CreateIconIndirect copies the bitmaps, so the temporary icon and both bitmaps from
            // GetIconInfo can be freed here.
            NativeMethods.DestroyIcon(ptr);
            NativeMethods.DeleteObject(tmp.hbmColor);
            NativeMethods.DeleteObject(tmp.hbmMask);

            return result;
        }

        private DrawingImage GetCursorDrawingImage(Engine engine, string cursorType)
        {
            if (engine == null || engine.SkinManager == null || engine.SkinManager.Dic == null)
            {
                return null;
            }

            // The key is the type prefixed with "_Cursor_", e.g. "_Cursor_RulerTab"; a value that
            // is not a DrawingImage gives null.
            return engine.SkinManager.Dic["_Cursor_" + cursorType] as DrawingImage;
        }

        public void SetCustomCursor(Engine engine, string cursorType)
        {
            // On a cache hit at the current DPI, the stored cursor is reused and nothing is
            // rendered.
            if (cursors != null && cursors.ContainsKey(cursorType) && cursors[cursorType].ContainsKey(CoordinateUtil.PixelsPerDip))
            {
                Mouse.OverrideCursor = cursors[cursorType][CoordinateUtil.PixelsPerDip];

                return;
            }

            // Without an engine or a matching resource, the call does nothing and the current
            // cursor stays.
            if (engine == null)
            {
                return;
            }

            DrawingImage imgSrc = GetCursorDrawingImage(engine, cursorType);

            if (imgSrc == null)
            {
                return;
            }

            DrawingVisual drawingVisual = new DrawingVisual();

            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                drawingContext.DrawDrawing(imgSrc.Drawing);
                drawingContext.Close();
            }

            // The pixel size is fixed while the drawing is scaled by DPI/96. For example, at 144
            // DPI a 32-unit drawing fills 48 pixels, and anything past 64 pixels is clipped.
            RenderTargetBitmap targetBitmap = new RenderTargetBitmap(64, 64, CoordinateUtil.PixelsPerInchX, CoordinateUtil.PixelsPerInchY, PixelFormats.Pbgra32);
            targetBitmap.Render(drawingVisual);

            MemoryStream stream = new MemoryStream();
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            
            encoder.Frames.Add(BitmapFrame.Create(targetBitmap));
            encoder.Save(stream);

            Bitmap bitmap = new Bitmap(stream);
            Cursor cursor = InternalCreateCursor(bitmap);

            if (cursors.ContainsKey(cursorType))
            {
                cursors[cursorType].Add(CoordinateUtil.PixelsPerDip, cursor);
            }
            else
            {
                var dicDip = new Dictionary<double, Cursor>();
                dicDip.Add(CoordinateUtil.PixelsPerDip, cursor);

                cursors.Add(cursorType, dicDip);
            }

            Mouse.SetCursor(cursor);

            // A GDI+ Bitmap read from a stream needs that stream while it is alive, so the bitmap
            // is disposed before the stream.
            bitmap.Dispose();
            bitmap = null;

            stream.Dispose();
            stream = null;
        }
    }
}
