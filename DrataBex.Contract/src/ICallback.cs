/*
 * Declares four one-way calls that the host sends back to the agent, carrying data and requests
 * about channels and function enable state.
 */
using System.ServiceModel;

namespace DrataBex.Contract
{
    /// <summary>
    /// Calls the host makes back to the DrataBex agent.
    /// </summary>
    public interface ICallback
    {
        /// <summary>
        /// IsOneWay means the sender does not wait for a reply, so these calls return nothing.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Callback_TransmitData(string fk, string app, string s);

        [OperationContract(IsOneWay = true)]
        void Callback_RequestChannelDispose(string url);

        [OperationContract(IsOneWay = true)]
        void Callback_RequestFunctionEnableState(string url, string functionKey);

        [OperationContract(IsOneWay = true)]
        void Callback_RequestFunctionEnable(string url, string functionKey, bool enable);
    }
}
