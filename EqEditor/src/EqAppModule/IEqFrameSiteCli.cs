namespace EqAppModule
{
    /// <summary>
    /// The calls the equation engine makes back into the editor frame, reached through
    /// EqFrameSiteProxy.
    /// </summary>
    public interface IEqFrameSiteCli
    {
        void OnChangedScriptZoom();
        void OnChangedEditMode();
        void SetFocus2ScriptCombo();
        bool IsCheckedAutoComplete();
        void ExitFrame();
    }
}
