/*
 * Owns one native CIdiomIME block, allocated in the constructor and freed by ReleaseNative.
 */
namespace BrineVo
{
    public partial class AutoTextProxy
    {
        public unsafe AutoTextProxy()
        {
            m_Native = (CIdiomIME*)Module1.@new((uint)sizeof(CIdiomIME));
        }

        private unsafe void ReleaseNative()
        {
            if (m_Native != null)
            {
                Module1.delete(m_Native, (uint)sizeof(CIdiomIME));
                // Clearing the pointer makes a second release do nothing.
                m_Native = null;
            }
        }
    }
}
