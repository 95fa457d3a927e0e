using System;

namespace HanPhotoAppModule
{
    /// <summary>
    /// What the photo engine asks of the app and tells it: strings, the visible workspace, the
    /// transparency cursor, the ruler state, status texts, previews and progress.
    /// </summary>
    public interface IHanPhotoAppProperty
    {
        void Update(int flag);

        string GetString(string key);

        int GetStringLength(string key);

        int GetActiveWorkspace();

        string GetTransparentCursorPath();

        int GetTransparentCursorPathLength();

        bool GetIsRotating();

        void UpdateFileInfo(int width, int height);

        void UpdateCurrentPositionAndColor(int ptCurrentPosX, int ptCurrentPosY, int clrPixel);

        void UpdateZoomPreview(IntPtr hdc, int width, int height);

        void UpdateRGBAPreview(IntPtr hdc);

        void SimpleAdjustProgressDlg(int pos);

        Boolean StartPixelRemoverProgressDlg(IntPtr p, IntPtr pAlphaMask, int x, int y, int width, int height, int stride);

        void PixelRemoverProgressDlg(int pos);
    }
}
