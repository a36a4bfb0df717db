//nome degli eventi requestati dalla toolbox oggetti
namespace LORDEZO.Forms.Panels
{
    /// <summary>
    /// Handler di richiesta di apertura di una funzione vba
    /// </summary>
    public delegate void ProjectFunctionDoubleClick(object sender, ELSAVIAProjectPanelEventArgs e);
    /// <summary>
    /// Handler di richiesta di visualizzazione delle proprietà
    /// </summary>
    public delegate void ProjectPropertiesClick(object sender, ELSAVIAProjectPanelEventArgs e);
    /// <summary>
    /// Handler di richiesta di selezione nella toolbox
    /// </summary>
    public delegate void ProjectItemSelected(object sender, ELSAVIAProjectPanelEventArgs e);
    /// <summary>
    /// Handler di richiesta di apertura di un modulo (editor) o di edizione dell'espressione nella toolbox
    /// </summary>
    public delegate void ProjectItemDoubleClick(object sender, ELSAVIAProjectPanelEventArgs e);
}
