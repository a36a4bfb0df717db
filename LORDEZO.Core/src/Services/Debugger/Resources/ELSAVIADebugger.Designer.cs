namespace LORDEZO.Core.Services.Debugger.Resources {
    
    /// <summary>
    ///   Strongly-typed resource class for the debugger toolbar images.
    /// </summary>
    internal class ELSAVIADebugger {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal ELSAVIADebugger() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LORDEZO.Core.Services.Debugger.Resources.ELSAVIADebugger", typeof(ELSAVIADebugger).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static System.Drawing.Bitmap breakpoint {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("breakpoint"); }
        }
        
        internal static System.Drawing.Bitmap start_debug {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("start_debug"); }
        }
        
        internal static System.Drawing.Bitmap stop_debug {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("stop_debug"); }
        }
    }
}
