/*
 * View contract: main and setup controls, a document, a find manager, int-coded commands with
 * object arguments, title refresh and an Initialized event.
 */
using System.Windows.Forms;
using LORDEZO.Core.Finder;

namespace LORDEZO.Core.Plugins
{
    public interface IVTBViewExtension : IVTBExtension
    {
        Control Control { get; }
        Control SetupControl { get; }
        object Document { get; }
        ELSAVIAFindManager FindManager { get; set; }
        void ShowFindDialog();
        void ExecCommand(int cmd, object[] par);
        void UpdateTitle();

        event Initialized Initialized;
    }
}
