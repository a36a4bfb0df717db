/*
 * Delegate types for sub-item editing, output and go-to-definition events; each receives the
 * sender plus event arguments or text.
 */
using System;
using System.Windows.Forms;


namespace LORDEZO.Core.Controls
{
    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
    public delegate void OutputEvent(object sender, ELSAVIAOutputEventArgs args);
    public delegate void GotoDefinitionRequest(object sender, String text) ;
}
