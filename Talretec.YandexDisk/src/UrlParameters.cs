using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// URL에 추가될 GET 파라메터들을 관리한다.
    /// parameter는 key, value 쌍이다.
    /// </summary>
    [ComVisible(false)]
    class UrlParameters
    {
        /// <summary>
        /// Because this is a Dictionary, each key appears only once and the last value added for
        /// that key wins.
        /// </summary>
        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary에 Key,Value를 추가한다.
        /// </summary>
        /// <param name="key">URL에 추가될 파라메터의 Key이다.</param>
        /// <param name="value">URL에 추가될 파라메터의 Value이다.</param>
        public void Add(string key, string value)
        {
            // key가 유효하지 않으면 무시한다.
            // value가 유효하지 않으면 무시한다.
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
            {
                // A null or empty key or value is dropped silently, so that parameter is left out
                // of the URL.
                return;
            }

            // key가 이미 존재하지 않는다면 추가한다.
            // 그렇지 않은 경우 value값을 변경한다.
            if (parameters.ContainsKey(key) == false)
            {
                parameters.Add(key, value);
            }
            else
            {
                parameters[key] = value;
            }
        }

        /// <summary>
        /// Dictionary에 저장된 Key,Value쌍을 따라 URL에 추가될 파라메터 문자열을 생성하여 반환한다.
        /// </summary>
        /// <returns>URL에 추가될 파라메터 문자열</returns>
        public string GetUrlParametrs()
        {
            // URL에 추가될 파라메터 문자열
            string parameterString = "";

            // parameters에 저장된 key,value 쌍을 보면서 URL에 추가될 파라메터 문자열을 생성한다.
            foreach (KeyValuePair<string, string> p in parameters)
            {
                // value를 URL 인코딩한다.
                string valueString = Uri.EscapeDataString(p.Value);
                // Only the value is escaped with Uri.EscapeDataString; the key is used as it is.
                // For example a path of "a b" becomes path=a%20b.
                string pairString = string.Format("{0}={1}", p.Key, valueString);

                // 하나 이상의 Key,Value쌍이 추가된 경우 '&'로 이어준다.
                if (string.IsNullOrEmpty(parameterString) == false)
                {
                    // Puts '&' only between pairs, so there is no leading or trailing '&'.
                    parameterString += @"&";
                }
                parameterString += pairString;
            }

            // With no parameters this returns an empty string, so the caller's URL ends in a bare
            // '?'.
            return parameterString;
        }
    }
}
