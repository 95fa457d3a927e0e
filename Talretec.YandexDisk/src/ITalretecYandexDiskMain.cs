using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// Yandex.Disk 연결: 로그인, 로그아웃, 현재 폴더와 파일 전송 객체
    /// </summary>
    [ComVisible(true)]
    public interface ITalretecYandexDiskMain
    {
        bool Open();
        void Close();
        bool IsOpen();
        ITalretecYandexDiskCurrent GetCurrent();
        ITalretecYandexDiskFileTransfer GetFileTransfer();
    }
}
