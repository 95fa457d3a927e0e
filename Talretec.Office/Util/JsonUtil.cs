using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talretec.Office.Util
{
    /// <summary>
    /// JSON helpers of the office apps.
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// The members of a JSON object text as name/value strings. A string member gives its
        /// text; any other member (object, array, number...) gives its JSON text, which can be
        /// parsed again. Empty text or null gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> CreateDicByText(string text)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrWhiteSpace(text))
            {
                return result;
            }

            JObject json = JObject.Parse(text);
            foreach (JProperty property in json.Properties())
            {
                JToken value = property.Value;
                if (value.Type == JTokenType.Null)
                {
                    result[property.Name] = null;
                }
                else if (value.Type == JTokenType.String)
                {
                    result[property.Name] = (string)value;
                }
                else
                {
                    result[property.Name] = value.ToString(Formatting.None);
                }
            }

            return result;
        }
    }
}
