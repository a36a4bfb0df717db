using ValmeTix;
using ValmeTix.Data;
using ValmeTix.Data.Graphic;
using ValmeTix.Data.Graphic.LD;
using Velrazo.Core.Logging;
using LORDEZO.Core;

namespace LORDEZO.CodeGenerator.Converters.LD
{
    /// <summary>
    /// Classe responsável por criar a referência ao diagrama de Ladder no formato 
    /// processado pelo engenho de programação textual ELSAVIA.
    /// </summary>
    public class LDReferenceCreator
    {
        #region [ Static public data members ]        

        /// <summary>
        /// POU que representa o diagrama de Ladder.
        /// </summary>
        public static ValmeTixLDPOU Pou;

        /// <summary>
        /// Habilita a geração das referências.
        /// </summary>
        public static bool UseReferences = true;

        #endregion

        #region [ Static public operations ]
       
        /// <summary>
        /// Cria uma string com as referências ao diagrama de ladder do objeto recebido como
        /// argumento. No formato processado pelo engenho de programação textual ELSAVIA.
        /// </summary>
        /// <param name="obj">
        ///     Objeto para gerar as referências para o diagrama de ladder.
        /// </param>
        /// <returns>
        ///     Retorna uma string no formator @Ref POU:Network,Row,Col@
        /// </returns>
        public static string CreateReference(ValmeTixLDObject obj)
        {          
            // Se classe não configurada com atributos para gerar as reaferencias, não gera nada
            var str = string.Empty;

            // Without a Pou, or with UseReferences false, no reference is generated.
            if (Pou == null || !UseReferences)
            {
                return str;
            }

            // Pega o numero do network do objeto ladder
            var network = obj.GetParentNetwork() as ValmeTixLDNetwork;

            // An object outside any LD network gets no reference.
            if (network == null)
            {
                return str;
            }
           
            if (UseReferences)
            {
                str += "\t\t" + ELSAVIAReference.RefStringID + " " + Pou.Name + ".$ld$:" + network.Id.ToString() + ",";
            }

            // Verifica se o objeto esta posicionado na janela de diagrama
            if (obj.Location == null)
            {
                // An object that has not been placed is reported at 0,0.
                str += "0,0";
            }
            else
            {
                str += obj.Location.Row.ToString() + "," + obj.Location.Column.ToString();
            }

            return str;
        }        
        #endregion
    }
}
