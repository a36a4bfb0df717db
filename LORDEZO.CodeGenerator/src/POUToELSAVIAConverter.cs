/*
 * Turns a program unit into ELSAVIA source text, choosing the path by the unit's source type.
 * Units whose source is already ELSAVIA are copied line by line, and each non-blank line can get a
 * trailing reference marker naming the unit and the line index. LD programs are converted network
 * by network, each through its own LDNetworkConverter, and the pieces are concatenated in network
 * order. The UseReferences flag, on by default, is the only state the converter keeps between
 * calls.
 */
using ValmeTix.Data;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Settings;
using System.Text;
using LORDEZO.Core.Services.Target;
using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using LORDEZO.CodeGenerator.Converters.LD;
using LORDEZO.Core;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services;

namespace LORDEZO.CodeGenerator
{
    public class POUToELSAVIAConverter
    {
        public POUToELSAVIAConverter()
        {
            // References are on unless a caller turns them off after construction.
            UseReferences = true;
        }

        /// <summary>
        /// Read on each call of GetELSAVIACodeFromELSAVIAPou, so changing it affects only the
        /// conversions that follow.
        /// </summary>
        public bool UseReferences { get; set; }

        public string GetELSAVIACode(ValmeTixPOU pou, ELSAVIACodeGeneratorSettings cs)
        {
            // A null unit yields empty text rather than an exception, for every source type.
            if( pou == null ) return string.Empty;
            // Source types other than LD and ELSAVIA produce empty text.
            switch( pou.SourceType )
            {
                case ValmeTixPOUSourceType.LD: return GetELSAVIAFromLDCode(pou, cs);
                case ValmeTixPOUSourceType.ELSAVIA: return GetELSAVIACodeFromELSAVIAPou(pou, cs);
            }
            return string.Empty;
        }

        public string GetELSAVIAFunctionCode(ValmeTixPOU pou)
        {
            if(pou == null) return string.Empty;
            if (pou.SourceType == ValmeTixPOUSourceType.ELSAVIA) return GetELSAVIAFunctionCodeFromELSAVIAPou(pou);
            return string.Empty;
        }

        public string GetELSAVIACodeFromELSAVIAPou(ValmeTixPOU pou, ELSAVIACodeGeneratorSettings cs)
        {
            if (string.IsNullOrEmpty(pou.SourceCode)) return string.Empty;
            StringBuilder sb = new StringBuilder();
            // Splitting only on '\n' keeps the index i equal to the zero-based line position in
            // the source, which is what the reference marker records.
            string[] lines = pou.SourceCode.Split(new char[] { '\n' });
            for(int i=0; i < lines.Length; i++)
            {
                // TrimEnd drops a trailing '\r' from CRLF text as well as spaces, so the marker
                // lands on the same output line as the code.
                string line = lines[i].TrimEnd();
                if (string.IsNullOrEmpty(line))
                {
                    sb.Append(lines[i]);
                }
                else
                {
                    // The marker records the unit name and the zero-based line index, e.g. line 3
                    // of unit Main gets "Main.$elsavia$:3" after the reference tag.
                    if (UseReferences) line += "\t\t" + ELSAVIAReference.RefStringID + " " + pou.Name + ".$elsavia$:" + i.ToString();
                    sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }

        public string GetELSAVIAFunctionCodeFromELSAVIAPou(ValmeTixPOU pou) 
        {
            string result = string.Empty;
            return result;
        }

        public string GetELSAVIAFromLDCode(ValmeTixPOU pou, ELSAVIACodeGeneratorSettings cs)
        {
            // Only units that are ValmeTixLDProgram instances have networks to walk; any other
            // unit marked LD gives empty text.
            ValmeTixLDProgram pr = pou as ValmeTixLDProgram;
            if (pr == null) return string.Empty;

            string elsaviaCode = string.Empty;
            // The LD unit is stored on LDReferenceCreator before any network is parsed; if pou is
            // not a ValmeTixLDPOU, null is stored.
            LDReferenceCreator.Pou = pou as ValmeTixLDPOU;
            foreach (ValmeTixLDNetwork net in pr.Networks)
            {
                elsaviaCode += GetELSAVIACodeFromLDNetwork(net, cs);
            }
            return elsaviaCode;
        }

        public string GetELSAVIACodeFromLDNetwork(ValmeTixLDNetwork net, ELSAVIACodeGeneratorSettings cs)
        {
            // A fresh converter per network means no parser state carries from one network into
            // the next.
            LDNetworkConverter conv = new LDNetworkConverter();
            string result = conv.Parse(net, cs);

            return result;
        }
    }
}
