using LORDEZO.Core.Controls;

namespace LORDEZO.Forms.Controls
{
    /// <summary>
    /// Lista dei risultati della ricerca: una riga per riferimento trovato (linea, documento,
    /// testo), con il riferimento nel Tag di ogni riga.
    /// </summary>
    public class ELSAVIAFindList : ELSAVIAReferencesListView
    {
    }
}
