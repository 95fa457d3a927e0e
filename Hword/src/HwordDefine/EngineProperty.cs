namespace HwordDefine
{
    /// <summary>
    /// Engine properties read through CHwordEngineSiteProxy.GetProperty.
    /// </summary>
    public enum EngineProperty
    {
        PROPERTY_DW_OPEN_DOCUMENT_TYPE = 1,
    }
}
