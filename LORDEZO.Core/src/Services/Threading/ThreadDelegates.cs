/*
 * Declares three thread lifecycle callback delegates, each taking only the sender object.
 */
namespace LORDEZO.Core.Services.Threading
{
    public delegate void ThreadStarted(object sender);
    public delegate void ThreadTerminated(object sender);
    public delegate void ThreadAborted(object sender);
}
