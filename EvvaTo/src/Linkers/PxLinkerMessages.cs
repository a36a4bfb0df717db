/*
 * Collects linker messages in one static sink. Each SetVerbose call first checks Verbose. If
 * Verbose is set, the call gets its text from the error or warning tables, hands it to Verbose,
 * copies it to Stream and, for errors only, to ErrorStream, then returns it. The tables are built
 * on first lookup, so Reset and a later lookup can be called in any order. Verbose has to be
 * assigned before anything is recorded, while either stream may stay null.
 */
using System;
using EvvaTo.Utility;
using System.IO;

namespace EvvaTo.Linkers
{
    /// <summary>
    /// A static message sink shared by all callers; the settings apply process-wide.
    /// </summary>
    public class PxLinkerMessages
    {
        /// <summary>
        /// Texts indexed by error number; null until GetErrorMessage first runs or after Reset.
        /// </summary>
        public static string[] LinkerError;
        public static string[] LinkerWarning;

        /// <summary>
        /// Gates every SetVerbose call; Stream and ErrorStream only receive copies of what reaches
        /// it.
        /// </summary>
        public static IPxLinkVerbose Verbose { get; set; }

        public static StreamWriter Stream { get; set; }

        /// <summary>
        /// Receives error texts only; warnings and verbose messages never go here.
        /// </summary>
        public static StreamWriter ErrorStream { get; set; }

        /// <summary>
        /// Clearing the tables makes the next lookup rebuild them.
        /// </summary>
        public static void Reset()
        {
            LinkerError = null;
            LinkerWarning = null;
        }

        public static string SetVerboseMessage(string msg)
        {
            // With no Verbose sink set, nothing is logged, not even to the streams, and an empty
            // string is returned.
            if (Verbose == null) return string.Empty;
            Verbose.SetMessage(msg);
            if (Stream != null)
            {
                // Stream gets everything that reaches Verbose, so it is the full log.
                BuilderUtils.fprintf(Stream, msg);
            }
            return msg;
        }

        public static string SetVerboseError(string msg)
        {
            if (Verbose == null) return string.Empty;
            // -1 marks an error that has no message number.
            Verbose.AddError(-1, msg);

            if (Stream != null)
                BuilderUtils.fprintf(Stream, msg);
            if (ErrorStream != null)
                BuilderUtils.fprintf(ErrorStream, msg);
             return msg;
        }

        /// <summary>
        /// The table text goes out unformatted, so a message such as EL0001 keeps its literal {0}
        /// placeholder.
        /// </summary>
        public static string SetVerboseError(int errNum)
        {
            if (Verbose == null) return string.Empty;
            string msg = GetErrorMessage(errNum);
            Verbose.AddError(errNum, msg);

            if (Stream != null)
                BuilderUtils.fprintf(Stream, msg);
            if (ErrorStream != null)
                BuilderUtils.fprintf(ErrorStream, msg);
            return msg;
        }

        public static string SetVerboseError(int errNum, object data)
        {
            if (Verbose == null) return string.Empty;
            string sPrintMsg = string.Empty;
            BuilderUtils.sprintf(ref sPrintMsg, GetErrorMessage(errNum), data);
            Verbose.AddError(errNum, sPrintMsg);

            // This overload alone wraps the Stream copy in asterisks and brackets and adds CRLF;
            // ErrorStream still gets the plain text.
            if (Stream != null)
                BuilderUtils.fprintf(Stream, "**** [" + sPrintMsg + "] ****\r\n");
            if (ErrorStream != null)
                BuilderUtils.fprintf(ErrorStream, sPrintMsg);
            return sPrintMsg;
        }

        public static string SetVerboseError(int errNum, object data1, object data2)
        {
            if (Verbose == null) return string.Empty;
            string sPrintMsg = string.Empty;
            // Two values fill {0} and {1}, which suits texts such as EL0013.
            BuilderUtils.sprintf(ref sPrintMsg, GetErrorMessage(errNum), data1, data2);
            Verbose.AddError(errNum, sPrintMsg);
            if (Stream != null)
                BuilderUtils.fprintf(Stream, sPrintMsg);
            if (ErrorStream != null)
                BuilderUtils.fprintf(ErrorStream, sPrintMsg);
            return sPrintMsg;
        }

        public static string SetVerboseError(int errNum, object[] data)
        {
            if (Verbose == null) return string.Empty;
            string sPrintMsg = string.Empty;
            // The array is passed as the argument list, so it is spread across {0}, {1} and so
            // on.
            BuilderUtils.sprintf(ref sPrintMsg, GetErrorMessage(errNum), data);
            Verbose.AddError(errNum, sPrintMsg);

            if (Stream != null)
                BuilderUtils.fprintf(Stream, sPrintMsg);
            if (ErrorStream != null)
                BuilderUtils.fprintf(ErrorStream, sPrintMsg);

            return sPrintMsg;
        }

        /// <summary>
        /// A warning is added through AddWarning and is never copied to ErrorStream.
        /// </summary>
        public static string SetVerboseWarning(int errNum)
        {
            if (Verbose == null) return string.Empty;
            string msg = GetWarningMessage(errNum);
            Verbose.AddWarning(errNum, msg);

            if (Stream != null)
                BuilderUtils.fprintf(Stream, msg);
            return msg;
        }

        public static string SetVerboseWarning(int errNum, object[] data)
        {
            if (Verbose == null) return string.Empty;
            string sPrintMsg = string.Empty;
            // Casting to object hands the whole array over as one value rather than as the
            // argument list, unlike the error overload that takes an array.
            BuilderUtils.sprintf(ref sPrintMsg, GetWarningMessage(errNum), (object)data);
            Verbose.AddWarning(errNum, sPrintMsg);
            if (Stream != null)
                BuilderUtils.fprintf(Stream, sPrintMsg);
            return sPrintMsg;
        }

        #region ERRORI ID

        public static string GetErrorMessage(int idx)
        {
            // The first lookup builds the table, and so does a lookup after Reset has cleared it.
            if (LinkerError == null)
            {
                InitializeErrors();
            }

            // Out-of-range numbers return a text instead of throwing.
            if (idx < 0 || idx >= LinkerError.Length)
                return "Error " + idx.ToString() + " not found";
            return LinkerError[idx];
            
        }

        private static void InitializeErrors()
        {
            // The index must equal the number in each code, e.g. entry 5 is EL0005; insert new
            // texts only at the end.
            LinkerError = new string[]
            {
                    "EL0000 : Unknown error ({0})",
                    "EL0001 : Label <{0}> not found",
                    "EL0002 : Instruction not exist ({0})",
                    "EL0003 : Format of variable is not valid ({0})",
                    "EL0004 : Conflict of format ({0})",
                    "EL0005 : Code overflow ({0})",
                    "EL0006 : String after ENDS ({0})",
                    "EL0007 : String not found ({0})",
                    "EL0008 : Bit overflow ({0})",
                    "EL0009 : Entry-point not found",
                    "EL0010 : JMP not managed ({0})",
                    "EL0011 : Label <{0}> displacement",
                    "EL0012 : ASM Error : {0}",
                    "EL0013 : ASM Error : {0} {1}",
                    "EL0014 : ASM Error : {0} {1} {2}"
            };

        }


        #endregion

        #region WARNING ID

        public static string GetWarningMessage(int idx)
        {
            if (LinkerWarning == null)
            {
                InitializeWarning();
            }

            // With a single warning text, any number other than 0 gives a text such as "Warning 1
            // not found".
            if (idx < 0 || idx >= LinkerWarning.Length)
                return "Warning " + idx.ToString() + " not found";
            return LinkerWarning[idx];

        }

        

        private static void InitializeWarning()
        {
            // WL0000 is the only entry, so index 0 is the only warning number that resolves.
            LinkerWarning = new string[]
            {
                    "WL0000 : Unknown warning ({0})"
                    
            };

        }



        #endregion
    }
}
