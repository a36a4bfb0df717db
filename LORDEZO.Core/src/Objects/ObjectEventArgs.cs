//nome degli eventi requestati dalla toolbox oggetti
namespace LORDEZO.Forms.Panels
{
    /// <summary>
    /// Handler per la richiesta di creazione di un oggetto contenuto in un EDS
    /// </summary>
    public delegate void ObjectAddFromEDSRequest(object sender, ELSAVIAObjectsPanelEventArgs e);
    /// <summary>
    /// Handler per la richiesta di selezione di un oggetto
    /// </summary>
    public delegate void ObjectAddRequest(object sender, ELSAVIAObjectsPanelEventArgs e);
    /// <summary>
    /// Handler per la richiesta di aggiunta di un oggetto ad un progetto
    /// </summary>
    public delegate void ObjectAddToProjectRequest(object sender, ELSAVIAObjectsPanelEventArgs e);
    /// <summary>
    /// Handler per la richiesta di cancellazione di un oggetto
    /// </summary>
    public delegate void ObjectDeleteRequest(object sender, ELSAVIAObjectsPanelEventArgs e);
    /// <summary>
    /// Handler per la richiesta di modifica di un oggetto
    /// </summary>
    public delegate void ObjectModifyRequest(object sender, ELSAVIAObjectsPanelEventArgs e);
}
