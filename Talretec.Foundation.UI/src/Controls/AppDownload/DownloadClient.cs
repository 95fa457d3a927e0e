/*
 * Downloads one HTTP resource into a local file through a temp file named by a hash, with optional
 * overwrite of the target and resume of an interrupted transfer. DownloadFromUrl drives the
 * sequence: PrepareFile chooses the temp path, file mode and resume offset; PrepareDownload opens
 * the request with a matching Range and reads the length; DownloadToFile streams chunks with
 * progress and then moves the temp file onto the target. These steps share the request, response,
 * paths, mode and length through instance fields, so one instance handles one download at a time.
 * ReadFromUrl and RequestContentLength send their own separate requests to the same URL.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using Talretec.Controls.Manager;

namespace Talretec.Controls.AppDownload
{
    public class DownloadClient
    {
        /// <summary>
        /// The flags can be combined. Resume only has an effect when a temp file from an earlier
        /// attempt exists.
        /// </summary>
        [Flags]
        public enum DownloadOption
        {
            None = 0x0,
            OverwriteFile = 0x1,
            Resume = 0x2
        }
        protected HttpWebRequest m_webRequest;
        protected HttpWebResponse m_webResponse;
        /// <summary>
        /// Open sets this when a request fails, and PrepareDownload clears it on a non-2xx status.
        /// </summary>
        protected WebException m_lastException;

        /// <summary>
        /// Holds the byte count expected from the current response and serves as the progress
        /// total.
        /// </summary>
        protected long m_contentLength;
        /// <summary>
        /// Create truncates the temp file, and PrepareFile switches this to Append when resuming.
        /// </summary>
        protected FileMode m_localFileMode = FileMode.Create;

        protected DownloadOption m_downloadOption;
        protected String m_targetUrl;
        protected String m_localFilePath;
        protected String m_localFileTmpPath;

        public DownloadClient( string url)
        {
            this.m_targetUrl = url;
        }

        /// <summary>
        /// Once the field is null, further calls do nothing.
        /// </summary>
        public void Close()
        {
            if (this.m_webResponse != null)
            {
                this.m_webResponse.Close();
                this.m_webResponse = null;
            }
        }

        /// <summary>
        /// Sends a GET with a 10-second timeout and, for a positive rangeStart, asks for bytes from
        /// rangeStart to the end. An HTTP error status still returns its code, because the
        /// WebException's response is kept. Null means no response at all, such as a timeout, and
        /// the exception is then left in LastError.
        /// </summary>
        protected HttpStatusCode? Open(long rangeStart = 0)
        {
            m_lastException = null;
            m_webRequest = (HttpWebRequest)WebRequest.Create(m_targetUrl);
            m_webRequest.Method = "GET";
            m_webRequest.Timeout = 10000;
            m_webRequest.ServicePoint.Expect100Continue = false;
            m_webRequest.ProtocolVersion = HttpVersion.Version11;

            m_webRequest.UserAgent = "DramezaStudio";
            m_webRequest.KeepAlive = true;

            // Only URLs that contain DramezaSpace get the fixed Referer header.
            if (m_targetUrl.Contains("DramezaSpace"))
            {
                m_webRequest.Referer = "https://space.platform.example";
            }
            if (rangeStart > 0)
            {
                m_webRequest.AddRange(rangeStart);
            }

            try
            {
                m_webResponse = (HttpWebResponse)m_webRequest.GetResponse();
            }
            catch (WebException x)
            {
                m_webResponse = (HttpWebResponse)x.Response;
                m_lastException = x;
            }
            if (m_webResponse == null)
            {
                return null;
            }
            return m_webResponse.StatusCode;
        }

        /// <summary>
        /// The temp name is the lowercase hex MD5 of the file name alone: 32 characters, no
        /// extension, in the temp directory. Two targets with the same file name in different
        /// folders therefore share one temp file.
        /// </summary>
        protected static string CreateTmpFilePath(string filePath)
        {
            string tmpDir = Path.GetTempPath();
            string fileName = Path.GetFileName(filePath);
            string tmpFileName = "";

            using (MD5 md5Hash = MD5.Create())
            {
                tmpFileName = BitConverter.ToString(md5Hash.ComputeHash(Encoding.UTF8.GetBytes(fileName)));
                tmpFileName = tmpFileName.ToLower().Replace("-", "");
            }

            return Path.Combine(tmpDir, tmpFileName);
        }

        /// <summary>
        /// Returns -1 before Open has produced a response. It returns 0 when Content-Length is
        /// missing or not a number, because TryParse then outputs 0, and it caches the value it
        /// returns.
        /// </summary>
        public long GetContentLength()
        {
            if (m_webRequest == null || m_webResponse == null)
            {
                return -1;
            }

            string sContentLength = this.m_webResponse.GetResponseHeader("Content-Length");
            long cntLength = 0;
            try
            {
                long.TryParse(sContentLength, out cntLength);
            }
            catch (ArgumentException)
            {
                cntLength = 0;
            }
            m_contentLength = cntLength;
            return cntLength;
        }
        /// <summary>
        /// Uses its own GET request and disposes it after the headers. A non-success status throws
        /// instead of returning, and a missing length comes back as -1, which replaces
        /// m_contentLength.
        /// </summary>
        public long RequestContentLength(long rangeStart = 0)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_targetUrl);
            request.Method = "GET";
            request.Timeout = 30000;


            if (rangeStart > 0)
            {
                request.AddRange(rangeStart);
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            {
                Console.WriteLine("Status: " + response.StatusCode);
                Console.WriteLine("Content-Length: " + response.ContentLength);
                m_contentLength = response.ContentLength;
            }

            return m_contentLength;
        }

        /// <summary>
        /// Reads the whole body as text, decoded as UTF-8 unless another encoding is passed. Error
        /// statuses surface as a WebException from GetResponse, not as a return value.
        /// </summary>
        public HttpStatusCode? ReadFromUrl(out string responseText, Encoding encoding = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_targetUrl);
            request.Method = "GET";
            request.Timeout = 30000;
            request.UserAgent = "LanguagePackSetupTool";

            request.ProtocolVersion = System.Net.HttpVersion.Version11;
            request.ServicePoint.Expect100Continue = false;
            request.KeepAlive = true;

            HttpStatusCode? statusCode = null;
            responseText = "";


            using (var response = (HttpWebResponse)request.GetResponse())
            {
                if (response == null)
                {
                    return null;
                }

                statusCode = response.StatusCode;

                if (encoding == null)
                {
                    encoding = Encoding.UTF8;
                }

                using (var reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    responseText = reader.ReadToEnd();
                }
            }
            return statusCode;
        }
        public Exception LastError { get { return m_lastException; } }

        /// <summary>
        /// Decides where writing starts. An existing target is deleted under OverwriteFile; without
        /// that flag an IOException stops the download. With Resume and a leftover temp file: 1000
        /// bytes against a reported 1000 is moved onto the target, 400 against 1000 appends from
        /// 400, and 1500 against 1000 is deleted and restarted at 0. An unknown length (-1 or 0)
        /// keeps the temp length as the offset.
        /// </summary>
        protected void PrepareFile(out long start)
        {
            start = 0;
            m_localFileTmpPath = CreateTmpFilePath(m_localFilePath);
            m_localFileMode = FileMode.Create;

            if (File.Exists(m_localFilePath))
            {
                if (m_downloadOption.HasFlag(DownloadOption.OverwriteFile))
                {
                    File.Delete(m_localFilePath);
                }
                else
                {
                    throw new IOException("File " + m_localFilePath + " already exist");
                }
            }
            if (File.Exists(m_localFileTmpPath) && m_downloadOption.HasFlag(DownloadOption.Resume))
            {
                long cl = this.RequestContentLength();
                FileInfo fi = new FileInfo(m_localFileTmpPath);
                start = fi.Length;

                if (start == cl && cl>0)
                {
                    // Returning here leaves the target in place, and DownloadFromUrl treats that
                    // as an already finished download.
                    File.Move(m_localFileTmpPath, m_localFilePath);
                    return;
                }
                else if (start > cl && cl>0)
                {
                    File.Delete(m_localFileTmpPath);
                    start = 0;
                }
                m_localFileMode = FileMode.Append;
            }
        }

        protected HttpStatusCode? PrepareDownload(long start, ref long cntWritten)
        {
            var status = this.Open(start);
            // A 200 instead of 206 on a resume means the server ignored the Range and is sending
            // the whole file, so appending would duplicate data. The temp file is therefore
            // deleted and the request reopened from byte 0.
            if (status == HttpStatusCode.OK)
            {
                if (m_downloadOption.HasFlag(DownloadOption.Resume))
                {
                    if (File.Exists(m_localFileTmpPath))
                    {
                        Close();
                        File.Delete(m_localFileTmpPath);
                        m_localFileMode = FileMode.Create;
                        status = this.Open(0);
                    }
                }
            }

            if (status == null)
            {
                { return null; }
            }
            // Any status outside 200–299 ends the download with null.
            if ((int)status.Value / 100 != 2)
            {
                if (m_lastException != null)
                {
                    Exception x = m_lastException;
                    m_lastException = null;
                }
                return null;
            }
            if (m_webRequest == null || m_webResponse == null)
            {
                cntWritten = 0;
                return null;
            }

            // For a 206 response this is the length of the remaining range, not of the whole file.
            this.m_contentLength = this.GetContentLength();

            return status;
        }
        /// <summary>
        /// Streams the open response into the temp file and then replaces the target with it. If
        /// the abort flag is set or a read or write throws, it returns early and leaves the partial
        /// temp file for a later Resume. cntWritten counts only bytes written in this call, not the
        /// resumed offset.
        /// </summary>
        protected void DownloadToFile(AppData data, out long cntWritten)
        {
            FileStream fileWriter = null;
            BinaryWriter writer = null;
           
            try
            {
                fileWriter = new FileStream(m_localFileTmpPath, m_localFileMode, FileAccess.Write);
            }
            catch(Exception e)
            {
                System.Windows.MessageBox.Show("m_localFileTmpPath : " + m_localFileTmpPath + "\n" + e.ToString(), "FileStream Exception", MessageBoxButton.OK);
            }
            if (fileWriter != null)
            {
                try
                {
                    writer = new BinaryWriter(fileWriter);
                }
                catch (Exception e)
                {
                    System.Windows.MessageBox.Show(e.ToString(), "BinaryWriter Exception", MessageBoxButton.OK);
                }
            }
            BinaryReader reader = new BinaryReader(m_webResponse.GetResponseStream(), System.Text.Encoding.Default);

            if (reader != null && writer != null)
            {
                cntWritten = 0;
                byte[] responseBytes;
                while (true)
                {
                    if (data.IsDownloadAbort == true)
                    {
                        Close();
                        if (reader != null)
                        {
                            reader.Close();
                        }
                        if (fileWriter != null)
                        {
                            fileWriter.Close();
                        }
                        return;
                    }

                    try
                    {
                        // The chunk size defaults to 81920 bytes. When there is an adapter, the
                        // first one's Speed in bits per second divided by 100 is used instead, so
                        // 1,000,000,000 gives reads of 10,000,000 bytes.
                        int len = 81920;

                        NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

                        if (adapters.Length >= 1)
                        {
                            NetworkInterface adapter = adapters[0];
                            IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                            IPv4InterfaceStatistics adapterStatistics = adapter.GetIPv4Statistics();

                            long speed = adapter.Speed / 100;
                            if (speed > 0 && speed <= int.MaxValue)
                            {
                                len = (int)speed;
                            }
                        }
                        else
                            len = 81920;                         

                        // ReadBytes returns fewer bytes near the end and an empty array at end of
                        // stream; the empty read is written and reported like any other, then ends
                        // the loop.
                        responseBytes = reader.ReadBytes(len);
                        writer.Write(responseBytes);
                        cntWritten += responseBytes.Length;
                        LauncherManager.ProgressValue(data, cntWritten, m_contentLength, 2);
                    }
                    catch(Exception e)
                    {
                        Close();
                        reader.Close();
                        fileWriter.Close();
                        return;
                    }

                    Thread.Sleep(1);

                    if (responseBytes.Length == 0)
                    {
                        break;
                    }
                }
            }
            else
            {
                cntWritten = 0;
            }
            if (reader != null)
            {
                reader.Close();
            }
            if (fileWriter != null)
            {
                fileWriter.Close();
            }
            string fileDir = Directory.GetParent(m_localFilePath).FullName;
            if (!File.Exists(fileDir))
            {
                Directory.CreateDirectory(fileDir);
            }
            // Any existing target is deleted first because File.Move does not overwrite. The
            // response is closed whether or not the move succeeds.
            try
            {
                if (File.Exists(m_localFilePath))
                {
                    File.Delete(m_localFilePath);
                }
                File.Move(m_localFileTmpPath, m_localFilePath);
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Returns OK, with cntWritten set to the temp length, when PrepareFile already completed
        /// the file. It returns null after a failed or non-2xx request, and otherwise the request's
        /// status, such as 206 on a resume. An abort or a mid-transfer failure is not visible in
        /// the returned status.
        /// </summary>
        public HttpStatusCode? DownloadFromUrl(AppData data, string filePath, out long cntWritten, DownloadOption option = DownloadOption.None)
        {
            m_localFilePath = filePath;

            m_downloadOption = option;
            long start = 0;
            cntWritten = 0;
            PrepareFile(out start);
            if (File.Exists(m_localFilePath))
            {
                cntWritten = start;
                return HttpStatusCode.OK;
            }

            HttpStatusCode? status = PrepareDownload(start, ref cntWritten);
            if (status == null)
            {
                Close();
                return null;
            }

            DownloadToFile(data, out cntWritten);

            return status;
        }
    }
}
