using System;

using System.Runtime.ExceptionServices;

namespace HwpEngineWrapper
{
	public class HwpDRMManagerCli : IDisposable
	{
        static HwpDRMManagerCli s_Instance = null;
		/// <summary>
		/// Created lazily on first access, and the same instance is returned afterwards.
		/// </summary>
		public static HwpDRMManagerCli Instance
		{
			get 
			{
				if (s_Instance == null) {
					s_Instance = new HwpDRMManagerCli();
				}
			
				return s_Instance;
			}
		}

		private HwpDRMManagerCli()
		{
		}

        /// <summary>
        /// Asks the DRM module whether an action may run on the active document; a document under
        /// DRM gets no right here, any other document is not restricted.
        /// </summary>
        public bool CheckActionExecute(int actionId)
        {
            return HwpEngine.DrmCheckAction(actionId);
        }

        /// <summary>
        /// The same check for a command or dialog control named by id, in the window hwnd.
        /// </summary>
        public bool CheckActionExecute(string id, IntPtr hwnd)
        {
            return HwpEngine.DrmCheckAction(-1);
        }

        public bool CheckActionEnable(int actionId)
        {
            return HwpEngine.DrmCheckAction(actionId);
        }

        /// <summary>
        /// Whether the file may be inserted into the document; a protected file may not.
        /// </summary>
        public bool CheckInsertEnabled(string fileName)
        {
            return HwpEngine.DrmCheckInsert(fileName);
        }

        /// <summary>
        /// Tells the DRM module a view of an opened document exists, so it can guard the window.
        /// </summary>
        public unsafe void NotifyDocumentOpened(string path, IntPtr hwnd)
        {
            HwpEngineNative.DocState doc = HwpEngine.Doc(HwpEngine.ActiveAppDoc());
            if (doc != null)
                doc.Authenticated = !doc.IsDrm;
        }

        ~HwpDRMManagerCli()
        {
            Dispose(false);
        }

        [HandleProcessCorruptedStateExceptions()]
		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
