/*
 * Holds named debug values for a target in a string-keyed dictionary and exposes the TimeMul and
 * TimeDiv entries as doubles.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Target
{
    public class ELSAVIATargetDebugData:Dictionary<string,object>
    {
        public ELSAVIATargetDebugData()
        {
        }

        public double TimeMultiplier
        { 
            get
            {
                if(!this.ContainsKey("TimeMul"))
                    return -1;
                double mul = -1;
                try
                {
                    mul = Convert.ToDouble(this["TimeMul"]);
                }
                catch
                {
                    mul = -1;
                }
                return mul;
            } 
        }

        public double TimeDivider
        { 
            get 
            {
                // Uses the same -1 fallback for an absent or unconvertible TimeDiv.
                if (!this.ContainsKey("TimeDiv"))
                    return -1;
                double div = -1;
                try
                {
                    div = Convert.ToDouble(this["TimeDiv"]);
                }
                catch
                {
                    div = -1;
                }
                return div;            
            } 
        }
    }
}
