namespace HslAppModule
{
    public partial class HslDrawTemplateMgr
    {
        /// <summary>The native template manager; created on first use.</summary>
        private unsafe CHslDrawTemplateMgr* GetNative()
        {
            if (this.m_Native == null)
                this.m_Native = Module1.CreateDrawTemplateMgr();
            return this.m_Native;
        }
    }
}
