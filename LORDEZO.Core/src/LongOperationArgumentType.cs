/*
 * Long operation argument kinds, numbered Setup 0 through Reset 6.
 */
namespace LORDEZO.Core
{
    public enum LongOperationArgumentType
    {
        Setup,
        Message,
        StepData,
        End,
        Error,
        Close,
        Reset
    }
}
