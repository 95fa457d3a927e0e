namespace DrataBex.Host.Contract
{
    /// <summary>
    /// Status sent by the agent for a function key.
    /// </summary>
    public delegate void ReceiveStatusHandler(object sender, int status, string functionKey, bool data);
}
