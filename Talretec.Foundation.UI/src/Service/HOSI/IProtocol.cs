/*
 * Declares a file reached through a storage protocol: its identifiers and storage and local paths,
 * and the session, lock, download, upload and unlock steps, each reporting success as a bool.
 */
namespace Talretec.Service.HOSI
{
    /// <summary>
    /// A file handled through a storage protocol.
    /// </summary>
    public interface IProtocol
    {
        string Custom_uri { get; }
        string FileId { get; }
        string Filename { get; }
        string StorageName { get; }
        string StoragePath { get; }
        string LocalPath { get; }

        bool AcquireSession();
        bool LockFile();
        bool GetFile(string tempPath);
        bool AutoPutFile();
        bool UploadFile(string filePath);
        bool UnLockFile();
        void Dispose();
    }
}
