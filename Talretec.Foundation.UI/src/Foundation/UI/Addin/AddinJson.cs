/*
 * Builds the JSON reply string for add-in commands from shared key names: a result value plus a
 * nested error object that holds a code and a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Talretec.Foundation.UI.Addin
{
    public static class AddinJsonKey
    {
        public static string CommandName = "CommandName";
        public static string Data = "Data";
        public static string Result = "Result";
        public static string Error = "Error";
        public static string Code = "Code";
        public static string ErrorMessage = "Message";

    }

    public static class AddinJsonError
    {
        public static string NoExistKey = "Required key is missing from the JSON object.";
    }
    public class AddinUtil
    {
        /// <summary>
        /// Returns null when all three arguments are null or empty. Otherwise all keys are written,
        /// with omitted parts as empty strings, so data "ok" alone gives
        /// {"Result":"ok","Error":{"Code":"","Message":""}}.
        /// </summary>
        public static string MakeJsonResult(string data = "", string code = "", string errorMessage = "")
        {
            // Data도 없고, Code 및 Error 정보도 없으면 Null 리턴
            if (string.IsNullOrEmpty(data) && string.IsNullOrEmpty(errorMessage) && string.IsNullOrEmpty(code))
            {
                return null;
            }

            try
            {
                var output = new Dictionary<string, object>
                {
                    { AddinJsonKey.Result, data },
                    { AddinJsonKey.Error, new Dictionary<string, object>
                        {
                            { AddinJsonKey.Code, code },
                            { AddinJsonKey.ErrorMessage, errorMessage }
                        }
                    }
                };

                return JsonConvert.SerializeObject(output);
            }
            catch (Exception e)
            {
                // A serialization error is written to the console, and the method then returns
                // null.
                Console.WriteLine(e.Message);
            }

            return null;
        }
    }
}
