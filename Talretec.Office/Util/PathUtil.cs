using System;
using System.IO;
using BrineVo;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Path helpers of the office apps: temporary file names and files on the cloud drive.
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// New path in the temporary folder named by a new Guid, with the extension ("png").
        /// </summary>
        public static string GetTempGuidFileName(string extension)
        {
            return global::Talretec.Util.PathUtil.GetTempGuidFileName(extension);
        }

        /// <summary>
        /// True when the file of path (a cloud drive address or a path on the mounted drive)
        /// exists on the drive of netfficeUtil's session.
        /// </summary>
        public static bool NetfficeFileExist(string path, NetfficeUtilProxy netfficeUtil)
        {
            if (string.IsNullOrEmpty(path) || netfficeUtil == null)
            {
                return false;
            }

            string driveLetter = null;
            string drivePath = null;

            string driveUrl = netfficeUtil.GetNetfficeDriveUrl();
            if (!string.IsNullOrEmpty(driveUrl) && path.StartsWith(driveUrl, StringComparison.OrdinalIgnoreCase))
            {
                drivePath = Uri.UnescapeDataString(path.Substring(driveUrl.Length)).Replace('/', '\\');
                string root = netfficeUtil.GetNetfficeDriveRootPath();
                driveLetter = string.IsNullOrEmpty(root) ? string.Empty : Path.GetPathRoot(root).TrimEnd('\\');
            }
            else if (path.Length > 2 && path[1] == ':')
            {
                driveLetter = path.Substring(0, 2);
                drivePath = path.Substring(2);
            }

            if (drivePath == null)
            {
                return false;
            }

            if (!drivePath.StartsWith("\\", StringComparison.Ordinal))
            {
                drivePath = "\\" + drivePath;
            }

            return netfficeUtil.FileExists(driveLetter, drivePath) == 1;
        }
    }
}
