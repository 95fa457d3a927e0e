namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Where a skin lives: under the program folder or under the user's application data.
    /// </summary>
    public enum DirType
    {
        None,
        ExeDir,
        AppDataDir,
    }
}
