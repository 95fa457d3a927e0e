using System;
using HwordAppModuleApi;
using HwordEngineModule;

namespace HwordAppModule
{
    /// <summary>
    /// The engine's global checks: file types, text previews, the clipboard, the licence and the
    /// DRM action checks (the licence and DRM checks answer as the engine does, here refused).
    /// </summary>
    public class CHwordEngineProxy : IDisposable
    {
        public HwordEngineProxy.HwordFileType GetFileType(string filePath)
        {
            return (HwordEngineProxy.HwordFileType)HwordEngineApi.GetFileType(filePath);
        }

        public string GetPreviewText(string filePath, int codePage)
        {
            return HwordEngineApi.PreviewText(filePath, codePage);
        }

        /// <summary>
        /// Leaves what the marker put on the clipboard there after the app exits.
        /// </summary>
        public void FlushClipboard(HwordMarkerProxy marker)
        {
            if (marker != null)
                OleFlushClipboard();
        }

        [System.Runtime.InteropServices.DllImport("ole32.dll")]
        private static extern int OleFlushClipboard();

        /// <summary>
        /// Whether the file is one the engine saved on its own (an auto-save copy).
        /// </summary>
        public bool IsAutoSavedFile(string filePath)
        {
            return !string.IsNullOrEmpty(filePath) && HwordEngineApi.IsAutoSavedFile(filePath);
        }

        public bool IsLicenseExpired()
        {
            return HwordEngineApi.IsLicenseExpired();
        }

        public bool CheckActionEnable(int actionId)
        {
            return HwordEngineApi.DRMCheckAction(actionId);
        }

        public bool CheckActionExecute(int actionId)
        {
            return HwordEngineApi.DRMCheckAction(actionId);
        }

        public bool CheckActionExecute(string actionName)
        {
            return HwordEngineApi.DRMCheckAction(actionName);
        }

        public void Dispose()
        {
        }
    }
}
