/*
 * Data classes that Newtonsoft.Json fills from JSON responses. They cover a result block with
 * code, message and icon, session and auth information, and per-operation lists of HTTP actions,
 * each with an interval. Properties without a JsonProperty attribute bind by their own names,
 * which already follow the JSON's snake_case keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Talretec.Service.HOSI
{
    public class HosiResult
    {
        [JsonProperty("code")]
        public string code { get; set; }

        [JsonProperty("message")]
        public string message { get; set; }

        [JsonProperty("message_icon")]
        public string message_icon { get; set; }
    }

    public class HosiResultResponse
    {
        [JsonProperty("result")]
        public HosiResult result { get; set; }

        [JsonProperty("certification_version")]
        public string certification_version { get; set; }

        [JsonProperty("esi")]
        public string esi { get; set; }

        [JsonProperty("ed")]
        public string ed { get; set; }
    }

    public class HosiInfoResponse
    {
        public Protocol protocol { get; set; }
        public AuthInfo auth_info { get; set; }
    }

    public class AuthInfo
    {
        public string server { get; set; }
        public string filename { get; set; }
        public string storage_name { get; set; }
        public string version { get; set; }
        public string file_id { get; set; }
        /// <summary>
        /// Bound to the JSON key readonly; the @ only escapes the C# keyword.
        /// </summary>
        public string @readonly { get; set; }
        public string path { get; set; }
    }

    public class Protocol
    {
        /// <summary>
        /// Each operation has its own action list and interval, and all of them share the same
        /// shape.
        /// </summary>
        public Unlock unlock { get; set; }
        /// <summary>
        /// The @ prefix lets these keywords serve as property names; the JSON keys they bind to are
        /// get and lock.
        /// </summary>
        public Get @get { get; set; }
        public Lock @lock { get; set; }
        public Autoput autoput { get; set; }
        public Put put { get; set; }
        public Info info { get; set; }
    }

    public class DebugInfo
    {
        /// <summary>
        /// Bound to the JSON key info, not version.
        /// </summary>
        [JsonProperty("info")]
        public string version { get; set; }

        public string server { get; set; }
    }

    public class DebugProtocol : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    public class HosiMessageResponse
    {
        [JsonProperty("result")]
        public HosiResult result { get; set; }

        public DebugInfo info { get; set; }
        public DebugProtocol protocol { get; set; }
    }

    public class Get : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    public class Unlock : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    public class Lock : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    public class Autoput : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    public class Put : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    public class Info : IHosiProtocol
    {
        public List<Action> action { get; set; }
        public int interval { get; set; }
    }

    /// <summary>
    /// Within this namespace, Action means this class rather than System.Action, so every
    /// List&lt;Action&gt; here holds these request descriptions.
    /// </summary>
    public class Action
    {
        public Header header { get; set; }
        public string method { get; set; }
        /// <summary>
        /// Because cookie and storage are typed object, Newtonsoft fills them with whatever JSON
        /// arrives: a JObject, a JArray or a primitive value.
        /// </summary>
        public object cookie { get; set; }
        public string url { get; set; }
        public object storage { get; set; }
        public string body { get; set; }
        public string type { get; set; }
    }

    public class Header
    {
        /// <summary>
        /// The attribute binds the hyphenated JSON key, which cannot be a C# identifier.
        /// </summary>
        [JsonProperty("Content-Type")]
        public string ContentType { get; set; }
    }
}
