using Talretec.Controls;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Draws the wave of a sound for LanneliaPreviewAudioWave, at the given size.
    /// </summary>
    public interface ILanneliaDrawPreviewAudioWave
    {
        Image GetWaveImage(int width, int height);
    }
}
