/*
 * Path helpers for files copied under VfsTempPath (the system temp path plus "TalretecVfs\"), laid
 * out as storage\folder\file. They test whether a path lies there, split it into segments and turn
 * it into a slash title. They also recognize storage URLs by a "type=dooray" query, and copy or
 * delete files while swallowing every exception.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;

namespace Talretec.Util
{
    public static class VfsUtils
    {
        /// <summary>
        /// The only member, HOSI_Dooray, is 0. The Is... checks return it as an int, or -1 for no
        /// match, so 0 means a match.
        /// </summary>
        public enum VfsType
        {
            HOSI_Dooray,
        }

        public enum DirectoryStyle
        {
            // 스토리지명 :     "TalretecVfs/스토리지명/파일명"
            StorageName,
            // 스토리지경로:    "TalretecVfs/스토리지명/파일명"중에서 "스토리지명"
            StoragePath,
            // 파일명:          "TalretecVfs/스토리지명/파일명"중에서 "파일명"
            FileName
        }

        // [가상경로]
        public static string VfsTempPath
        {
            // GetTempPath ends with a backslash, so this yields something like
            // "C:\...\Temp\TalretecVfs\".
            get { return string.Format(TempPath, Path.GetTempPath()); }
        }

        // [파일시스템 경로]
        public static readonly string TempPath = "{0}TalretecVfs\\";
        public static readonly string CopyDirectory = "\\temp\\";

        /// <summary>
        /// With storageName "dooray" this gives VfsTempPath + "dooray"; a rooted storageName makes
        /// Path.Combine return it alone.
        /// </summary>
        public static string StoragePath(string storageName)
        {
            return Path.Combine(VfsTempPath, storageName);
        }

        // 가상파일인지 확인 필요시 
        // [임시경로 판단]
        public static bool IsVfsFile(string filePath)
        {
            // An ordinal, case-sensitive substring test, so the temp prefix may appear anywhere in
            // filePath.
            if (!string.IsNullOrEmpty(filePath) && filePath.Contains(VfsTempPath))
            {
                return true;
            }

            return false;
        }

        // ERP URL확인
        public static int IsHosiProtocol(string url)
        {
            if (string.IsNullOrEmpty(url))
                return -1;

            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                return -1;

            Uri vfsUri = new Uri(url);
            if (vfsUri == null)
                return -1;

            NameValueCollection values = HttpUtility.ParseQueryString(vfsUri.Query);
            // Needs exactly one type value equal to lowercase "dooray": "?type=dooray" gives 0,
            // while "?type=Dooray" or "?type=dooray&type=x" (read as "dooray,x") gives -1.
            if (values != null && values.Get("type") != null && values.Get("type").Equals("dooray"))
                return (int)VfsType.HOSI_Dooray;

            return -1;
        }

        // ERP 파일 임시경로 확인
        public static int IsVfsStorage(string path)
        {
            if (string.IsNullOrEmpty(path))
                return -1;

            // Case-sensitive substring check for a "dooray\" folder segment anywhere in path.
            if(path.Contains("dooray\\"))
                return (int)VfsType.HOSI_Dooray;

            return -1;
        }

        /// <summary>
        /// 임시폴더에 파일명으로 찾는 경우: TalretecVfs\{storage}\{path}\{filename.ext}
        /// [전층변경된 파일인 경우는 이미 임시폴더의 폴더명이 변경된 정보가 된다.]
        /// </summary>
        public static string ConvertToStorage(string path)
        {
            return ConvertToFileProperty(path, DirectoryStyle.StorageName);
        }

        public static string ConvertToFileProperty(string path, DirectoryStyle toProperty)
        {
            if (IsVfsFile(path))
            {
                // Segments after the temp prefix are indexed by the enum value (0, 1, 2). For
                // prefix + "dooray\docs\a.txt", StorageName gives "dooray", StoragePath gives
                // "docs" and FileName gives "a.txt". An index past the end gives an empty string.
                string[] properties = path.Substring(VfsTempPath.Length).Split('\\');
                if((int)toProperty < properties.Length)
                    return properties[(int)toProperty];
            }

            return string.Empty;
        }

        public static string ConvertToTitlePath(string path)
        {
            if (IsVfsFile(path))
            {
                // The prefix becomes a single space and backslashes become slashes: prefix +
                // "dooray\a.txt" gives " dooray/a.txt".
                return path.Replace(VfsTempPath, " ").Replace("\\", "/");
            }

            return path;
        }

        public static bool CopyFile(string sourcePath, string targetPath, string fileName)
        {
            try
            {
                string sourceFile = Path.Combine(sourcePath, fileName);
                string destFile = Path.Combine(targetPath, fileName);

                // Creates the target folder if missing and overwrites an existing file of the same
                // name; any failure returns false.
                Directory.CreateDirectory(targetPath);
                File.Copy(sourceFile, destFile, true);

                return true;
            }
            catch (Exception)
            {

            }

            return false;
        }

        public static void DeleteFile(string filePath)
        {
            if(string.IsNullOrEmpty(filePath))
            {
                return;
            }

            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                // The containing directory is removed only when it is left empty; a directory that
                // still holds other files stays (the throw is swallowed).
                string directoryPath = Path.GetDirectoryName(filePath);
                if (Directory.Exists(directoryPath))
                {
                    Directory.Delete(directoryPath, false);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
