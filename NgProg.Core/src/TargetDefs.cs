/*
 * Constant string identifiers for the target devices, one per device.
 */
namespace NgProg.Core
{
    /// <summary>
    /// Names of the target devices
    /// </summary>
    public class TargetDefs
    {
        public const string NG35 = "NG35";

        public const string NGM13 = "NGM13";

        public const string NGMEVO = "NGM-EVO";

        public const string NGQ = "NGQ";

        public const string PEC70 = "NG29";

        public const string NGWARP = "NGWARP";
    }
}
