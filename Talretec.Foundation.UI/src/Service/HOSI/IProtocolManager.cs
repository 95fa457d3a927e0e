namespace Talretec.Service.HOSI
{
    /// <summary>
    /// Keeps the protocol files and runs their requests by file id or local path.
    /// </summary>
    public interface IProtocolManager
    {
        bool ConnectProtocol(string customUri, ref string fileId);
        bool LockFile(string fileId);
        bool GetDownloadFile(string fileId, string tempPath);
        bool AutoPutFile(string filePath);
        bool UploadFile(string filePath, string destFilePath);
        bool UnLockFile(string filePath);
        void DeleteFile(string filePath);
        string GetFilePath(string fileId);
    }
}
