namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// 확장기능 권한 (매니페스트의 Permissions).
    /// </summary>
    public enum PermissionType
    {
        Read,
        Write,
        ReadWrite,
    }
}
