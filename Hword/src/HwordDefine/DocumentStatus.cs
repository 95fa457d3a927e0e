namespace HwordDefine
{
    /// <summary>
    /// A document's status as HwordDocProxy.GetDocStatus gives it.
    /// </summary>
    public enum DocumentStatus
    {
        DOC_STATUS_NORMAL = 0,
        DOC_STATUS_EMPTY_NEW = 1,
        DOC_STATUS_MODIFIED = 2,
    }
}
