// Stand-in for the native SDK entry points the wrapper calls directly: the ruler window (none is
// created here: no native window exists) and the installed-product check of the language updater
// (the engine is not installed on this machine).
public static unsafe class AppSDKWrapper
{
    public static void* AppSDKWrapper_CreateHwordRuler(CHwordFrameAppView* view, void* parent, int rulerStyle) => null;
}

public static class CNeedUpdateLanguageNative
{
    public static int IsInstalledHword() => 0;
}
