/*
 * COM-visible contract for browsing one current folder of the disk: setting and reading its path,
 * reaching its items by count and index or by address, and creating, deleting or renaming entries.
 */
using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 현재 폴더와 그 하위 항목, 폴더 생성/삭제/이름 변경
    /// </summary>
    [ComVisible(true)]
    public interface ITalretecYandexDiskCurrent
    {
        ITalretecYandexDiskItem SetCurrentPath(string url);
        string GetCurrentPath();
        bool IsCurrnetPath(string url);
        ITalretecYandexDiskItem GetCurrentItem();
        void Refresh();
        int GetItemCount();
        ITalretecYandexDiskItem GetItemAt(int index);
        ITalretecYandexDiskItem GetItemFromPath(string url);
        bool CreateFolder(string newFolderUrl);
        bool Delete(string url);
        bool Rename(string url, string newName);
    }
}
