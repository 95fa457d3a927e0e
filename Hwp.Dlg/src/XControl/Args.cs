namespace Hwp.XControl
{
    /// <summary>
    /// Set id of a message's argument set and the item of its answer.
    /// </summary>
    public enum Args
    {
        Set = ID.ArgsSet,
        Result = ID.Result_1
    }
}
