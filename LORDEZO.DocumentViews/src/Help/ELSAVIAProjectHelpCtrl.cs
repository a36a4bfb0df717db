/*
 * A web browser filling the control shows help pages whose file paths come from HelpManager.
 */
using System;
using System.Windows.Forms;
using Velrazo.Help.Data.Html;

namespace LORDEZO.DocumentViews.Help
{
    /// <summary>
    /// Shows a page of the HTML help, optionally at an anchor.
    /// </summary>
    public class ELSAVIAProjectHelpCtrl : UserControl
    {
        private readonly WebBrowser _browser = new WebBrowser();

        public ELSAVIAProjectHelpCtrl()
        {
            _browser.Dock = DockStyle.Fill;
            Controls.Add(_browser);
        }

        public PxHtmlHelpManager HelpManager { get; set; }

        public void Navigate(string document)
        {
            Navigate(document, null);
        }

        public void Navigate(string document, string anchor)
        {
            // Nothing happens until HelpManager is set, or when no document name is given.
            if (HelpManager == null || string.IsNullOrEmpty(document))
                return;
            // The file path becomes a URI so an anchor can be attached as its fragment; an anchor
            // of "intro" yields a URI ending in #intro.
            UriBuilder uri = new UriBuilder(new Uri(HelpManager.GetDocumentPath(document)));
            if (!string.IsNullOrEmpty(anchor))
                uri.Fragment = anchor;
            _browser.Navigate(uri.Uri);
        }
    }
}
