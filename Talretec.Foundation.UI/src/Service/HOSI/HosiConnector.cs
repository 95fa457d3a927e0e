/*
 * A singleton client for the Hosi server. Initialize sets the identity fields and, optionally, the
 * server address. HosiRequest posts an object as JSON and returns the response text, or an empty
 * string on any failure. GetHosiInfo is the main path. It posts a custom_uri to the info endpoint
 * and parses the envelope. It refreshes HosiCertification if the versions differ and RSA-decrypts
 * esi with the private key to get a Base64 AES key. It then AES-decrypts ed into a
 * HosiInfoResponse. GetHosiMessageResponse reports a URL and status code to the message endpoint
 * and parses the reply. The synchronous entry points block on the asynchronous request.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace Talretec.Service.HOSI
{ 
    /// <summary>
    /// Hosi 서버 연결
    /// </summary>
    public class HosiConnector
    {
        private static HosiConnector instance;
        /// <summary>
        /// Created on first access with a null check and no lock. The private constructor keeps
        /// this the only way to obtain an instance.
        /// </summary>
        public static HosiConnector Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HosiConnector();
                }
                return instance;
            }
        }
        #region 멤버변수
        /// <summary>
        /// 연결할 Hosi 서버 IP
        /// </summary>
        public string HosiServerIP = "https://hosi.example";
        /// <summary>
        /// Each endpoint path is appended to HosiServerIP by plain string concatenation, so the
        /// server address must not end with a slash.
        /// </summary>
        public string HosiCertificationURI = "/v1/certification";
        public string HosiInfoURI = "/v1/info";
        public string HosiMessageURI = "/v1/message";
        /// <summary>
        /// 클라이언트 이름
        /// </summary>
        public string AppName = "DocumentSuite";
        /// <summary>
        /// 클라이언트 코드
        /// </summary>
        public string ClientCode = "YOUR_CLIENT_CODE";
        /// <summary>
        /// 클라이언트 버전
        /// </summary>
        public string ClientVersion = "0,0,0,0";
        /// <summary>
        /// 언어코드
        /// </summary>
        public string LanguageCode = "ko-KR"; 
        #endregion

        private HosiConnector()
        { }

        /// <summary>
        /// 클라이언트 정보 등록
        /// </summary>
        /// <param name="appName">어플리케이션 이름</param>
        /// <param name="clientVersion">버전</param>
        /// <param name="languageCode">언어코드</param>
        /// <param name="url">Hosi서버 주소</param>
        public void Initialize(string appName, string clientVersion, string languageCode, string url)
        {
            // The three identity values are always overwritten. An empty url keeps the current
            // server address.
            this.AppName = appName;
            this.ClientVersion = clientVersion;
            this.LanguageCode = languageCode;
            if (!string.IsNullOrEmpty(url))
            {
                HosiServerIP = url;
            }
        }

        /// <summary>
        /// user_agent 문자열
        /// </summary>
        /// <returns></returns>
        public string GetUserAgent()
        {
            // Example: with the default fields this yields "DocumentSuite / 0,0,0,0 (<OS version
            // text>; ko-KR)". HosiUtils sends it as the User-Agent of every action request.
            return string.Format(@"{0} / {1} ({2}; {3})", this.AppName, this.ClientVersion, Environment.OSVersion, this.LanguageCode);
        }

        /// <summary>
        /// Hosi 인증서 가져오기
        /// 비동기 함수로 호출 시 GetAwaiter() 함수로 비동기가 끝날때까지 대기시키기 바람(서브루틴에서는 Wait() 사용)
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetHosiCertification()
        {
            // Returns the raw response text, which is empty on failure. HosiCertification stores
            // and decodes it as the encoded private key.
            return await HosiRequest(new HosiCertificationMessage(ClientCode, ClientVersion, LanguageCode), HosiCertificationURI);
        }

        /// <summary>
        /// 파일에 Hosi 적용여부 확인
        /// </summary>
        /// <param name="uri">파일 경로</param>
        /// <returns>Hosi 응답메시지</returns>
        public HosiInfoResponse GetHosiInfo(string uri)
        {
            // Returns null without contacting the server when any identity field or the uri is
            // empty.
            if (string.IsNullOrEmpty(ClientCode)
                || string.IsNullOrEmpty(ClientVersion)
                || string.IsNullOrEmpty(LanguageCode)
                || string.IsNullOrEmpty(uri))
            {
                return null;
            }
            // Blocks the calling thread until the request completes.
            var strResult = HosiRequest(new HosiInfo(ClientCode, ClientVersion, LanguageCode, uri), HosiInfoURI).GetAwaiter().GetResult();
            if (string.IsNullOrEmpty(strResult))
            {
                return null;
            }

            var jsonResult = JsonConvert.DeserializeObject<HosiResultResponse>(strResult);
            // The envelope's result field must be present; otherwise the call is treated as
            // failed.
            if ((jsonResult == null) || (jsonResult.result == null))
            {
                return null;
            }

            // A mismatch also occurs on first use, when no certificate file has been loaded and
            // Version is null. The refresh must finish before PrivateKey is read.
            if (jsonResult.certification_version != HosiCertification.Instance.Version)
            {
                HosiCertification.Instance.UpdateCertification(jsonResult.certification_version);
            }

            // Without esi there is no AES key to recover, so null is returned even after a
            // certificate refresh.
            if (string.IsNullOrEmpty(jsonResult.esi))
            {
                return null;
            }

            // RSADecrypt returns the decrypted bytes as Base64 text. AESDecrypt decodes that text
            // back into the AES key bytes.
            var aseKey = RSADecrypt(HosiCertification.Instance.PrivateKey, jsonResult.esi);
            var hosiInfo = JsonConvert.DeserializeObject<HosiInfoResponse>(AESDecrypt(aseKey, jsonResult.ed));
            return hosiInfo;
        }

        /// <summary>
        /// Hosi 서버에 Rest Api 요청
        /// </summary>
        /// <param name="contentClass">Api 요청 메시지</param>
        /// <param name="uri">Rest Api URI</param>
        /// <returns>Json 형태의 응답메시지</returns>
        private async Task<string> HosiRequest(object contentClass, string uri)
        {
            // A null message or an empty path gives an empty string, the same value as a failed
            // request.
            if ((contentClass == null) || string.IsNullOrEmpty(uri))
            {
                return string.Empty;
            }

            string result = string.Empty;
            string body = JsonConvert.SerializeObject(contentClass);
            try
            {
                HttpClient client = new HttpClient();
                client.BaseAddress = new Uri(HosiServerIP + uri);
                // Requests give up after 5 seconds; the resulting exception is swallowed by the
                // catch below.
                client.Timeout = TimeSpan.FromSeconds(5);
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                using (StringContent content = new StringContent(body, System.Text.Encoding.UTF8, "application/json"))
                {
                    // The body is read either way, but it becomes the result only for a 2xx
                    // status. Any other status returns an empty string.
                    using (HttpResponseMessage response = client.PostAsync(HosiServerIP + uri, content).Result)
                    {
                        var jsonResult = await response.Content.ReadAsStringAsync();
                        if (response.IsSuccessStatusCode == true)
                        {
                            result = jsonResult;
                        }
                    }
                }
            }
            catch (Exception )
            {
            }

            return result;
        }

        /// <summary>
        /// HosiServer가 보내준 Json 처리하여 Hosi 전달
        /// </summary>
        /// <param name="url">파일경로</param>
        /// <param name="code">상태코드</param>
        /// <returns></returns>
        public HosiMessageResponse GetHosiMessageResponse(string url, string code)
        {
            // An empty reply deserializes to null, so a failed request ends in a null return.
            var strResult = GetHosiMessage(url, code).GetAwaiter().GetResult();
            var jsonResult = JsonConvert.DeserializeObject<HosiMessageResponse>(strResult);
            if((jsonResult == null) || (jsonResult.result == null))
            {
                return null;
            }
            return jsonResult;
        }

        /// <summary>
        /// Hosi 서버에 상태코드, 파일이름 전송
        /// </summary>
        /// <param name="code">상태코드</param>
        /// <param name="url">파일이름</param>
        /// <returns>서버에서 보낸 데이터</returns>
        public async Task<string> GetHosiMessage(string url, string code)
        {
            // header, cookie and body are always sent as empty strings.
            return await HosiRequest(new HosiMessage(this.ClientCode, this.ClientVersion, this.LanguageCode, url, code, "", "", ""), HosiMessageURI);
        }

        /// <summary>
        /// RSA 복호화
        /// </summary>
        /// <param name="priKey"></param>
        /// <param name="getValue"></param>
        /// <returns></returns>
        private string RSADecrypt(string priKey, string getValue)
        {
            // The esi value is URL-decoded, then Base64-decoded into ciphertext.
            var encrypted = Convert.FromBase64String(System.Web.HttpUtility.UrlDecode(getValue));
            var key = FromPrivatePem(priKey);
            return DecryptData(key.Private, encrypted);
        }

        private AsymmetricCipherKeyPair FromPrivatePem(string pem)
        {
            using (var textReader = new StringReader(pem))
            {
                // The PEM must hold a full key pair. The cast throws if PemReader returns any
                // other object type.
                return (AsymmetricCipherKeyPair)new PemReader(textReader).ReadObject();
            }
        }

        private string DecryptData(ICipherParameters keyParam, byte[] encrypted)
        {
            // RSA with OAEP padding using SHA-256 and MGF1. Passing false to Init selects
            // decryption.
            var engine = CipherUtilities.GetCipher("RSA/NONE/OAEPWITHSHA256ANDMGF1PADDING");
            engine.Init(false, keyParam);
            return Convert.ToBase64String(engine.DoFinal(encrypted));
        }

        /// <summary>
        /// AES 복호
        /// </summary>
        /// <param name="key"></param>
        /// <param name="getValue"></param>
        /// <returns></returns>
        private string AESDecrypt(string key, string getValue)
        {
            var encrypted = Convert.FromBase64String(System.Web.HttpUtility.UrlDecode(getValue));

            // The key length chooses the AES variant: 16, 24 or 32 bytes.
            var aesKey = new KeyParameter(Convert.FromBase64String(key));
            // ECB mode uses no IV. DoFinal removes the PKCS7 padding.
            var cipher = CipherUtilities.GetCipher("AES/ECB/PKCS7PADDING");
            cipher.Init(false, aesKey);
            var result = cipher.DoFinal(encrypted);

            return Encoding.UTF8.GetString(result);
        } 
    }
}
