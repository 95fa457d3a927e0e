namespace BriraTor
{
    /// <summary>
    /// An app module's action manager, which creates the TalretecAction objects for its frames;
    /// no code here calls a member of it.
    /// </summary>
    public interface IActionManagerCli
    {
    }
}
