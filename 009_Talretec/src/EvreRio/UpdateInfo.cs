/*
 * Holds the front-notice URI and three notice URL strings, which are read back through IUpdateInfo
 * getters. The internal setters reject null and keep the earlier value in that case. The string
 * overload of SetFrontNotice first maps the text through CommonMethods.SelectFrontNoticeLanguage,
 * logs the result, and then parses it as an absolute URI.
 */
using System;
using Talretec.Update.Util;

namespace EvreRio
{
	#region public interface
	#region UpdateInfo : IUpdateInfo
	internal class UpdateInfo : IUpdateInfo
	{
		// Methods
		internal bool SetFrontNotice(string uri)
		{
			uri = CommonMethods.SelectFrontNoticeLanguage(uri);
			UpdateLog.WriteLog(true, string.Format("DEBUG: FrontNotice URI == {0}", uri), UpdateServerResult.OK);

			// Uri.TryCreate writes null to its out argument when parsing fails, so an unparsable
			// string clears any front notice set earlier and returns false.
			return System.Uri.TryCreate(uri, System.UriKind.Absolute, out m_frontNotice);
		}
		internal bool SetFrontNotice(System.Uri uri)
		{
			if (uri != null)
			{
				m_frontNotice = uri;
				return true;
			}
			return false;
		}
	
		internal bool SetFrontNoticeUrl(string url)
		{
			if (url != null)
			{
				m_frontNoticeUrl = url;
				return true;
			}
			return false;
		}

		internal bool SetSelectNoticeUrl(string url)
		{
			if (url != null)
			{
				m_selectNoticeUrl = url;
				return true;
			}
			return false;
		}

		internal bool SetEndNoticeUrl(string url)
		{
			if (url != null)
			{
				m_endNoticeUrl = url;
				return true;
			}
			return false;
		}

		public virtual System.Uri GetFrontNotice()
		{
			return m_frontNotice;
		}

		public virtual string GetFrontNoticeUrl()
		{
			return m_frontNoticeUrl;
		}

		public virtual string GetSelectNoticeUrl()
		{
			return m_selectNoticeUrl;
		}

		public virtual string GetEndNoticeUrl()
		{
			return m_endNoticeUrl;
		}

		// Members
		private System.Uri m_frontNotice;
		private string m_frontNoticeUrl;
		private string m_selectNoticeUrl;
		private string m_endNoticeUrl;
	}
	#endregion
	#endregion
}
