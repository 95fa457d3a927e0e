/*
 * Builds and parses framed packets for the update client. To send, a MakeData* method serializes
 * the command name and its fields into CommBuf and sets the data length to the whole frame. To
 * receive, CommBuf is grown with SetBufferSize, the count of arrived bytes is set with
 * SetDataLength, and AnalLeadingBytes tells how long the body will be. AnalCommBuf is then called
 * once the frame is complete. The GetData* readers fill their ref parameters only when the parsed
 * "cmd" matches the request they expect.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Script.Serialization;

namespace Drameza.Server.PacketLib
{
    /// <summary>
    /// One request or reply of the update server (TCP port 49478). A packet is LEADING_BYTES
    /// leading bytes - the signature "P00" and a version byte, then the body length as a
    /// little-endian int32 - followed by the body: a UTF-8 JSON object whose "cmd" names the
    /// request and whose other members carry its fields. A reply repeats the request's "cmd".
    /// </summary>
    public class Packet00
    {
        /// <summary>
        /// Four signature bytes plus the four-byte length; every body offset below starts here.
        /// </summary>
        const int LEADING_BYTES = 8;
        /// <summary>
        /// The fourth byte is the version, compared byte for byte like the three letters.
        /// </summary>
        static readonly byte[] SIGNATURE = { (byte)'P', (byte)'0', (byte)'0', 1 };

        /// <summary>
        /// Holds one frame and may be longer than the valid data, whose count is m_dataLength.
        /// </summary>
        public byte[] CommBuf = new byte[0];
        /// <summary>
        /// Count of valid bytes in CommBuf: the bytes received so far, or the full frame after
        /// MakeData.
        /// </summary>
        private int m_dataLength = 0;
        /// <summary>
        /// Parsed body; null until AnalCommBuf parses one, and reset by ClearBuf, MakeData and each
        /// new AnalCommBuf.
        /// </summary>
        private Dictionary<string, object> m_data = null;

        public int LeadingBytesLength()
        {
            return LEADING_BYTES;
        }

        public void ClearBuf()
        {
            CommBuf = new byte[0];
            m_dataLength = 0;
            m_data = null;
        }

        /// <summary>Grows or shrinks CommBuf and keeps the bytes already in it.</summary>
        public bool SetBufferSize(int size)
        {
            if (size <= 0)
                return false;

            // Array.Resize copies the existing prefix, so a partly received frame survives being
            // grown to its full size.
            Array.Resize(ref CommBuf, size);
            return true;
        }

        public int GetDataLength()
        {
            return m_dataLength;
        }

        public void SetDataLength(int length)
        {
            m_dataLength = length;
        }

        /// <summary>Returns the body length the leading bytes announce, or -1 if they are not a Packet00 header.</summary>
        public int AnalLeadingBytes()
        {
            // Both checks are needed because the count set by SetDataLength and the actual array
            // size can differ.
            if (m_dataLength < LEADING_BYTES || CommBuf.Length < LEADING_BYTES)
                return -1;

            for (int i = 0; i < SIGNATURE.Length; i++)
            {
                if (CommBuf[i] != SIGNATURE[i])
                    return -1;
            }

            // Reads bytes 4 to 7; for example a 30-byte body gives 30, and the full frame is then
            // 38 bytes.
            return BitConverter.ToInt32(CommBuf, SIGNATURE.Length);
        }

        /// <summary>Parses the whole received packet (header and body) into its fields.</summary>
        public bool AnalCommBuf()
        {
            m_data = null;
            int bodyLength = AnalLeadingBytes();
            // A zero or negative announced length fails, as does a frame not yet fully received:
            // with 30 announced, 37 valid bytes give false and 38 go on.
            if (bodyLength <= 0 || m_dataLength < LEADING_BYTES + bodyLength)
                return false;

            try
            {
                // Only the announced body is decoded, so any bytes after it in CommBuf are
                // ignored.
                m_data = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(Encoding.UTF8.GetString(CommBuf, LEADING_BYTES, bodyLength));
            }
            catch (ArgumentException)
            {
                // A body the serializer rejects gives false instead of an exception.
                return false;
            }
            catch (InvalidOperationException)
            {
                return false;
            }

            // Valid JSON without a "cmd" member still gives false, though m_data keeps the parsed
            // object.
            return m_data != null && m_data.ContainsKey("cmd");
        }

        private bool MakeData(string cmd, params object[] fields)
        {
            var data = new Dictionary<string, object>();
            data["cmd"] = cmd;
            // Fields come as name, value pairs; the i + 1 bound skips an unpaired trailing name.
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                // A field has no "missing" form on the wire; callers send "1" or "0" instead of null.
                if (fields[i + 1] == null)
                    return false;
                data[(string)fields[i]] = fields[i + 1];
            }

            // Booleans go out as JSON true or false, ints as numbers and strings quoted.
            byte[] body = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(data));
            CommBuf = new byte[LEADING_BYTES + body.Length];
            Buffer.BlockCopy(SIGNATURE, 0, CommBuf, 0, SIGNATURE.Length);
            // The length is the body's byte count after UTF-8 encoding, not its character count,
            // so multi-byte text is counted in full.
            Buffer.BlockCopy(BitConverter.GetBytes(body.Length), 0, CommBuf, SIGNATURE.Length, 4);
            Buffer.BlockCopy(body, 0, CommBuf, LEADING_BYTES, body.Length);
            // The frame is ready to send: all of CommBuf is valid data.
            m_dataLength = CommBuf.Length;
            // Clears any earlier parse so the readers cannot take a stale reply for the request
            // just built.
            m_data = null;
            return true;
        }

        /// <summary>True when the parsed packet is the reply to cmd.</summary>
        private bool IsReply(string cmd)
        {
            // After MakeData or ClearBuf m_data is null, so this gives false until a reply has
            // been parsed.
            return m_data != null && (m_data["cmd"] as string) == cmd;
        }

        private string GetString(string name)
        {
            object value;
            // Absent or null members read as an empty string, which GetDataUpdateURL takes as no
            // URL.
            return m_data.TryGetValue(name, out value) && value != null ? Convert.ToString(value) : string.Empty;
        }

        private int GetInt(string name)
        {
            object value;
            // Absent or null members read as 0; Convert accepts the numeric types the serializer
            // produces.
            return m_data.TryGetValue(name, out value) && value != null ? Convert.ToInt32(value) : 0;
        }

        private bool GetBool(string name)
        {
            object value;
            // Absent or null members read as false.
            return m_data.TryGetValue(name, out value) && value != null && Convert.ToBoolean(value);
        }

        public bool MakeDataRequestURL(string product, string pidKey, string productVersion, string lastUpdate)
        {
            return MakeData("RequestURL", "product", product, "pidKey", pidKey, "productVersion", productVersion, "lastUpdate", lastUpdate);
        }

        public bool GetDataUpdateURL(ref bool bSet, ref string url, ref int errCode)
        {
            if (!IsReply("RequestURL"))
                return false;

            url = GetString("url");
            // bSet is true only for a non-empty url.
            bSet = url.Length > 0;
            errCode = GetInt("errCode");
            return true;
        }

        public bool MakeDataRequestURLKeyFF(string uniqueID, string product, string serial, string lastError, bool noWait)
        {
            // noWait travels as a JSON boolean.
            return MakeData("RequestURLKeyFF", "uniqueID", uniqueID, "product", product, "serial", serial, "lastError", lastError, "noWait", noWait);
        }

        public bool GetDataUpdateURLKeyFF(ref string url, ref string encodingKey, ref bool forceUpdate, ref int errCode, ref int waitTime)
        {
            if (!IsReply("RequestURLKeyFF"))
                return false;

            url = GetString("url");
            encodingKey = GetString("key");
            forceUpdate = GetBool("forceUpdate");
            errCode = GetInt("errCode");
            waitTime = GetInt("waitTime");
            return true;
        }

        public bool MakeDataRequestProductVersion(string uniqueID, string product, string serial, bool noWait)
        {
            return MakeData("RequestProductVersion", "uniqueID", uniqueID, "product", product, "serial", serial, "noWait", noWait);
        }

        public bool GetDataProductVersion(ref string project, ref string delta, ref int errCode, ref int delayTime)
        {
            if (!IsReply("RequestProductVersion"))
                return false;

            project = GetString("project");
            delta = GetString("delta");
            errCode = GetInt("errCode");
            // The reply carries the delay under "waitTime", the same member name the
            // RequestURLKeyFF reply uses.
            delayTime = GetInt("waitTime");
            return true;
        }

        public bool MakeDataRequestURL_Key_Version_Auth(string uniqueID, string product, string serial, int requestAuth, int authTimeStamp, bool noWait)
        {
            return MakeData("RequestURL_Key_Version_Auth", "uniqueID", uniqueID, "product", product, "serial", serial, "requestAuth", requestAuth, "authTimeStamp", authTimeStamp, "noWait", noWait);
        }

        public bool GetDataURL_Key_Version_Auth(ref string cdnPath, ref string encodingKey, ref string project, ref string delta, ref int authCode, ref int errCode, ref int delayTime)
        {
            if (!IsReply("RequestURL_Key_Version_Auth"))
                return false;

            // Wire names differ from the parameters here: cdnPath comes from "url" and authCode
            // from "auth".
            cdnPath = GetString("url");
            encodingKey = GetString("key");
            project = GetString("project");
            delta = GetString("delta");
            authCode = GetInt("auth");
            errCode = GetInt("errCode");
            delayTime = GetInt("waitTime");
            return true;
        }

        /// <summary>The licence part of a RequestURL_Key_Version_Auth reply, for PacketComm.GetAuth.</summary>
        internal bool GetDataAuth(ref int authCode, ref int eventCode, ref int graceCount)
        {
            if (!IsReply("RequestURL_Key_Version_Auth"))
                return false;

            authCode = GetInt("auth");
            // eventCode is the reply's "errCode", the same value GetDataURL_Key_Version_Auth
            // returns as errCode.
            eventCode = GetInt("errCode");
            graceCount = GetInt("grace");
            return true;
        }

        public bool MakeDataReportNetfficeLoginStatus(string uniqueID, string serial, string netfficeID)
        {
            return MakeData("ReportNetfficeLoginStatus", "uniqueID", uniqueID, "serial", serial, "netfficeID", netfficeID);
        }

        public bool MakeDataReportPatchStatus(string uniqueID, string curPatch, bool needPatch)
        {
            // needPatch is sent under the name "status".
            return MakeData("ReportPatchStatus", "uniqueID", uniqueID, "curPatch", curPatch, "status", needPatch);
        }

        public bool MakeDataReportDownloadStatus(string uniqueID, string curPatch, string newPatch, bool status)
        {
            return MakeData("ReportDownloadStatus", "uniqueID", uniqueID, "curPatch", curPatch, "newPatch", newPatch, "status", status);
        }

        public bool MakeDataReportUpdateStatus(string uniqueID, string curPatch, string newPatch, bool status)
        {
            return MakeData("ReportUpdateStatus", "uniqueID", uniqueID, "curPatch", curPatch, "newPatch", newPatch, "status", status);
        }

        /// <summary>The server's answer to a report: 0 when it took the report.</summary>
        public bool GetDataEcho(out int echo)
        {
            // -1 marks no answer; it stays when nothing has been parsed or the member is missing.
            echo = -1;
            // Unlike the other readers this does not check "cmd", so any parsed reply carrying
            // "echo" counts.
            if (m_data == null || !m_data.ContainsKey("echo"))
                return false;

            echo = GetInt("echo");
            return true;
        }
    }
}
