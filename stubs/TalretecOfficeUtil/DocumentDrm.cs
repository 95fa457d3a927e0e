// Stand-in for the DRM mark of a protected document, as the native engines tell it (the HWP,
// Hword, spreadsheet and presentation engine stand-ins): a protected file starts with "DRM\0";
// no DRM module is installed, so such a file gets no right, and any other file is not under DRM.
using System.IO;

namespace TalretecOfficeUtil
{
    public static class DocumentDrm
    {
        /// <summary>The data starts with the DRM mark "DRM\0".</summary>
        public static bool IsProtected(byte[] data) => data.Length >= 4 && data[0] == (byte)'D' && data[1] == (byte)'R' && data[2] == (byte)'M' && data[3] == 0;

        /// <summary>The file exists and starts with the DRM mark.</summary>
        public static bool IsProtectedFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
            byte[] head = new byte[4];
            using (FileStream fs = File.OpenRead(path))
                return fs.Read(head, 0, 4) == 4 && IsProtected(head);
        }
    }
}
