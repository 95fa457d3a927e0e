using System;

namespace HwpAppModule
{
    /// <summary>
    /// Connects a document path to the engine's virtual file system: a local or network path
    /// opens directly, a web path needs a download first.
    /// </summary>
    public class VfsConnecterProxy
    {
        /// <summary>
        /// 1 when the path connects: a local or UNC path of a file that is there, or a web
        /// address; 0 when it cannot (empty, or no such file).
        /// </summary>
        public int ConnectPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return 0;
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return 1;
            return System.IO.File.Exists(path) ? 1 : 0;
        }
    }
}
