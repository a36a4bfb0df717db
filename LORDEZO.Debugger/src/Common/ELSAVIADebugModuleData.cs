/*
 * Reads the compiler's debug text for one module into two structures. Variables come from the
 * block between "#BEGIN VAR" and "#END VAR", and breakpoints are stored under their source line
 * number. ParseVariablesData rebuilds the variables from scratch, while ParseBreakPointsData adds
 * to whatever the breakpoint map already holds. Variables of unknown size borrow the size of an
 * earlier entry at the same offset, so that entry must come first in the input.
 */
using System;
using System.Globalization;

namespace LORDEZO.Debugger.Common
{
    /// <summary>
    /// Represents debug information about a module
    /// </summary>
    public class ELSAVIADebugModuleData
    {
        /// <summary>
        /// Both getters return these instances themselves, so anything a caller adds or clears
        /// changes the module's own data.
        /// </summary>
        protected ELSAVIADebugModuleBreakpoints _breakpoints = new ELSAVIADebugModuleBreakpoints();
        protected ELSAVIADebugVariablesCollection _variables = new ELSAVIADebugVariablesCollection();

        public ELSAVIADebugModuleData()
        {
            
        }

        /// <summary>
        /// Module name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Module breakpoints
        /// </summary>
        public ELSAVIADebugModuleBreakpoints Breakpoints
        {
            get
            {
                return this._breakpoints;
            }
        }

        /// <summary>
        /// Module variables
        /// </summary>
        public ELSAVIADebugVariablesCollection Variables
        {
            get
            {
                return this._variables;
            }
        }

        /// <summary>
        /// The collection is cleared before the null and empty checks, so a call that returns false
        /// still leaves no variables. Otherwise the result is true even when no "#BEGIN VAR" marker
        /// is found. Markers are matched after trimming and are case-sensitive. Without "#END VAR",
        /// reading runs to the last line. Lines that FromString rejects are skipped.
        /// </summary>
        public bool ParseVariablesData(string[] lines)
        {
            this.Variables.Clear();

            if (lines == null) 
            { 
                return false; 
            }           
            
            if (lines.Length == 0) 
            { 
                return false;
            }           

            bool b = false;

            foreach (string line in lines)
            {
                string s = line.Trim();

                if (b == false)
                {
                    if (string.Compare("#BEGIN VAR", s) == 0)
                    {
                        b = true;
                    }
                    continue;
                }
                if (b && string.Compare("#END VAR", s) == 0) { break; }

                ELSAVIADebugVariable var = ELSAVIADebugVariable.FromString(s);
                if (var != null)
                {
                    // A negative size means FromString did not recognise the type name. For
                    // example, a CHAR entry at offset 10 gives a later unsized entry at offset 10
                    // a size of 1. If no earlier non-bit entry has that offset, the line is
                    // dropped.
                    if (var.ByteDimension < 0)
                    {
                        ELSAVIADebugVariable refVar = this.Variables.FindFromOffset(var.Offset);

                        if (refVar == null)
                        {
                            continue;
                        }

                        var.ByteDimension = refVar.ByteDimension;
                    }

                    this.Variables.Add(var);
                }
            }

            return true;
        }

        /// <summary>
        /// Each line is split on single spaces, and lines with fewer than five tokens are ignored.
        /// Token 0 is never read. The other tokens are upper-cased, so the "&amp;" code reference
        /// is stored in upper case. A non-numeric value after N, BRK or # throws out of this
        /// method.
        /// </summary>
        public bool ParseBreakPointsData(string[] lines)
        {
            if (lines == null)
            {
                return false;
            }

            if (lines.Length == 0)
            {
                return false;
            }

            ELSAVIADebugBreakpointsCollection breakPoints = null;
            ELSAVIADebugBreakpoint breakPoint = null;
            // This sentinel stands for "no line seen yet", so the first N token does not flush an
            // empty group.
            int lineNumber = int.MinValue ; 

            foreach (string s in lines)
            {
                string[] split = s.Split(' ');

                if (split.Length >= 5)
                {
                    for (int i = 1; i < split.Length; i++)
                    {
                        string item = split[i].ToUpper(CultureInfo.InvariantCulture);

                        if (item.IndexOf("N") == 0)
                        {
                            item = item.Substring(1);
                            int itemInt = Convert.ToInt32(item);

                            // Breakpoints that share a line number go into one collection, which
                            // is flushed when the number changes. For example, with N5, N5 and
                            // then N7, the two line-5 breakpoints are stored under 5 at the moment
                            // N7 is read.
                            if (lineNumber != itemInt)
                            {
                                if (lineNumber != int.MinValue && breakPoints != null)
                                {
                                    if (breakPoint != null)
                                    {
                                        breakPoints.Add(breakPoint);
                                    }

                                    this.Breakpoints.Add(lineNumber, breakPoints);

                                    breakPoint = null;
                                }

                                breakPoints = new ELSAVIADebugBreakpointsCollection();
                            }

                            // On a repeated line number, the finished breakpoint joins the current
                            // group before a new one replaces it. After a flush this variable is
                            // null, so nothing is added twice.
                            if (breakPoint != null)
                            {
                                breakPoints.Add(breakPoint);
                            }

                            breakPoint = new ELSAVIADebugBreakpoint();

                            breakPoint.NLine = itemInt;
                            lineNumber = itemInt;
                        }
                        else if (item.IndexOf("BRK") == 0)
                        {
                            item = item.Substring(3);
                            int itemInt = Convert.ToInt32(item);
                            breakPoint.LinesOrTypes.Add(itemInt);
                        }
                        else if (item.IndexOf("&") == 0)
                        {
                            item = item.Substring(1);
                            breakPoint.CodeRef = item.Trim();
                        }
                        else if (item.IndexOf("#") == 0)
                        {
                            item = item.Substring(1);
                            int itemInt = Convert.ToInt32(item);
                            breakPoint.Address = itemInt;
                        }
                    }
                }
            }


            // Groups are only flushed when a new number appears, so the last breakpoint and its
            // group have to be stored here.
            if (breakPoints != null)
            {
                if (breakPoint != null)
                {
                    breakPoints.Add(breakPoint);
                }

                this.Breakpoints.Add(lineNumber, breakPoints);
            }

            return true;
        }
    }
}
