namespace DrataBex.Host.Contract
{
    /// <summary>
    /// Data sent by the agent: header, text and the path it was saved to.
    /// </summary>
    public delegate void ReceiveMessageHandler(object sender, string header, string s, string path);
}
