namespace HwordAppModule
{
    /// <summary>
    /// Ids of the engine properties read through CHwordEngineSiteProxy.GetProperty.
    /// </summary>
    public static class EngineProxyDefine
    {
        public enum Property
        {
            OpenType = 1,
        }
    }
}
