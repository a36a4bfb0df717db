/*
 * Returns a setup control for an extension named by string.
 */
using System.Windows.Forms;

namespace LORDEZO.Core.Plugins
{
    public interface IVTBExtensionSetupManager
    {
        Control GetSetupPage(string extName);
    }
}
