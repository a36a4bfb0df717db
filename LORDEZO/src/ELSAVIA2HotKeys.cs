using System.Collections.Generic;
using System.Windows.Forms;

namespace LORDEZO
{
    /// <summary>
    /// Tasti rapidi gestiti dalla sola MainForm (ProcessCmdKey), con il codice che ognuno esegue.
    /// </summary>
    public class ELSAVIA2HotKeys : Dictionary<Keys, HotKeyCode>
    {
        public void InitializeDefault()
        {
            Clear();
            Add(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.F, HotKeyCode.FindInProject);
            Add(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.H, HotKeyCode.ReplaceInProject);
        }
    }
}
