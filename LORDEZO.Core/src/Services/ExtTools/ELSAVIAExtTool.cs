using System;

namespace LORDEZO.Core.Services.ExtTools
{
    /// <summary>
    /// An external tool of the Tools menu: the program to start, its arguments, and whether the
    /// IDE waits for it to end.
    /// </summary>
    public class ELSAVIAExtTool
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public string Args { get; set; }
        public bool WaitExit { get; set; }

        public ELSAVIAExtTool Clone()
        {
            return (ELSAVIAExtTool)this.MemberwiseClone();
        }
    }
}
