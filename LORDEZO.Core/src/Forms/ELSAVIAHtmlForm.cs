using System;
using System.Windows.Forms;

namespace LORDEZO.Core.Forms
{
    /// <summary>
    /// Questa classe definisce un form di visualizzazione pagina html all'interno del documento
    /// </summary>
    public partial class ELSAVIAHtmlForm : ELSAVIADocumentCtrl
    {

        #region CONSTRUCTOR
        /// <summary>
        /// Costruttore della classe
        /// </summary>
        public ELSAVIAHtmlForm()
        {
            this.InitializeComponent();
            // When the tab is closed, the document is closed and disposed rather than kept hidden
            // for reuse.
            base.HideOnClose = false;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Viene impostata la pagina web da visualizzare all'interno del documento
        /// </summary>
        /// <param name="url">URL della pagina</param>
        public string URL
        {
            get
            {
                // Returns only the path part of the address, without scheme, host or query. Url is
                // null until a page has been loaded, so read this only after navigation.
                return this.wbPage.Url.AbsolutePath;
            }
            set
            {
                try
                {
                    // Relative or malformed strings make the Uri constructor throw; such values
                    // are ignored and the current page stays as it is.
                    this.wbPage.Url = new Uri(value);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Viene impostata la pagina html da visualizzare all'interno del documento
        /// </summary>
        /// <param name="url">Testo HTML</param>
        public string HTML
        {
            get
            {
                return this.wbPage.DocumentText;
            }
            set
            {
                // The browser loads this text asynchronously, so reading it back straight away may
                // not return the new text yet.
                this.wbPage.DocumentText = value;
            }
        }

        /// <summary>
        /// Consente di visualizzare una pagina del browser interno all'ambiente, in questo modo viene posta l'attenzione dell'utente sul documento da visualizzare
        /// </summary>
        /// <param name="url">url della pagina da visualizzare</param>
        public void GotoPage(string url)
        {
            // Takes the address as a plain string and does not go through the Uri parsing and
            // error swallowing of the URL setter.
            this.wbPage.Navigate(url);
        }
        #endregion

        #region PROTECTED METHODS
        /// <summary>
        /// Viene chiamata al momento della distruzione del controllo per lasciar pulire la memoria
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
