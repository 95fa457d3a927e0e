// Stand-in for the native image engine's pixel remover (CHanPhotoPixelRemover): from a picked
// point it marks the pixels whose colour is within the tolerance (all of them, or only those
// connected to the point), softens the mark's edge by the feather, and makes them transparent.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public unsafe struct CHanPhotoPixelRemover
{
    public CHanPhotoEngine* engine;

    public static CHanPhotoPixelRemover* Create(CHanPhotoEngine* engine)
    {
        CHanPhotoPixelRemover* remover = (CHanPhotoPixelRemover*)Marshal.AllocHGlobal(sizeof(CHanPhotoPixelRemover));
        remover->engine = engine;
        return remover;
    }

    public static void Destroy(CHanPhotoPixelRemover* remover)
    {
        Marshal.FreeHGlobal((IntPtr)remover);
    }

    /// <summary>
    /// bits: 32-bit ARGB rows of stride bytes; alphaMask: one byte a pixel, filled with the
    /// removed amount (255 removed). The tolerance is in per cent of the largest colour distance.
    /// </summary>
    public void RemovePixel(IntPtr bits, IntPtr alphaMask, int x, int y, int width, int height, int stride)
    {
        CHanPhotoEngine.State s = engine->Data;
        byte* mask = (byte*)alphaMask;
        int* Pixel(int px, int py) => (int*)((byte*)bits + py * stride) + px;
        int seed = *Pixel(x, y);
        double limit = s.Tolerance / 100.0 * Math.Sqrt(3 * 255.0 * 255.0);
        bool Near(int c)
        {
            double dr = PixelImage.R(c) - PixelImage.R(seed), dg = PixelImage.G(c) - PixelImage.G(seed), db = PixelImage.B(c) - PixelImage.B(seed);
            return Math.Sqrt(dr * dr + dg * dg + db * db) <= limit;
        }

        if (s.Contiguous)
        {
            Stack<int> open = new Stack<int>();
            open.Push(y * width + x);
            mask[y * width + x] = 255;
            while (open.Count > 0)
            {
                int i = open.Pop(), px = i % width, py = i / width;
                foreach (int n in new[] { px > 0 ? i - 1 : -1, px < width - 1 ? i + 1 : -1, py > 0 ? i - width : -1, py < height - 1 ? i + width : -1 })
                {
                    if (n < 0 || mask[n] != 0 || !Near(*Pixel(n % width, n / width))) continue;
                    mask[n] = 255;
                    open.Push(n);
                }
            }
        }
        else
        {
            for (int py = 0; py < height; py++)
                for (int px = 0; px < width; px++)
                    if (Near(*Pixel(px, py))) mask[py * width + px] = 255;
        }
        s.Site.PixelRemoverProgressDlg(50);

        int radius = (int)Math.Round(s.Feather);
        for (int py = 0; py < height; py++)
        {
            for (int px = 0; px < width; px++)
            {
                int amount = radius > 0 ? Average(mask, px, py, width, height, radius) : mask[py * width + px];
                int* p = Pixel(px, py);
                int alpha = PixelImage.A(*p) * (255 - amount) / 255;
                *p = (*p & 0x00FFFFFF) | (alpha << 24);
            }
        }
        s.Site.PixelRemoverProgressDlg(100);
    }

    static int Average(byte* mask, int x, int y, int width, int height, int radius)
    {
        int sum = 0, n = 0;
        for (int py = Math.Max(0, y - radius); py <= Math.Min(height - 1, y + radius); py++)
            for (int px = Math.Max(0, x - radius); px <= Math.Min(width - 1, x + radius); px++)
            {
                sum += mask[py * width + px];
                n++;
            }
        return sum / n;
    }
}
