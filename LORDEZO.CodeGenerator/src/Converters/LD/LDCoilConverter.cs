/*
 * Turns a coil into an assignment of its name to 0 or 1, followed by the ladder reference,
 * choosing the constant from the shared first flag and the coil type.
 */
using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using Velrazo.Core.Logging;
using LORDEZO.CodeGenerator.CodeData;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de uma bobina(coil) em código AWL.
    /// </summary>
    public class LDCoilConverter : LDConverterBase
    {
        public LDCoilConverter(object obj) : base(obj)
        {

        }

        public override string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            var coil = _ldObject as ValmeTixLDCoil;

            if (coil == null)
            {
                throw new ValmeTixException("Invalid argument object, aspected COIL");
            }

            var code = coil.Name + " = ";

            // A negated coil writes 1 when first is false and 0 when it is true, and any other
            // coil does the reverse; for example, a plain coil Q with first false gives Q = 0.
            if (coil.CoilType == CoilType.Negate)
            {
                code += !first ? "1" : "0";
            }
            else
            {
                code += !first ? "0" : "1";
            }

            // Gera a referência para o editor de diagrama de ladder
            code += LDReferenceCreator.CreateReference(coil);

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
