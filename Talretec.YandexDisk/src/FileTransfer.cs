using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 서버로 파일전송을 구현하는 함수가 모여있는 클래스
    /// </summary>
    [ComVisible(false)]
    [ComSourceInterfaces(typeof(ITalretecYandexDiskFileTransfer))]
    class FileTransfer : ITalretecYandexDiskFileTransfer
    {
        #region CheckoutResponseCode
        public enum UploadResponseCode : int
        {
            OK = 200,
            Accepted = 202,
            PreconditionFailed = 412,
            PayloadTooLarge = 413,
            InternalServerError = 500,
            ServiceUnavailable = 503,
            InsufficientStorage = 507,
        }
        #endregion

        #region UrlParameters
        /// <summary>
        /// URL에 추가될 GET 파라메터들을 관리한다.
        /// parameter는 key, value 쌍이다.
        /// </summary>
        private class UrlParameters
        {
            private Dictionary<string, string> parameters = new Dictionary<string, string>();

            /// <summary>
            /// Dictionary에 Key,Value를 추가한다.
            /// </summary>
            /// <param name="key">URL에 추가될 파라메터의 Key이다.</param>
            /// <param name="value">URL에 추가될 파라메터의 Value이다.</param>
            public void Add(string key, string value)
            {
                // key가 유효하지 않으면 무시한다.
                // value가 유효하지 않으면 무시한다.
                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                {
                    return;
                }

                // key가 이미 존재하지 않는다면 추가한다.
                // 그렇지 않은 경우 value값을 변경한다.
                if (parameters.ContainsKey(key) == false)
                {
                    parameters.Add(key, value);
                }
                else
                {
                    parameters[key] = value;
                }
            }

            /// <summary>
            /// Dictionary에 저장된 Key,Value쌍을 따라 URL에 추가될 파라메터 문자열을 생성하여 반환한다.
            /// </summary>
            /// <returns>URL에 추가될 파라메터 문자열</returns>
            public string GetUrlParametrs()
            {
                // URL에 추가될 파라메터 문자열
                string parameterString = "";
                
                // parameters에 저장된 key,value 쌍을 보면서 URL에 추가될 파라메터 문자열을 생성한다.
                foreach (KeyValuePair<string, string> p in parameters)
                {
                    // value를 URL 인코딩한다.
                    string valueString = Uri.EscapeDataString(p.Value);
                    string pairString = string.Format("{0}={1}", p.Key, valueString);

                    // 하나 이상의 Key,Value쌍이 추가된 경우 '&'로 이어준다.
                    if (string.IsNullOrEmpty(parameterString) == false)
                    {
                        parameterString += @"&";
                    }
                    parameterString += pairString;
                }
                
                return parameterString;
            }
        }
        #endregion

        #region Member Variable
        private Token token;
        private StringManager stringManager;
        #endregion

        #region FileTransfer
        public FileTransfer(Token token, StringManager stringManager)
        {
            this.token = token;
            this.stringManager = stringManager;
        }

        public bool Upload(string localPath, string fileId, string uploadURL, bool overwrite)
        {
            if (string.IsNullOrEmpty(localPath) == true)
            {
                return false;
            }

            // 파일이 존재하지 않거나 토큰이 유효하지 않으면 정상종료
            if (File.Exists(localPath) == false || string.IsNullOrEmpty(token.AccessToken))
            {
                return false;
            }

            bool ret = false;
            FileInfo tempFileInfo = null;

            // 로컬에 파일 열기가 가능한지 확인한다.
            bool fileCopy = false;
            try
            {
                FileStream fileStream = null;
                fileStream = new FileStream(localPath, FileMode.Open, FileAccess.Read);

                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;

                }
            }
            catch (Exception)
            {
                fileCopy = true;
            }

            if (fileCopy == true)
            {
                string tempPath;
                int copyCnt = 1;

                // 원본 파일 열수 없을 경우 파일을 복사한다.
                while (true)
                {
                    tempPath = string.Format("{0}_({1})", localPath, copyCnt);
                    if (File.Exists(tempPath) == false)
                    {
                        break;
                    }

                    copyCnt++;
                }

                FileInfo originFile = new FileInfo(localPath);

                try
                {
                    // 복사하면서 번호를 추가한다.   
                    tempFileInfo = originFile.CopyTo(tempPath, true);
                    localPath = tempPath;
                }
                catch (Exception)
                {
#if DEBUG
                    Logger.LogInfo("file not exist");
#endif
                    return false;
                }
            }
            
            // 업로드 주소를 얻어온다.
            UrlParameters urlParams = new UrlParameters();
            urlParams.Add("path", Util.ConvertYandiskPath(uploadURL));
            urlParams.Add("overwrite", overwrite.ToString().ToLower());
            string urlAddress = string.Format("https://cloud-api.yandex.net/v1/disk/resources/upload?{0}", urlParams.GetUrlParametrs());

            // Proxy 설정에 따른 웹요청 객체를 반환합니다.
            HttpWebRequest request = Util.CreateHttpWebRequest("GET", urlAddress, token);

            dynamic jsonObject = null;

            // 업로드 요청을 실행합니다.
            if (request != null)
            {
                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    jsonObject = JsonConvert.DeserializeObject(reader.ReadToEnd());
                    reader.Close();
                }
                catch (WebException e)
                {
                    Logger.LogException(e);
                    HttpWebResponse res = (HttpWebResponse)e.Response;
                    if (res != null)
                    {
                        HttpStatusCode statusCode = res.StatusCode;
                        Logger.LogInfo("Response Code : {0}", statusCode);
                    }
                }
                finally
                {
                    if (response != null)
                        response.Close();
                }

            }

            if (jsonObject != null)
            {
                // Form 객체를 생성합니다.
                FileTransferDlg dlg = new FileTransferDlg(FileTransferDlg.TransType.Upload, stringManager);

                dlg.Uri = new Uri((string)jsonObject.href);
                dlg.LocalPath = localPath;

                // UI 스레드안에서 수행되고 있지 않는 상태인 경우, hWnd 획득에 실패할 수 있으므로,
                // Win32 API를 통해 직접적으로 foregound 윈도우의 핸들을 획득한다.
                DialogResult bResult;
                if (Util.GetWin32Handle() != null)
                {
                    bResult = dlg.ShowDialog(Util.GetWin32Handle());
                }
                else
                {
                    bResult = dlg.ShowDialog();
                }

                if (bResult == System.Windows.Forms.DialogResult.OK)
                {
                    ret = true;
                }
            }

            if (tempFileInfo != null)
            {
                // 원본파일이 열지 못해 복사한 파일이 있는 경우 삭제한다.
                tempFileInfo.Delete();
            }

            return ret;
        }

        public bool Download(string downloadURL, string localPath, bool overwrite)
        {
            // 파라미터가 유효하지 않으면 무시한다.
            // 로컬에 파일이 존재하고 overwrite=true가 아니면 무시한다.
            if (string.IsNullOrEmpty(downloadURL) || string.IsNullOrEmpty(localPath)
                || (File.Exists(localPath) && overwrite == false))
            {
                return false;
            }

            // 다운로드 URL의 형식은 다음과 같다.
            //GET https://cloud-api.yandex.net/v1/disk/resources/download?path=folder/test.rtf
            //    Authorization : OAuth <access_token>

            UrlParameters urlParams = new UrlParameters();
            urlParams.Add("path", Util.ConvertYandiskPath(downloadURL));
            string urlAddress = string.Format("https://cloud-api.yandex.net/v1/disk/resources/download?{0}", urlParams.GetUrlParametrs());

            // Proxy 설정에 따른 웹요청 객체를 반환합니다.
            HttpWebRequest request = Util.CreateHttpWebRequest("GET", urlAddress, token);

            dynamic jsonObject = null;

            // 요청을 실행합니다.
            if (request != null)
            {
                try
                {
                    using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream()))
                    {
                        jsonObject = JsonConvert.DeserializeObject(reader.ReadToEnd());
                    }
                }
                catch (WebException)
                {
                    return false;
                }
            }

            if (jsonObject != null)
            {
                FileTransferDlg dlg = new FileTransferDlg(FileTransferDlg.TransType.Download, stringManager);

                dlg.Uri = new Uri((string)jsonObject.href);

                // The file arrives under a numbered name and replaces the local file only after a
                // successful download, so a failed one leaves an existing file as it was.
                string tempPath;
                int copyCnt = 1;
                do
                {
                    tempPath = string.Format("{0}_({1})", localPath, copyCnt++);
                } while (File.Exists(tempPath));
                dlg.LocalPath = tempPath;

                // UI 스레드안에서 수행되고 있지 않는 상태인 경우, hWnd 획득에 실패할 수 있으므로,
                // Win32 API를 통해 직접적으로 foregound 윈도우의 핸들을 획득한다.
                DialogResult bResult;
                if (Util.GetWin32Handle() != null)
                {
                    bResult = dlg.ShowDialog(Util.GetWin32Handle());
                }
                else
                {
                    bResult = dlg.ShowDialog();
                }

                bool downloaded = false;
                try
                {
                    if (bResult == System.Windows.Forms.DialogResult.OK)
                    {
                        File.Copy(tempPath, localPath, true);
                        downloaded = true;
                    }
                    if (File.Exists(tempPath))
                    {
                        File.Delete(tempPath);
                    }
                }
                catch (Exception)
                {
                }

                if (downloaded)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
