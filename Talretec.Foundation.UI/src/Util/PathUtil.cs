namespace Talretec.Util
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// File and folder helpers on paths.
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// True when the file exists.
        /// </summary>
        public static bool ExistsFile(string path)
        {
            return string.IsNullOrEmpty(path) == false && File.Exists(path);
        }

        /// <summary>
        /// Size in bytes of a file, or of every file below a folder; 0 when the path does not exist.
        /// </summary>
        public static long GetCapacity(string path)
        {
            if (File.Exists(path))
            {
                return new FileInfo(path).Length;
            }

            if (Directory.Exists(path) == false)
            {
                return 0;
            }

            long size = 0;
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                size += new FileInfo(file).Length;
            }

            return size;
        }

        /// <summary>
        /// Deletes everything inside a folder and keeps the folder itself.
        /// </summary>
        public static void Clear(string folderPath)
        {
            if (Directory.Exists(folderPath) == false)
            {
                return;
            }

            foreach (string file in Directory.GetFiles(folderPath))
            {
                Remove(file);
            }

            foreach (string dir in Directory.GetDirectories(folderPath))
            {
                Remove(dir);
            }
        }

        /// <summary>
        /// Deletes a file, or a folder with its content. A path in use is left as it is.
        /// </summary>
        public static void Remove(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
                else if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// Names (not paths) of the folders directly under a folder; empty when it does not exist.
        /// </summary>
        public static List<string> GetDirectoryNames(string folderPath)
        {
            List<string> names = new List<string>();
            if (Directory.Exists(folderPath))
            {
                foreach (string dir in Directory.GetDirectories(folderPath))
                {
                    names.Add(Path.GetFileName(dir));
                }
            }

            return names;
        }

        /// <summary>
        /// True for an http or https address.
        /// </summary>
        public static bool IsWebPath(string path)
        {
            return string.IsNullOrEmpty(path) == false
                && (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Folder that holds the item of a full path.
        /// </summary>
        public static string ParseFolderName(string fullPath)
        {
            return Path.GetDirectoryName(fullPath);
        }

        /// <summary>
        /// New file path in the temporary folder, named by a new Guid, with the given extension.
        /// </summary>
        public static string GetTempGuidFileName(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "." + extension);
        }
    }
}
