/*
 * Computes one SHA-256 fingerprint over an add-in folder's XML, HTML, JavaScript and DLL files,
 * searched recursively with case-insensitive extension matching. It returns the hash as 64
 * lowercase hex characters, or null when no such file exists.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System;
using System.Collections.Generic;

namespace Talretec.Foundation.UI.Addin
{
    sealed class AddinHashGenerater
    {
        public static string GetHash(string addinPath)
        {
            // JavaScript, Web Page, Plugin Dll만 Hash Code 생성
            IEnumerable<string> files = Directory.EnumerateFiles(addinPath, "*.*", SearchOption.AllDirectories)
                .Where(s => s.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
                         || s.EndsWith(".html", StringComparison.OrdinalIgnoreCase)
                         || s.EndsWith(".js", StringComparison.OrdinalIgnoreCase)
                         || s.EndsWith(".dll", StringComparison.OrdinalIgnoreCase));

            // A folder whose matching files are all empty passes this check and gets the hash of
            // zero bytes.
            if (files == null || files.Count() == 0)
                return null;

            var contentsList = new List<byte[]>();


            // Contents are joined in the order Directory.EnumerateFiles yields them, which is not
            // sorted, so the hash depends on that order. Empty files are skipped and contribute
            // nothing.
            foreach (var file in files)
            {
                byte[] bytes = File.ReadAllBytes(file);

                if (bytes.Length == 0)
                    continue;

                contentsList.Add(bytes);
            }

            int totalLength = 0;
            foreach (var bytes in contentsList)
            {
                totalLength += bytes.Length;
            }

            var contents = new byte[totalLength];

            var offset = 0;
            foreach (var bytes in contentsList)
            {
                Buffer.BlockCopy(bytes, 0, contents, offset, bytes.Length);
                offset += bytes.Length;
            }

            var hashBytes = SHA256.Create().ComputeHash(contents);
            StringBuilder sb = new StringBuilder();

            for (var i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("x2"));
            }

            return sb.ToString();
        }
    }
}
