/*
 * Holds the command-line options; each property carries an ArgumentData switch that
 * ArgumentsParser matches and writes through reflection. After filling the properties, the parser
 * calls CheckArgumentsList for rules that span several fields and, on a nonzero result,
 * GetErrorDescription for the text. UsageDescription builds help text from the same attributes.
 */
using System;
using System.Reflection;
using System.Text;

namespace NgProg.Core
{
    /// <summary>
    /// Class for generic Program Arguments
    /// </summary>
    public class ArgumentsData : IArgumentParserObject
    {
        #region [ ============= PUBLIC ============= ]

        public ArgumentsData()
        {
            // The value -1 marks COM: as absent, so a serial session given without COM: fails the
            // port rule with code 1.
            SerialPort = -1;
        }

        [ArgumentData("CMD:", "CMD:<command name>")]
        public string Command { get; private set; }

        [ArgumentData("APPFILE:", "APPFILE:<path of application file>", false)]
        public string ApplicationFilename { get; private set; }

        [ArgumentData("CODEFILE:", "CODEFILE:<path of code file>", false)]
        public string CodeFilename { get; private set; }

        [ArgumentData("PSWCODE:", "PSWCODE:<password for the code download>", false)]
        public string CodePassword { get; private set; }

        [ArgumentData("TARGET:", "TARGET:<name of target device>")]
        public string Target { get; private set; }

        [ArgumentData("COMMTYPE:", "COMMTYPE:<name of communication type>")]
        public string CommunicationType { get; private set; }

        /// <summary>
        /// This is the only int option, and the parser converts it with Convert.ToInt32; for
        /// example COM:3 stores 3.
        /// </summary>
        [ArgumentData("COM:", "COM:<ID of serial port>", false)]
        public int SerialPort { get; private set; }

        [ArgumentData("IPADDRESS:", "IPADDRESS:<Ip address of the device>", false)]
        public string IpAddress { get; private set; }

        [ArgumentData("NETINTERFACE:", "NETINTERFACE:<Name of network interface>", false)]
        public string NetworkInterface { get; private set; }

        #endregion

        #region [ ============= IArgumentParserObject ============= ]

        /// <summary>
        /// Returns 0 (Ok) or the code of the first failing rule, 1 to 4, checked in order:
        /// transport, then application file, then code file. Any CommunicationType other than
        /// exactly "COM", a missing one included, is checked as Ethernet.
        /// </summary>
        public int CheckArgumentsList()
        {
            // Check Communication Type
            if (CommunicationType == "COM")
            {
                // Zero and negative port numbers fail, as does the default of -1.
                if (SerialPort <= 0)
                    return 1;
            }
            else
            {
                // is ETH
                if (string.IsNullOrEmpty(IpAddress))
                    return 2;
            }

            // Verify Upload or Download
            if( (Command == NgProgDefs.CMD_UPLOAD) || Command == NgProgDefs.CMD_DOWNLOAD)
            {
                // Both upload and download need APPFILE, while upload_code has no file rule here.
                if (string.IsNullOrEmpty(ApplicationFilename))
                    return 3;
            }

            // Verify code download
            if (Command == NgProgDefs.CMD_DOWNLOAD_CODE)
            {
                // For example, CMD:download_code with COMMTYPE:COM and COM:2 but no CODEFILE
                // returns 4.
                if (string.IsNullOrEmpty(CodeFilename))
                    return 4;
            }

            return NgProgExitCodes.Ok;
        }

        /// <summary>
        /// Builds two lines: the code, then the message for codes 1 to 4, or a fallback line for
        /// any other value.
        /// </summary>
        public string GetErrorDescription(int code)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Error code : " + code.ToString());

            switch (code)
            {
                case 1:
                    sb.AppendLine("With COMMTYPE => '" + CommunicationType + "' is request a valid parameter 'COM'");
                    break;
                case 2:
                    sb.AppendLine("With COMMTYPE => '" + CommunicationType + "' is request a valid parameter 'IPADDRESS'");
                    break;
                case 3:
                    sb.AppendLine("With CMD => 'upload' or 'download' is request a valid parameter 'APPFILE' and the parameter 'CODEFILE' is optional");
                    break;
                case 4:
                    sb.AppendLine("With CMD => 'download_code' is request a valid parameter 'CODEFILE'");
                    break;
                default:
                    sb.AppendLine("Unaxpeted code");
                    break;
            }

            return sb.ToString();
        }

        public string UsageDescription
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Emits the Usage of every ArgumentData attribute, one line per marked property,
                // in whatever order reflection returns the properties.
                var properties = this.GetType().GetProperties();

                foreach (var property in properties)
                {
                    var attributrs = property.GetCustomAttributes();
                    foreach (var attribute in attributrs)
                    {
                        ArgumentDataAttribute data = attribute as ArgumentDataAttribute;
                        if (data != null)
                        {
                            sb.AppendLine(data.Usage);
                        } 
                    }
                }

                return sb.ToString();   
            }
        }
        #endregion
    }
}
