namespace Talretec.Util
{
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using System.Threading;
    using System.IO;
    using Talretec.Controls;
    using Talretec.Util;
    using Talretec.Controls.Native;
    using Talretec.Controls.Manager;

    public sealed class OSUtil
    {
        #region" ChangeWindowMessageFilter "
        public static bool IsWinVistaFamliy()
        {
            if (Environment.OSVersion.Version.Major > 5)
            {
                return true;
            }
            return false;
        }

        // ChangeWindowMessageFilter API is supported in Windows 7 Or Windows Vista Sp1 or Windows Server 2008
        public static uint AddUACWindowMessageFilter(uint msg)
        {
            if (!IsWinVistaFamliy()) { return msg; }
            // Windows 7, Windows Vista SP1, Windows Server 2008환경 인지 혹시 모르는 에러에 처리하기위해
            uint msgUAC = 0;
            // Vista/Win7에서 해당 메시지가 ChangeWindowMessageFilter에 의해 필터링되지 않게 합니다
            int retValue = 1;

            if (NativeMethods.ChangeWindowMessageFilter(msg, retValue))
            {
                msgUAC = msg;
            }
            else
            {
                msgUAC = msg;
            }
            return msgUAC;
        }
        #endregion

        #region" Talretec.OpenFilesForContractFilter "
        /// <summary>
        /// Writes the argument count as an int, then each argument as an int byte length followed
        /// by its UTF-8 bytes. ReadOpenMemoryMappedFile reads this same layout, so both must change
        /// together. An argument naming an existing file is written as its absolute path, since
        /// the running instance that reads it does not share this process's working directory.
        /// </summary>
        public static void CreateOpenMemoryMappedFile(string appName, string version, string[] args, ref long id)
        {
            args = Array.ConvertAll(args, arg => File.Exists(arg) ? Path.GetFullPath(arg) : arg);
            string userpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string filepath = userpath + "/TALRETEC/User/" + appName + version + id.ToString();
            try
            {
                // Moves past files that already exist by raising id, so the caller's id ends up
                // naming the file actually written. The receiving instance needs that id to read
                // the file.
                while (File.Exists(filepath))
                {
                    id += 1;
                    filepath = userpath + "/TALRETEC/User/" + appName + version + id.ToString();
                }
                // Capacity is exact: 4 for the count plus 4 + byte length per argument. For
                // example, args {"ab", "한"} gives 4 + (4+2) + (4+3) = 17 bytes.
                long capacity = 0;
                capacity += sizeof(int);
                for (int i = 0; i < args.Length; i++)
                {
                    capacity += sizeof(int);
                    var wStr = System.Text.Encoding.UTF8.GetBytes(args[i]);
                    capacity += wStr.Length;
                }

                // FileMode.Create with the exact capacity sizes the file to the payload. An empty
                // args array still gives a 4-byte file that holds only a zero count.
                using (var mmf = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(filepath, System.IO.FileMode.Create, "OpenFromOtherInstance", capacity))
                using (var accessor = mmf.CreateViewAccessor())
                {
                    long offset = 0;
                    accessor.Write(offset, args.Length);
                    offset += sizeof(int);
                    for (int i = 0; i < args.Length; i++)
                    {
                        // 한글 같은 경우 글자마다 바이트수가 다르시 때문에
                        var wStr = System.Text.Encoding.UTF8.GetBytes(args[i]);
                        accessor.Write(offset, wStr.Length);
                        offset += sizeof(int);
                        accessor.WriteArray(offset, wStr, 0, wStr.Length);
                        offset += wStr.Length;
                    }
                };
            }
            catch (Exception)
            {
                // Retries with the next id only when a file already exists for the current id.
                // Any other failure, such as a missing folder, is rethrown.
                if (!File.Exists(filepath))
                {
                    throw;
                }
                id += 1;
                CreateOpenMemoryMappedFile(appName, version, args, ref id);
            }
        }
        /// <summary>
        /// Returns null when no file exists for this id. After a successful read the file is
        /// deleted, so each id can be read only once.
        /// </summary>
        public static string[] ReadOpenMemoryMappedFile(string appName, string version, long id)
        {
            string userpath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string filepath = userpath + "/TALRETEC/User/" + appName + version + id.ToString();
            if (File.Exists(filepath))
            {
                // The accessor and the file mapping must be disposed before File.Delete, because
                // the open mapping keeps the file locked.
                var inFile = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(filepath,
                System.IO.FileMode.Open);
                var accessor = inFile.CreateViewAccessor();
                Int64 indexx = 0;
                int i_size = 0;
                accessor.Read(indexx, out i_size);
                indexx += sizeof(int);
                string[] strs = new string[i_size];
                for (int i = 0; i < i_size; i++)
                {
                    int str_length = 0;
                    accessor.Read(indexx, out str_length);
                    indexx += sizeof(int);
                    byte[] bytetest = new byte[str_length];
                    accessor.ReadArray(indexx, bytetest, 0, str_length);
                    strs[i] = System.Text.Encoding.UTF8.GetString(bytetest);
                    indexx += str_length;
                }
                accessor.Dispose();
                inFile.Dispose();
                File.Delete(filepath);
                return strs;
            }
            return null;
        }
        #endregion
        #region" Util During Runtime "
        /// <summary>
        /// Returns true when another holder already owns the named mutex. The caller gets the mutex
        /// in either case and must keep it alive for as long as the instance runs.
        /// </summary>
        public static bool OpenMutex(string mutexName, ref Mutex mutex)
        {
            bool alreadyRunning = false;
            mutex = new Mutex(false, mutexName);

            try
            {
                // A zero timeout makes this a non-blocking check. If WaitOne succeeds, this
                // process now owns the mutex.
                alreadyRunning = !mutex.WaitOne(TimeSpan.Zero, true);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex means the previous owner exited without releasing it.
                // Ownership passes to this process, so the app is treated as not running.
                alreadyRunning = false;
            }

            return alreadyRunning;
        }
        #endregion
    }
}
