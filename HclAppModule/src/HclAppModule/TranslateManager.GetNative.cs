namespace HclAppModule
{
    public partial class TranslateManager
    {
        /// <summary>
        /// The translate manager of the frame's native object.
        /// </summary>
        private unsafe CHclTranslateManager* GetNative()
        {
            HclFrameProxy frame = m_Frame;
            if (frame == null)
                return null;
            CHclFrame* native = frame.GetNativeFrame();
            return native == null ? null : native->GetTranslateManager();
        }
    }
}
