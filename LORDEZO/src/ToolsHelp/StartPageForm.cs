using System;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using LORDEZO.Core.Services;

namespace LORDEZO
{
    /// <summary>
    /// The start page, docked as a document when the ShowStartPage setting is on: it shows the
    /// page of the StartPageURL setting.
    /// </summary>
    public class StartPageForm : DockContent
    {
        private WebBrowser wbStartPage;

        public StartPageForm()
        {
            wbStartPage = new WebBrowser();
            wbStartPage.Dock = DockStyle.Fill;
            Controls.Add(wbStartPage);

            Text = Velrazo.Core.Globalization.Locale.Instance["@_Pagina iniziale"];
            Name = "StartPageForm";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string url = ELSAVIAServiceManager.SettingsService.InitPageURL;
            if (!string.IsNullOrEmpty(url))
                wbStartPage.Navigate(url);
        }
    }
}
