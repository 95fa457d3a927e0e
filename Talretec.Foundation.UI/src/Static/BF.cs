/*
 * Loads a native library once it passes a sequence of checks, and records the result in LS as
 * NO_USE, SUCCESS or FAIL. First, an XML option file under the user's application data folder can
 * turn loading off. Next, if the module is already loaded, the method stops with success.
 * Otherwise it builds the library path from the executing assembly's directory and a suffix chosen
 * by process bitness, checks the file's SHA-256 against a constant for that bitness, and calls
 * LoadLibraryW. Every path piece, XML node name and attribute name comes from D, which decrypts
 * Base64 text.
 */
using Talretec.Controls.Native;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Talretec.Static
{
    public class BF
    {
        public const int NO_USE = 0;
        public const int SUCCESS = 1;
        public const int FAIL = -1;

        #region 라이브러리 파일 검증용 상수
        /* 
         * libBF.dll의 SHA-256 Hash 값
         * libBF.dll 파일 변경 시 Hash 값 재확인 및 수정 필요
         * 
         * 최종 수정 대상 :libBF.dll (5.1.2017 / 2.1.0.0)
         */

        private const string _BF_VALUE = "034BD5006089C71669B3033322BFC4DEF8FE2639223DB4896C2AAE2242C62337";
        private const string _BFAMD_VALUE = "cf1e6ed6e6df8b9f058f792c5b1b82a4c0895f3373799ffce7d378e2c55da5ef";
        #endregion

        /// <summary>
        /// Starts at FAIL (-1) until L runs; every exit from L overwrites it, and LS exposes it
        /// read-only.
        /// </summary>
        private static int loadState = -1;

        public static int LS
        {
            get { return loadState; }
            private set { loadState = value; }
        }

        /// <summary>
        /// Each exit writes its own numbered trace code (0 through 9), so the log shows which step
        /// decided the result. Because the already-loaded check comes before hashing, a module that
        /// is already in the process is reported as SUCCESS without the file being verified again.
        /// </summary>
        public static int L(string versionName)
        {
            /* 보안 솔루션으로 로드를 차단할 수 있게 옵션 제공 */
            if (!CheckOption(versionName))
            {
                Trace.WriteLine("BF L Result : 0");

                LS = NO_USE;
                return LS;
            }
            /* 라이브러리가 로드되어 있는 경우 종료 */
            if (GetModule() != IntPtr.Zero)
            {
                Trace.WriteLine("BF L Result : 1");

                LS = SUCCESS;
                return LS;
            }
            /* 라이브러리 파일 경로 읽기 실패 시 종료 */
            string path = string.Empty;
            GetModulePath(ref path);
            if (string.IsNullOrEmpty(path))
            {
                Trace.WriteLine("BF L Result : 2");

                LS = FAIL;
                return LS;
            }
            /* 라이브러리 파일 미존재 시 종료 (.dll) */
            if (!File.Exists(path))
            {
                Trace.WriteLine("BF L Result : 3");

                LS = FAIL;
                return LS;
            }
            /* 라이브러리 파일 Hash 값 계산 */
            FileStream fs = null;
            SHA256 sha = null;

            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                if (fs == null)
                {
                    Trace.WriteLine("BF L Result : 4");

                    LS = FAIL;
                    return LS;
                }
                sha = new SHA256Managed();
                // Hashes the whole file; the loop turns each byte into two uppercase hex digits,
                // e.g. 0x0A becomes "0A", for 64 characters in total.
                byte[] hashBytes = sha.ComputeHash(fs);
                string hash = string.Empty;
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    hash += string.Format("{0:X2}", hashBytes[i]);
                }
                if (string.IsNullOrEmpty(hash))
                {
                    Trace.WriteLine("BF L Result : 5");

                    LS = FAIL;
                    return LS;
                }
                // An ignore-case comparison is needed because the 64-bit constant is lowercase
                // while the computed hash is uppercase; Environment.Is64BitProcess picks which
                // constant applies.
                if (string.Compare(hash, Environment.Is64BitProcess ? _BFAMD_VALUE : _BF_VALUE, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    Trace.WriteLine("BF L Result : 6");

                    LS = FAIL;
                    return LS;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("BF L Result : 7 - " + ex.ToString());

                LS = FAIL;
                return LS;
            }
            finally
            {
                // Runs on every way out of the try, including the early returns, so the file
                // handle is closed before LoadLibraryW opens the same path.
                if (sha != null)
                {
                    sha.Clear();
                    sha.Dispose();
                    sha = null;
                }
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            /* 라이브러리 파일 로드 */
            if (NativeMethods.LoadLibraryW(path) == IntPtr.Zero)
            {
                Trace.WriteLine("BF L Result : 8");

                LS = FAIL;
                return LS;
            }

            Trace.WriteLine("BF L Result : 9");

            LS = SUCCESS;
            return LS;
        }

        public static void UL()
        {
        }

        private static IntPtr GetModule()
        {
            string path = string.Empty;
            GetModulePath(ref path);
            if (string.IsNullOrEmpty(path))
            {
                return IntPtr.Zero;
            }
            // Non-zero only when a module with this exact path is already loaded in the process.
            return NativeMethods.GetModuleHandleW(path);
        }

        /// <summary>
        /// Returns false only when the selected attribute parses to exactly 1. A missing file,
        /// element or attribute, or any exception while reading, returns true, so loading goes
        /// ahead by default. That includes a non-numeric value that int.Parse rejects, and values
        /// like "0" or "2".
        /// </summary>
        private static bool CheckOption(string versionName)
        {
            /* libBF.did - 보안 솔루션 대응 옵션 */
            string secure = D("");
            string app = D("");
            string file = D("");

            string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify);
             
             // The path is built in stages: the application data folder fills the first format,
             // that result fills the second, and the third takes the second result together with
             // versionName.
             string org = string.Format(secure, folder);
            string orgVersion = string.Format(app, org);
            string filePath = string.Format(file, orgVersion, versionName);
            if (string.IsNullOrEmpty(filePath))
            {
                return true;
            }
            
            try
            {
                if (!File.Exists(filePath))
                {
                    return true;
                }
                XmlDocument doc = new XmlDocument();
                doc.Load(filePath);

                string node = D("");
                string subNode = D("");
                string subSubNode = D("");
                string value = D("");

                var docNode = doc.DocumentElement;
                if (docNode == null) return true;

                var node1 = docNode.SelectSingleNode(node);
                if (node1 == null) return true;

                var subNode1 = node1.SelectSingleNode(subNode);
                if (subNode1 == null) return true;

                var subSubNode1 = subNode1.SelectSingleNode(subSubNode);
                if (subSubNode1 == null) return true;

                if (subSubNode1.Attributes[value] == null) return true;

                if (int.Parse(subSubNode1.Attributes[value].Value) == 1)
                {
                    return false;
                }
            }
            catch (Exception)
            {
            }

            return true;
        }

        private static void GetModulePath(ref string path)
        {
            // Uses the directory of this assembly, and falls back to the AppDomain base directory
            // when Location yields no directory.
            var dirPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (string.IsNullOrEmpty(dirPath))
            {
                dirPath = System.AppDomain.CurrentDomain.BaseDirectory;
            }

            string x86 = D("");
            string x64 = D("");

            // The path is joined by plain concatenation, so any separator has to come from the
            // decrypted suffix.
            dirPath += Environment.Is64BitProcess ? x64 : x86;
            path = dirPath;
        }

        /// <summary>
        /// Base64-decodes t, then decrypts it with Rijndael using a 128-bit block (AES-256, CBC,
        /// PKCS7 padding) and returns the plaintext read as UTF-8. The key string's UTF-8 encoding
        /// must be exactly 32 bytes to fit the 256-bit key size.
        /// </summary>
        private static string D(string t)
        {
            string key = "PLACEHOLDER_KEY_0123456789ABCDEF";

            byte[] retArr = null;
            using (RijndaelManaged rm = new RijndaelManaged())
            {
                rm.KeySize = 256;
                rm.BlockSize = 128;
                rm.Mode = CipherMode.CBC;
                rm.Padding = PaddingMode.PKCS7;                
                rm.Key = Encoding.UTF8.GetBytes(key);
                rm.IV = new byte[16];

                ICryptoTransform decryptor = rm.CreateDecryptor();

                using (var ms = new MemoryStream())
                {
                    // Disposing the CryptoStream flushes the final padded block into ms, which is
                    // why ToArray is read only after this using block closes.
                    using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write))
                    {
                        var txtBytes = Convert.FromBase64String(t);
                        cs.Write(txtBytes, 0, txtBytes.Length);
                    }
                    retArr = ms.ToArray();
                }
            }
            if (retArr == null) return null;

            return Encoding.UTF8.GetString(retArr);
        }
    }
}
