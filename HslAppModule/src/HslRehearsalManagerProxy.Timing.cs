namespace HslAppModule
{
    /// <summary>The rehearsal timing of the running show.</summary>
    public partial class HslRehearsalManagerProxy
    {
        public unsafe bool IsReheasalPause()
        {
            return m_Native != null && Module1.IsRehearsalPause(m_Native);
        }

        /// <summary>The time on the current slide, in milliseconds.</summary>
        public unsafe uint GetRehearsalTime()
        {
            return (m_Native != null) ? Module1.GetRehearsalTime(m_Native) : 0u;
        }

        /// <summary>The time of the whole rehearsal, in milliseconds.</summary>
        public unsafe uint GetRehearsalTotalTime()
        {
            return (m_Native != null) ? Module1.GetRehearsalTotalTime(m_Native) : 0u;
        }
    }
}
