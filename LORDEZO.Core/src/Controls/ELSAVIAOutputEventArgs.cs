/*
 * Carries the double-clicked text from ELSAVIAOutputBase to OutputSelectedText handlers; Text
 * starts empty.
 */
using System;

namespace LORDEZO.Core.Controls
{
    public class ELSAVIAOutputEventArgs : EventArgs
    {
        public ELSAVIAOutputEventArgs(){}

        private string _text = string.Empty;
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
    }
}
