/*
 * Uploads the .zip archives from one folder to a log server one at a time and deletes each local
 * file the server accepts. Main checks seven command-line arguments and derives an auth key by
 * AES-encrypting the GUID. For each archive it then asks the server's /status endpoint for a
 * ticket and posts the archive as multipart form data to /upload with that ticket. Any status
 * other than ready ends the run, and a not-collecting status first records a blocked-until date
 * seven days ahead in the option XML. EscapeURL percent-encodes every query value sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.Xml;

using System.Net;
using Newtonsoft.Json.Linq;

namespace BradaRex
{
    class BradaRexApp
    {
        /// <summary>
        /// Codes the server returns in the JSON "code" field. Only ready, not-collecting and
        /// upload-complete change the flow below; every other value either ends the run or leaves
        /// the file in place.
        /// </summary>
        private const string CODE_OK = "01.000";
        private const string CODE_SERVER_READY = "01.001";
        private const string CODE_SERVER_BUSY = "01.002";
        private const string CODE_AUTHENTICATION_FAILED = "02.001";
        private const string CODE_BAD_PARAMETERS = "02.002";
        private const string CODE_BAD_COLLECT_DATA_TYPE = "02.003";
        private const string CODE_UPLOAD_COMPLETE = "03.001";
        private const string CODE_UPLOAD_FAILED = "03.002";
        private const string CODE_INVALID_FILE_TYPE = "03.003";
        private const string CODE_INTERNAL_SERVER_ERROR = "04.001";
        private const string CODE_SERVER_NOT_COLLECT_DATA = "05.001";

        static void Main(string[] args)
        {
            // Exactly seven non-empty arguments are expected, in this order: guid, product id,
            // version, collect data type, upload base URL, collection folder and option XML path.
            // Anything else exits without output.
            if (args == null || args.Length != 7)
            {
                return;
            }

            foreach (string arg in args)
            {
                if (string.IsNullOrEmpty(arg))
                {
                    return;
                }
            }

            string guid = args[0];
            string productId = args[1];
            string version = args[2];

            string collectDataType = args[3];

            string uploadUrl = args[4];
            if (!Uri.IsWellFormedUriString(uploadUrl, UriKind.Absolute))
            {
                return;
            }

            string collectDataPath = args[5];
            if (!Directory.Exists(collectDataPath))
            {
                return;
            }

            string optionInfoPath = args[6];
            if (!File.Exists(optionInfoPath))
            {
                return;
            }

            // Only the top level of the folder is scanned, and the extension match is
            // case-sensitive, so a file named A.ZIP is not picked up.
            IEnumerable<string> allfiles = Directory.GetFiles(collectDataPath, "*.*", SearchOption.TopDirectoryOnly).Where(s => s.EndsWith(".zip") || s.EndsWith(".log"));
            if (allfiles == null || allfiles.Count() == 0)
            {
                return;
            }

            // The auth key is the Base64 AES ciphertext of the GUID, and it is sent with every
            // status request.
            string authKey = AESUtil.Encrypt(guid, "YOUR_32_CHARACTER_AES_SECRET_KEY");
            if (authKey == null)
            {
                return;
            }

            string ticket = null;
            string responseData = null;

            // Each archive gets its own status call and ticket, and ticket and responseData are
            // overwritten on every pass. A failed status call ends the whole run, so the remaining
            // files wait for a later run.
            foreach (string file in allfiles)
            {
                // A listed file can be gone by now if something removed it after the listing.
                if (!File.Exists(file))
                {
                    continue;
                }

                //Delete invalid log file (extension File)
                if (file.EndsWith(".log"))
                {
                    // .log files are deleted without being uploaded.
                    File.Delete(file);
                    continue;
                }

                if (!file.EndsWith(".zip"))
                {
                    continue;
                }

                //Wait for 3 seconds.
                Thread.Sleep(3000);

                JObject json;
                string code;

                #region Server status call
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Headers.Add("Accept-Language", "ko-KR");
                    wc.Headers.Add("Accept", "text/html, application/xhtml+xml, */*");

                    wc.QueryString.Add("GUID", EscapeURL(guid));
                    wc.QueryString.Add("type", EscapeURL(collectDataType));
                    wc.QueryString.Add("productId", EscapeURL(productId));
                    wc.QueryString.Add("version", EscapeURL(version));
                    wc.QueryString.Add("authKey", EscapeURL(authKey));

                    try
                    {
                        // Status is a GET to uploadUrl plus "/status" carrying the query values
                        // above. Network or HTTP errors end the run.
                        responseData = wc.DownloadString(uploadUrl + "/status");
                    }
                    catch (WebException)
                    {
                        return;
                    }
                }

                if (string.IsNullOrEmpty(responseData))
                {
                    return;
                }

                try
                {
                    json = JObject.Parse(responseData);
                }
                catch (Exception)
                {
                    return;
                }
                if (json == null || json["code"] == null)
                {
                    return;
                }

                // Upload goes ahead only on CODE_SERVER_READY with a non-empty ticket. Every other
                // code, known or unknown, returns from Main.
                switch (json["code"].ToString())
                {
                    case CODE_SERVER_READY:
                        ticket = json["ticket"] != null ? json["ticket"].ToString() : null;
                        // Server is ready...
                        if (string.IsNullOrEmpty(ticket))
                        {
                            return;
                        }
                        break;

                    // The server is not collecting, so a date seven days out is stored in the
                    // option file before stopping.
                    case CODE_SERVER_NOT_COLLECT_DATA:
                        SetLogServerBlockedDate(optionInfoPath);
                        return;

                    case CODE_SERVER_BUSY:
                    case CODE_AUTHENTICATION_FAILED:
                        return;

                    default:
                        return;
                }
                #endregion

                #region File upload process
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;

                    // The boundary is built from the current tick count in hex, so each request
                    // gets a fresh value. The body's opening and closing delimiters below must use
                    // this same string.
                    string boundary = "------------------------" + DateTime.Now.Ticks.ToString("x");
                    wc.Headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
                    wc.QueryString.Add("ticket", EscapeURL(ticket));

                    Stream stream = new MemoryStream();
                    // This part header names the form field talretecData and the archive's file
                    // name and ends with a blank line, after which the raw zip bytes follow.
                    string format = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"talretecData\"; filename=\"{1}\"\r\nContent-Type: application/zip\r\n\r\n", boundary, Path.GetFileName(file));
                    stream.Write(wc.Encoding.GetBytes(format), 0, wc.Encoding.GetByteCount(format));

                    byte[] buffer = null;
                    try
                    {
                        using (FileStream fStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            // The whole archive is read into memory and appended to the body right
                            // after the part header.
                            buffer = new byte[fStream.Length];
                            fStream.Read(buffer, 0, (int)fStream.Length);
                            stream.Write(buffer, 0, (int)fStream.Length);
                        }
                    }
                    catch (Exception)
                    {
                        // A read failure, such as a locked file, skips this archive and keeps it
                        // for a later run. The ticket already obtained goes unused.
                        continue;
                    }

                    // An empty archive is deleted instead of uploaded.
                    if (buffer == null || buffer.Length == 0)
                    {
                        File.Delete(file);
                        continue;
                    }

                    //Afterwards, add that bracket.
                    string formatEnd = string.Format("\r\n--{0}--\r\n", boundary);
                    // The closing delimiter, the boundary followed by two dashes and framed by
                    // CRLFs, ends the multipart body.
                    stream.Write(wc.Encoding.GetBytes(formatEnd), 0, wc.Encoding.GetByteCount(formatEnd));

                    // The built body is rewound and copied into a byte array because UploadData
                    // takes bytes rather than a stream.
                    stream.Position = 0;
                    //input Data to Buffer Conversion
                    byte[] tempBuffer = new byte[stream.Length];
                    stream.Read(tempBuffer, 0, tempBuffer.Length);
                    stream.Close();

                    try
                    {
                        // Call Upload function.
                        byte[] responseArray = wc.UploadData(uploadUrl + "/upload", "POST", tempBuffer);
                        // The response must be JSON with a "code" field; JSON without one ends the
                        // run.
                        if (responseArray != null)
                        {
                            json = JObject.Parse(Encoding.UTF8.GetString(responseArray));
                            if (json == null || json["code"] == null)
                            {
                                return; // wrong json data.
                            }

                            code = json["code"].ToString();
                            // Only an upload-complete code deletes the local archive. Any other
                            // code keeps it for a later run and moves on to the next file.
                            if (code == CODE_UPLOAD_COMPLETE)
                            {
                                File.Delete(file);
                            }
                        }
                    }
                    catch (WebException)
                    {
                        // Network or HTTP errors end the run. Other exceptions, such as
                        // unparseable response JSON, are swallowed, and the loop moves on to the
                        // next file.
                        return;
                    }
                    catch (Exception)
                    {
                    }
                }
                #endregion
            }

        }

        /// <summary>
        /// Sets the value attribute of the LogServerBlockedDate element under Common/OptionInfo to
        /// seven days from now. If that element is missing, it is first created with an empty
        /// value. A missing file, unreadable XML or a failed save leaves the file on disk
        /// unchanged.
        /// </summary>
        private static void SetLogServerBlockedDate(string optionInfoPath)
        {
            if (!File.Exists(optionInfoPath))
            {
                return;
            }

            XmlDocument optionInfoXml = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities that the file
            // references.
            optionInfoXml.XmlResolver = null;
            try
            {
                optionInfoXml.Load(optionInfoPath);
            }
            catch (Exception)
            {
                return;
            }

            if (optionInfoXml.DocumentElement != null)
            {
                XmlNode node = optionInfoXml.DocumentElement.SelectSingleNode("//Common/OptionInfo/LogServerBlockedDate");
                if (node == null)
                {
                    XmlNode optionInfoNode = optionInfoXml.DocumentElement.SelectSingleNode("//Common/OptionInfo");
                    XmlNode newNode = optionInfoXml.CreateNode(XmlNodeType.Element, "LogServerBlockedDate", optionInfoXml.DocumentElement.NamespaceURI);

                    XmlAttribute newValue = optionInfoXml.CreateAttribute("value");
                    newValue.Value = string.Empty;
                    newNode.Attributes.Append(newValue);

                    optionInfoNode.AppendChild(optionInfoXml.ImportNode (newNode, true));
                }

                // The node is looked up again so that the same update path serves both a freshly
                // created element and one that already existed.
                node = optionInfoXml.DocumentElement.SelectSingleNode("//Common/OptionInfo/LogServerBlockedDate");
                if (node != null && node.Attributes["value"] != null)
                {
                    XmlAttribute value = node.Attributes["value"];
                    // The value is local time plus seven days, written as year/month/day followed
                    // by 24-hour time with seconds.
                    value.Value = DateTime.Now.AddDays(7).ToString("yyyy/MM/dd HH:mm:ss");

                    try
                    {
                        optionInfoXml.Save(optionInfoPath);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Percent-encodes a fixed set of reserved and punctuation characters one at a time and
        /// copies every other character unchanged, including letters, digits and non-ASCII text.
        /// For example, "a b/c_1" becomes "a%20b%2Fc%5F1", and a newline becomes the pair %0D%0A.
        /// </summary>
        private static string EscapeURL(string url)
        {
            string returnStr = string.Empty;
            for (int i = 0; i < url.Length; i++)
            {
                if (url[i] == ' ') returnStr += "%20";
                else if (url[i] == '%') returnStr += "%25";
                else if (url[i] == '&') returnStr += "%26";
                else if (url[i] == '+') returnStr += "%2B";
                else if (url[i] == '=') returnStr += "%3D";
                else if (url[i] == '?') returnStr += "%3F";
                else if (url[i] == '/') returnStr += "%2F";
                else if (url[i] == ';') returnStr += "%3B";
                else if (url[i] == '\n') returnStr += "%0D%0A";
                else if (url[i] == '|') returnStr += "%7C";
                else if (url[i] == 0X7F) returnStr += "%7F";
                else if (url[i] == '_') returnStr += "%5F";
                else if (url[i] == ',') returnStr += "%2C";
                else if (url[i] == '-') returnStr += "%2D";
                else if (url[i] == '~') returnStr += "%7E";
                else if (url[i] == '.') returnStr += "%2E";
                else if (url[i] == ':') returnStr += "%3A";
                else returnStr += url[i];
            }

            return returnStr;
        }
    }
}
