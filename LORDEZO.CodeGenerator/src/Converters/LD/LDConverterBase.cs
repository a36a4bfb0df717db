using ValmeTix.Data.Graphic.LD;
using ValmeTix.Data;
using ValmeTix.Data.Graphic;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe base de implementação para conversão de elementos gráficos (ValmeTixLDElement) em código AWL.
    /// </summary>
    public class LDConverterBase
    {
        #region [ Protected data members ]

        /// <summary>
        /// This holds any object. Subclasses cast it and throw if it is the wrong type, while
        /// LDObject returns null instead.
        /// </summary>
        protected object _ldObject;

        #endregion

        #region [ Public operations ]

        /// <summary>
        /// Método construtor.
        /// </summary>
        /// <param name="obj">Objeto a ser convertido em AWL.</param>
        public LDConverterBase(object obj)
        {
            this._ldObject = obj;
        }

        /// <summary>
        /// Objeto gráfico do diagrama de ladder a ser convertido em AWL.
        /// </summary>
        public ValmeTixLDObject LDObject
        {
            get
            {
                return _ldObject as ValmeTixLDObject;
            }
        }

        /// <summary>
        /// Realiza a conversão do objeto em código AWL.
        /// </summary>
        /// <param name="cs">Configurações do gerador de código.</param>
        /// <param name="first">Indica se é o primeiro objeto convertido.</param>
        /// <returns>Uma string com os código em AWL.</returns>
        public virtual string Parse(ELSAVIACodeGeneratorSettings cs, ref bool first)
        {
            // The base type produces no code, so an unrecognised element adds nothing to the
            // output.
            return string.Empty;
        }

        /// <summary>
        /// Aceita a implementação de um visitor. Padrão Vititor.
        /// </summary>
        /// <param name="visitor">Implementação do Visitor.</param>
        public virtual void Accept(ILDVisitorConverter visitor)
        {
            if (visitor == null)
            {
                throw new System.Exception("Visitor object is not valid");
            }

            // Overload resolution here uses the static type LDConverterBase, which is why each
            // subclass overrides Accept to reach its own Visit overload.
            visitor.Visit(this);
        }

        #endregion
    }
}
