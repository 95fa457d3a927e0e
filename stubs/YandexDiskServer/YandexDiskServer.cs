// Stand-in for the Yandex.Disk REST service (cloud-api /v1/disk/resources...): an HttpListener on
// 127.0.0.1 over a local folder that stands for the disk. It answers resource metadata and paged
// listings, folder creation, deletion, move, and upload/download links whose targets ("/upload",
// "/download") it serves too. The /v1 calls need an "Authorization: OAuth <token>" header with a token
// that stubs/OAuthProviders issued (IssuedTokens); others get 401.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using LocalHttpStub;
using Newtonsoft.Json.Linq;

namespace YandexDiskServerStub
{
    public sealed class YandexDiskServer : LocalHttpServer
    {
        /// <summary>Serves at Url, the address to store as "Server"; the REST paths go below it.</summary>
        public YandexDiskServer(string diskFolder, int port = 0) : base(port)
        {
            DiskFolder = diskFolder;
        }

        public string DiskFolder { get; private set; }

        public override void Start()
        {
            Directory.CreateDirectory(DiskFolder);
            base.Start();
        }

        protected override void Serve(HttpListenerContext context)
        {
            try
            {
                Handle(context.Request, context.Response);
            }
            catch (Exception e)
            {
                try
                {
                    Answer(context.Response, 500, Error("InternalServerError", e.Message));
                }
                catch (Exception)
                {
                    // the answer was already sent or the client went away
                }
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            string route = request.Url.AbsolutePath.TrimEnd('/');
            string path = DiskPath(request.QueryString["path"]);
            string local = Local(path);

            if (route == "/upload" && (request.HttpMethod == "PUT" || request.HttpMethod == "POST"))
            {
                // A PUT carries the file as it is; WebClient.UploadFile posts it as one multipart/form-data part.
                byte[] body = Content(request);
                File.WriteAllBytes(local, UploadedFile(body, request.ContentType) ?? body);
                Answer(response, 201, null);
                return;
            }
            if (route == "/download" && File.Exists(local))
            {
                AnswerFile(response, local);
                return;
            }

            string authorization = request.Headers["Authorization"] ?? "";
            if (!authorization.StartsWith("OAuth ") || !IssuedTokens.IsIssued(authorization.Substring("OAuth ".Length).Trim()))
            {
                Answer(response, 401, Error("UnauthorizedError", "Unauthorized"));
                return;
            }

            bool exists = File.Exists(local) || Directory.Exists(local);
            string key = request.HttpMethod + " " + route;
            if (key == "GET /v1/disk/resources")
            {
                if (!exists)
                    Answer(response, 404, Error("DiskNotFoundError", "Resource not found."));
                else
                    Answer(response, 200, Resource(path, Int(request.QueryString["limit"], 20), Int(request.QueryString["offset"], 0)));
            }
            else if (key == "PUT /v1/disk/resources")
            {
                if (exists || !Directory.Exists(Path.GetDirectoryName(local)))
                    Answer(response, 409, Error("DiskPathPointsToExistentDirectoryError", "Conflict."));
                else
                {
                    Directory.CreateDirectory(local);
                    Answer(response, 201, Link("/v1/disk/resources", path, "GET"));
                }
            }
            else if (key == "DELETE /v1/disk/resources")
            {
                if (!exists)
                    Answer(response, 404, Error("DiskNotFoundError", "Resource not found."));
                else
                {
                    if (File.Exists(local))
                        File.Delete(local);
                    else
                        Directory.Delete(local, true);
                    Answer(response, 204, null);
                }
            }
            else if (key == "POST /v1/disk/resources/move")
            {
                string from = Local(DiskPath(request.QueryString["from"]));
                if (!File.Exists(from) && !Directory.Exists(from))
                    Answer(response, 404, Error("DiskNotFoundError", "Resource not found."));
                else if (exists)
                    Answer(response, 409, Error("DiskResourceAlreadyExistsError", "Conflict."));
                else
                {
                    if (File.Exists(from))
                        File.Move(from, local);
                    else
                        Directory.Move(from, local);
                    Answer(response, 201, Link("/v1/disk/resources", path, "GET"));
                }
            }
            else if (key == "GET /v1/disk/resources/upload")
            {
                if (exists && request.QueryString["overwrite"] != "true")
                    Answer(response, 409, Error("DiskResourceAlreadyExistsError", "Conflict."));
                else
                    Answer(response, 200, Link("/upload", path, "PUT"));
            }
            else if (key == "GET /v1/disk/resources/download")
            {
                if (!File.Exists(local))
                    Answer(response, 404, Error("DiskNotFoundError", "Resource not found."));
                else
                    Answer(response, 200, Link("/download", path, "GET"));
            }
            else
                Answer(response, 404, Error("NotFoundError", "Not found."));
        }

        // "disk:/a/b", "/a/b/" and "a/b" all name "/a/b".
        private static string DiskPath(string path)
        {
            path = path ?? "";
            if (path.StartsWith("disk:"))
                path = path.Substring("disk:".Length);
            return "/" + path.Trim('/');
        }

        private string Local(string path)
        {
            return Path.Combine(DiskFolder, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        private JObject Resource(string path, int limit, int offset)
        {
            string local = Local(path);
            JObject resource = new JObject();
            resource["name"] = path == "/" ? "disk" : path.Substring(path.LastIndexOf('/') + 1);
            resource["path"] = "disk:" + path;
            resource["modified"] = (File.Exists(local) ? File.GetLastWriteTimeUtc(local) : Directory.GetLastWriteTimeUtc(local)).ToString("yyyy-MM-ddTHH:mm:ss+00:00");
            if (File.Exists(local))
            {
                resource["type"] = "file";
                resource["size"] = new FileInfo(local).Length;
                return resource;
            }
            resource["type"] = "dir";
            string[] entries = Directory.GetFileSystemEntries(local).OrderBy(e => e, StringComparer.Ordinal).ToArray();
            JArray items = new JArray();
            foreach (string entry in entries.Skip(offset).Take(limit))
                items.Add(Resource(path.TrimEnd('/') + "/" + Path.GetFileName(entry), 0, 0));
            if (limit > 0)
                resource["_embedded"] = new JObject { { "items", items }, { "path", "disk:" + path }, { "limit", limit }, { "offset", offset }, { "total", entries.Length } };
            return resource;
        }

        private JObject Link(string route, string path, string method)
        {
            return new JObject { { "href", Url + route + "?path=" + Uri.EscapeDataString(path) }, { "method", method }, { "templated", false } };
        }

        private static JObject Error(string error, string message)
        {
            return new JObject { { "error", error }, { "message", message }, { "description", message } };
        }

        private static int Int(string value, int otherwise)
        {
            int result;
            return int.TryParse(value, out result) ? result : otherwise;
        }

        private static void Answer(HttpListenerResponse response, int status, JObject json)
        {
            response.StatusCode = status;
            if (json != null)
            {
                byte[] body = Encoding.UTF8.GetBytes(json.ToString());
                response.ContentType = "application/json; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.Close();
        }
    }
}
