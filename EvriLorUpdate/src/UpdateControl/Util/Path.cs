using System.IO;

namespace EvriLor.Update.UpdateControl.Util
{
    /// <summary>
    /// Path helpers of the updater; the download temp folder holds the catalogs, downloads, the
    /// rollback copies and Update.log.
    /// </summary>
    internal class Path
    {
        public static string GetDownloadTempPath()
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TalretecUpdate");
        }

        public static void AddBackslash(ref string path)
        {
            path = AddBackslash(path);
        }

        public static string AddBackslash(string path)
        {
            if (path.Length == 0 || path[path.Length - 1] != '\\')
                return path + "\\";
            return path;
        }

        public static string RemoveBackslash(string path)
        {
            return path.TrimEnd('\\');
        }

        public static void AddSlash(ref string url)
        {
            if (url.Length == 0 || url[url.Length - 1] != '/')
                url += "/";
        }

        public static void MakeDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// True when path lies in folder (or is folder itself); case does not matter.
        /// </summary>
        public static bool IsIncludedPath(string folder, string path)
        {
            if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(path))
                return false;
            string root = AddBackslash(folder).ToLowerInvariant();
            return AddBackslash(path).ToLowerInvariant().StartsWith(root);
        }

        public static void UncheckReadonly(string path)
        {
            UncheckReadonly(path, false);
        }

        /// <summary>
        /// Clears the read-only flag of a file, or of a folder and, when recursive, all it holds.
        /// </summary>
        public static void UncheckReadonly(string path, bool recursive)
        {
            if (File.Exists(path))
            {
                File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                return;
            }
            if (!Directory.Exists(path))
                return;
            DirectoryInfo dir = new DirectoryInfo(path);
            dir.Attributes &= ~FileAttributes.ReadOnly;
            if (!recursive)
                return;
            foreach (FileSystemInfo info in dir.GetFileSystemInfos("*", SearchOption.AllDirectories))
                info.Attributes &= ~FileAttributes.ReadOnly;
        }

        public static void RemoveDirectory(string path, bool recursive)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, recursive);
        }
    }
}
