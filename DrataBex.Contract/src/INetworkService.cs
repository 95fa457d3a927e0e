using System.ServiceModel;

namespace DrataBex.Contract
{
    /// <summary>
    /// Service the host exposes to the DrataBex agent over a named pipe. The agent binds its
    /// callback channel (<see cref="ICallback"/>) and reports data and status through it.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(ICallback))]
    public interface INetworkService
    {
        [OperationContract(IsOneWay = true)]
        void BindService();

        [OperationContract(IsOneWay = true)]
        void TransmitData(string header, string text, string path);

        [OperationContract(IsOneWay = true)]
        void WakeUp();

        [OperationContract(IsOneWay = true)]
        void NotifyStatus(int status, string functionKey, bool data);
    }
}
