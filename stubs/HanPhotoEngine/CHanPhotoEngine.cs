// Stand-in for the native image engine object (CHanPhotoEngine) that the wrapper's
// HanPhotoEngineSite drives. It keeps plain state per engine: the picture file, the original
// picture, the picture before the pending edit and after it, undo/redo steps, zoom, view mode,
// the transparency, out-of-focus and straighten settings, the simple-adjust steps, and the window
// it draws in. Edits are real pixel operations on the loaded picture (PixelImage). Drawing and
// mouse handling use the window only on Windows, where the host shows it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

public unsafe struct CHanPhotoEngine
{
    public const int PHOTO_OK = 0;
    public const int PHOTO_E_LOAD = 2;
    public const int PHOTO_E_SAVE = 3;

    public const int WORKSPACE_TRANSPARENCY = 2;
    public const int WORKSPACE_STRAIGHTEN = 4;

    public int handle;

    internal sealed class State
    {
        public IHanPhotoAppPropertyNative Site;
        public string Path;
        public int PhotoError;
        public PixelImage Original;
        public PixelImage Before;
        public PixelImage After;
        public readonly Stack<PixelImage> UndoSteps = new Stack<PixelImage>();
        public readonly Stack<PixelImage> RedoSteps = new Stack<PixelImage>();
        public bool ResetSignal;
        public double ZoomRatio = 1.0;
        public int ViewMode = 2;
        public int BeforeViewMode = 2;
        public int ViewWidth;
        public int ViewHeight;
        public IntPtr ViewHandle;
        public double Feather = 3;
        public double Tolerance = 15.0;
        public bool Contiguous = true;
        public int BlurStyle = 1;
        public int BlurIntensity = 5;
        public int FocusSize = 50;
        public double Angle;
        public bool LoadSignal;
        public PixelImage Thumbnail;
        public readonly int[] Steps = new int[CHanPhotoSimpleAdjust.PresetCount];
        public readonly bool[] Checked = new bool[CHanPhotoSimpleAdjust.PresetCount];
    }

    static readonly List<State> s_States = new List<State> { null };

    internal State Data
    {
        get { lock (s_States) return s_States[handle]; }
    }

    public static CHanPhotoEngine* Create(IHanPhotoAppPropertyNative site)
    {
        CHanPhotoEngine* engine = (CHanPhotoEngine*)Marshal.AllocHGlobal(sizeof(CHanPhotoEngine));
        lock (s_States)
        {
            s_States.Add(new State { Site = site });
            engine->handle = s_States.Count - 1;
        }
        return engine;
    }

    public static void Destroy(CHanPhotoEngine* engine)
    {
        lock (s_States) s_States[engine->handle] = null;
        Marshal.FreeHGlobal((IntPtr)engine);
    }

    #region picture

    /// <summary>Loads the picture file; on failure sets PHOTO_E_LOAD and returns false.</summary>
    public bool SetImage(char* path)
    {
        State s = Data;
        s.Path = new string(path);
        try
        {
            using (Bitmap bmp = new Bitmap(s.Path))
                s.Original = PixelImage.FromBitmap(bmp);
        }
        catch (Exception)
        {
            s.PhotoError = PHOTO_E_LOAD;
            return false;
        }
        s.Before = s.Original.Clone();
        s.After = s.Original.Clone();
        s.PhotoError = PHOTO_OK;
        // A new picture's simple-adjust thumbnails are still to be made.
        s.LoadSignal = true;
        return true;
    }

    public void GetFileInfo()
    {
        State s = Data;
        if (s.Original != null)
            s.Site.UpdateFileInfo(s.Original.Width, s.Original.Height);
    }

    public int GetPhotoError() { return Data.PhotoError; }

    public void SetPhotoError(int error) { Data.PhotoError = error; }

    /// <summary>
    /// Takes the pending edit in and writes the picture back to its file, in the file's format;
    /// a write failure sets PHOTO_E_SAVE.
    /// </summary>
    public void SetFinalImage()
    {
        State s = Data;
        s.Before = s.After.Clone();
        s.ResetSignal = false;
        try
        {
            using (Bitmap bmp = s.After.ToBitmap())
                bmp.Save(s.Path, FormatOf(s.Path));
        }
        catch (Exception)
        {
            s.PhotoError = PHOTO_E_SAVE;
        }
    }

    static ImageFormat FormatOf(string path)
    {
        switch (System.IO.Path.GetExtension(path).ToLowerInvariant())
        {
            case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
            case ".bmp": return ImageFormat.Bmp;
            case ".gif": return ImageFormat.Gif;
            case ".tif": case ".tiff": return ImageFormat.Tiff;
            default: return ImageFormat.Png;
        }
    }

    /// <summary>True while the picture differs from the file: a step taken in or an edit pending.</summary>
    public bool GetApplyButtonSignal()
    {
        State s = Data;
        return s.UndoSteps.Count > 0 || s.ResetSignal;
    }

    /// <summary>True while an edit is pending (the picture after differs from the one before).</summary>
    public bool GetResetButtonSignal() { return Data.ResetSignal; }

    public void ResetSignal() { Data.ResetSignal = false; }

    /// <summary>Drops the pending edit: the picture after becomes the one before.</summary>
    public bool ResetAfterImage()
    {
        State s = Data;
        if (s.After == null) return false;
        bool changed = !s.After.SameAs(s.Before);
        s.After = s.Before.Clone();
        s.ResetSignal = false;
        Invalidate();
        return changed;
    }

    /// <summary>Takes the pending edit in as an undo step.</summary>
    public void ResetBeforeImage()
    {
        State s = Data;
        if (!s.After.SameAs(s.Before))
        {
            s.UndoSteps.Push(s.Before);
            s.RedoSteps.Clear();
            s.Before = s.After.Clone();
        }
        s.ResetSignal = false;
    }

    public void Undo()
    {
        State s = Data;
        if (s.UndoSteps.Count == 0) return;
        s.RedoSteps.Push(s.Before);
        s.Before = s.UndoSteps.Pop();
        s.After = s.Before.Clone();
        Changed(false);
    }

    public void Redo()
    {
        State s = Data;
        if (s.RedoSteps.Count == 0) return;
        s.UndoSteps.Push(s.Before);
        s.Before = s.RedoSteps.Pop();
        s.After = s.Before.Clone();
        Changed(false);
    }

    internal void SetAfter(PixelImage after)
    {
        State s = Data;
        s.After = after;
        Changed(!after.SameAs(s.Before));
    }

    void Changed(bool pending)
    {
        Data.ResetSignal = pending;
        Invalidate();
        Data.Site.Update(2 | 16);
    }

    #endregion

    #region zoom and view

    public double GetZoomRatio() { return Data.ZoomRatio; }

    /// <summary>Zoom in percent, kept within 10..800.</summary>
    public void Zoom(double percent) { SetZoom(percent / 100.0); }

    public void ZoomIn() { SetZoom(Data.ZoomRatio * 1.25); }

    public void ZoomOut() { SetZoom(Data.ZoomRatio / 1.25); }

    public void ActualSize() { SetZoom(1.0); }

    /// <summary>The largest zoom at which the picture (both pictures side by side or one above the
    /// other in the split modes) fits the view.</summary>
    public void FitWindow()
    {
        State s = Data;
        if (s.Original == null || s.ViewWidth <= 0 || s.ViewHeight <= 0) return;
        double w = s.ViewMode == 0 ? s.ViewWidth / 2.0 : s.ViewWidth;
        double h = s.ViewMode == 1 ? s.ViewHeight / 2.0 : s.ViewHeight;
        SetZoom(Math.Min(w / s.Original.Width, h / s.Original.Height));
    }

    void SetZoom(double ratio)
    {
        Data.ZoomRatio = Math.Min(Math.Max(ratio, 0.1), 8.0);
        Invalidate();
        Data.Site.Update(1);
    }

    /// <summary>
    /// 0 before and after side by side, 1 one above the other, 2 the edited picture alone. The
    /// mode chosen outside the straighten workspace is kept as the one to return to.
    /// </summary>
    public void SetViewMode(int mode)
    {
        State s = Data;
        s.ViewMode = mode;
        if (s.Site.GetActiveWorkspace() != WORKSPACE_STRAIGHTEN)
            s.BeforeViewMode = mode;
        Invalidate();
    }

    public int GetBeforeViewMode() { return Data.BeforeViewMode; }

    public void SetViewHandle(IntPtr hwnd) { Data.ViewHandle = hwnd; }

    public void SetViewSize(int width, int height)
    {
        Data.ViewWidth = width;
        Data.ViewHeight = height;
    }

    #endregion

    #region transparency

    public double GetFeatherValue() { return Data.Feather; }
    public void SetFeatherValue(double value) { Data.Feather = value; Data.Site.Update(4); }
    public double GetToleranceValue() { return Data.Tolerance; }
    public void SetToleranceValue(double value) { Data.Tolerance = value; Data.Site.Update(4); }
    public bool GetContiguousValue() { return Data.Contiguous; }
    public void SetContiguousValue(bool value) { Data.Contiguous = value; Data.Site.Update(4); }

    /// <summary>
    /// A click in the transparency workspace at a picture point: the app runs the pixel remover
    /// on the picture's pixels under its progress dialog, and the result becomes the pending edit.
    /// </summary>
    public void RemovePixelAt(int x, int y)
    {
        State s = Data;
        if (s.After == null || x < 0 || y < 0 || x >= s.After.Width || y >= s.After.Height) return;
        PixelImage work = s.After.Clone();
        int stride = work.Width * 4;
        GCHandle bits = GCHandle.Alloc(work.Pixels, GCHandleType.Pinned);
        byte[] mask = new byte[work.Width * work.Height];
        GCHandle maskHandle = GCHandle.Alloc(mask, GCHandleType.Pinned);
        try
        {
            s.Site.StartPixelRemoverProgressDlg(bits.AddrOfPinnedObject(), maskHandle.AddrOfPinnedObject(), x, y, work.Width, work.Height, stride);
        }
        finally
        {
            bits.Free();
            maskHandle.Free();
        }
        SetAfter(work);
    }

    #endregion

    #region out of focus

    /// <summary>Circle, strength 5, focus size 50 (per cent of the picture's shorter side).</summary>
    public void InitOutFocus()
    {
        State s = Data;
        s.BlurStyle = 1;
        s.BlurIntensity = 5;
        s.FocusSize = 50;
    }

    public void SetBlurStyle(int style) { Data.BlurStyle = style; OutFocus(); }
    public void SetBlurIntensity(int intensity) { Data.BlurIntensity = intensity; OutFocus(); }
    public void SetFocusSize(int size) { Data.FocusSize = size; OutFocus(); }

    /// <summary>
    /// Blurs the picture outside a centred focus area (circle or rectangle of FocusSize per cent
    /// of the shorter side), with a soft edge a fifth of the area's half size wide.
    /// </summary>
    void OutFocus()
    {
        State s = Data;
        if (s.Before == null) return;
        PixelImage before = s.Before;
        PixelImage blurred = before.BoxBlur(Math.Max(0, s.BlurIntensity));
        double half = Math.Max(1.0, Math.Min(before.Width, before.Height) * s.FocusSize / 200.0);
        double edge = Math.Max(1.0, half / 5);
        double cx = (before.Width - 1) / 2.0, cy = (before.Height - 1) / 2.0;
        double[] weight = new double[before.Pixels.Length];
        for (int y = 0; y < before.Height; y++)
            for (int x = 0; x < before.Width; x++)
            {
                double d = s.BlurStyle == 1
                    ? Math.Sqrt((x - cx) * (x - cx) + (y - cy) * (y - cy))
                    : Math.Max(Math.Abs(x - cx), Math.Abs(y - cy));
                weight[y * before.Width + x] = Math.Min(1.0, Math.Max(0.0, (d - half) / edge));
            }
        SetAfter(before.Blend(blurred, weight));
    }

    #endregion

    #region straighten

    public void InitStraighten() { Data.Angle = 0; }

    /// <summary>The ruler's angle in degrees; the picture before is turned by it.</summary>
    public void SetRadian(double angle)
    {
        State s = Data;
        s.Angle = angle;
        if (s.Before == null) return;
        SetAfter(s.Before.Rotate(angle));
    }

    #endregion

    #region window

    const int WM_PAINT = 0x000F;
    const int WM_SIZE = 0x0005;
    const int WM_MOUSEMOVE = 0x0200;
    const int WM_LBUTTONDOWN = 0x0201;
    const int WM_SETCURSOR = 0x0020;

    /// <summary>
    /// The messages of the view window: paint, size, mouse move (position, colour and the
    /// transparency previews), click (transparency), and the transparency cursor. Returns true
    /// when the message was handled.
    /// </summary>
    public bool ProcessMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
    {
        State s = Data;
        if (s.After == null) return false;
        switch (msg)
        {
            case WM_SIZE:
                SetViewSize((int)lParam & 0xFFFF, ((int)lParam >> 16) & 0xFFFF);
                return false;
            case WM_PAINT:
                Paint(hwnd);
                ValidateRect(hwnd, IntPtr.Zero);
                return true;
            case WM_MOUSEMOVE:
                {
                    Point p;
                    if (!PictureAt((int)lParam & 0xFFFF, ((int)lParam >> 16) & 0xFFFF, out p)) return false;
                    int c = s.After.Pixels[p.Y * s.After.Width + p.X];
                    s.Site.UpdateCurrentPositionAndColor(p.X, p.Y, PixelImage.R(c) | (PixelImage.G(c) << 8) | (PixelImage.B(c) << 16));
                    if (s.Site.GetActiveWorkspace() == WORKSPACE_TRANSPARENCY)
                        Previews(p, c);
                    return false;
                }
            case WM_LBUTTONDOWN:
                {
                    Point p;
                    if (s.Site.GetActiveWorkspace() != WORKSPACE_TRANSPARENCY) return false;
                    if (!PictureAt((int)lParam & 0xFFFF, ((int)lParam >> 16) & 0xFFFF, out p)) return false;
                    RemovePixelAt(p.X, p.Y);
                    return true;
                }
            case WM_SETCURSOR:
                {
                    if (s.Site.GetActiveWorkspace() != WORKSPACE_TRANSPARENCY) return false;
                    int length = s.Site.GetTransparentCursorPathLength();
                    char* path = stackalloc char[length + 1];
                    s.Site.GetTransparentCursorPath(path, length + 1);
                    IntPtr cursor = LoadCursorFromFile(new string(path));
                    if (cursor == IntPtr.Zero) return false;
                    SetCursor(cursor);
                    return true;
                }
        }
        return false;
    }

    /// <summary>The rectangle of the edited picture in the view, by view mode and zoom.</summary>
    Rectangle AfterRect()
    {
        State s = Data;
        int w = (int)(s.After.Width * s.ZoomRatio), h = (int)(s.After.Height * s.ZoomRatio);
        int left = s.ViewMode == 0 ? s.ViewWidth / 2 : 0, top = s.ViewMode == 1 ? s.ViewHeight / 2 : 0;
        int width = s.ViewMode == 0 ? s.ViewWidth / 2 : s.ViewWidth, height = s.ViewMode == 1 ? s.ViewHeight / 2 : s.ViewHeight;
        return new Rectangle(left + (width - w) / 2, top + (height - h) / 2, w, h);
    }

    bool PictureAt(int x, int y, out Point p)
    {
        Rectangle r = AfterRect();
        p = new Point((int)((x - r.X) / Data.ZoomRatio), (int)((y - r.Y) / Data.ZoomRatio));
        return r.Contains(x, y) && p.X < Data.After.Width && p.Y < Data.After.Height;
    }

    void Paint(IntPtr hwnd)
    {
        State s = Data;
        using (Graphics g = Graphics.FromHwnd(hwnd))
        {
            g.Clear(Color.FromArgb(64, 64, 64));
            Rectangle after = AfterRect();
            if (s.ViewMode != 2)
            {
                Rectangle before = after;
                if (s.ViewMode == 0) before.X -= s.ViewWidth / 2; else before.Y -= s.ViewHeight / 2;
                using (Bitmap bmp = s.Before.ToBitmap()) g.DrawImage(bmp, before);
                DrawCaption(g, "IDS_Before", before.Location);
                DrawCaption(g, "IDS_After", after.Location);
            }
            using (Bitmap bmp = s.After.ToBitmap()) g.DrawImage(bmp, after);
            if (s.Site.GetIsRotating())
            {
                for (int x = after.Left; x < after.Right; x += after.Width / 8 + 1) g.DrawLine(Pens.White, x, after.Top, x, after.Bottom);
                for (int y = after.Top; y < after.Bottom; y += after.Height / 8 + 1) g.DrawLine(Pens.White, after.Left, y, after.Right, y);
            }
        }
    }

    void DrawCaption(Graphics g, string key, Point at)
    {
        fixed (char* k = key)
        {
            int length = Data.Site.GetStringLength(k);
            char* text = stackalloc char[length + 1];
            Data.Site.GetString(k, text, length + 1);
            using (Font font = new Font(FontFamily.GenericSansSerif, 9))
                g.DrawString(new string(text), font, Brushes.White, at);
        }
    }

    /// <summary>The zoomed area around the pointer (4 times) and the colour under it, as device
    /// contexts the app copies from.</summary>
    void Previews(Point p, int color)
    {
        State s = Data;
        const int size = 200;
        using (Bitmap zoomed = new Bitmap(size, size))
        using (Graphics g = Graphics.FromImage(zoomed))
        using (Bitmap picture = s.After.ToBitmap())
        {
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            g.DrawImage(picture, new Rectangle(0, 0, size, size), new Rectangle(p.X - size / 8, p.Y - size / 8, size / 4, size / 4), GraphicsUnit.Pixel);
            IntPtr hdc = g.GetHdc();
            try { s.Site.UpdateZoomPreview(hdc, size, size); } finally { g.ReleaseHdc(hdc); }
        }
        using (Bitmap swatch = new Bitmap(50, 50))
        using (Graphics g = Graphics.FromImage(swatch))
        {
            g.Clear(Color.FromArgb(color));
            IntPtr hdc = g.GetHdc();
            try { s.Site.UpdateRGBAPreview(hdc); } finally { g.ReleaseHdc(hdc); }
        }
    }

    void Invalidate()
    {
        IntPtr hwnd = Data.ViewHandle;
        if (hwnd != IntPtr.Zero)
            InvalidateRect(hwnd, IntPtr.Zero, false);
    }

    [DllImport("user32.dll")]
    static extern bool InvalidateRect(IntPtr hwnd, IntPtr rect, bool erase);

    [DllImport("user32.dll")]
    static extern bool ValidateRect(IntPtr hwnd, IntPtr rect);

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    static extern IntPtr LoadCursorFromFile(string path);

    [DllImport("user32.dll")]
    static extern IntPtr SetCursor(IntPtr cursor);

    #endregion
}
