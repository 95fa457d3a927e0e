/*
 * Holds a single lazily created, process-wide list of document proxies. CreateDocumentProxy makes
 * a native document and records its proxy, RemoveDocument takes the proxy out and frees its native
 * document, and GetCount reports how many remain.
 */
using System.Collections.Generic;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// The engine's list of open documents (one per process).
    /// </summary>
    public class HwordDocumentManagerProxy
    {
        private static HwordDocumentManagerProxy s_Instance;
        private readonly List<HwordDocProxy> m_Documents = new List<HwordDocProxy>();

        public static HwordDocumentManagerProxy GetInst()
        {
            if (s_Instance == null)
                s_Instance = new HwordDocumentManagerProxy();
            return s_Instance;
        }

        public unsafe HwordDocProxy CreateDocumentProxy()
        {
            HwordDocProxy doc = new HwordDocProxy(HwordEngineApi.DocCreate());
            m_Documents.Add(doc);
            return doc;
        }

        public void RemoveDocument(HwordDocProxy doc)
        {
            // Release runs only when the proxy was in the list, so removing it twice frees the
            // native document just once.
            if (doc != null && m_Documents.Remove(doc))
                doc.Release();
        }

        public int GetCount()
        {
            return m_Documents.Count;
        }
    }
}
