namespace Hcl.Updater.Shape
{
    /// <summary>
    /// Picture board actions of the engine that the picture updaters ask about.
    /// </summary>
    internal static class HiBoard
    {
        internal enum BoardAction
        {
            kPictureRecoloring = 0x7300,
        }
    }
}
