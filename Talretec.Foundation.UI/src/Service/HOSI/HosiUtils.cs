/*
 * Executes server-supplied protocol actions as HTTP requests through HttpWebRequest. RunAction
 * checks the protocol kind: Get writes the response to filePath, Put uploads filePath as multipart
 * data, and any other kind just sends the request. RestApi builds the request and attaches any
 * stored cookie. It writes the body, performs an optional upload and then handles the response.
 * For a non-200 status that does not throw, it reports the URL and status to the Hosi server
 * through ExceptionHandling, which shows the server's error text. The shared storage dictionary
 * carries "COOKIE_ALL" between calls. An action with a non-empty storage object saves the
 * response's Set-Cookie there, and a later action with a cookie entry sends it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows;
using Newtonsoft.Json.Linq;

namespace Talretec.Service.HOSI
{
    /// <summary>
    /// Hosi서버에서 전달받은 파일을 처리하는 프로토콜
    /// </summary>
    public static class HosiUtils
    {
        #region 함수
        /// <summary>
        /// Hosi 에서 전달받은 명령 실행
        /// </summary>
        /// <param name="protocol">명령내용</param>
        /// <param name="storage">헤더 정보</param>
        /// <param name="filePath">파일 경로</param>
        /// <returns>처리 결과</returns>
        public static bool RunAction(IHosiProtocol protocol, Dictionary<string, object> storage, string filePath = "")
        {
            // A protocol with no action list fails at once, before any request is made.
            if ((protocol == null) || (protocol.action == null))
            {
                return false;
            }
            var downloadFile = false;
            var uploadFile = false;
            // Only the Get and Put protocol types turn on download or upload handling.
            if (protocol is Get)
            {
                downloadFile = true;
            }
            else if (protocol is Put)
            {
                uploadFile = true;
            }

            // The loop returns on its first pass, so only the first action is sent. An empty list
            // falls through to false.
            foreach (var action in protocol.action)
            {
                return RestApi(action, storage, filePath, downloadFile, uploadFile);
            }

            return false;
        }

        /// <summary>
        /// URL로 액션 전달
        /// get/post/blob/fileUpload/error
        /// </summary>
        /// <param name="action">action 정보</param>
        /// <param name="storage">헤더 정보</param>
        /// <param name="filePath">파일 경로</param>
        /// <param name="isDownload">파일 다운로드 여부</param>
        /// <param name="isUpload">파일 업로드 여부</param>
        /// <returns>응답여부</returns>
        public static bool RestApi(Action action, Dictionary<string, object> storage, string filePath, bool isDownload = false, bool isUpload = false)
        {
            HttpWebRequest httpRequest;
            HttpWebResponse httpResponse;
            var requestUriString = action.url;
            string postData = action.body;

            try
            {
                // Creation fails for a malformed url, and that exception is handled by the catch
                // below.
                httpRequest = (HttpWebRequest)WebRequest.Create(requestUriString);
                httpRequest.Method = action.method;
                httpRequest.UserAgent = HosiConnector.Instance.GetUserAgent();
                httpRequest.ContentType = action.header.ContentType;
                // Timeout is in milliseconds, so this is 10 seconds.
                httpRequest.Timeout = 10000;

                if (action.cookie != null)
                {
                    // The cookie is sent only when the action has a cookie entry. Its value is
                    // whatever an earlier response stored under COOKIE_ALL.
                    storage.TryGetValue("COOKIE_ALL", out var value);
                    httpRequest.Headers["Cookie"] = value as string;
                }

                // GetRequestStream must be called before GetResponse; once the response is
                // requested, nothing more can be written to the request.
                if (postData != null)
                {
                    using (StreamWriter writer = new StreamWriter(httpRequest.GetRequestStream()))
                    {
                        writer.Write(postData);
                    }
                }

                if (isUpload)
                {
                    // If the file cannot be read or streamed, the request is aborted and nothing
                    // is sent.
                    if (!UploadFileRequest(httpRequest, filePath))
                    {
                        httpRequest.Abort();
                        return false;
                    }
                }

                // For 4xx and 5xx statuses GetResponse throws a WebException, so those cases reach
                // the catch and its message box, not the else branch.
                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
                if (httpResponse == null)
                {
                    return false;
                }

                // Only 200 counts as success. For example, 204 goes to the else branch and is
                // reported as "NoContent".
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    if (isDownload)
                    {
                        if (!DownLoadFileResponse(httpResponse, filePath))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        //post 요청
                        using (StreamReader sr = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var strResult = sr.ReadToEnd();
                            if (action.storage != null)
                            {
                                // action.storage is a deserialized JSON object. A non-empty one
                                // makes this response's Set-Cookie header replace the stored
                                // COOKIE_ALL value, which becomes null if the header is absent.
                                if (0 < ((JObject)action.storage).Count)
                                {
                                    storage["COOKIE_ALL"] = httpResponse.Headers.Get("Set-Cookie");
                                }
                            }
                        }
                    }
                }
                else
                {
                    // StatusCode.ToString() sends the enum name, such as "Created", not the
                    // number.
                    ExceptionHandling(requestUriString, httpResponse.StatusCode.ToString());
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Every failure that throws ends here: the message is shown to the user and false
                // is returned.
                MessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// error 메시지 처리
        /// </summary>
        /// <param name="url">파일경로</param>
        /// <param name="code">응답코드</param>
        public static void ExceptionHandling(string url, string code)
        {
            // A blocking call to the message endpoint that returns null when the request or
            // parsing fails.
            var error = HosiConnector.Instance.GetHosiMessageResponse(url, code);
            if (error != null)
            {
                // One message box is shown for each action of type "error".
                foreach (var action in error.protocol.action)
                {
                    if ((action.type.Equals("error")) && (error.result != null))
                    {
                        MessageBox.Show(error.result.message);
                    }
                }
            }
        }

        /// <summary>
        /// 스트림으로 저장된 데이터(파일)를 다운로드
        /// </summary>
        /// <param name="response"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool DownLoadFileResponse(HttpWebResponse response, string filePath)
        {
            try
            {
                // A missing target folder is created. An existing file is deleted so the download
                // starts from an empty file.
                if (!File.Exists(filePath))
                {
                    string outFilePath = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(outFilePath))
                    {
                        Directory.CreateDirectory(outFilePath);
                    }
                }
                else
                {
                    File.Delete(filePath);
                }

                Stream responseStream = response.GetResponseStream();
                FileStream fileStream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write);
                byte[] bArr = new byte[102400];

                int size = 0;
                while ((size = responseStream.Read(bArr, 0, 10400)) > 0)
                {
                    fileStream.Write(bArr, 0, size);
                    fileStream.Flush();
                }

                fileStream.Close();
                responseStream.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 파일을 스트림형태로 업로드
        /// </summary>
        /// <param name="httpRequest"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool UploadFileRequest(HttpWebRequest httpRequest, string filePath)
        {
            try
            {
                // The boundary comes from the current tick count in hex, so each call gets its own
                // boundary.
                string boundaryString = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                string fileDataTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";

                byte[] boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundaryString + "\r\n");
                byte[] endBoundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundaryString + "--\r\n");
                byte[] bArr = new byte[4096];

                // The boundary is appended to the action's content type, for example
                // "multipart/form-data; boundary=---------------------------8dc1a2b3".
                httpRequest.ContentType = httpRequest.ContentType + "; boundary=" + boundaryString;
                using (Stream requestStream = httpRequest.GetRequestStream())
                {
                    // Multipart layout: opening boundary, part header, raw file bytes, then the
                    // closing boundary with a trailing "--".
                    requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                    // The part is named "outfaxfile" and carries only the file name from filePath,
                    // not its folders.
                    string data = string.Format(fileDataTemplate, "outfaxfile", Path.GetFileName(filePath), "multipart/form-data");
                    byte[] b = System.Text.Encoding.UTF8.GetBytes(data);

                    requestStream.Write(b, 0, b.Length);

                    int count = 0;
                    using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        // The file is copied in 4096-byte chunks until Read returns 0.
                        while ((count = fileStream.Read(bArr, 0, bArr.Length)) != 0)
                        {
                            requestStream.Write(bArr, 0, count);
                        }
                    }

                    requestStream.Write(endBoundaryBytes, 0, endBoundaryBytes.Length);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
