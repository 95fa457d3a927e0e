namespace HwordDefine
{
    /// <summary>
    /// The office app kinds that OfficeUtil.OpenAppFile starts for a file this viewer does not open.
    /// </summary>
    public enum ETypeXML
    {
        Mobile = 0,
    }
}
