// Stand-in for the HOSI storage server and its storage: an HttpListener on 127.0.0.1 over a local
// folder that stands for the storage. It answers the framework client's calls (Service/HOSI):
// /v1/certification (its private key, in the encoding HosiCertification decodes), /v1/info (the
// document a HOSI link names, as an AES-encrypted protocol whose key is RSA-encrypted for that private
// key, as HosiConnector decrypts it) and /v1/message (the text of a refused step). The protocol's
// steps come back here under /storage: info opens a session (a cookie), lock and unlock keep one
// session's lock on a document, get sends the document, autoput records the auto-upload, put writes
// the uploaded document over the folder's copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using LocalHttpStub;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace HosiServerStub
{
    public sealed class HosiServer : LocalHttpServer
    {
        private const string StorageName = "dooray";
        private const string SessionCookie = "HOSISESSION";

        private readonly AsymmetricCipherKeyPair keys;
        private readonly SecureRandom random = new SecureRandom();
        private readonly Dictionary<string, string> documents = new Dictionary<string, string>();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly Dictionary<string, string> locks = new Dictionary<string, string>();
        private readonly HashSet<string> autoPut = new HashSet<string>();

        /// <summary>Serves at Url, the address to set as the option HosiTestServer.</summary>
        public HosiServer(string storageFolder, int port = 0) : base(port)
        {
            StorageFolder = Path.GetFullPath(storageFolder);
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new RsaKeyGenerationParameters(BigInteger.ValueOf(65537), random, 2048, 80));
            keys = generator.GenerateKeyPair();
            // The client keeps the key it fetched under this version and fetches again on another.
            byte[] modulus = ((RsaKeyParameters)keys.Public).Modulus.ToByteArrayUnsigned();
            using (SHA256 sha = SHA256.Create())
                CertificationVersion = BitConverter.ToString(sha.ComputeHash(modulus), 0, 8).Replace("-", "");
        }

        public string StorageFolder { get; private set; }

        public string CertificationVersion { get; private set; }

        protected override void Serve(HttpListenerContext context)
        {
            string failure = null;
            try
            {
                Handle(context.Request, context.Response);
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            if (failure != null)
            {
                try { Answer(context.Response, 500, failure); }
                catch (Exception) { } // the answer was already sent or the client went away
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string route = request.Url.AbsolutePath.TrimEnd('/');
            if (route.StartsWith("/storage/"))
            {
                Storage(route.Substring("/storage/".Length), request, response);
                return;
            }
            if (request.HttpMethod != "POST")
            {
                Answer(response, 405, "POST only");
                return;
            }

            JObject message = JObject.Parse(Encoding.UTF8.GetString(Content(request)));
            if (route == "/v1/certification")
                Answer(response, 200, EncodedPrivateKey());
            else if (route == "/v1/info")
                Info((string)message["custom_uri"], response);
            else if (route == "/v1/message")
                Answer(response, 200, Message((string)message["url"], (string)message["http_status_code"]).ToString());
            else
                Answer(response, 404, "no such call");
        }

        /// <summary>
        /// The private key as PEM, XOR-masked with 20 random bytes that sit at the first 20 prime
        /// positions, base64 and URI escaped.
        /// </summary>
        private string EncodedPrivateKey()
        {
            StringWriter pem = new StringWriter();
            new PemWriter(pem).WriteObject(keys.Private);
            byte[] value = Encoding.UTF8.GetBytes(pem.ToString());
            byte[] mask = new byte[20];
            random.NextBytes(mask);

            byte[] encoded = new byte[value.Length + mask.Length];
            int masks = 0, values = 0;
            for (int i = 0; i < encoded.Length; i++)
            {
                if (masks < mask.Length && IsPrime(i))
                    encoded[i] = mask[masks++];
                else
                {
                    encoded[i] = (byte)(value[values] ^ mask[values % mask.Length]);
                    values++;
                }
            }
            return Uri.EscapeDataString(Convert.ToBase64String(encoded));
        }

        private static bool IsPrime(int n)
        {
            if (n < 2)
                return false;
            for (int d = 2; d * d <= n; d++)
                if (n % d == 0)
                    return false;
            return true;
        }

        /// <summary>
        /// The document the link's path names in the folder: its storage data and the protocol's
        /// steps, encrypted with a fresh AES key (ed), the key encrypted for the private key (esi).
        /// </summary>
        private void Info(string customUri, HttpListenerResponse response)
        {
            Uri link;
            string relative = Uri.TryCreate(customUri, UriKind.Absolute, out link) ? Uri.UnescapeDataString(link.AbsolutePath).Trim('/') : "";
            string local = Path.GetFullPath(Path.Combine(StorageFolder, relative));
            if (relative.Length == 0 || !local.StartsWith(StorageFolder + Path.DirectorySeparatorChar) || !File.Exists(local))
            {
                Answer(response, 404, "no such document");
                return;
            }

            string id = DocumentId(relative);
            documents[id] = local;
            JObject info = new JObject
            {
                ["protocol"] = new JObject
                {
                    ["info"] = Step("POST", "info", id, false, new JObject { ["cookie"] = SessionCookie }),
                    ["lock"] = Step("POST", "lock", id, true, null),
                    ["get"] = Step("GET", "get", id, true, null),
                    ["autoput"] = Step("POST", "autoput", id, true, null),
                    ["put"] = Step("POST", "put", id, true, null),
                    ["unlock"] = Step("POST", "unlock", id, true, null),
                },
                ["auth_info"] = new JObject
                {
                    ["server"] = Url,
                    ["filename"] = Path.GetFileName(local),
                    ["storage_name"] = StorageName,
                    ["version"] = File.GetLastWriteTimeUtc(local).Ticks.ToString(),
                    ["file_id"] = id,
                    ["readonly"] = (File.GetAttributes(local) & FileAttributes.ReadOnly) != 0 ? "true" : "false",
                    // Each document gets its own folder on the client, which deletes the folder
                    // when it closes the document.
                    ["path"] = id,
                },
            };

            byte[] aesKey = new byte[32];
            random.NextBytes(aesKey);
            IBufferedCipher aes = CipherUtilities.GetCipher("AES/ECB/PKCS7PADDING");
            aes.Init(true, new KeyParameter(aesKey));
            IBufferedCipher rsa = CipherUtilities.GetCipher("RSA/NONE/OAEPWITHSHA256ANDMGF1PADDING");
            rsa.Init(true, keys.Public);

            JObject answer = new JObject
            {
                ["result"] = Result("0", "OK"),
                ["certification_version"] = CertificationVersion,
                ["esi"] = Uri.EscapeDataString(Convert.ToBase64String(rsa.DoFinal(aesKey))),
                ["ed"] = Uri.EscapeDataString(Convert.ToBase64String(aes.DoFinal(Encoding.UTF8.GetBytes(info.ToString())))),
            };
            Answer(response, 200, answer.ToString());
        }

        private static string DocumentId(string relative)
        {
            using (SHA1 sha = SHA1.Create())
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(relative.Replace('\\', '/')))).Replace("-", "").Substring(0, 16).ToLowerInvariant();
        }

        /// <summary>
        /// One protocol step: a request back to /storage. Steps after info carry the session cookie;
        /// info's storage entry asks the client to keep the cookie it sets.
        /// </summary>
        private JObject Step(string method, string name, string id, bool cookie, JObject storage)
        {
            JObject action = new JObject
            {
                ["header"] = new JObject { ["Content-Type"] = name == "put" ? "multipart/form-data" : "application/json" },
                ["method"] = method,
                ["url"] = Url + "/storage/" + name + "/" + id,
                // The step kinds the client knows: a request, a download (blob), an upload.
                ["type"] = method == "GET" ? "blob" : name == "put" ? "fileUpload" : "post",
            };
            if (cookie)
                action["cookie"] = new JObject { [SessionCookie] = "" };
            if (storage != null)
                action["storage"] = storage;
            if (method == "POST" && name != "put")
                action["body"] = "{}";
            return new JObject { ["action"] = new JArray(action), ["interval"] = 0 };
        }

        private static JObject Result(string code, string message)
        {
            return new JObject { ["code"] = code, ["message"] = message, ["message_icon"] = code == "0" ? "info" : "error" };
        }

        /// <summary>What the client shows for a refused step: the reason of its status code.</summary>
        private JObject Message(string url, string statusCode)
        {
            string text;
            switch (statusCode)
            {
                case "Unauthorized": case "401": text = "The storage session has ended; open the document again."; break;
                case "NotFound": case "404": text = "The document is no longer in the storage."; break;
                case "Conflict": case "409": text = "The document is locked by another user."; break;
                default: text = "The storage refused the request (" + statusCode + ")."; break;
            }
            return new JObject
            {
                ["result"] = Result(statusCode, text),
                ["info"] = new JObject { ["info"] = url, ["server"] = Url },
                ["protocol"] = new JObject { ["action"] = new JArray(new JObject { ["type"] = "error" }), ["interval"] = 0 },
            };
        }

        private void Storage(string route, HttpListenerRequest request, HttpListenerResponse response)
        {
            string[] parts = route.Split('/');
            string id = parts.Length == 2 ? parts[1] : "";
            string local;
            if (!documents.TryGetValue(id, out local))
            {
                Answer(response, 404, "no such document");
                return;
            }
            if (request.HttpMethod != (parts[0] == "get" ? "GET" : "POST"))
            {
                Answer(response, 405, "wrong method");
                return;
            }

            if (parts[0] == "info")
            {
                string session = Guid.NewGuid().ToString("N");
                sessions.Add(session);
                response.Headers.Add("Set-Cookie", SessionCookie + "=" + session);
                Answer(response, 200, "{}");
                return;
            }

            string caller = Session(request);
            if (caller == null)
            {
                Answer(response, 401, "no session");
                return;
            }
            string holder;
            locks.TryGetValue(id, out holder);

            switch (parts[0])
            {
                case "lock":
                    if (holder != null && holder != caller)
                    {
                        Answer(response, 409, "locked");
                        return;
                    }
                    locks[id] = caller;
                    break;
                case "unlock":
                    if (holder != null && holder != caller)
                    {
                        Answer(response, 409, "locked");
                        return;
                    }
                    locks.Remove(id);
                    autoPut.Remove(id);
                    break;
                case "get":
                    AnswerFile(response, local);
                    return;
                case "autoput":
                    autoPut.Add(id);
                    break;
                case "put":
                    if (holder != caller)
                    {
                        Answer(response, 409, "not locked by this session");
                        return;
                    }
                    byte[] upload = UploadedFile(Content(request), request.ContentType);
                    if (upload == null)
                    {
                        Answer(response, 400, "no file part");
                        return;
                    }
                    File.WriteAllBytes(local, upload);
                    break;
                default:
                    Answer(response, 404, "no such step");
                    return;
            }
            Answer(response, 200, "{}");
        }

        /// <summary>The session the request's cookie names, if this server opened it.</summary>
        private string Session(HttpListenerRequest request)
        {
            string header = request.Headers["Cookie"] ?? "";
            foreach (string pair in header.Split(';'))
            {
                string[] kv = pair.Trim().Split(new[] { '=' }, 2);
                if (kv.Length == 2 && kv[0] == SessionCookie && sessions.Contains(kv[1]))
                    return kv[1];
            }
            return null;
        }

        private static void Answer(HttpListenerResponse response, int status, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            response.StatusCode = status;
            response.ContentType = text != null && text.StartsWith("{") ? "application/json" : "text/plain";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }
    }
}
