namespace HwordAppModule
{
    /// <summary>
    /// What the engine asks of a frame: to open a file (a drop) with an open type and attribute.
    /// </summary>
    public interface IHwordFrameSiteProxy
    {
        bool OpenDocument(string filePath, int openType, int openAttr);
    }
}
