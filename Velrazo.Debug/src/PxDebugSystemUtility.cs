/*
 * Scales values by a multiplier and divisor taken from the debugger settings and truncates the
 * results to fixed precision.
 */
using Velrazo.Debug.Data;

namespace Velrazo.Debug
{
    public class PxDebugSystemUtility
    {
        public static double CalculateTime(double val, PxDebugger debugger)
        {
            if (debugger == null)
                return 0.0;

            if (debugger.Settings == null)
                return 0.0;

            double mul = debugger.Settings.TimeMul;
            double div = debugger.Settings.TimeDiv;

            // A negative factor in the settings selects built-in factors by TargetName, with 1 and
            // 1 for any name not listed.
            if ((mul < 0.0) || (div < 0.0))
            {
                // --- Check default settings
                switch (debugger.Settings.TargetName)
                {
                    case "NG35":
                        mul = 8.0;
                        div = 75.0;
                        break;
                    case "NGWARP":
                        mul = 8.0;
                        div = 125.0;
                        break;
                    case "NGM-EVO":
                        mul = 8.0;
                        div = 10.0;
                        break;
                    case "NGQ":
                        mul = 8.0;
                        div = 10.0;
                        break;
                    default:
                        mul = 1.0;
                        div = 1.0;
                        break;
                }

            }

            // The /1000*1000 cancel up to rounding, so this truncates val*mul/div toward zero and
            // divides by 1000: val 750 with mul 8 and div 75 gives 80, returned as 0.08.
            return (int)(val * mul / div / 1000.0 * 1000.0) / 1000.0;
        }

        /// <summary>
        /// Expresses val as a percentage of TauValue truncated to one decimal, e.g. 37 of 120 gives
        /// 30.8; unlike CalculateTime it does not check debugger or Settings for null.
        /// </summary>
        public static double CalculatePercTime(double val, PxDebugger debugger)
        {
            double rp = (val * 100.0 / debugger.Settings.TauValue);
            return (int)(rp * 10.0) / 10.0;
        }
    }
}
