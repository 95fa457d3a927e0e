namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// One stop of a GradationSlider: its colour, transparency and place (0 to 1).
    /// </summary>
    public class GradientStopData
    {
        public GradientStopData(ColorInfo colorInfo, double offset)
        {
            this.ColorInfo = colorInfo;
            this.Offset = offset;
            this.Alpha = colorInfo != null ? colorInfo.ArgbValue.A : (byte)255;
        }

        public ColorInfo ColorInfo { get; set; }

        public double Offset { get; set; }

        public byte Alpha { get; set; }
    }
}
