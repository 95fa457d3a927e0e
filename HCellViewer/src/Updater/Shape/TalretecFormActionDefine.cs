namespace Hcl.Updater.Shape
{
    /// <summary>
    /// Shape format actions of the engine that the updaters ask about.
    /// </summary>
    internal enum TalretecFormActionDefine
    {
        kActionShapeSpPrArrows = 24576,
    }
}
