/*
 * Uploads installer log archives from a folder to a log server and deletes the folder's plain .log
 * files. Main checks its seven arguments, lists the top-level .zip and .log files, and encrypts
 * the GUID with AESUtil to use as an auth key. For each .zip it asks the server's /status endpoint
 * for a ticket, then posts the file as multipart form data to /upload with that ticket, and
 * deletes the file once the server reports completion. EscapeURL encodes every query value. If the
 * server says it does not collect data, SetLogServerBlockedDate writes a date a week ahead into
 * the OptionInfo XML and the program exits.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace BradaRex
{
    /// <summary>
    /// 설치 관리자 로그 업로더
    /// </summary>
    class BradaRexApp
    {
        ///
        /// 로그 서버 응답 반환 코드
        ///

        private const string CODE_OK = "01.000"; // 서버 이상 없음
        /// <summary>
        /// Only CODE_SERVER_READY, CODE_SERVER_NOT_COLLECT_DATA and CODE_UPLOAD_COMPLETE change
        /// what Main does. Any other code from /status ends the run, and any other code from
        /// /upload leaves the archive in place.
        /// </summary>
        private const string CODE_SERVER_READY = "01.001"; // 서버 업로드 준비 완료
        private const string CODE_SERVER_BUSY = "01.002"; // 서버 업로드 준비 실패 (동일한 고유 문자열을 가진 클라이언트에서 업로드 진행 중)
        private const string CODE_AUTHENTICATION_FAILED = "02.001"; // 인증 실패
        private const string CODE_BAD_PARAMETERS = "02.002"; // 잘못된 파라미터
        private const string CODE_BAD_COLLECT_DATA_TYPE = "02.003"; // 잘못된 수집 데이터 타입
        private const string CODE_UPLOAD_COMPLETE = "03.001"; // 업로드 완료
        private const string CODE_UPLOAD_FAILED = "03.002"; // 업로드 실패
        private const string CODE_INVALID_FILE_TYPE = "03.003"; // 올바르지 않은 파일 타입
        private const string CODE_INTERNAL_SERVER_ERROR = "04.001"; // 내부 서버 오류
        private const string CODE_SERVER_NOT_COLLECT_DATA = "05.001"; // 서버에서 로그를 수집하지 않음

        /// <summary>
        /// Every failed check below returns without a message, so a bad argument or a missing path
        /// simply produces no upload and no deletion.
        /// </summary>
        static void Main(string[] args)
        {
            // 인자 개수;
            // args[0] = GUID
            // args[1] = 제품 식별&수집 타입(ex. setup_free_windows)
            // args[2] = 버전
            // args[3] = 로그 파일의 수집 타입(ex. install/update/deploy/uninstall)
            // args[4] = URL
            // args[5] = 로그 폴더 경로
            // args[6] = OptionInfo 파일 경로

            // 인자 개수 : 아래 파라미터 7개

            if (args == null || args.Length != 7)
            {
                return;
            }

            // 인자 문자열 Empty 체크
            foreach (var arg in args)
            {
                if (string.IsNullOrEmpty(arg))
                {
                    return;
                }
            }

            // GUID
            var guid = args[0];

            // 제품 식별 정보
            var productInfo = args[1];

            // 버전
            var version = args[2];

            // 로그 파일의 수집 타입
            var logCollectType = args[3];

            // URL
            var url = args[4];
            // Only an absolute URL passes this check. The paths /status and /upload are appended
            // by plain string concatenation, so a URL with a trailing slash produces a double
            // slash.
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return;
            }

            // 업로드할 대상 로그가 저장된 폴더
            var logWatchFolderPath = args[5];
            if (!Directory.Exists(logWatchFolderPath))
            {
                return;
            }

            // 설치관리자에서 설치하려는 OptionInfo 파일의 경로
            var optionInfoPath = args[6];
            if (!File.Exists(optionInfoPath))
            {
                return;
            }

            // 업로드할 대상 로그 파일 수집 (*.zip, *.log)
            var uploadTargetFiles = Directory.GetFiles(logWatchFolderPath, "*.*", SearchOption.TopDirectoryOnly).Where(s => s.EndsWith(".zip") || s.EndsWith(".log"));
            // Count applies the filter to the array from GetFiles. An empty result ends the run
            // before any encryption or network work.
            if (uploadTargetFiles == null || uploadTargetFiles.Count() == 0)
            {
                return;
            }

            // guid AES 암호화

            var encryptedGuid = AESUtil.Encrypt(guid, "REPLACE_WITH_32_BYTE_SECRET_KEY!");
            if (encryptedGuid == null)
            {
                return;
            }

            // Both variables are reused across loop iterations, and each .zip overwrites them with
            // a fresh status reply and ticket.
            string ticket = null;
            string responseMsg = null;

            // 대상 파일을, 로그 서버로 업로드
            foreach (var uploadTargetFile in uploadTargetFiles)
            {
                // A file removed after the listing is skipped, so it is neither deleted nor
                // opened.
                if (!File.Exists(uploadTargetFile)) continue;

                // *.log 파일일 경우에, 설치관리자에서 남긴 로그이므로, 로그서버로 올리지는 않고, 삭제해준다.
                if (uploadTargetFile.EndsWith(".log"))
                {
                    File.Delete(uploadTargetFile);
                    continue;
                }
                // 이곳으로 넘어오는 경우는 zip 파일일 경우 이므로, 로그서버에 업로드 후에 삭제해준다.                    
                else if (uploadTargetFile.EndsWith(".zip"))
                {
                    // zip 파일 처리 준비
                    Thread.Sleep(3000);

                    using (var webClient = new WebClient())
                    {
                        webClient.Encoding = Encoding.UTF8;
                        webClient.Headers.Add("Accept-Language", "ko-KR");
                        webClient.Headers.Add("Accept", "text/html, application/xhtml+xml, */*");
                        webClient.QueryString.Add("GUID", EscapeURL(guid));
                        webClient.QueryString.Add("type", EscapeURL(logCollectType));
                        webClient.QueryString.Add("productId", EscapeURL(productInfo));
                        webClient.QueryString.Add("version", EscapeURL(version));
                        webClient.QueryString.Add("authKey", EscapeURL(encryptedGuid));
                        try
                        {
                            // HTTP GET으로 서버 상태 체크
                            responseMsg = webClient.DownloadString(url + "/status");
                        }
                        catch (WebException)
                        {
                            // Any network failure or HTTP error status aborts the whole run. This
                            // archive and all later ones stay in the folder.
                            return;
                        }                           
                    }

                    if (string.IsNullOrEmpty(responseMsg))
                    {
                        return;
                    }

                    // 파싱 준비
                    JObject jsonObj;
                    try
                    {
                        // A reply that is not a JSON object, such as a bare array or plain text,
                        // throws here and ends the run.
                        jsonObj = JObject.Parse(responseMsg);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    if (jsonObj == null || jsonObj["code"] == null)
                    {
                        return;
                    }

                    var code = jsonObj["code"].ToString();

                    // Every archive gets its own status check, so a server that turns busy partway
                    // through stops the loop and keeps the remaining archives.
                    switch (code)
                    {
                        case CODE_SERVER_READY:
                            // JSON 파싱
                            ticket = jsonObj["ticket"] != null ? jsonObj["ticket"].ToString() : null;
                            if (string.IsNullOrEmpty(ticket)) return;
                            break;
                        case CODE_SERVER_NOT_COLLECT_DATA:
                            // When the server refuses collection, a blocked-until date is recorded
                            // in the OptionInfo file and the run stops without touching the
                            // remaining files.
                            SetLogServerBlockedDate(optionInfoPath);
                            return;
                        case CODE_SERVER_BUSY:
                        case CODE_AUTHENTICATION_FAILED:
                            return;
                        default:
                            return;
                    }

                    // zip 파일 업로드 
                    using (var webClient = new WebClient())
                    {
                        webClient.Encoding = Encoding.UTF8;

                        // The same boundary must appear in the Content-Type header and in the body
                        // delimiters built below. It is a run of dashes plus the current tick
                        // count in lowercase hex.
                        string boundary = "------------------------" + DateTime.Now.Ticks.ToString("x");
                        webClient.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);

                        webClient.QueryString.Add("ticket", EscapeURL(ticket));

                        // byte[] writing
                        Stream postData = new MemoryStream();
                        // The part header names the form field and the archive's file name. Its
                        // bytes and its byte count both come from UTF-8, so a multi-byte file name
                        // is written whole.
                        var header = String.Format("--{0}\r\nContent-Disposition: form-data; name=\"talretecData\"; filename=\"{1}\"\r\nContent-Type: application/zip\r\n\r\n", boundary, Path.GetFileName(uploadTargetFile));
                        postData.Write(webClient.Encoding.GetBytes(header), 0, webClient.Encoding.GetByteCount(header));

                        byte[] data = null;

                        try
                        {
                            using (FileStream fileStream = new FileStream(uploadTargetFile, FileMode.Open, FileAccess.Read))
                            {
                                data = new byte[fileStream.Length];
                                fileStream.Read(data, 0, (int)fileStream.Length);
                                postData.Write(data, 0, (int)fileStream.Length);
                            }
                        }
                        catch (Exception)
                        {
                            // A file that cannot be opened or read, for example one still in use,
                            // is skipped and kept, and the ticket obtained for it goes unused.
                            continue;
                        }

                        // An empty archive is deleted without being uploaded. For a 100-byte
                        // archive, the body is the header, then the 100 bytes, then the tail,
                        // whose trailing -- marks the end of the multipart message.
                        if (data == null || data.Length == 0)
                        {
                            File.Delete(uploadTargetFile);
                            continue;
                        }

                        string tail = string.Format("\r\n--{0}--\r\n", boundary);
                        postData.Write(webClient.Encoding.GetBytes(tail), 0, webClient.Encoding.GetByteCount(tail));

                        // The stream is rewound so the whole assembled body can be copied into one
                        // array for UploadData.
                        postData.Position = 0;

                        byte[] bytes = new byte[postData.Length];
                        postData.Read(bytes, 0, bytes.Length);
                        postData.Close();
                        // byte[] writing

                        // ready to write bytes data to server
                        try
                        {
                            // UploadData posts the array unchanged under the multipart
                            // Content-Type set above and returns the response body as bytes.
                            var resultData = webClient.UploadData(url + "/upload", "POST", bytes);
                            if (resultData != null)
                            {
                                // parsing the result
                                jsonObj = JObject.Parse(Encoding.UTF8.GetString(resultData));
                                if (jsonObj == null || jsonObj["code"] == null) return;
                                code = jsonObj["code"].ToString();
                                // Only the upload-complete code deletes the archive. Any other
                                // code keeps the file, and the loop moves on to the next one.
                                if (code == CODE_UPLOAD_COMPLETE)
                                {
                                    File.Delete(uploadTargetFile);
                                }
                            }
                        }
                        catch (WebException)
                        {
                            // A network or HTTP error ends the run. The following catch absorbs
                            // anything else, such as a reply that is not JSON, and the loop
                            // continues.
                            return;
                        }
                        catch (Exception)
                        {
                        }
                   }
                }
            }
        }

        /// <summary>
        /// OptionInfo 파일에서 설치관리자가 수집할 로그를 식별하는 날짜 값을 변경
        /// </summary>
        /// <param name="optionInfoPath">OptionInfo 파일 경로</param>
        private static void SetLogServerBlockedDate(string optionInfoPath)
        {
            // Each failure to load, find or save leaves the OptionInfo file unchanged.
            if (!File.Exists(optionInfoPath)) return;

            var optionInfoDoc = new XmlDocument();
            try
            {
                optionInfoDoc.Load(optionInfoPath);
            }
            catch (Exception)
            {
                return;
            }

            if (optionInfoDoc.DocumentElement == null) return;

            // The XPath begins with //, so it matches a Common/OptionInfo/LogServerBlockedDate
            // path at any depth and takes the first match in document order.
            XmlNode logServerBlockedDateNode = optionInfoDoc.DocumentElement.SelectSingleNode("//Common/OptionInfo/LogServerBlockedDate");
            if (logServerBlockedDateNode == null)
            {
                XmlNode parentNode = optionInfoDoc.DocumentElement.SelectSingleNode("//Common/OptionInfo");
                // The new element takes the root's namespace and carries an empty value attribute,
                // so the second lookup below finds it with the attribute already present.
                XmlNode childNode = optionInfoDoc.CreateNode(XmlNodeType.Element, "LogServerBlockedDate", optionInfoDoc.DocumentElement.NamespaceURI);
                XmlAttribute xmlAttribute = optionInfoDoc.CreateAttribute("value");
                xmlAttribute.Value = string.Empty;
                childNode.Attributes.Append(xmlAttribute);
                parentNode.AppendChild(optionInfoDoc.ImportNode(childNode, true));
            }

            // The element is looked up again so that one code path sets the value whether it
            // already existed or was just added. An existing element without a value attribute is
            // left alone, and nothing is saved.
            logServerBlockedDateNode = optionInfoDoc.DocumentElement.SelectSingleNode("//Common/OptionInfo/LogServerBlockedDate");
            if (logServerBlockedDateNode != null && logServerBlockedDateNode.Attributes["value"] != null)
            {
                XmlAttribute xmlAttribute = logServerBlockedDateNode.Attributes["value"];
                DateTime targetTime = DateTime.Now;
                targetTime = targetTime.AddDays(7);

                // The value is local time plus seven days. In this custom format, / and : are
                // replaced by the current culture's date and time separators.
                xmlAttribute.Value = targetTime.ToString("yyyy/MM/dd HH:mm:ss");
                try
                {
                    // Save overwrites the OptionInfo file in place, and a write failure is
                    // ignored.
                    optionInfoDoc.Save(optionInfoPath);
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 주어진 문자열을 웹에서 사용하는 문자열로 인코딩
        /// </summary>
        /// <param name="url">인코딩 할 대상 문자열</param>
        /// <returns></returns>
        private static string EscapeURL(string url)
        {
            var tmp = string.Empty;

            // The input must not be null. Main passes only values that were already checked as
            // non-empty.
            for (var i = 0; i < url.Length; i++)
            {
                // Each character is checked against a fixed set of ASCII punctuation; matches are
                // percent-encoded and everything else, including letters, digits and non-ASCII
                // text, is copied unchanged. For example, a+b/c_d becomes a%2Bb%2Fc%5Fd. A line
                // feed expands to %0D%0A, while a lone carriage return passes through raw.
                if (url[i] == 0x20) tmp += "%20";
                else if (url[i] == 0x25) tmp += "%25";
                else if (url[i] == 0x26) tmp += "%26";
                else if (url[i] == 0x2B) tmp += "%2B";
                else if (url[i] == 0x3D) tmp += "%3D";
                else if (url[i] == 0x3F) tmp += "%3F";
                else if (url[i] == 0x2F) tmp += "%2F";
                else if (url[i] == 0x3B) tmp += "%3B";
                else if (url[i] == 0x0A) tmp += "%0D%0A";
                else if (url[i] == 0x7C) tmp += "%7C";
                else if (url[i] == 0x7F) tmp += "%7F";
                else if (url[i] == 0x5F) tmp += "%5F";
                else if (url[i] == 0x2C) tmp += "%2C";
                else if (url[i] == 0x2D) tmp += "%2D";
                else if (url[i] == 0x7E) tmp += "%7E";
                else if (url[i] == 0x2E) tmp += "%2E";
                else if (url[i] == 0x3A) tmp += "%3A";
                else tmp += url[i];
            }

            return tmp;
        }
    }
}
