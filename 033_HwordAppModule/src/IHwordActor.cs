namespace HwordAppModule
{
    /// <summary>
    /// An actor that runs an engine action: it fills the action's parameter set (Init), lets the
    /// user change it (Modify), and runs it.
    /// </summary>
    public interface IHwordActor
    {
    }
}
