namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A widget a dialog checks or unchecks when the user presses its check-all key.
    /// </summary>
    public interface IInputCheckKeyEvent
    {
        void SetCheckState(bool isChecked);
    }
}
