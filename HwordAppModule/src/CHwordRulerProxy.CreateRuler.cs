/*
 * Passes ruler creation for a frame app view, parent window and ruler style straight to the native
 * SDK wrapper.
 */
namespace HwordAppModule
{
    public partial class CHwordRulerProxy
    {
        private static unsafe void* AppSDKWrapper_CreateHwordRuler(CHwordFrameAppView* view, void* parent, int rulerStyle)
        {
            return AppSDKWrapper.AppSDKWrapper_CreateHwordRuler(view, parent, rulerStyle);
        }
    }
}
