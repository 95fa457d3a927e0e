using System.IO;
using Ionic.Zip;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Zip archive helpers of the office apps.
    /// </summary>
    public static class ZipUtil
    {
        /// <summary>
        /// Extracts every entry of the archive into the folder (created when missing), keeping
        /// the archive's folders and overwriting files of the same name.
        /// </summary>
        public static void UnZip(string zipFilePath, string targetDir)
        {
            Directory.CreateDirectory(targetDir);
            using (ZipFile zip = ZipFile.Read(zipFilePath))
            {
                zip.ExtractAll(targetDir, ExtractExistingFileAction.OverwriteSilently);
            }
        }
    }
}
