/*
 * Declares what an editor exposes: its POU, data provider, debugger, control object, and read-only
 * and debug-mode flags.
 */
using ValmeTix.Data;
using LORDEZO.Debugger;

namespace ValmeTix.Editors
{
    public interface IValmeTixEditor
    {
        ValmeTixPOU Pou { get; }
        IValmeTixDataProvider Provider { get; set; }
        IVTBDebugger Debugger { get; set;}
        object EditorControl { get; }
        bool ReadOnly { get; set; }
        bool DebugMode { get; set; }

        bool SetPOU(ValmeTixPOU p);

        /// <summary>
        /// Commands arrive as an integer code plus an object array of arguments.
        /// </summary>
        bool MenageCommand(int cmd, object[] pars);
    }
}
