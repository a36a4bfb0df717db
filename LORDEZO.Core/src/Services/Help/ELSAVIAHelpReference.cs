/*
 * Holds what a help request points to: a text, an optional object name and a help type that
 * defaults to htIDE.
 */
using System;


namespace LORDEZO.Core.Services.Help
{
    public class ELSAVIAHelpReference
    {
        #region Costruttori
        /// <summary>
        /// Text becomes an empty string, and ObjectName stays null until it is set.
        /// </summary>
        public ELSAVIAHelpReference()
            : this("", ELSAVIAHelpType.htIDE)
        {

        }

        public ELSAVIAHelpReference(String text)
            : this(text, ELSAVIAHelpType.htIDE)
        {

        }

        public ELSAVIAHelpReference(String text, ELSAVIAHelpType typ)
        {
            this.Text = text;
            this.HelpType = typ;
        }
        #endregion

        #region Proprietà
        // Properties    
        public ELSAVIAHelpType HelpType { get; set; }
        public String Text { get; set; }
        public String ObjectName { get; set; }
        #endregion
    }
}
