/*
 * Declares a session-based WCF contract in which one-way Connect opens the session and one-way
 * Disconnect ends it.
 */
using System.ServiceModel;
using LORDEZO;
using LORDEZO.Debugger.Common;
using Velrazo.Debug;

namespace LORDEZO
{
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IDebugService
    {
        [OperationContract(IsOneWay = true, IsInitiating = true)]
        void Connect();

        [OperationContract(IsOneWay = true, IsTerminating = true)]
        void Disconnect();
    }
}
