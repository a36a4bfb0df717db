/*
 * Fills an options object from command-line arguments. For each property marked with
 * ArgumentDataAttribute, it finds an argument containing the switch text and writes the rest of
 * that argument into the property. It then lets an IArgumentParserObject check the combination.
 * Parse returns false on failure, with the reason in ErrorMessage and, for check failures, the
 * code in ErrorCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace NgProg.Core
{
    /// <summary>
    /// Parser for arguments list
    /// </summary>
    public class ArgumentsParser
    {
        #region [ ===== PUBLIC ===== ]
        /// <summary>
        /// Costructor
        /// </summary>
        public ArgumentsParser()
        {

        }

        /// <summary>
        /// Parse never clears this, so it keeps any message from an earlier failed call.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Set only when the data object implements IArgumentParserObject.
        /// </summary>
        public int ErrorCode { get; private set; }
        #region [ ======== PUBLIC METHODS ======== ]
        /// <summary>
        /// Parse the arguments
        /// </summary>
        /// <param name="args">List of arguments</param>
        /// <param name="data">object >= has ArgumentData Attribute to parser the arguments</param>
        /// <param name="argsRequested">if true is request the arguments list</param>
        /// <returns>true if success</returns>
        public bool Parse(string[] args, object data, bool argsRequested)
        {
            // A null array counts as success unless arguments are required, and in that case no
            // ErrorMessage is set.
            if (args == null)
                return !argsRequested;
            
            if (args.Length == 0)
            {
                if (argsRequested)
                {
                    ErrorMessage = "ERROR: No arguments\n";
                }
                return !argsRequested;
            }
            
            // With no target object nothing is read, and parsing succeeds.
            if (data == null)
                return true;

            // Search the ArgumentData Attributes
            PropertyInfo[] propertys = data.GetType().GetProperties();
            
            foreach (PropertyInfo property in propertys)
            {
                Attribute[] attrs = property.GetCustomAttributes().ToArray();
                
                foreach (Attribute attr in attrs)
                {
                    // Found the attribute
                    ArgumentDataAttribute ma = attr as ArgumentDataAttribute;
                    
                    if (ma != null)
                    {
                        // Ok search that exist the arguments
                        bool isSearch = false;
                        
                        // The first argument containing SwitchData wins, and later repeats of the
                        // switch are ignored. The value is the argument minus its first
                        // SwitchData.Length characters; for example TARGET:NG35 gives NG35.
                        foreach (string arg in args)
                        {
                            // Verify of existence
                            if (arg.Contains(ma.SwitchData))
                            {
                                // remove switch data and get the value
                                string value = arg.Remove(0, ma.SwitchData.Length);

                                // A non-numeric value such as COM:x makes Convert.ToInt32 throw
                                // FormatException out of Parse. Properties of any other type
                                // receive the string.
                                if(property.PropertyType == typeof(int))
                                    property.SetValue(data, Convert.ToInt32(value));
                                else 
                                    property.SetValue(data, value);

                                isSearch = true;
                                break;
                            }
                        }

                        if (!isSearch)
                        {
                            // A missing optional switch leaves the property at its constructor
                            // value; for example SerialPort stays -1.
                            if (ma.IsRequest) // is a request
                            {
                                ErrorMessage = "Switch '" + ma.SwitchData + "' is request";
                                return false;
                            }
                        }
                    }
                }
            }

            IArgumentParserObject parserObject = data as IArgumentParserObject;

            if (parserObject != null)
            {
                // The cross-field check runs only after every required switch has been found.
                ErrorCode = parserObject.CheckArgumentsList();

                if (ErrorCode != NgProgExitCodes.Ok)
                {
                    // The message lists the arguments separated by spaces, followed by the
                    // object's description of the code.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Arguments : ");
                    foreach (string str in args)
                    {
                        sb.Append(str + " ");
                    }
                    sb.AppendLine();
                    
                    sb.AppendLine(parserObject.GetErrorDescription(ErrorCode));
                    ErrorMessage = sb.ToString();
                    return false;
                }
            }

            return true;
        }
        #endregion
        #endregion
    }
}
