using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using LORDEZO.CodeGenerator.CodeData;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    public static class LDConverterFactory
    {
        /// <summary>
        /// Cria um objeto do tipo LDConverterBase de acordo com o tipo do objeto recebido.
        /// </summary>
        /// <param name="obj">Objeto ValmeTixLDObject .</param>
        /// <returns>Retorna um instância de LDConverterBase ou null se não encontrado um objeto compatível.</returns>
        public static LDConverterBase CreateConverter(object obj)
        {
            // A null return means "no converter", and every caller skips such elements instead of
            // failing.
            if (obj == null)
            {
                return null;
            }

            // Order matters only if a type derives from another in this list, because the first
            // matching check wins.
            if (obj is ValmeTixLDContact)
            {
                return new LDContactConverter(obj);
            }

            if (obj is ValmeTixLDCoil)
            {
                return new LDCoilConverter(obj);
            }

            if (obj is ValmeTixLDLabel)
            {
                return new LDLabelConverter(obj);
            }

            // Se não achou e o filho do tipo PxBoolean -> PxInputBlock
            if (obj is ValmeTixLDInputBlock)
            {
                return new LDInputBlockConverter(obj);
            }

            // Se não achou e o filho da caixa do tipo PxOrBlock
            if (obj is ValmeTixLDOrBlock)
            {
                return new LDOrBlockConverter(obj);
            }

            // Se não achou e o filho do tipo PxAndBlock
            if (obj is ValmeTixLDAndBlock)
            {
                return new LDAndBlockConverter(obj);
            }
                                    
            // Jump elements have no entry here, so LDJumpConverter is never created through this
            // factory.
            return null;
        }
    }
}
