/*
 * Keeps one shared instance, built by the static field initializer, which owns a toolbar image
 * list of 16 by 16, 32-bit images and hands debugger creation on to ELSAVIADebuggerFactory.
 */
using LORDEZO.Debugger;
using System.Windows.Forms;
using System.Drawing;

namespace LORDEZO.Core.Services.Debugger
{
    /// <summary>
    /// Singleton holding the debugger toolbar images, keyed by the names of the ELSAVIADebuggerCommand
    /// values.
    /// </summary>
    public sealed class ELSAVIADebugerSettings
    {
        public static ELSAVIADebugerSettings Instance
        {
            get
            {
                return _instance;
            }
        }

        private static ELSAVIADebugerSettings _instance = new ELSAVIADebugerSettings();

        /// <summary>
        /// Created once and returned by reference through ToolbarImageList, so every caller shares
        /// the same list and its images.
        /// </summary>
        private ImageList _toolbarImageList = new ImageList();

        private ELSAVIADebugerSettings()
        {
            Init();
        }

        private void Init()
        {
            _toolbarImageList.ColorDepth = ColorDepth.Depth32Bit;
            _toolbarImageList.ImageSize = new Size(16, 16);

            // Keys are the enum member names produced by ToString, such as "ToggleBreakPoint", so
            // toolbar code can look up an image by command name.
            _toolbarImageList.Images.Add(ELSAVIADebuggerCommand.ToggleBreakPoint.ToString(), LORDEZO.Core.Services.Debugger.Resources.ELSAVIADebugger.start_debug);
            _toolbarImageList.Images.Add(ELSAVIADebuggerCommand.ClearBreakPoints.ToString(), LORDEZO.Core.Services.Debugger.Resources.ELSAVIADebugger.stop_debug);
            _toolbarImageList.Images.Add(ELSAVIADebuggerCommand.ViewBreakPoints.ToString(), LORDEZO.Core.Services.Debugger.Resources.ELSAVIADebugger.breakpoint);
        }

        /// <summary>
        /// nType is passed unchanged to the factory; none of this instance's state is involved.
        /// </summary>
        public IVTBDebugger CreateDebugger(int nType)
        {
            return ELSAVIADebuggerFactory.CreateDebugger(nType);
        }
        public ImageList ToolbarImageList
        {
            get
            {
                return _toolbarImageList;
            }
        }
    }
}
