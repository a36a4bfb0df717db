using ValmeTix.Data.Graphic.LD;
using ValmeTix.Data.Text.ELSAVIA;

namespace ValmeTix.Data
{
    public static class ValmeTixPOUFactory
    {
        /// <summary>
        /// A ladder program for LD, an ELSAVIA text unit for ELSAVIA; null for any other source
        /// type.
        /// </summary>
        public static ValmeTixPOU CreatePOU(ValmeTixPOUType type, ValmeTixPOUSourceType sourceType)
        {
            ValmeTixPOU pou = null;
            switch (sourceType)
            {
                case ValmeTixPOUSourceType.LD: pou = new ValmeTixLDProgram(); break;
                case ValmeTixPOUSourceType.ELSAVIA: pou = new PxVTBPOU(); break;
                default: return null;
            }
            pou.POUType = type;
            return pou;
        }
    }
}
