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
        /// 0 when the path can be opened as it is, 1 when it is a web address, -1 when it is empty.
        /// </summary>
        public int ConnectPath(string path)
        {
            if (string.IsNullOrEmpty(path))
                return -1;
            Uri uri;
            if (Uri.TryCreate(path, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                return 1;
            return 0;
        }
    }
}
