namespace HwpAppModule
{
    /// <summary>
    /// A document of the document compare (the left, right or merged one).
    /// </summary>
    public class HwpFrameCompDocCli : HwpAppDocProxy
    {
        public HwpFrameCompDocCli(HwpFrameProxy frame) : base(frame)
        {
        }
    }
}
