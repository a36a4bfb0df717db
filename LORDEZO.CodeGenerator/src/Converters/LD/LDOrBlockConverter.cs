using System;
using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using Velrazo.Core.Logging;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável pela conversão da representação gráfica de 
    /// uma porta OR em código AWL.
    /// </summary>
    public class LDOrBlockConverter : LDConverterBase
    {
        public LDOrBlockConverter(object obj) : base(obj)
        {

        }

        #region [ LDConverterBase override member ]

        /// <summary>
        /// No Parse override exists here, so the base returns an empty string; the visitor
        /// converts the block.
        /// </summary>
        public override void Accept(ILDVisitorConverter visitor)
        {
            if (visitor == null)
            {
                throw new Exception("Visitor object is not valid");
            }

            visitor.Visit(this);
        }
        #endregion
    }
}
