using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// Yandex.Disk의 파일 또는 폴더 하나
    /// </summary>
    [ComVisible(true)]
    public interface ITalretecYandexDiskItem
    {
        string GetName();
        string GetPath();
        string GetURL();
        bool IsFile();
        long GetSize();
        string GetLastModifiedTime();
    }
}
