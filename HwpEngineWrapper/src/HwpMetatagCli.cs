/*
 * Walks the active document's meta tags as a cursor: InitMetaTag must come first, allocating a
 * small native block whose position field is the cursor and loading the tag list, then each
 * NextMetaTagString call returns one entry and advances. The object is a shared instance reached
 * through Instance, and a null lifetime lease keeps remote proxies from expiring.
 */
using std;
using System;

using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace HwpEngineWrapper
{
    public class MetaTagInfoCli
    {
        private string strType;
        private uint m_InstID;

        public void SetMetaTagInfo(string type, uint InstID)
        {
            strType = type;
            m_InstID = InstID;
        }

        public string GetTagType()
        {
            return strType;
        }

        public uint GetInstID()
        {
            return m_InstID;
        }

        public MetaTagInfoCli()
        {
            m_InstID = 0;
        }
    }

    public class HwpMetatagCli : MarshalByRefObject, IDisposable
    {
        static HwpMetatagCli s_Instance = null;
        unsafe private HwpMetatagNative* m_Metatag;

        [HandleProcessCorruptedStateExceptions]
        unsafe protected virtual void Dispose(Boolean disposing)
        {
            if (true == disposing)
            {
                // Clearing the field before the delete means a second Dispose(true) finds null and
                // deletes nothing, and SuppressFinalize keeps the finalizer branch from freeing it
                // again.
                HwpMetatagNative* pMetatag = m_Metatag;
                m_Metatag = null;
                if (pMetatag != null)
                    HwpEngine.OperatorDelete(pMetatag, 8);
            }
            else
            {
                HwpMetatagNative* pMetatag = m_Metatag;
                if (pMetatag != null)
                    HwpEngine.OperatorDelete(pMetatag, 8);
            }
        }

        ~HwpMetatagCli()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private System.Collections.Generic.List<string> m_Tags;

        /// <summary>
        /// Starts a walk over the meta tags of the active document; false when it has none.
        /// </summary>
        unsafe public bool InitMetaTag()
        {
            if (m_Metatag == null)
                m_Metatag = (HwpMetatagNative*)HwpEngine.OperatorNew(8);
            // Each call restarts the walk from the first tag, reusing the native block if one
            // exists.
            m_Metatag->position = 0;
            m_Tags = HwpEngine.MetaTags();
            return m_Tags.Count > 0;
        }

        /// <summary>
        /// The next tag as its text; info gets its type and instance id. False past the last one.
        /// </summary>
        unsafe public bool NextMetaTagString(ref string tag, MetaTagInfoCli info)
        {
            if (m_Metatag == null || m_Tags == null || m_Metatag->position >= m_Tags.Count)
                return false;
            int index = m_Metatag->position++;
            string entry = m_Tags[index];
            // Text before the first colon is the type, text after it the tag: "keyword:draft" at
            // index 0 gives tag "draft", type "keyword" and instance id 1. Without a colon IndexOf
            // returns -1, so tag is the whole entry and, when info is passed, Substring(0, -1)
            // throws ArgumentOutOfRangeException.
            int colon = entry.IndexOf(':');
            tag = entry.Substring(colon + 1);
            if (info != null)
                info.SetMetaTagInfo(entry.Substring(0, colon), (uint)(index + 1));
            return true;
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public override Object InitializeLifetimeService()
        {
            return null;
        }

        public static HwpMetatagCli Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwpMetatagCli();
                }

                return s_Instance;
            }
        }
    }
}
