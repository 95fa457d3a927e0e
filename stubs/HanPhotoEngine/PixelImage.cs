// Stand-in for the native image engine's picture buffer: 32-bit ARGB pixels, row by row, and the
// plain pixel operations the engine applies (simple-adjust presets, rotation, blur, masks).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

internal sealed class PixelImage
{
    public readonly int Width;
    public readonly int Height;
    public readonly int[] Pixels;

    public PixelImage(int width, int height)
    {
        Width = width;
        Height = height;
        Pixels = new int[width * height];
    }

    public PixelImage Clone()
    {
        PixelImage copy = new PixelImage(Width, Height);
        Array.Copy(Pixels, copy.Pixels, Pixels.Length);
        return copy;
    }

    public bool SameAs(PixelImage other)
    {
        if (other == null || other.Width != Width || other.Height != Height) return false;
        for (int i = 0; i < Pixels.Length; i++)
            if (Pixels[i] != other.Pixels[i]) return false;
        return true;
    }

    public static PixelImage FromBitmap(Bitmap source)
    {
        using (Bitmap bmp = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb))
        {
            using (Graphics g = Graphics.FromImage(bmp))
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
            PixelImage image = new PixelImage(bmp.Width, bmp.Height);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            for (int y = 0; y < image.Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, image.Pixels, y * image.Width, image.Width);
            bmp.UnlockBits(data);
            return image;
        }
    }

    public Bitmap ToBitmap()
    {
        Bitmap bmp = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
        BitmapData data = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        for (int y = 0; y < Height; y++)
            Marshal.Copy(Pixels, y * Width, data.Scan0 + y * data.Stride, Width);
        bmp.UnlockBits(data);
        return bmp;
    }

    public static int A(int c) { return (c >> 24) & 0xFF; }
    public static int R(int c) { return (c >> 16) & 0xFF; }
    public static int G(int c) { return (c >> 8) & 0xFF; }
    public static int B(int c) { return c & 0xFF; }

    public static int Argb(int a, double r, double g, double b)
    {
        return (a << 24) | (Clamp(r) << 16) | (Clamp(g) << 8) | Clamp(b);
    }

    static int Clamp(double v)
    {
        return v < 0 ? 0 : v > 255 ? 255 : (int)Math.Round(v);
    }

    /// <summary>
    /// One simple-adjust preset at strength 0..1: 0 bright, 1 dark, 2 sharpen, 3 rich colour,
    /// 4 flash yellow (takes the yellow cast of a flash out), 5 flash red (takes the red out).
    /// </summary>
    public PixelImage Adjust(int preset, double strength)
    {
        PixelImage blurred = preset == 2 ? BoxBlur(1) : null;
        PixelImage result = new PixelImage(Width, Height);
        for (int i = 0; i < Pixels.Length; i++)
        {
            int c = Pixels[i];
            double r = R(c), g = G(c), b = B(c);
            switch (preset)
            {
                case 0: r += 60 * strength; g += 60 * strength; b += 60 * strength; break;
                case 1: r -= 60 * strength; g -= 60 * strength; b -= 60 * strength; break;
                case 2:
                    {
                        int s = blurred.Pixels[i];
                        double k = 1.5 * strength;
                        r += (r - R(s)) * k; g += (g - G(s)) * k; b += (b - B(s)) * k;
                        break;
                    }
                case 3:
                    {
                        double gray = 0.299 * r + 0.587 * g + 0.114 * b;
                        r = gray + (r - gray) * (1 + strength); g = gray + (g - gray) * (1 + strength); b = gray + (b - gray) * (1 + strength);
                        break;
                    }
                case 4: r -= 10 * strength; g -= 10 * strength; b += 40 * strength; break;
                case 5: r -= 50 * strength; break;
            }
            result.Pixels[i] = Argb(A(c), r, g, b);
        }
        return result;
    }

    /// <summary>Box blur of the given radius (0 copies).</summary>
    public PixelImage BoxBlur(int radius)
    {
        if (radius <= 0) return Clone();
        PixelImage horizontal = new PixelImage(Width, Height);
        for (int y = 0; y < Height; y++)
            for (int x = 0; x < Width; x++)
                horizontal.Pixels[y * Width + x] = Average(x, y, radius, true);
        PixelImage result = new PixelImage(Width, Height);
        for (int y = 0; y < Height; y++)
            for (int x = 0; x < Width; x++)
                result.Pixels[y * Width + x] = horizontal.Average(x, y, radius, false);
        return result;
    }

    int Average(int x, int y, int radius, bool horizontal)
    {
        int a = 0, r = 0, g = 0, b = 0, n = 0;
        for (int d = -radius; d <= radius; d++)
        {
            int px = horizontal ? x + d : x, py = horizontal ? y : y + d;
            if (px < 0 || py < 0 || px >= Width || py >= Height) continue;
            int c = Pixels[py * Width + px];
            a += A(c); r += R(c); g += G(c); b += B(c); n++;
        }
        return Argb(a / n, (double)r / n, (double)g / n, (double)b / n);
    }

    /// <summary>
    /// Turns the picture by angle degrees about its centre and enlarges it just enough that no
    /// empty corner shows (the straighten crop).
    /// </summary>
    public PixelImage Rotate(double angle)
    {
        if (angle == 0) return Clone();
        double rad = angle * Math.PI / 180.0;
        double cos = Math.Cos(rad), sin = Math.Sin(rad);
        double scale = Math.Abs(cos) + Math.Abs(sin) * Math.Max(Width, Height) / Math.Min(Width, Height);
        double cx = (Width - 1) / 2.0, cy = (Height - 1) / 2.0;
        PixelImage result = new PixelImage(Width, Height);
        for (int y = 0; y < Height; y++)
            for (int x = 0; x < Width; x++)
            {
                double dx = (x - cx) / scale, dy = (y - cy) / scale;
                int sx = (int)Math.Round(cx + dx * cos + dy * sin);
                int sy = (int)Math.Round(cy - dx * sin + dy * cos);
                sx = Math.Min(Math.Max(sx, 0), Width - 1);
                sy = Math.Min(Math.Max(sy, 0), Height - 1);
                result.Pixels[y * Width + x] = Pixels[sy * Width + sx];
            }
        return result;
    }

    /// <summary>Mixes this picture with other, pixel by pixel, by weight 0 (this) .. 1 (other).</summary>
    public PixelImage Blend(PixelImage other, double[] weight)
    {
        PixelImage result = new PixelImage(Width, Height);
        for (int i = 0; i < Pixels.Length; i++)
        {
            int c = Pixels[i], o = other.Pixels[i];
            double w = weight[i];
            result.Pixels[i] = Argb(A(c), R(c) + (R(o) - R(c)) * w, G(c) + (G(o) - G(c)) * w, B(c) + (B(o) - B(c)) * w);
        }
        return result;
    }
}
