// Stand-in for the native image engine's callback class (the abstract class the engine calls to
// reach its host): the wrapper's HanPhotoAppPropertyProxy implements it over the app's
// IHanPhotoAppProperty. Strings cross as NUL-terminated UTF-16 buffers, as in the native engine.
using System;

public unsafe interface IHanPhotoAppPropertyNative
{
    void Update(int flag);

    /// <summary>Copies the string of the key into buffer (size characters with the NUL).</summary>
    void GetString(char* key, char* buffer, int size);

    int GetStringLength(char* key);

    int GetActiveWorkspace();

    void GetTransparentCursorPath(char* buffer, int size);

    int GetTransparentCursorPathLength();

    bool GetIsRotating();

    void UpdateFileInfo(int width, int height);

    void UpdateCurrentPositionAndColor(int x, int y, int colorRef);

    void UpdateZoomPreview(IntPtr hdc, int width, int height);

    void UpdateRGBAPreview(IntPtr hdc);

    void SimpleAdjustProgressDlg(int pos);

    bool StartPixelRemoverProgressDlg(IntPtr bits, IntPtr alphaMask, int x, int y, int width, int height, int stride);

    void PixelRemoverProgressDlg(int pos);
}
