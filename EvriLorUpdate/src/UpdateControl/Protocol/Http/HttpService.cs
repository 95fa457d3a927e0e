/*
 * Wraps the HTTP GET calls the updater needs: reading a text page, probing a file's size, and
 * downloading files. The resumable path stores a download in numbered part files, merges them and
 * checks the digital signature. Each network call makes up to ten request attempts with a
 * ten-second timeout, swallows the failures, and treats a null response as final failure.
 * DownloadOld and DownloadEx are exception-catching fronts for _Download and _DownloadEx.
 * _DownloadEx calls GetFileDataOfURL to judge a local copy and _DownloadByRange to fetch the
 * missing bytes, and long reads poll Interrupter every thirty chunks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Text;
using EvriLor.Update.UpdateControl.Core;

namespace EvriLor.Update.UpdateControl.Protocol.Http
{
    class HttpService
    {
        /// <summary>
        /// Chunk size for each read: 5 KB. With the abort poll every 30 chunks, a poll happens
        /// about every 150 KB.
        /// </summary>
        const int READ_BUFFER_SIZE = 5 * 1024;
        string m_url = null;
        /// <summary>
        /// One UpdateMain instance shared by all callers through UpdateServer; _DownloadEx uses it
        /// for CheckDigitalSignature before and after downloading.
        /// </summary>
        static EvreRio.UpdateMain updateServer = new EvreRio.UpdateMain();
        public static EvreRio.UpdateMain UpdateServer
        {
            get { return updateServer; }
        }

        /// <summary>
        /// The instance form only remembers a URL for the parameterless ReadPage and DownloadOld
        /// overloads; every other member is static.
        /// </summary>
        public HttpService(string url)
        {
            this.m_url = url;
        }

        public string ReadPage()
        {
            return ReadPage(this.m_url);
        }

        public UpdateServerResult DownloadOld(string localPath)
        {
            return DownloadOld(this.m_url, localPath);
        }

        /// <summary>
        /// Returns the whole body, or an empty string when the URL is not absolute or all ten
        /// attempts fail; UpdateInfoPage treats an empty result as failure.
        /// </summary>
        public static string ReadPage(string url)
        {
            Uri site = null;

            Uri.TryCreate(url, UriKind.Absolute, out site);

            if(site == null)
            {
                return string.Empty;
            }

            WebResponse webResponse = null;
            string result = "";

            // Up to ten attempts. Any exception from creating the request or from GetResponse
            // discards that attempt and tries again at once, and the first response received ends
            // the loop.
            for(int i = 0; i < 10; ++i)
            {
                try
                {
                    HttpWebRequest webRequest = WebRequest.Create(site) as HttpWebRequest;
                    // ServicePoint settings apply to every request to the same host, not just this
                    // one. The 10 s Timeout bounds each attempt, so ten timed-out attempts can
                    // take about 100 s.
                    webRequest.KeepAlive = true;
                    webRequest.ServicePoint.ConnectionLeaseTimeout = 30000;
                    webRequest.ServicePoint.ConnectionLimit = 50;
                    webRequest.Timeout = 10000;
                    webResponse = webRequest.GetResponse();
                }
                catch
                {
                    webResponse = null;
                    continue;
                }
                break;
            }

            if (webResponse != null)
            {
                // The stream is decoded as UTF-8 whatever charset the server declares.
                StreamReader streamReader = new StreamReader(webResponse.GetResponseStream(), Encoding.UTF8);


                if (streamReader != null)
                {
                    // ReadLine strips line terminators and nothing is added back, so a multi-line
                    // body comes back as one line; for example "A\r\nB" reads as "AB".
                    while(!streamReader.EndOfStream)
                    {
                        result += streamReader.ReadLine();
                    }
                    streamReader.Close();
                }
                webResponse.Close();
            }

            return result;
        }

        /// <summary>
        /// Catches any exception from _Download, logs the URL and the message, and reports
        /// Error_Cannot_Download_File.
        /// </summary>
        public static UpdateServerResult DownloadOld(string url, string localPath)
        {
            try
            {
                return _Download(url, localPath);
            }
            catch(Exception e)
            {
                UpdateLog.WriteLog(false, string.Format("Download Fail Message 1 : {0}", url), UpdateServerResult.Error_Cannot_Download_File);
                UpdateLog.WriteLog(false, string.Format("Download Fail Message 2 : {0}", e.Message), UpdateServerResult.Error_Cannot_Download_File);
                UpdateLog.WriteLog(true, "DEBUG: in HttpService.Download(). Exception.", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
            }
        }

        /// <summary>
        /// Returns the string "true" once an attempt gets a response, otherwise "false". length
        /// receives the response ContentLength, which .NET gives as -1 when the server sends no
        /// length.
        /// </summary>
        public static string IsExist(string path, out long length)
        {
            length = 0;

            Uri site = null;
            Uri.TryCreate(path, UriKind.Absolute, out site);

            if (site == null)
            {
                return "false";
            }

            WebResponse webResponse = null;
            for (int i = 0; i < 10; ++i)
            {
                try
                {
                    HttpWebRequest webRequest = WebRequest.Create(site) as HttpWebRequest;
                    webRequest.KeepAlive = true;
                    webRequest.ServicePoint.ConnectionLeaseTimeout = 30000;
                    webRequest.ServicePoint.ConnectionLimit = 50;
                    webRequest.Timeout = 10000;
                    webResponse = webRequest.GetResponse();
                }
                catch
                {
                    webResponse = null;
                    continue;
                }
                break;
            }

            if (webResponse == null)
            {
                return "false";
            }

            if (webResponse != null)
            {
                length = webResponse.ContentLength;
                webResponse.Close();
                webResponse = null;
            }

            return "true";
        }


        /// <summary>
        /// Downloads url into localPath and resumes from the existing file's size. A first request
        /// supplies Content-Length: an equal local file is accepted at once, a shorter one is
        /// continued with a Range request from its length, and a longer one or a missing header
        /// restarts writing at offset zero. Returns OK when the final file length equals the first
        /// response's ContentLength, otherwise Error_UserAbort on abort or
        /// Error_Cannot_Download_File.
        /// </summary>
        private static UpdateServerResult _Download(string url, string localPath)
        {
            // Empty url or path is rejected before the disk is touched. A null argument throws
            // here and is caught by DownloadOld.
            if (url.Length == 0 || localPath.Length == 0)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). url.Length == 0 || localPath.Length == 0", UpdateServerResult.OK);
                return UpdateServerResult.Error_Invalid_Local_Path;
            }

            FileInfo localFile = new FileInfo(localPath);
            // Creates the folder chain if it is missing, so that File.Create and the FileStream
            // below can open the file.
            localFile.Directory.Create();

            UpdateServerResult biReturn = UpdateServerResult.Error_Cannot_Download_File;

            Uri site = null;
            Uri.TryCreate(url, UriKind.Absolute, out site);

            if (site == null)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). site == null", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
            }

            WebResponse webResponse = null;
            for (int i = 0; i < 10; ++i)
            {
                try
                {
                    HttpWebRequest webRequest = WebRequest.Create(site) as HttpWebRequest;
                    webRequest.KeepAlive = true;
                    webRequest.ServicePoint.ConnectionLeaseTimeout = 30000;
                    webRequest.ServicePoint.ConnectionLimit = 50;
                    webRequest.Timeout = 10000;
                    webResponse = webRequest.GetResponse();
                }
                catch
                {
                    webResponse = null;
                    continue;
                }
                break;
            }

            if (webResponse == null)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). webResponse == null", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
            }

            long localSize = 0;

            // Example: the server reports 10000 bytes and the local file has 4000, so localSize is
            // 4000 and the range request asks for bytes from 4000 on. A 12000-byte local file is
            // emptied and fetched again from 0.
            if (localFile.Exists == false)
            {
                FileStream case1_file = File.Create(localPath);
                case1_file.Close();

                localSize = 0;
            }
            else
            {
                //Compare
                int serverSize = 0;
                if (int.TryParse(webResponse.Headers.Get("Content-Length"), out serverSize) == true)
                {
                    if (localFile.Length == serverSize)
                    {
                        // An equal-size local file counts as complete without its content being
                        // compared.
                        webResponse.Close();
                        return UpdateServerResult.OK;
                    }
                    else if (localFile.Length < serverSize)
                    {
                        localSize = localFile.Length;
                    }
                    else
                    {
                        FileStream case2_file = File.Create(localPath);
                        case2_file.Close();

                        localSize = 0;
                    }
                }
                else
                {
                    localSize = 0;
                }
            }
            // This second request carries the data. AddRange(0) for a fresh file asks for the
            // whole body, and the int cast limits resume offsets to the int range.
            HttpWebRequest webRequestEx = WebRequest.Create(site) as HttpWebRequest;
            webRequestEx.AddRange((int)localSize);
            HttpWebResponse webResponseEx = webRequestEx.GetResponse() as HttpWebResponse;

            BinaryReader br = new BinaryReader(webResponseEx.GetResponseStream(), Encoding.UTF8);

            // FileMode.Open rather than Create keeps the bytes already on disk, and seeking to
            // localSize makes new bytes land right after them.
            FileStream fileStream = new FileStream(localPath, FileMode.Open, FileAccess.Write);
            fileStream.Seek(localSize, SeekOrigin.Begin);

            BinaryWriter bw = null;
            if (fileStream != null)
            {
                bw = new BinaryWriter(fileStream);
            }

            if (br != null && bw != null)
            {
                int nSeq = 0;

                while (true)
                {
                    // Interrupter is polled once every 30 chunks, not on every read. On abort the
                    // loop stops and the partial file stays on disk, so a later call resumes from
                    // its length.
                    if (30 <= nSeq)
                    {
                        if(Interrupter.IsAbortedRun_WithEvent())
                        {
                            UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). Interrupter.IsAbortedRun_WithEvent() == true", UpdateServerResult.OK);
                            biReturn = UpdateServerResult.Error_UserAbort;
                            break;
                        }
                        else
                        {
                            nSeq = 0;
                        }
                    }

                    // ReadBytes returns fewer bytes near the end and an empty array at end of
                    // stream; writing the empty array changes nothing, and the length check then
                    // ends the loop.
                    byte[] buffer = br.ReadBytes(READ_BUFFER_SIZE);
                    bw.Write(buffer);
                    nSeq++;

                    if (buffer.Length == 0)
                    {
                        break;
                    }
                }
            }

            // Compares against the length from the first, full-body response, so a resumed file
            // must reach the full size. Otherwise biReturn keeps its initial
            // Error_Cannot_Download_File or the abort result.
            if (fileStream.Length == webResponse.ContentLength)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). fileStream.Length == webResponse.ContentLength", UpdateServerResult.OK);
                biReturn = UpdateServerResult.OK;
            }

            if (br != null)
            {
                br.Close();
                br = null;
            }
            if (bw != null)
            {
                bw.Close();
                bw = null;
            }
            if (fileStream != null)
            {
                fileStream.Close();
                fileStream = null;
            }

            webResponse.Close();
            webResponse = null;

            return biReturn;
        }

        /// <summary>
        /// Signature-checked, resumable download. It wraps _DownloadEx, turns any escaping
        /// exception into a logged Error_Cannot_Download_File, and passes Sign_O and Sign_CN
        /// through to CheckDigitalSignature.
        /// </summary>
        public static UpdateServerResult DownloadEx(string url, string localPath, List<string>Sign_O, List<string>Sign_CN)
        {
            try
            {
                return _DownloadEx(url, localPath, Sign_O, Sign_CN);
            }
            catch (Exception e)
            {
                UpdateLog.WriteLog(false, string.Format("Download Fail Message 1 : {0}", url), UpdateServerResult.Error_Cannot_Download_File);
                UpdateLog.WriteLog(false, string.Format("Download Fail Message 2 : {0}", e.Message), UpdateServerResult.Error_Cannot_Download_File);
                UpdateLog.WriteLog(true, "DEBUG: in HttpService.DownloadEx(). Exception.", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
            }
        }

        /// <summary>
        /// Fetches url from byte offset start into localPath, replacing that file on the first
        /// pass. recvLength gets the bytes in that file and contentsLength the response
        /// ContentLength, which for a range request is the remaining size. Returns OK when the two
        /// match, NO_Complete for a short file, Error_UserAbort on abort, or the connect-phase
        /// error of the last attempt.
        /// </summary>
        private static UpdateServerResult _DownloadByRange(string url, string localPath, int start, out int recvLength, out int contentsLength)
        {
            recvLength = 0;
            contentsLength = 0;
            if (url.Length == 0 || localPath.Length == 0)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). url.Length == 0 || localPath.Length == 0", UpdateServerResult.OK);
                return UpdateServerResult.Error_Invalid_Local_Path;
            }

            FileInfo localFile = new FileInfo(localPath);
            localFile.Directory.Create();

            UpdateServerResult biReturn = UpdateServerResult.Error_Cannot_Download_File;

            Uri site = null;
            Uri.TryCreate(url, UriKind.Absolute, out site);

            if (site == null)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). site == null", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
            }


            WebResponse webResponse = null;
            UpdateServerResult result = UpdateServerResult.OK;
            for (int i = 0; i < 10; ++i)
            {
                try
                {
                    HttpWebRequest webRequest = WebRequest.Create(site) as HttpWebRequest;

                    webRequest.KeepAlive = true;
                    webRequest.ServicePoint.ConnectionLeaseTimeout = 30000;
                    webRequest.ServicePoint.ConnectionLimit = 50;
                    webRequest.Timeout = 10000;

                    // Offset 0 sends no Range header, so the server returns the whole body.
                    if(start > 0)
                    {
                        webRequest.AddRange(start);
                    }
                    webResponse = webRequest.GetResponse();

                    result = UpdateServerResult.OK;
                }
                catch (WebException e)
                {
                    UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). webRequest.GetResponse() WebException " + e.ToString(), UpdateServerResult.OK);
                    webResponse = null;
                    if(e.Status == WebExceptionStatus.ConnectFailure)
                    {
                        result = UpdateServerResult.Error_Cannot_Connect_Network;
                    }
                    else if (e.ToString().Contains("404"))
                    {
                        result = UpdateServerResult.Error_No_Exists_File;
                    }
                    else
                    {
                        result = UpdateServerResult.Error_Cannot_Download_File;
                    }
                    continue;
                }
                catch (Exception e)
                {
                    UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). webRequest.GetResponse() exception " + e.ToString(), UpdateServerResult.OK);
                    webResponse = null;
                    result = UpdateServerResult.Error_Cannot_Download_File;
                    continue;
                }
                break;
            }

            // When every attempt fails, this returns the last attempt's error before the target
            // file is opened.
            if (result != UpdateServerResult.OK)
            {
                return result;
            }

            if (webResponse == null)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). webResponse == null", UpdateServerResult.OK);
                return UpdateServerResult.Error_Cannot_Download_File;
            }

            // Truncated to int. For a range response this is the number of bytes still to come,
            // not the full file size.
            contentsLength = (int)webResponse.ContentLength;

            bool isCanceled = false;

            long length = -1;

            // Up to ten read passes. Pass 0 starts a fresh file; after a read exception the next
            // pass closes the response, requests again from start plus the bytes already written,
            // and appends. Example: start 1500 and a pass that stored 800 bytes before failing
            // lead to a request from 2300.
            for (int ii = 0; ii < 10; ii++)
            {
                if (ii > 0)
                {
                    webResponse.Close();
                    // The retry request has no retry loop of its own, so an exception here leaves
                    // the method and reaches the catch in DownloadEx.
                    HttpWebRequest retryRequest = WebRequest.Create(site) as HttpWebRequest;
                    retryRequest.Timeout = 10000;
                    retryRequest.AddRange(start + (int)length);
                    webResponse = retryRequest.GetResponse();
                }

                // Only the first pass deletes the old file; later passes must keep it so they can
                // append.
                if (ii == 0 && System.IO.File.Exists(localPath))
                {
                    System.IO.File.Delete(localPath);
                }

                FileStream fileStream = new FileStream(localPath, ii == 0 ? FileMode.Create : FileMode.Append, FileAccess.Write);
                BinaryWriter bw = null;
                if (fileStream != null)
                {
                    bw = new BinaryWriter(fileStream);
                }

                isCanceled = false;

                BinaryReader br = new BinaryReader(webResponse.GetResponseStream(), Encoding.UTF8);
                if (br != null && bw != null)
                {
                    // DeltaPhase.m_ReadByteException is a static flag that other code can read. It
                    // is cleared at the start of each pass and set when a read or write throws, so
                    // its value from the last pass stays visible after this method returns.
                    DeltaPhase.m_ReadByteException = false;
                    int nSeq = 0;
                    byte[] buffer = null;
                    while (true)
                    {
                        if (30 <= nSeq)
                        {
                            if (Interrupter.IsAbortedRun_WithEvent())
                            {
                                UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). Interrupter.IsAbortedRun_WithEvent() == true", UpdateServerResult.OK);
                                isCanceled = true;
                                break;
                            }
                            else
                            {
                                nSeq = 0;
                            }
                        }

                        try
                        {
                            buffer = br.ReadBytes(READ_BUFFER_SIZE);
                            bw.Write(buffer);
                        }
                        catch (Exception e)
                        {
                            UpdateLog.WriteLog(true, "DEBUG: ReadBytes Exception Catch", UpdateServerResult.OK);
                            UpdateLog.WriteLog(true, string.Format("DEBUG: Exception: {0}", e.ToString()), UpdateServerResult.OK);

                            DeltaPhase.m_ReadByteException = true;

                            break;
                        }

                        nSeq++;

                        if (buffer.Length == 0)
                        {
                            break;
                        }
                    }

                    // Both hold the whole file size after this pass, which the retry offset and
                    // the final comparison use.
                    recvLength = (int)fileStream.Length;
                    length = fileStream.Length;

                    if (br != null)
                    {
                        br.Close();
                        br = null;
                    }
                    if (bw != null)
                    {
                        bw.Close();
                        bw = null;
                    }
                    if (fileStream != null)
                    {
                        fileStream.Close();
                        fileStream = null;
                    }

                    // A clean end of stream or a user abort leaves the loop; only a read exception
                    // leads to another pass.
                    if (DeltaPhase.m_ReadByteException == false)
                    {
                        break;
                    }
                    else if ( isCanceled)
                    {
                        break;
                    }
                }
                else
                {
                    recvLength = -1;
                    length = -1;
                }
            }

            // Example: contentsLength 300 and a 300-byte file give OK. A 200-byte file after ten
            // failing passes gives NO_Complete and leaves the file for the next call to resume
            // from.
            if (isCanceled)
            {
                result = UpdateServerResult.Error_UserAbort;

                UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). cancel by User", UpdateServerResult.OK);
            }
            else if (recvLength >= 0)
            {
                if (length == contentsLength)
                {
                    UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). fileStream.Length == webResponse.ContentLength", UpdateServerResult.OK);
                    result = UpdateServerResult.OK;
                }
                else
                {
                    UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). fileStream.Length < webResponse.ContentLength (partial download)", UpdateServerResult.OK);
                    result = UpdateServerResult.NO_Complete;
                }
            }
            else
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange() download error", UpdateServerResult.OK);
                result = UpdateServerResult.Error_Cannot_Download_File;
            }

            webResponse.Close();
            webResponse = null;

            return result;
        }

        //파일의 길이와 수정 일자를 받는다.
        private static bool GetFileDataOfURL(string url, out Int32 length, out DateTime last_modified_date)
        {
            // Returns true when a response arrives, its Last-Modified header has the expected
            // shape, and Convert_Date parses it. length is set from ContentLength before the date
            // is checked, so it is filled even when the method returns false.
            last_modified_date = new DateTime();
            length = 0;

            string lastModified = "";

            if (url.Length == 0)
            {
                return false;
            }

            Uri site = null;
            Uri.TryCreate(url, UriKind.Absolute, out site);

            if(site  == null)
            {
                return false;
            }

            WebResponse webResponse = null;
            for (int i = 0; i < 10; ++i)
            {
                try
                {
                    HttpWebRequest webRequest = WebRequest.Create(site) as HttpWebRequest;

                    webRequest.KeepAlive = true;
                    webRequest.ServicePoint.ConnectionLeaseTimeout = 30000;
                    webRequest.ServicePoint.ConnectionLimit = 50;
                    webRequest.Timeout = 10000;

                    webResponse = webRequest.GetResponse();
                }
                catch(Exception e)
                {
                    String output = e.ToString();
                    UpdateLog.WriteLog(true, "DEBUG: in HttpService.GetFileDataOfURL(). WebRequest Create Error : " + output, UpdateServerResult.OK);
                    webResponse = null;
                    continue;
                }
                break;
            }

            if (webResponse == null)
            {
                return false;
            }

            // Cast to Int32; -1 is stored when the server sends no length.
            length = (Int32)webResponse.ContentLength;
            try
            {
                lastModified = webResponse.Headers.Get("Last-Modified");
            }
            catch (Exception e)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService.GetFileDataOfURL(). webRequest Last-Modified Error : " + e.ToString(), UpdateServerResult.OK);
                return false;
            }

            if (lastModified == null || lastModified == string.Empty)
            {
                return false;
            }

	        // The HTTP date form "Wkd, DD Mon YYYY HH:MM:SS GMT" splits into six fields, with day,
	        // month, year and time at indexes 1 to 4. Any other shape is rejected here.
	        String[] Days = lastModified.Split(' ');

            if (Days.Length != 6)
            {
                return false;
            }

	        last_modified_date = Convert_Date(Days[1], Days[2], Days[3], Days[4]);

	        if (last_modified_date == DateTime.MinValue) //잘못 됐으면
	        {
		        return false; //지원 불가로...
	        }

            webResponse.Close();
            webResponse = null;

            return true;
        }
        //Convert_Date(문자열)복사(조) 기능 및 바꿔주기.
        private static DateTime Convert_Date(string day, string month, string year, string time)
        {
            // Builds a DateTime from text fields. It returns DateTime.MinValue, which the caller
            // tests for, when a number fails to parse or the values form no valid date. An
            // unrecognised month name silently becomes January.
            DateTime return_value = new DateTime();
            return_value = DateTime.MinValue;

            int monthNum = 0;
            switch(month)
            {
                case "Jan":
                    monthNum = 1;
                    break;
                case "Feb":
                    monthNum = 2;
                    break;
                case "Mar":
                    monthNum = 3;
                    break;
                case "Apr":
                    monthNum = 4;
                    break;
                case "May":
                    monthNum = 5;
                    break;
                case "Jun":
                    monthNum = 6;
                    break;
                case "Jul":
                    monthNum = 7;
                    break;
                case "Aug":
                    monthNum = 8;
                    break;
                case "Sep":
                    monthNum = 9;
                    break;
                case "Oct":
                    monthNum = 10;
                    break;
                case "Nov":
                    monthNum = 11;
                    break;
                case "Dec":
                    monthNum = 12;
                    break;
                default:
                    monthNum = 1;
                    break;
            }

            try
            {
                // time needs at least three colon-separated parts; fewer throw, and the catch
                // leaves MinValue. After the nine-hour shift below, "12:30:05" becomes 21:30:05 on
                // the same day.
                string[] atime = time.Split(':');
                DateTime dtime = new DateTime(Convert.ToInt32(year), monthNum, Convert.ToInt32(day), Convert.ToInt32(atime[0]), Convert.ToInt32(atime[1]), Convert.ToInt32(atime[2]));
                return_value = dtime.AddHours(9); //RTC 시간으로 변경.
            }
            catch (Exception)
            {
                UpdateLog.WriteLog(true, "DEBUG: in HttpService.GetFileDataOfURL(). return_value Error", UpdateServerResult.OK);
            }
            return return_value;
        }

        /// <summary>
        /// Resumable, signature-checked download into localPath using part files named localPath.0,
        /// localPath.1 and so on. A signed local file that is not older than the server copy and
        /// has the server's size is accepted as it is. Otherwise that file and its parts are
        /// removed and the download starts over at part 0. With no local file, existing parts are
        /// counted and summed and a new part is fetched from that offset. A completed set of parts
        /// is joined into localPath, which must then pass the signature check.
        /// </summary>
        private static UpdateServerResult _DownloadEx(string url, string localPath, List<string>Sign_O, List<string>Sign_CN)
        {
            int nOldPartCount=0 ;
            int nOldPartSize=0 ;
            int nNewPartStart;
            int nReceivedCount=0;
            int nReceivedSize ; 
            int nContentsSize; 
            bool bDownBasedOnSize=false;
            FileInfo localFile ;
            string strDownPath;
            UpdateServerResult result = UpdateServerResult.Error_Cannot_Download_File;

            // check local file
            localFile = new FileInfo(localPath);
            // An existing file with a bad signature is deleted and fetched again from scratch into
            // part 0.
            if (localFile.Exists)
            {
                // check digital signature
                Int32 retValue;

                if (UpdateServer.CheckDigitalSignature(localPath, out retValue, Sign_O, Sign_CN) == false)
                {
                    UpdateLog.WriteLog(true, "DigitalSignature False : " + localPath + ", retValue : " + retValue, UpdateServerResult.OK);
                    File.Delete(localPath);
                    nOldPartCount = 0;
                    nOldPartSize = 0;
                    strDownPath = string.Format("{0}.{1}", localPath, 0);
                }
                else
                {
                    UpdateLog.WriteLog(true, "DigitalSignature True : " + localPath, UpdateServerResult.OK);
                    // FileDown 필요 여부 판단:1)Server최종수정시간이 더 최신인가? 
                    // 이외의 상황인 경우, 표준서버와의 차이를 확인해 달라진 경우에만 다시다운.
                    Int32 serverSize;
                    DateTime serverTime;
                    bool bNeedDown = false;
                    bool bNeedDownDueTime = true;
                    // When the server data can't be read, bNeedDown is false, the time check is
                    // skipped and bNeedDownDueTime stays true, so the file is downloaded again.
                    bNeedDown = GetFileDataOfURL(url, out serverSize, out serverTime);
                    DateTime localTime = new DateTime();

                    try
                    {
                        // Uses CreationTime unless it is a whole day or more later than
                        // LastWriteTime, in which case LastWriteTime is used; a copied file, for
                        // instance, can have a newer creation time than write time.
                        if ((localFile.CreationTime - localFile.LastWriteTime).Days <= 0)
                        {
                            localTime = localFile.CreationTime;
                        }
                        else
                        {
                            localTime = localFile.LastWriteTime;
                        }
                    }
                    catch (Exception e)
                    {
                        UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadEx(). Local_File_Date Create Error : " + e.ToString(), UpdateServerResult.OK);
                    }
                    
                    if (bNeedDown && serverTime != DateTime.MinValue && localTime != DateTime.MinValue)
                    {
                        try
                        {
                            // A server time at or before the local time clears bNeedDownDueTime:
                            // either the day count is negative, or it is zero and the seconds are
                            // not positive. Example: a server copy 3 hours older gives Days 0 and
                            // TotalSeconds -10800, so time does not force a download.
                            int days = 0;
                            TimeSpan nTimeSpan = serverTime - localTime;
                            days = nTimeSpan.Days;
                            if (days == 0)
                            {
                                if (nTimeSpan.TotalSeconds <= 0)
                                {
                                    bNeedDownDueTime = false;
                                }
                            }
                            else if (days < 0)
                            {
                                bNeedDownDueTime = false;
                            }
                        }
                        catch (Exception e)
                        {
                            UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadEx(). Days_Difference Error : " + e.ToString(), UpdateServerResult.OK);
                        }
                    }
                    // Both conditions must hold: even a current timestamp leads to a fresh
                    // download when serverSize differs from the local length.
                    if (bNeedDownDueTime == false && serverSize == localFile.Length)
                    {
                        UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadEx(). Local File is Latest File", UpdateServerResult.OK);
                        return UpdateServerResult.OK;
                    }
                    else
                    {
                        UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadEx(). Local File is Not Latest File", UpdateServerResult.OK);
                        
                        try
                        {
                            File.Delete(localPath); //락카 파일 삭제
                            // Deletes localPath.0, localPath.1 and onward up to the first missing
                            // index; a gap stops the scan, so any parts after it stay on disk.
                            for (int nPartCount = 0;; ++nPartCount)
                            {
                                // 기존 다운로드된 조각 파일이 있는지 확인 한다.
                                strDownPath = string.Format("{0}.{1}", localPath, nPartCount);
                                FileInfo nDownFile = new FileInfo(strDownPath);
                                if (!nDownFile.Exists)
                                {
                                    //마지막 파일을 찾았다면...
                                    break;
                                }

                                File.Delete(strDownPath);
                            }
                        }
                        catch
                        {
                            return UpdateServerResult.Error_Cannot_Download_File;
                        }

                        nOldPartCount = 0; // 파일 갯수 초기화
                        nOldPartSize = 0; // 이전 받은 파일 크기 초기화
                        strDownPath = string.Format("{0}.{1}", localPath, 0); // 파일이 없으니 새로 받아와라
                    }
                }
            }
            else
            {
                nOldPartCount = 0; // 파일 갯수 초기화
                nOldPartSize = 0; // 이전 받은 파일 크기 초기화
                // Counts consecutive parts from index 0 and sums their sizes; the loop leaves
                // strDownPath at the first missing index, which becomes the new part. Example:
                // parts .0 of 1000 bytes and .1 of 500 bytes give nOldPartCount 2, nOldPartSize
                // 1500, and a new part .2 requested from offset 1500.
                for (int nPartCount = 0;; ++nPartCount)
                {
                    // 기존 다운로드된 조각 파일이 있는지 확인 한다.
                    strDownPath = string.Format("{0}.{1}", localPath, nPartCount);
                    FileInfo nDownFile = new FileInfo(strDownPath);
                    if (!nDownFile.Exists)
                    {
                        break; // 마지막 파일을 찾았다면 loop 종료
                    }
                    ++nOldPartCount;
                    nOldPartSize += (int)nDownFile.Length;
                }
            }

            nNewPartStart = nOldPartSize; // 다음 크기

            nReceivedCount = 0;
            nReceivedSize = 0;

            bDownBasedOnSize = false;

            // Any result other than OK, including NO_Complete, returns at once and keeps the part
            // files so that a later call can resume from them.
            result = _DownloadByRange(url, strDownPath, nNewPartStart, out nReceivedCount, out nContentsSize);

            if(result != UpdateServerResult.OK)
            {
                return result;
            }

            // The new part counts as complete only when the server sent a positive length and the
            // part holds exactly that many bytes. nReceivedSize is then the expected full size,
            // for example 1500 + 300 = 1800.
            if (nContentsSize > 0 && nContentsSize == nReceivedCount)
            {
                bDownBasedOnSize = true; // 완료
                nReceivedSize = nNewPartStart + nReceivedCount;
            }

            if (bDownBasedOnSize)
            {
              // download가 완료되었다면 여러 조각으로 나뉘어 있는 파일들을 하나의 diff 파일로 merge 한다.
                try
                {
                    if (File.Exists(localPath))
                    {
                        File.Delete(localPath);
                    }

                    // With no earlier parts, the single part is the whole file and is simply
                    // renamed.
                    if (nOldPartCount == 0)
                    {
                        //파일 하나 받은거라면...그냥 밀어버리면 된다...
                        File.Move(strDownPath, localPath);
                    }
                    else
                    {
                        FileStream fileStream = new FileStream(localPath, FileMode.Create, FileAccess.Write);

                        if (fileStream == null)
                        {
                            result = UpdateServerResult.Error_Cannot_Download_File;
                        }
                        else
                        {
                            byte[] buf = new byte[READ_BUFFER_SIZE];
                            int len = 0;
                            // Joins parts 0 through nOldPartCount in index order, the last one
                            // being the part just downloaded. A read error in a part ends copying
                            // of that part, and copying moves on to the next.
                            for (int nCount = 0; nCount <= nOldPartCount; ++nCount)
                            {
                                strDownPath = string.Format("{0}.{1}", localPath, nCount);

                                FileStream tempFileStream = new FileStream(strDownPath, FileMode.Open, FileAccess.Read);

                                while (true)
                                {
                                    try
                                    {
                                        len = tempFileStream.Read(buf, 0, buf.Length);

                                        if (len <= 0)
                                        {
                                            break;
                                        }

                                        fileStream.Write(buf, 0, len);
                                    }
                                    catch
                                    {
                                        //downloadfile[nCount] read error
                                        break;
                                    }
                                }

                                tempFileStream.Close();

                            }

                            fileStream.Close();
                            fileStream = null;

                            //뭉팅 끗...지워여...
                            for (int nCount = 0; nCount <= nOldPartCount; ++nCount)
                            {
                                strDownPath = string.Format("{0}.{1}", localPath, nCount);
                                File.Delete(strDownPath);
                            }

                            // The joined file must match nReceivedSize. A mismatch deletes it, and
                            // since the parts are already gone, the next call starts from nothing.
                            localFile = new FileInfo(localPath);
                            if (localFile.Exists)
                            {
                                if (nReceivedSize == localFile.Length)
                                {
                                    result = UpdateServerResult.OK;
                                }
                                else
                                {
                                    result = UpdateServerResult.Error_Cannot_Download_File;
                                    File.Delete(localPath);
                                }
                            }
                            else
                            {
                                result = UpdateServerResult.Error_Cannot_Download_File;
                                //file not exist
                            }
                        }
                    }
                }
                catch
                {
                    result = UpdateServerResult.Error_Cannot_Download_File;
                }
            }
            // Checks the signature of whatever file is now at localPath; a failure deletes the
            // file and replaces the result with Error_Invalid_Digital_Signature.
            if (File.Exists(localPath))
            {
                int retValue;
                if (UpdateServer.CheckDigitalSignature(localPath, out retValue, Sign_O, Sign_CN) == false)
                {
                    UpdateLog.WriteLog(true, "DigitalSignature False : " + localPath + ", retValue : " + retValue, UpdateServerResult.OK);
                    result = UpdateServerResult.Error_Invalid_Digital_Signature;
                    File.Delete(localPath);
                }
                else
                {
                    UpdateLog.WriteLog(true, "DigitalSignature True : " + localPath + ", retValue : " + retValue, UpdateServerResult.OK);
                }
            }
            return result;
        }
    }
}
