/*
 * The manager exposes a settable provider and an Execute that returns int; a provider receives a
 * percentage together with state.
 */
namespace LORDEZO.Core
{
    public interface IVTBLongOperationManager
    {
        IVTBLongOperationProvider Provider { get; set; }

        int Execute();
    }


    public interface IVTBLongOperationProvider
    {
        void ReportProgress(int percentage, LongOperationProviderArguments state);
    }
}
