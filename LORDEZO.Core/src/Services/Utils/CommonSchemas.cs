/*
 * Declares a handler delegate for received lines and an enumeration that classifies code objects.
 */
using Velrazo.Debug.Commands;

namespace LORDEZO.Core.Services.Utils
{
    /// <summary>
    /// LineReceivedEventArgs is resolved from the imported Velrazo.Debug.Commands namespace.
    /// </summary>
    public delegate void LineReceivedEventHandler(object sender, LineReceivedEventArgs e);

    /// <summary>
    /// Values are explicit and run consecutively from zero to fourteen, so they map directly to
    /// integers.
    /// </summary>
    public enum CodeObjectType
    {
        cotMethod = 0,
        cotProperty = 1,
        cotEvent = 2,
        cotKeyword = 3,
        cotVar = 4,
        cotVarBit = 5,
        cotDefine = 6,
        cotVarStatic = 7,
        cotVarFixed = 8,
        cotStructure = 9,
        cotDelegate = 10,
        cotSnippet = 11,
        cotObject = 12,
        cotVarVCB = 13,
        cotCondition = 14
    }        
}
