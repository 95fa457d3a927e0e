namespace Hcl.Updater.Tool
{
    /// <summary>
    /// Script kinds of a document, as the engine reports them.
    /// </summary>
    internal enum ScriptType
    {
        Script,
        VBA,
    }
}
