/*
 * A lazily created singleton that holds a certificate version and a decoded private key, persisted
 * in a two-line file under the roaming AppData Vfs folder. Construction loads the file.
 * UpdateCertification fetches a fresh encoded key from HosiConnector synchronously, writes the
 * version and the raw encoded key to the file, and then decodes the key. The file always holds the
 * encoded form, so the key is decoded again on every load. HosiConnector.GetHosiInfo calls
 * UpdateCertification when the server's version differs from Version, then uses PrivateKey for RSA
 * decryption.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Talretec.Service.HOSI
{
    /// <summary>
    /// Hosi 인증 정보
    /// </summary>
    public class HosiCertification
    {
        /// <summary>
        /// Instance creates the object on first access with a plain null check and no lock.
        /// </summary>
        private static HosiCertification instance;
        /// <summary>
        /// The path is the roaming AppData folder followed by \Talretec\User\Vfs\. DoNotVerify
        /// returns the path without checking that it exists; SaveCertification creates the folder.
        /// </summary>
        public string VfsAppDataPath { get { return string.Format("{0}{1}", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), @"\Talretec\User\Vfs\"); } }
        /// <summary>
        /// 인증서 버전 이름
        /// </summary>
        public string Version { get; private set; }
        /// <summary>
        /// 개인키
        /// </summary>
        public string PrivateKey { get; private set; }
        public static HosiCertification Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new HosiCertification();
                }
                return instance;
            }
        }
        public readonly string FileName = "HosiCertification.pem";

        /// <summary>
        /// 기본 생성자
        /// </summary>
        private HosiCertification()
        {
            // If the file is missing or unreadable, Version and PrivateKey stay null. The first
            // server version that differs from null then triggers UpdateCertification.
            ReadCertification();
        }

        /// <summary>
        /// 인증 정보 갱신
        /// </summary>
        /// <param name="newVersion">갱신할 버전</param>
        public void UpdateCertification(string newVersion)
        {
            // Version is assigned before the fetch. If the fetch fails, HosiRequest returns an
            // empty string, which is still saved, and PrivateKey becomes empty.
            Version = newVersion;
            // GetAwaiter().GetResult() blocks the calling thread until the request finishes or
            // hits HosiRequest's 5-second timeout.
            var key = HosiConnector.Instance.GetHosiCertification().GetAwaiter().GetResult();
            SaveCertification(key, newVersion);
            PrivateKey = DecryptPrivateKey(key);
        }

        /// <summary>
        /// 인증서 파일로 저장
        /// </summary>
        /// <param name="key">인증서</param>
        /// <param name="version">버전</param>
        private void SaveCertification(string key, string version)
        {
            try
            {
                string fileFullPath = Path.Combine(VfsAppDataPath, FileName);
                Directory.CreateDirectory(VfsAppDataPath);
                // The false argument overwrites the file. Write errors are swallowed, so the
                // in-memory values are still updated.
                var sw = new StreamWriter(fileFullPath, false);
                sw.WriteLine(version);
                sw.WriteLine(key);
                sw.Flush();
                sw.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 파일로 저장된 인증서 로딩
        /// </summary>
        /// <returns></returns>
        private bool ReadCertification()
        {
            try
            {
                string fileFullPath = Path.Combine(VfsAppDataPath, FileName);
                if (!File.Exists(fileFullPath))
                {
                    return false;
                }

                // The first line is the version and the rest is the encoded key. The newline that
                // WriteLine adds after the key is ignored by the Base64 decoding.
                var sr = File.OpenText(fileFullPath);
                Version = sr.ReadLine();
                var esi = sr.ReadToEnd();
                PrivateKey = DecryptPrivateKey(esi);
                sr.Close();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 소수 여부
        /// </summary>
        /// <param name="num">소수 여부 판단할 정수</param>
        /// <returns>소수인지 아닌지 여부</returns>
        private bool IsPrime(int num)
        {
            // Trial division. Only indices up to the 20th prime (71) are ever tested for key
            // bytes.
            if (num <= 1)
            {
                return false;
            }

            for (int i = 2; i < num; i++)
            {
                if (num % i == 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 개인키 해독
        /// </summary>
        /// <param name="key">해독할 키</param>
        /// <returns>해독된 키</returns>
        private string DecryptPrivateKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            // The stored text is percent-unescaped, then Base64-decoded into raw bytes.
            var getValue = Convert.FromBase64String(Uri.UnescapeDataString(key));

            const int stringKeyCount = 20;
            var listVal = new List<byte>();
            var listKey = new List<byte>();
            var count = 0;

            // The first 20 prime indices (2, 3, 5, …, 71) supply key bytes, and every other index
            // supplies data. Example with 10 bytes: indices 2, 3, 5 and 7 form a 4-byte key, and
            // indices 0, 1, 4, 6, 8 and 9 form 6 data bytes.
            for (int i = 0; i < getValue.Length; i++)
            {
                if ((count < stringKeyCount) && IsPrime(i))
                {
                    listKey.Add(getValue[i]);
                    count++;
                }
                else
                {
                    listVal.Add(getValue[i]);
                }
            }

            // Each data byte is XORed with the key cycled by position, so in the 10-byte example
            // data[4] uses key[0]. The input must be at least three bytes long so the key list is
            // not empty.
            for (int i = 0; i < listVal.Count; i++)
            {
                listVal[i] = (byte)(listVal[i] ^ listKey[i % listKey.Count]);
            }

            // UTF-8 text of the unmasked bytes. If no data bytes remain, the result is an empty
            // string.
            if (0 < listVal.Count)
            {
                return Encoding.UTF8.GetString(listVal.ToArray());
            }

            return string.Empty;
        }
    }
}
