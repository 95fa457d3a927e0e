/*
 * Sends GET and POST requests with HttpWebRequest, using a JSON content type, a fixed user agent
 * and any caller headers, and returns the response body as a string when the status is 200. A
 * cancellation token, if given, aborts the request. On a WebException, GetAsync returns an empty
 * string. PostAsync instead returns what ExceptionHandling extracts: the server's error body or
 * the exception message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Talretec.Util
{
    public static class HttpHelper
    {
        /// <summary>
        /// Only WebException is caught. A malformed url, or a restricted header name such as
        /// "Content-Type" in headers, throws out of this method.
        /// </summary>
        public static async Task<string> GetAsync(string url, Dictionary<string, string> headers = null, CancellationToken? token = null)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "GET";
                request.UserAgent = "HOffice 2024";
                request.ContentType = "application/json";

                if (headers != null)
                {
                    foreach (var item in headers)
                    {
                        request.Headers.Add(item.Key, item.Value);
                    }
                }

                // Abort makes the pending GetResponseAsync fail with a WebException, which ends in
                // an empty string. A token that is already cancelled runs the callback at once.
                if(token != null)
                {
                    token.Value.Register(() =>
                    {
                        request.Abort();
                    });
                }

                // Error statuses throw a WebException here, so this check only turns other success
                // codes, such as 204, into an empty string.
                var response = await request.GetResponseAsync() as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        return await reader.ReadToEndAsync();
                    }
                }
            }
            catch (WebException we)
            {
                ExceptionHandling(we);
            }
            return string.Empty;
        }

        public static async Task<string> PostAsync(string url, string postData, Dictionary<string, string> headers = null, CancellationToken? token = null)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.UserAgent = "HOffice 2024";
                request.ContentType = "application/json";

                // ContentLength counts UTF-8 bytes, not characters: "한글" is 2 characters but 6
                // bytes.
                byte[] byteArray = Encoding.UTF8.GetBytes(postData);
                request.ContentLength = byteArray.Length;

                if (headers != null)
                {
                    foreach (var item in headers)
                    {
                        request.Headers.Add(item.Key, item.Value);
                    }
                }
                // The body is written before the token is registered, so cancellation covers only
                // the wait for the response.
                using (var stream = await request.GetRequestStreamAsync())
                {
                    await stream.WriteAsync(byteArray, 0, byteArray.Length);
                }

                if (token != null)
                {
                    token.Value.Register(() =>
                    {
                        request.Abort();
                    });
                }
                HttpWebResponse response = (HttpWebResponse)await request.GetResponseAsync();
                if (response != null && response.StatusCode == HttpStatusCode.OK)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        return await reader.ReadToEndAsync();
                    }
                }
            }
            catch (WebException we)
            {
                return ExceptionHandling(we);
            }
            return string.Empty;
        }

        /// <summary>
        /// For a 400 or 500 response with a non-empty body, returns that body. Otherwise it closes
        /// the response and returns the exception message, or null when ex is null. For example, a
        /// 404 gives the message, while a 500 carrying JSON gives the JSON.
        /// </summary>
        public static string ExceptionHandling(WebException ex)
        {
            if (ex != null)
            {
                HttpWebResponse errorResponse;
                if ((errorResponse = ex.Response as HttpWebResponse) != null)
                {
                    if (errorResponse.StatusCode == HttpStatusCode.BadRequest || errorResponse.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        using (var reader = new StreamReader(errorResponse.GetResponseStream()))
                        {
                            string text = reader.ReadToEnd();
                            if (!string.IsNullOrEmpty(text))
                            {
                                return text;
                            }
                        }
                    }
                    errorResponse.Close();
                }
            }

            return ex?.Message;
        }
    }
}
