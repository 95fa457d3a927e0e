/*
 * COM-visible contract for moving one file between a local path and the disk, in either direction,
 * with an overwrite flag.
 */
using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 파일 업로드, 다운로드
    /// </summary>
    [ComVisible(true)]
    public interface ITalretecYandexDiskFileTransfer
    {
        bool Upload(string localPath, string fileId, string uploadURL, bool overwrite);
        bool Download(string downloadURL, string localPath, bool overwrite);
    }
}
