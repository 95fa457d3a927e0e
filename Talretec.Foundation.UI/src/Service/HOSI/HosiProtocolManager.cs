using Talretec.Controls.Manager;
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;

namespace Talretec.Service.HOSI
{
    /// <summary>
    /// Hosi 프로토콜 관리
    /// </summary>
    public class HosiManager : IProtocolManager, IDisposable
    {
        public static string TempPath;

        #region 속성
        /// <summary>
        /// 프로토콜에 의해 처리되는 파일 목록
        /// </summary>
        public List<IProtocol> Storages
        {
            get
            {
                // Created on first access, so lookups on a fresh manager see an empty list.
                if (storages == null)
                {
                    storages = new List<IProtocol>();
                }
                return storages;
            }
        }
        #endregion

        #region 멤버변수
        List<IProtocol> storages;
        private bool disposedValue;
        #endregion

        #region 생성자, 소멸자
        public HosiManager(string appName, string version, string language, string url = "")
        {
            // Configures the shared HosiConnector singleton, so a later HosiManager overwrites the
            // values set by an earlier one.
            HosiConnector.Instance.Initialize(appName, version, language, url);
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        public void Dispose()
        {
            // 이 코드를 변경하지 마세요. Dispose(disposing As Boolean) 메서드에 정리 코드를 입력하세요.
            Dispose(true);
        } 
        #endregion

        #region 함수
        /// <summary>
        /// 파일경로와 FileID에 대한 리스트추가
        /// </summary>
        /// <param name="customUri">파일 경로</param>
        /// <param name="hosiInfo">파일 ID</param>
        /// <returns>처리결과</returns>
        private bool AddHosiStorage(string customUri, HosiInfoResponse hosiInfo)
        {
            // A file_id already registered is rejected, so each file is tracked once. The
            // comparison uses the raw file_id from the response.
            foreach (var storage in Storages)
            {
                if (storage.FileId == hosiInfo.auth_info.file_id)
                {
                    return false;
                }
            }

            Storages.Add(new HosiStorageFile(customUri, hosiInfo));
            return true;
        }

        /// <summary>
        /// 파일경로를 리스트에서 파일 가져오기
        /// </summary>
        /// <param name="customUri">파일 경로</param>
        /// <returns>파일 인터페이스</returns>
        private IProtocol GetUriToStorage(string customUri)
        {
            // Linear search; the first entry with a matching Custom_uri wins.
            foreach (var storage in Storages)
            {
                if (storage.Custom_uri == customUri)
                {
                    return storage;
                }
            }
            return null;
        }

        /// <summary>
        /// 로컬패스로 리스트에서 파일 가져오기
        /// </summary>
        /// <param name="path">로컬파일 경로</param>
        /// <returns>파일 인터페이스</returns>
        private IProtocol GetLocalPathToStorage(string path)
        {
            // LocalPath is only set once GetDownloadFile has built it, so files not yet downloaded
            // are not found by path.
            foreach (var storage in Storages)
            {
                if (storage.LocalPath == path)
                {
                    return storage;
                }
            }
            return null;
        }

        /// <summary>
        /// 파일ID로 리스트에서 파일 가져오기
        /// </summary>
        /// <param name="fileId">파일ID</param>
        /// <returns>파일 인터페이스</returns>
        private IProtocol GetFileIdToStorage(string fileId)
        {
            foreach (var storage in Storages)
            {
                if (storage.FileId == fileId)
                {
                    return storage;
                }
            }
            return null;
        }
        #endregion

        #region 함수(IProtocolManager)
        /// <summary>
        /// 프로토콜 등록
        /// </summary>
        /// <param name="customUri"></param>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public bool ConnectProtocol(string customUri, ref string fileId)
        {
            // Blocks on the server round-trip, which can take up to the 5-second request timeout.
            var hosiInfo = HosiConnector.Instance.GetHosiInfo(customUri);

            if (hosiInfo == null)
            {
                return false;
            }

            // Returns false for an already-registered file, and fileId is then left unchanged.
            if (!AddHosiStorage(customUri, hosiInfo))
            {
                return false;
            }
            
            // Must follow AddHosiStorage because the session lookup is by customUri.
            fileId = this.ConnectSession(customUri);

            return true;
        }
        
        /// <summary>
        /// Hosi 프로토콜 Session 연결
        /// </summary>
        private string ConnectSession(string customUri)
        {
            IProtocol storage = GetUriToStorage(customUri);
            if (storage != null)
            {
                // A failed session is not reported here. The file ID is returned anyway, and later
                // operations retry the session.
                storage.AcquireSession();
            }

            return storage.FileId;
        }
        
        /// <summary>
        /// lock파일 생성하여 파일 사용표시
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public bool LockFile(string fileId)
        {
            var storage = GetFileIdToStorage(fileId);
            if (storage != null)
            {
                return storage.LockFile();
            }

            return false;
        }

        /// <summary>
        /// 서버에서 다운로드
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="tempPath"></param>
        /// <returns></returns>
        public bool GetDownloadFile(string fileId, string tempPath)
        {
            var storage = GetFileIdToStorage(fileId);
            if (storage != null)
            {
                return storage.GetFile(tempPath);
            }

            return false;
        }
        /// <summary>
        /// 자동 업로드 요청
        /// 이벤트서버에 자동으로 업로드 요청
        /// 파일 변경 자동 업데이트 처리
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool AutoPutFile(string filePath)
        {
            var storage = GetLocalPathToStorage(filePath);
            if (storage != null)
            {
                return storage.AutoPutFile();
            }

            return false;
        }

        /// <summary>
        /// 수정된 파일 서버에 업데이트 요청
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="destFilePath"></param>
        /// <returns></returns>
        public bool UploadFile(string filePath, string destFilePath)
        {
            var storage = GetLocalPathToStorage(filePath);
            if (storage != null)
            {
                return storage.UploadFile(destFilePath);
            }

            return false;
        }

        /// <summary>
        /// 파일을 클라이언트에서 닫을때 처리
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool UnLockFile(string filePath)
        {
            var storage = GetLocalPathToStorage(filePath);
            if (storage != null)
            {
                return storage.UnLockFile();
            }

            return false;
        }

        /// <summary>
        /// 파일 제거
        /// </summary>
        /// <param name="filePath"></param>
        public void DeleteFile(string filePath)
        {
            var storage = GetLocalPathToStorage(filePath);
            if (storage != null)
            {
                storage.Dispose();
                // Disposal stops the file's timers before it leaves the list. The field is used
                // directly because a match implies the list exists.
                storages.Remove(storage);
            }
        }

        /// <summary>
        /// 파일을 작업 할 수 있는 경로 반환
        /// </summary>
        /// <param name="fileId">파일 ID</param>
        /// <returns></returns>
        public string GetFilePath(string fileId)
        {
            var storage = GetFileIdToStorage(fileId);
            if (storage != null)
            {
                // Empty until GetDownloadFile has run for this file.
                return storage.LocalPath;
            }

            return string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// Hosi 인증서 요청 메시지
    /// </summary>
    public class HosiCertificationMessage
    {
        /// <summary>
        /// 어플리케이션 코드
        /// </summary>
        public string client_code { get; set; }
        /// <summary>
        ///  어플리케이션 버전
        /// </summary>
        public string client_version { get; set; }
        /// <summary>
        /// 언어코드
        /// </summary>
        public string language_code { get; set; }

        /// <summary>
        /// Property names are snake_case because they are serialized by name as the JSON request
        /// fields.
        /// </summary>
        public HosiCertificationMessage(string clientCode, string clientVersion, string languageCode)
        {
            client_code = clientCode;
            client_version = clientVersion;
            language_code = languageCode;
        }
    }
    /// <summary>
    /// Hosi 상태코드-파일경로 요청 메시지
    /// </summary>
    public class HosiMessage : HosiCertificationMessage
    {
        /// <summary>
        /// 스토리지 구분
        /// </summary>
        public string storage_name { get; set; }
        /// <summary>
        /// 파일 경로
        /// </summary>
        public string url { get; set; }
        public string http_status_code { get; set; }
        public string header { get; set; }
        public string cookie { get; set; }
        public string body { get; set; }

        /// <summary>
        /// storage_name is not set by this constructor, so it is serialized as null.
        /// </summary>
        public HosiMessage(string clientCode, string clientVersion, string languageCode, string url
            , string httpStatusCode, string header = "", string cookie = "", string body = "")
            : base(clientCode, clientVersion, languageCode)
        {
            this.url = url;
            http_status_code = httpStatusCode;
            this.header = header;
            this.cookie = cookie;
            this.body = body;
        }
    }
    /// <summary>
    /// Hosi 파일 경로 요청 메시지
    /// </summary>
    public class HosiInfo : HosiCertificationMessage
    {
        /// <summary>
        /// 파일 경로
        /// </summary>
        public string custom_uri { get; set; }

        public HosiInfo(string clientCode, string clientVersion, string languageCode, string customURI)
            : base(clientCode, clientVersion, languageCode)
        {
            // custom_uri is the file address sent to the info endpoint.
            custom_uri = customURI;
        }
    }
}
