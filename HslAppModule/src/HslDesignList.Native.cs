namespace HslAppModule
{
    public partial class HslDesignList
    {
        /// <summary>The native design list; created on first use.</summary>
        private unsafe CHslDesignList* GetNative()
        {
            if (this.m_Impl == null)
                this.m_Impl = Module1.CreateDesignList();
            return this.m_Impl;
        }
    }
}
