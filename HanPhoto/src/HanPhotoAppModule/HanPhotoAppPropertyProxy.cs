using System;

namespace HanPhotoAppModule
{
    /// <summary>
    /// The engine's callback object: holds the app's property and hands each engine call on to
    /// it, copying strings into the engine's buffers.
    /// </summary>
    unsafe class HanPhotoAppPropertyProxy : IHanPhotoAppPropertyNative
    {
        private IHanPhotoAppProperty m_Site;

        public HanPhotoAppPropertyProxy(IHanPhotoAppProperty site)
        {
            m_Site = site;
        }

        /// <summary>
        /// Copies at most size - 1 characters and always ends the buffer with NUL.
        /// </summary>
        private static void CopyString(string text, char* buffer, int size)
        {
            // A null buffer or a size of zero or less leaves memory untouched. A null text writes
            // just the terminating NUL.
            if (buffer == null || size <= 0)
                return;
            int count = 0;
            if (text != null)
            {
                // Example: with size 5 and text "photos", "phot" is copied followed by a NUL. With
                // size 1 only the NUL is written.
                count = Math.Min(text.Length, size - 1);
                for (int i = 0; i < count; i++)
                    buffer[i] = text[i];
            }
            buffer[count] = '\0';
        }

        public void Update(int flag)
        {
            m_Site.Update(flag);
        }

        /// <summary>
        /// The key must be a NUL-terminated string, because it is read up to its terminator.
        /// </summary>
        public void GetString(char* key, char* buffer, int size)
        {
            CopyString(m_Site.GetString(new string(key)), buffer, size);
        }

        /// <summary>
        /// The length comes from the site unchanged. GetString then writes at most size - 1
        /// characters of the text plus a NUL.
        /// </summary>
        public int GetStringLength(char* key)
        {
            return m_Site.GetStringLength(new string(key));
        }

        public int GetActiveWorkspace()
        {
            return m_Site.GetActiveWorkspace();
        }

        public void GetTransparentCursorPath(char* buffer, int size)
        {
            CopyString(m_Site.GetTransparentCursorPath(), buffer, size);
        }

        public int GetTransparentCursorPathLength()
        {
            return m_Site.GetTransparentCursorPathLength();
        }

        public bool GetIsRotating()
        {
            return m_Site.GetIsRotating();
        }

        public void UpdateFileInfo(int width, int height)
        {
            m_Site.UpdateFileInfo(width, height);
        }

        public void UpdateCurrentPositionAndColor(int x, int y, int colorRef)
        {
            m_Site.UpdateCurrentPositionAndColor(x, y, colorRef);
        }

        public void UpdateZoomPreview(IntPtr hdc, int width, int height)
        {
            m_Site.UpdateZoomPreview(hdc, width, height);
        }

        public void UpdateRGBAPreview(IntPtr hdc)
        {
            m_Site.UpdateRGBAPreview(hdc);
        }

        public void SimpleAdjustProgressDlg(int pos)
        {
            m_Site.SimpleAdjustProgressDlg(pos);
        }

        public bool StartPixelRemoverProgressDlg(IntPtr bits, IntPtr alphaMask, int x, int y, int width, int height, int stride)
        {
            return m_Site.StartPixelRemoverProgressDlg(bits, alphaMask, x, y, width, height, stride);
        }

        public void PixelRemoverProgressDlg(int pos)
        {
            m_Site.PixelRemoverProgressDlg(pos);
        }
    }
}
