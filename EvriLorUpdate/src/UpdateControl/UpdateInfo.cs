/*
 * Holds the notice addresses for an update: one parsed front-notice Uri and three raw URL strings,
 * filled through the internal setters and read back through the public virtual getters of
 * IUpdateInfo.
 */
using System;

using EvriLor.Update.UpdateControl.Util;

using PacketLib;

namespace EvriLor.Update.UpdateControl
{
    class UpdateInfo : IUpdateInfo
    {
        private Uri m_frontNotice;
        private string m_frontNoticeUrl;
        private string m_selectNoticeUrl;
        private string m_endNoticeUrl;

        /// <summary>
        /// Passes the string through CommonMethods.SelectFrontNoticeLanguage before parsing, and
        /// accepts only an absolute URI. A failed parse returns false and, because TryCreate always
        /// assigns its out argument, leaves m_frontNotice null, discarding any earlier value.
        /// </summary>
        internal bool SetFrontNotice(String uri)
        {
            uri = CommonMethods.SelectFrontNoticeLanguage(uri);
            return Uri.TryCreate(uri, UriKind.Absolute, out m_frontNotice);
        }
        internal bool SetFrontNotice(Uri uri)
        {
            if (uri != null)
            {
                m_frontNotice = uri;
                return true;
            }

            return false;
        }
        /// <summary>
        /// The string setters reject only null, keeping the old value and returning false; an empty
        /// string is accepted and stored.
        /// </summary>
        internal bool SetFrontNoticeUrl(String url)
        {
            if (url != null)
            {
                m_frontNoticeUrl = url;
                return true;
            }

            return false;
        }
        internal bool SetSelectNoticeUrl(String url)
        {
            if (url != null)
            {
                m_selectNoticeUrl = url;
                return true;
            }

            return false;
        }
        internal bool SetEndNoticeUrl(String url)
        {
            if (url != null)
            {
                m_endNoticeUrl = url;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each getter returns null until its matching setter has succeeded.
        /// </summary>
        public virtual Uri GetFrontNotice()
        {
            return m_frontNotice;
        }
        public virtual String GetFrontNoticeUrl()
        {
            return m_frontNoticeUrl;
        }
        public virtual String GetSelectNoticeUrl()
        {
            return m_selectNoticeUrl;
        }
        public virtual String GetEndNoticeUrl()
        {
            return m_endNoticeUrl;
        }
    }
}
