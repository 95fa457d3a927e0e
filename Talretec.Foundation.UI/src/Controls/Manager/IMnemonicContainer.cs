namespace Talretec.Controls.Manager
{
    /// <summary>
    /// A view whose items take access keys (a frame, a dialog, a popup or panel opened by a key).
    /// </summary>
    public interface IMnemonicContainer
    {
        MnemonicItems GetMnemonicItems(bool reset = true);
    }
}
