// Stand-in for the CabLib cabinet extraction library that the updater calls (CabLib.Extract).
// The stand-in's cabinet is a zip archive, read with DotNetZip; a decryption key is the zip
// password of its entries (a wrong key throws). Callers see folders in entry names with
// backslashes ("TalretecUpdate\bin\a.dll"), as in a cabinet.
using System;
using System.IO;
using System.Linq;
using Ionic.Zip;

namespace CabLib
{
    public class Extract
    {
        public struct kHeaderInfo
        {
            public ushort u16_Files;
        }

        public struct kCabinetFileInfo
        {
            public string s_File;       // file name
            public string s_SubFolder;  // folder inside the cabinet, with a trailing backslash, or ""
            public string s_RelPath;    // s_SubFolder + s_File
            public string s_FullPath;   // where it is written ("MEMORY": s_RelPath)
        }

        // Returns false to leave the file out.
        public delegate bool delBeforeCopyFile(kCabinetFileInfo k_Info);
        // u8_ExtractMem holds the contents when extracting to "MEMORY", otherwise null.
        public delegate void delAfterCopyFile(string s_File, byte[] u8_ExtractMem);

        public event delBeforeCopyFile evBeforeCopyFile;
        public event delAfterCopyFile evAfterCopyFile;

        private string m_key = "";
        private string m_singleFile = null;

        public void SetDecryptionKey(string key)
        {
            m_key = key ?? "";
        }

        // Only the entry with this file name (or relative path) is extracted, until CleanUp.
        public void SetSingleFile(string file)
        {
            m_singleFile = file;
        }

        public void CleanUp()
        {
            m_singleFile = null;
        }

        public bool IsFileCabinet(string cabPath, out kHeaderInfo info)
        {
            info = new kHeaderInfo();
            if (!File.Exists(cabPath) || !ZipFile.IsZipFile(cabPath, false))
                return false;

            using (ZipFile zip = ZipFile.Read(cabPath))
                info.u16_Files = (ushort)zip.Entries.Count(e => !e.IsDirectory);
            return true;
        }

        // target is a folder, or "MEMORY" to hand each file's bytes to evAfterCopyFile.
        public void ExtractFile(string cabPath, string target)
        {
            bool memory = target == "MEMORY";
            using (ZipFile zip = ZipFile.Read(cabPath))
            {
                foreach (ZipEntry entry in zip.Entries.Where(e => !e.IsDirectory))
                {
                    kCabinetFileInfo info = new kCabinetFileInfo();
                    info.s_RelPath = entry.FileName.Replace('/', '\\');
                    info.s_File = info.s_RelPath.Substring(info.s_RelPath.LastIndexOf('\\') + 1);
                    info.s_SubFolder = info.s_RelPath.Substring(0, info.s_RelPath.Length - info.s_File.Length);
                    if (m_singleFile != null && !m_singleFile.Equals(info.s_File, StringComparison.OrdinalIgnoreCase)
                        && !m_singleFile.Equals(info.s_RelPath, StringComparison.OrdinalIgnoreCase))
                        continue;

                    info.s_FullPath = memory ? info.s_RelPath : Path.Combine(target, info.s_RelPath.Replace('\\', Path.DirectorySeparatorChar));
                    if (evBeforeCopyFile != null && !evBeforeCopyFile(info))
                        continue;

                    byte[] data = null;
                    if (memory)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            entry.ExtractWithPassword(ms, m_key);
                            data = ms.ToArray();
                        }
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(info.s_FullPath));
                        using (FileStream fs = File.Create(info.s_FullPath))
                            entry.ExtractWithPassword(fs, m_key);
                    }

                    if (evAfterCopyFile != null)
                        evAfterCopyFile(info.s_FullPath, data);
                }
            }
        }
    }
}
