namespace HslAppModule
{
    /// <summary>The translation state of the frame's shapes.</summary>
    public partial class HslTranslateManager
    {
        /// <summary>Drops the translations kept for the document.</summary>
        public unsafe void OnTranslateReset()
        {
            CHslFrame* frame = (m_FrameProxy != null) ? m_FrameProxy.GetNativeFrame() : null;
            if (frame != null)
                Module1.ResetTranslateData((CHslBaseFrame*)((byte*)frame + 0x44));
        }

        /// <summary>Marks the shape's translation to be refreshed.</summary>
        public unsafe void UpdateData(int shapeID)
        {
            CHslFrame* frame = (m_FrameProxy != null) ? m_FrameProxy.GetNativeFrame() : null;
            if (frame != null)
                Module1.UpdateTranslateData((CHslBaseFrame*)((byte*)frame + 0x44), shapeID);
        }
    }
}
