using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using Velrazo.Core.Logging;
using LORDEZO.CodeGenerator.CodeData;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão do JUMP em código AWL.
    /// </summary>
    public class LDJumpConverter : LDConverterBase
    {
        public LDJumpConverter(object obj) : base(obj)
        {

        }

        /// <summary>
        /// The jump target is the label of the network that owns the label object, not a name
        /// stored on the element itself.
        /// </summary>
        public override string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            var sinput = _ldObject as ValmeTixLDLabel;

            if (sinput == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected LABEL");
            }

            // Gera o código referente ao JUMP
            var code = "goto " + sinput.Network.Label;
            // Gera a referência para o editor de diagrama de ladder
            code += LDReferenceCreator.CreateReference(sinput);           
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
