/*
 * Main window that wraps the configuration control with Import, Save, Info and Exit buttons. It
 * has two entry paths. The argument constructor parses the command line into the shared settings
 * and reads TAU from the registry. The file constructor takes tau directly, sets the source file
 * and a .pxe file beside it, and loads the XML. Closing is allowed only when the control agrees.
 * On approval, both registry values are reset, and the window title tracks the current file.
 */
namespace PxEtCatConfig
{
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Globalization;



    /// <summary>
    /// Classe di Form per il Master Configurator
    /// </summary>
    public partial class MainForm : Form
	{

        /// <summary>
        /// Shared settings singleton; both constructors write the tau value into it.
        /// </summary>
        private PxEtCatSettings _settings;
		private const string KeyName = @"HKEY_CURRENT_USER\Software\Velrazo\ELSAVIA\CfgEthCat";
		/// <summary>
		/// Uses "." as the decimal separator so that parsing TAU does not depend on the user's
		/// locale.
		/// </summary>
		private NumberFormatInfo _ni;
		/// <summary>
		/// Base folder for the PxeFile and SourceFile setters; it stays empty until the file
		/// constructor sets it.
		/// </summary>
		private string _dirName = string.Empty;

        public MainForm(String file, double tau) : this(file, tau, null)
        {
        }

        // A name without a folder is taken in the folder of the file the form was opened on.
        public String PxeFile
        {
            get { return mainCtrl.PxeFile; }
            set { mainCtrl.PxeFile = System.IO.Path.Combine(_dirName, value); }
        }

        public String SourceFile
        {
            get { return mainCtrl.SourceFile; }
            set { mainCtrl.SourceFile = System.IO.Path.Combine(_dirName, value); }
        }

        public IPxEtCatProvider Provider
        {
            get { return mainCtrl.Provider; }
            set { mainCtrl.Provider = value; }
        }

        public MainForm(String file, double tau, IPxEtCatProvider prov)
        {
            _ni = new NumberFormatInfo();
            _ni.NumberDecimalSeparator = ".";

            _settings = PxEtCatSettings.Instance;

            InitializeComponent();

            this.FormClosing += new FormClosingEventHandler(this.This_FormClosing);

            this.UpdateTitle(null);

            this.Provider = prov;

            String dirName = System.IO.Path.GetDirectoryName(file);
            // Must be set before SourceFile and PxeFile are assigned, because their setters
            // combine with it.
            _dirName = dirName;
            String fileNameWithoutExt = System.IO.Path.GetFileNameWithoutExtension(file);
            SourceFile = file;
            // Example: "C:\cfg\net.xml" gives "C:\cfg\net.pxe". Since that path is rooted, the
            // setter's Path.Combine keeps it as it is.
            this.PxeFile = System.IO.Path.Combine(dirName, fileNameWithoutExt) + ".pxe";
            this.mainCtrl.LoadXml(file);

            this.UpdateTitle(file);
            this._settings.ELSAVIATau = tau;
        }

        //******************************************************************
        public MainForm(String[] args)
        {
            _ni = new NumberFormatInfo();
            _ni.NumberDecimalSeparator = ".";

            _settings = PxEtCatSettings.Instance;
            // Arguments are parsed before the controls are built.
            _settings.Arguments.Parse(args);

            InitializeComponent();

            this.FormClosing += new FormClosingEventHandler (this.This_FormClosing);

            this.UpdateTitle (null);

            // A missing value yields the int -1, and a missing key yields null. Neither is a
            // string, so both end in the catch below.
            object valore = Registry.GetValue(KeyName, "TAU", -1);
            try
            {
                valore = ((string)valore).Trim();
                // A value starting with a comma gets a leading zero, for example ",5" becomes "5"
                // and then "0.5", which parses to 0.5.
                if (((string)valore).IndexOf(",") == 0)
                {
                    valore = ((string)valore).Remove(0, 1);
                    valore = "0." + (string)valore;
                }
                _settings.ELSAVIATau = Convert.ToDouble((String)valore, _ni);

            }
            catch
            {
                MessageBox.Show("Uanble to convert TAU value", "PxEtCatConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _settings.ELSAVIATau = -1.0;
            }

        }



        //******************************************************************
        private void This_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            // If the control refuses, closing is cancelled and the registry is left untouched.
            if (!this.mainCtrl.RequestClosing())
            {
                e.Cancel = true;
                return;
            }
			Registry.SetValue (KeyName, "ELSAVIA", "");
			// Writes -1, the same marker the argument constructor falls back to when TAU cannot be
			// read.
			Registry.SetValue (KeyName, "TAU", -1);
		}

		//******************************************************************

        //******************************************************************
		private void BtnImportCfg_Click(object sender, EventArgs e)
		{
			// A null or empty result leaves the title as it was.
			var filename = mainCtrl.ImportCfg();
			if (!String.IsNullOrEmpty(filename))
				UpdateTitle(filename);
		}

		private void BtnGenera_Click(object sender, EventArgs e)
		{
			mainCtrl.SaveCfg(null);
		}
		//******************************************************************
		private void BtnInfo_Click(object sender, EventArgs e)
		{
			FrmInfo ff = new FrmInfo();
			ff.ShowDialog();
		}

        //******************************************************************
        private void BtnClose_Click(object sender, EventArgs e)
        {
            // The result is set before Close so a caller showing this as a dialog gets OK; closing
            // still passes through This_FormClosing, which can cancel it.
            this.DialogResult = DialogResult.OK;
            Close();
        }

		/// <summary>
        /// Aggiorna il titolo della finestra
		/// </summary>
		/// <param name="filename">nome del file aperto</param>
		private void UpdateTitle(string filename)
		{
			string name = filename;
			if (String.IsNullOrEmpty(name))
				name = "NoName";
			// Example: with a null filename the title becomes the product name followed by " -
			// [NoName]".
			string title = System.Windows.Forms.Application.ProductName + " - [" + name +
			               "]";
			this.Text = title;
		}

	}


}
