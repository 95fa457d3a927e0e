using System;
using System.Collections.Generic;
using HwordAppModuleApi;

namespace HwordAppModule
{
    /// <summary>
    /// What the app tells the engine about documents (opened, previewed, DRM progress) and the
    /// engine properties it reads; DRM authentication is the engine's and stays in force.
    /// </summary>
    public class CHwordEngineSiteProxy : IDisposable
    {
        private readonly Dictionary<uint, int> m_Properties = new Dictionary<uint, int>();
        private readonly List<KeyValuePair<int, string>> m_DrmMessages = new List<KeyValuePair<int, string>>();

        /// <summary>
        /// Gives the property's value; a property never set leaves value as passed.
        /// </summary>
        public void GetProperty(uint id, ref int value)
        {
            int v;
            if (m_Properties.TryGetValue(id, out v))
                value = v;
        }

        public void SetProperty(uint id, int value)
        {
            m_Properties[id] = value;
        }

        /// <summary>
        /// The last document opened into a view, and the last one previewed.
        /// </summary>
        public string LastOpenedPath { get; private set; }
        public string LastPreviewPath { get; private set; }

        public void NotifyDocumentOpened(string filePath, IntPtr viewHandle)
        {
            LastOpenedPath = filePath;
        }

        public void NotifyDocumentPreview(string filePath, IntPtr handle)
        {
            LastPreviewPath = filePath;
        }

        public void NotifyDRMMessage(int progressType, string filePath)
        {
            m_DrmMessages.Add(new KeyValuePair<int, string>(progressType, filePath));
        }

        /// <summary>
        /// The DRM rights of the file (bit 1: open, bit 2: edit).
        /// </summary>
        public uint DRMAuthenticate(string filePath)
        {
            return HwordEngineApi.DRMAuthenticate(filePath);
        }

        public void Dispose()
        {
        }
    }
}
