// Stand-in for the native equation engine's frame-site interface: the calls the engine makes
// back into the editor frame. The wrapper implements it and forwards to the managed frame.
public abstract class IEqFrameSite
{
    public abstract void OnChangedScriptZoom();
    public abstract void OnChangedEditMode();
    public abstract void SetFocus2ScriptCombo();
    public abstract bool IsCheckedAutoComplete();
    public abstract void ExitFrame();
}
