namespace DrataBex.Host.Contract
{
    /// <summary>
    /// Host side of the DrataBex channel, as the application drives it.
    /// </summary>
    public interface IHostService
    {
        void StartService(string urlParam, string arguments, ReceiveMessageHandler dataFromAgent, ReceiveStatusHandler statusFromAgent);

        void StopService();

        void SendMsg(string fk, string app, string s);

        void RequestFunctionEnableState(string url, string functionKey);

        void SetEnableOfFuction(string url, string functionKey, bool enable);
    }
}
