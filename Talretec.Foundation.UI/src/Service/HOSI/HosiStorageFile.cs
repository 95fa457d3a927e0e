using System;
using System.Collections.Generic;
using System.IO;

namespace Talretec.Service.HOSI
{
    /// <summary>
    /// Hosi 파일 인터페이스
    /// </summary>
    public class HosiStorageFile : IProtocol, IDisposable
    {
        #region 속성
        private HosiInfoResponse HosiInfo { get; set; }
        #endregion

        #region 속성(IProtocol)
        /// <summary>
        /// 파일 경로
        /// </summary>
        public string Custom_uri { get; private set; }
        /// <summary>
        /// 파일 ID
        /// </summary>
        public string FileId
        {
            get { return fileId; }
        }
        /// <summary>
        /// 파일 이름
        /// </summary>
        public string Filename
        {
            get { return filename; }
        }
        /// <summary>
        /// 파일이 저장되어 있는 스토리지
        /// </summary>
        public string StorageName
        {
            get { return storageName; }
        }
        /// <summary>
        /// 스토리지 내 파일 위치
        /// </summary>
        public string StoragePath
        {
            get { return storagePath; }
        }
        /// <summary>
        /// 로컬 파일 위치
        /// </summary>
        public string LocalPath { get; private set; }
        #endregion

        #region 멤버변수
        /// <summary>
        /// Shared with every action and timer of this file; Dispose clears it.
        /// </summary>
        public Dictionary<string, object> storage = new Dictionary<string, object>();
        List<HosiActionTimer> autoTimers = new List<HosiActionTimer>();
        string fileId = string.Empty;
        string filename = string.Empty;
        string storageName = string.Empty;
        string storagePath = string.Empty;
        private bool disposedValue;
        #endregion

        #region 생성자, 소멸자
        public HosiStorageFile(string url, HosiInfoResponse hosiInfo)
        {
            Custom_uri = url;
            this.HosiInfo = hosiInfo;
            Init();
        }

        private void Init()
        {
            // Without auth_info all identifiers stay empty strings.
            if (this.HosiInfo == null || this.HosiInfo.auth_info == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(this.HosiInfo.auth_info.file_id))
            {
                // Slashes are removed from the ID, e.g. "ab/cd" becomes "abcd".
                fileId = this.HosiInfo.auth_info.file_id.Replace("/", ""); 
            }
            filename = this.HosiInfo.auth_info.filename;
            storageName = this.HosiInfo.auth_info.storage_name;
            storagePath = this.HosiInfo.auth_info.path;
            if (storagePath != null)
            {
                // Server paths use '/', which is converted to '\' for the local path built in
                // GetFilePath.
                storagePath = StoragePath.Replace("/", @"\");
            }
        }

        /// <summary>
        /// 소멸자
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (storage != null)
                    {
                        storage.Clear();
                    }
                    storage = null;

                    if (autoTimers != null)
                    {
                        // Disposing each timer ends its periodic action.
                        foreach (var timer in autoTimers)
                        {
                            timer.Dispose();
                        }
                        autoTimers.Clear();
                        autoTimers = null;
                    }

                    this.HosiInfo = null;
                }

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

        #region 멤버함수(IProtocol)
        private bool isSession = false;
        /// <summary>
        /// 세션 연결 및 정보 읽기
        /// 파일을 업로드하거나 다운로드 할시 자동 호출
        /// </summary>
        /// <returns>처리 결과</returns>
        public bool AcquireSession()
        {
            // isSession stays false when info fails, so each later operation tries again.
            if (this.HosiInfo.protocol == null)
            {
                return false;
            }
            this.isSession = RunProtocol(this.HosiInfo.protocol.info);

            return isSession;
        }

        /// <summary>
        /// 파일을 읽는 동안 동일 파일에 대한 접근 금지
        /// 이벤트 서버에서만 처리
        /// 클라이언트단에서 호출하지 않아 함
        /// </summary>
        /// <returns>처리 결과</returns>
        public bool LockFile()
        {
            if (!this.isSession)
            {
                if (!AcquireSession())
                {
                    return false;
                }
            }
            return RunProtocol(this.HosiInfo.protocol.@lock);
        }

        /// <summary>
        /// 필요한 파일을 읽어서 수정된 파일 업데이트
        /// 이벤트 서버에서만 처리
        /// 클라이언트단에서 호출하지 않아 함
        /// </summary>
        /// <returns>처리 결과</returns>
        public bool GetFile(string tempPath)
        {
            if (!this.isSession)
            {
                if (!AcquireSession())
                {
                    return false;
                }
            }
            // Example: tempPath "C:\Temp\", StorageName "s1", StoragePath "a\b" and Filename
            // "x.hwp" give "C:\Temp\s1\a\b\x.hwp". tempPath therefore needs its trailing
            // separator.
            var filePath = GetFilePath(tempPath);
            // Rejects a path that resolves outside tempPath, such as one whose server path
            // contains "..". LocalPath has already been set by then.
            if (!IsUnderFolder(tempPath, filePath))
            {
                return false;
            }
            return RunProtocol(this.HosiInfo.protocol.@get, filePath);
        }

        /// <summary>
        /// 자동 업로드 요청
        /// 이벤트서버에 자동으로 업로드 요청
        /// 파일 변경 자동 업데이트 처리
        /// </summary>
        /// <returns>처리 결과</returns>
        public bool AutoPutFile()
        {
            if (!this.isSession)
            {
                if (!AcquireSession())
                {
                    return false;
                }
            }
            return RunProtocol(this.HosiInfo.protocol.autoput);
        }

        /// <summary>
        /// 수정된 파일 서버에 업데이트
        /// </summary>
        /// <returns>처리 결과</returns>
        public bool UploadFile(string filePath)
        {
            if (!this.isSession)
            {
                if (!AcquireSession())
                {
                    return false;
                }
            }
            return RunProtocol(this.HosiInfo.protocol.put, filePath);
        }

        /// <summary>
        /// lock 설정 해제
        /// 이벤트서버에서만 처리
        /// 클라이언트단에서 호출하지 않아 함
        /// </summary>
        /// <returns>처리 결과</returns>
        public bool UnLockFile()
        {
            // Periodic actions are stopped first so none runs after the unlock. The timers are
            // disposed only in Dispose.
            foreach (var timer in autoTimers)
            {
                if (timer != null)
                {
                    timer.StopTimer();
                }
            }
            if (!this.isSession)
            {
                if (!AcquireSession())
                {
                    return false;
                }
            }

            return RunProtocol(this.HosiInfo.protocol.unlock);
        }

        /// <summary>
        /// Hosi 에서 전달받은 명령 실행
        /// </summary>
        /// <param name="protocol">명령내용</param>
        /// <param name="filePath">파일 경로</param>
        /// <returns>처리 결과</returns>
        public bool RunProtocol(IHosiProtocol protocol, string filePath = "")
        {
            if ((protocol == null) || (protocol.action == null))
            {
                return false;
            }

            // Without an explicit path, the action works on the downloaded LocalPath.
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = LocalPath;
            }

            // A positive interval starts a repeating timer and reports success at once, without
            // running the action now. The timer gets Filename rather than filePath.
            if (0 < protocol.interval)
            {
                var timer = new HosiActionTimer(protocol, this.storage, this.Filename);
                timer.StartTimer(protocol.interval);
                autoTimers.Add(timer);
            }
            else
            {
                return HosiUtils.RunAction(protocol, this.storage, filePath);
            }

            return true;
        }

        private string GetFilePath(string tempPath)
        {
            // LocalPath is stored here so later lookups by path find this file.
            this.LocalPath = string.Format(@"{0}{1}\{2}\{3}", tempPath, StorageName, StoragePath, Filename);
            return this.LocalPath;
        }

        private static bool IsUnderFolder(string basePath, string filePath)
        {
            try
            {
                // An empty base means the current directory, with a trailing separator so the
                // prefix check matches only entries inside it.
                string baseFull = string.IsNullOrEmpty(basePath)
                    ? Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar
                    : Path.GetFullPath(basePath);
                string fileFull = Path.GetFullPath(filePath);
                // Case-insensitive prefix check, as Windows paths are case-insensitive.
                return fileFull.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        } 
        #endregion
    }
}
