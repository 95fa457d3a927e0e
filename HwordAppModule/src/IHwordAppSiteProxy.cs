namespace HwordAppModule
{
    /// <summary>
    /// What the engine asks of the app: its frames and quitting.
    /// </summary>
    public interface IHwordAppSiteProxy
    {
        int GetFrameCount();
        HwordFrameProxy GetFrameByIndex(int index);
        HwordFrameProxy GetActiveFrameProxy();
        void Quit();
    }
}
