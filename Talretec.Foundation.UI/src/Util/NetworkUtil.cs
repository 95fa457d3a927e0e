namespace Talretec.Util
{
	using System.IO;
	using System.Net;

	/// <summary>
	/// http 접근에 대한 util.
	/// </summary>
	public sealed class NetworkUtil
	{
		/// <summary>
		/// 파일 존재확인.
		/// You can use the HEAD method to be frugal with bandwidth, 
		/// if you don't need the content itself, just information about the resource (i.e. true/false for its existence).
		/// </summary>
		/// <param name="url">대상 파일 URI</param>
		/// <returns>존재 true /미존재 false</returns>
		public static bool RemoteFileExists(string url)
		{
			// Any failure returns false, including an invalid or null URL, a network error or a
			// non-success status. GetResponse throws on those.
			try
			{
				var request = WebRequest.Create(url) as HttpWebRequest;
				request.Method = "HEAD";

				var response = request.GetResponse() as HttpWebResponse;
				// StatusCode is still readable after Close because it was captured when the
				// response was received.
				response.Close();

				return response.StatusCode == HttpStatusCode.OK;
			}
			catch
			{
				return false;
			}
		}
	}
}
