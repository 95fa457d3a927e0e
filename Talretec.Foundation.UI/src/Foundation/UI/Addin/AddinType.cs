namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// 확장기능 종류 (매니페스트의 Type).
    /// </summary>
    public enum AddinType
    {
        Web,
        WebInstall,
        Dll,
        Js,
        Node,
    }
}
