// Stand-in for the native image engine's simple-adjust part (CHanPhotoSimpleAdjust): six presets
// (bright, dark, sharpen, rich colour, flash yellow, flash red), each with six steps and a check,
// applied in order to the picture before the pending edit; 56 x 46 thumbnails of each step.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

public unsafe struct CHanPhotoSimpleAdjust
{
    public const int PresetCount = 6;
    public const int StepCount = 6;
    public const int DefaultStep = 2;
    public const int ThumbnailWidth = 56;
    public const int ThumbnailHeight = 46;

    public CHanPhotoEngine* engine;

    public static CHanPhotoSimpleAdjust* Create(CHanPhotoEngine* engine)
    {
        CHanPhotoSimpleAdjust* adjust = (CHanPhotoSimpleAdjust*)Marshal.AllocHGlobal(sizeof(CHanPhotoSimpleAdjust));
        adjust->engine = engine;
        return adjust;
    }

    public static void Destroy(CHanPhotoSimpleAdjust* adjust)
    {
        Marshal.FreeHGlobal((IntPtr)adjust);
    }

    /// <summary>Every preset back to its default step and unchecked.</summary>
    public void Init()
    {
        CHanPhotoEngine.State s = engine->Data;
        for (int i = 0; i < PresetCount; i++)
        {
            s.Steps[i] = DefaultStep;
            s.Checked[i] = false;
        }
    }

    public bool GetfnLoadSignal() { return engine->Data.LoadSignal; }

    public void SetfnLoadSignal(bool signal) { engine->Data.LoadSignal = signal; }

    /// <summary>Makes the thumbnail picture from the picture before the edit; clears the load signal.</summary>
    public void LoadSimpleAdjust()
    {
        CHanPhotoEngine.State s = engine->Data;
        using (Bitmap before = s.Before.ToBitmap())
        using (Bitmap small = new Bitmap(before, ThumbnailWidth, ThumbnailHeight))
            s.Thumbnail = PixelImage.FromBitmap(small);
        s.LoadSignal = false;
    }

    /// <summary>Writes the thumbnail of the preset at the step into a 56 x 46 ARGB buffer.</summary>
    public void GetThumbnail(IntPtr buffer, int preset, int step)
    {
        CHanPhotoEngine.State s = engine->Data;
        if (s.Thumbnail == null) return;
        PixelImage thumbnail = s.Thumbnail.Adjust(preset, Strength(step));
        Marshal.Copy(thumbnail.Pixels, 0, buffer, thumbnail.Pixels.Length);
    }

    public int GetStepValue(int preset)
    {
        return preset >= 0 && preset < PresetCount ? engine->Data.Steps[preset] : 0;
    }

    /// <summary>
    /// Sets the preset's step and check (preset -1 unchecks them all) and makes the pending edit
    /// from every checked preset, reporting progress after each.
    /// </summary>
    public void Adjust(int preset, int step, bool check)
    {
        CHanPhotoEngine.State s = engine->Data;
        if (preset < 0)
        {
            for (int i = 0; i < PresetCount; i++) s.Checked[i] = false;
        }
        else if (preset < PresetCount)
        {
            s.Checked[preset] = check;
            if (step >= 0 && step < StepCount) s.Steps[preset] = step;
        }
        PixelImage after = s.Before;
        for (int i = 0; i < PresetCount; i++)
        {
            if (s.Checked[i]) after = after.Adjust(i, Strength(s.Steps[i]));
            s.Site.SimpleAdjustProgressDlg((i + 1) * 100 / PresetCount);
        }
        engine->SetAfter(after == s.Before ? s.Before.Clone() : after);
    }

    static double Strength(int step)
    {
        return (step + 1) / (double)StepCount;
    }
}
