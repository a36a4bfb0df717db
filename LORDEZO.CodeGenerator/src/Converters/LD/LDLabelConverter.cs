/*
 * Converts a label into a goto to its network's label plus the ladder reference, but only while
 * the shared first flag is true.
 */
using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using ValmeTix.Data.Graphic;
using LORDEZO.CodeGenerator.CodeData;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de uma label em código AWL.
    /// </summary>
    public class LDLabelConverter : LDConverterBase
    {
        public LDLabelConverter(object obj) : base(obj)
        {
        }

        public override string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            var label = _ldObject as ValmeTixLDLabel;

            if (label == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected LABEL");
            }

            string code = string.Empty;

            // When first is false the result is the empty string, which LDInputBlockConverter
            // skips; the flag itself is never changed here.
            if (first)
            {
                code = "goto " + label.Network.Label;
                // Gera a referência para o editor de diagrama de ladder
                code += LDReferenceCreator.CreateReference(label);
                // The trailing newline ends the goto line before any code concatenated after it.
                code += "\n";
            }
                        
            return code;
        }


        #region [ ILDOperationsBase member ]

        public override void Accept(ILDVisitorConverter visitor)
        {
            if (visitor == null)
            {
                throw new System.Exception("Visitor object is not valid");
            }

            visitor.Visit(this);
        }

        #endregion
    }
}
