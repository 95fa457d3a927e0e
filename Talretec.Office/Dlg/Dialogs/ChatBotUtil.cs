using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Helpers for the commands the chat bot page sends to the app.
    /// </summary>
    public static class ChatBotUtil
    {
        /// <summary>
        /// The arguments of a chat bot command as names and values. A JSON object gives its
        /// members (nested values as JSON text); otherwise the text is read as "name=value" pairs
        /// separated by '&amp;', ';' or new lines, with URL escapes undone. Null or empty text
        /// gives an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> CreateDicByText(string text)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            string trimmed = text.Trim();
            if (trimmed.StartsWith("{"))
            {
                try
                {
                    JObject json = JObject.Parse(trimmed);
                    foreach (KeyValuePair<string, JToken> member in json)
                    {
                        JToken value = member.Value;
                        result[member.Key] = value == null || value.Type == JTokenType.Null ? string.Empty :
                            (value.Type == JTokenType.Object || value.Type == JTokenType.Array ? value.ToString(Formatting.None) : value.ToString());
                    }
                    return result;
                }
                catch (JsonException)
                {
                    // Not JSON after all: read as pairs below.
                }
            }

            string[] pairs = trimmed.Split(new char[] { '&', ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string pair in pairs)
            {
                int separator = pair.IndexOf('=');
                string name = separator < 0 ? pair : pair.Substring(0, separator);
                string value = separator < 0 ? string.Empty : pair.Substring(separator + 1);
                name = Uri.UnescapeDataString(name.Trim());
                if (name.Length == 0)
                {
                    continue;
                }
                result[name] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return result;
        }
    }
}
