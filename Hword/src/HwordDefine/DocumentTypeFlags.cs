namespace HwordDefine
{
    /// <summary>
    /// Bits of HwordDocProxy.GetDocumentType.
    /// </summary>
    public enum DocumentTypeFlags
    {
        DOCTYPE_NORMAL = 0,
        DOCTYPE_INSERTPAGENUMBER = 0x100,
    }
}
