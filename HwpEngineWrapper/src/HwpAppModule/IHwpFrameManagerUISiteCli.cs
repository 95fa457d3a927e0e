namespace HwpAppModule
{
    /// <summary>
    /// What the engine calls on the app's frame manager: make a frame, enable or disable every
    /// window (around a modal engine dialog), exit.
    /// </summary>
    public interface IHwpFrameManagerUISiteCli
    {
        void OnExit();
        HwpFrameProxy OnCreateFrame();
        void OnEnableAllWindows(bool enable);
    }
}
