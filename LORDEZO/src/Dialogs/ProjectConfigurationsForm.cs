/*
 * The dialog edits one configuration at a time: the text boxes hold the values of _selected, and
 * ApplySelected writes them back into that object before the selection moves, before a new
 * configuration is added, when Configurations is read and before the names are checked. Setting
 * Configurations fills the list with the same objects the collection holds, so adding and removing
 * must touch both. Selecting the first item then loads its fields through the SelectedIndexChanged
 * handler. OK writes the fields back and checks that the names are unique before it closes the
 * dialog.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using Velrazo.Core.Globalization;

namespace LORDEZO
{
    /// <summary>
    /// Edits the build configurations of the project: name, output folder (TargetPath) and the
    /// defines ("NAME=VALUE;NAME"). The caller hands in a copy and takes it back on OK.
    /// </summary>
    public class ProjectConfigurationsForm : DialogForm
    {
        private readonly ListBox lbConfigurations = new ListBox();
        private readonly Button btnAdd = new Button();
        private readonly Button btnRemove = new Button();
        private readonly TextBox tbName = new TextBox();
        private readonly TextBox tbTargetPath = new TextBox();
        private readonly TextBox tbDefines = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();
        /// <summary>
        /// Starts as an empty collection, so the getter works even if the setter is never called.
        /// </summary>
        private ELSAVIAProjectConfigurationsCollection _configurations = new ELSAVIAProjectConfigurationsCollection();
        /// <summary>
        /// The configuration whose values the text boxes show, or null when nothing is loaded;
        /// ApplySelected writes only into this object.
        /// </summary>
        private ELSAVIAProjectConfiguration _selected;
        /// <summary>
        /// True while ApplySelected puts the item back in the list, so the SelectedIndexChanged
        /// raised then neither applies nor reloads the fields.
        /// </summary>
        private bool _updating;

        public ProjectConfigurationsForm()
        {
            Locale loc = Locale.Instance;
            Text = loc["@_Configurazioni di progetto"];
            ClientSize = new System.Drawing.Size(480, 240);
            lbConfigurations.SetBounds(10, 10, 160, 180);
            lbConfigurations.SelectedIndexChanged += new EventHandler(lbConfigurations_SelectedIndexChanged);
            btnAdd.SetBounds(10, 200, 75, 23);
            btnAdd.Text = loc["@_Aggiungi"];
            btnAdd.Click += delegate { AddConfiguration(); };
            btnRemove.SetBounds(95, 200, 75, 23);
            btnRemove.Text = loc["@_Rimuovi"];
            btnRemove.Click += delegate { RemoveConfiguration(); };
            AddLabel(loc["@_Nome"], 180, 10, 95);
            tbName.SetBounds(280, 10, 190, 20);
            AddLabel(loc["@_Cartella di uscita"], 180, 40, 95);
            tbTargetPath.SetBounds(280, 40, 190, 20);
            AddLabel(loc["@_Define (NOME=VALORE;...)"], 180, 70, 290);
            tbDefines.SetBounds(180, 95, 290, 95);
            tbDefines.Multiline = true;
            btnOk.SetBounds(310, 200, 75, 23);
            btnOk.Text = loc["@_Ok"];
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.SetBounds(395, 200, 75, 23);
            btnCancel.Text = loc["@_Annulla"];
            // Closes without writing the fields or checking names; values already written into the
            // objects by an earlier ApplySelected stay in the collection that was handed in.
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lbConfigurations, btnAdd, btnRemove, tbName, tbTargetPath, tbDefines, btnOk, btnCancel });
            CancelButton = btnCancel;
        }

        public ELSAVIAProjectConfigurationsCollection Configurations
        {
            get
            {
                // Pending edits in the text boxes are written first, so the caller gets the values
                // now on screen.
                ApplySelected();
                return _configurations;
            }
            set
            {
                _configurations = value;
                // With _selected null, any SelectedIndexChanged raised by clearing the list sees
                // conf == _selected and returns, so the old fields are never written into the new
                // collection.
                _selected = null;
                lbConfigurations.Items.Clear();
                foreach (ELSAVIAProjectConfiguration conf in _configurations)
                    lbConfigurations.Items.Add(conf);
                // Selecting index 0 raises the handler, which loads the first configuration into
                // the fields.
                if (lbConfigurations.Items.Count > 0)
                    lbConfigurations.SelectedIndex = 0;
            }
        }

        public ELSAVIAProjectConfiguration SelectedConfiguration
        {
            get { return _selected; }
            // Going through the list raises the handler, so the old fields are applied before the
            // new configuration is loaded.
            set { lbConfigurations.SelectedItem = value; }
        }

        public string ConfigurationName
        {
            get { return tbName.Text.Trim(); }
            set { tbName.Text = value; }
        }

        public string TargetPath
        {
            get { return tbTargetPath.Text.Trim(); }
            set { tbTargetPath.Text = value; }
        }

        public string Defines
        {
            // Each line of the box becomes one ';'-separated item: "A=1\r\nB" gives "A=1;B".
            get { return tbDefines.Text.Replace("\r", "").Replace('\n', ';'); }
            set { tbDefines.Text = value; }
        }

        /// <summary>
        /// Writes the fields into the selected configuration; the current configuration follows
        /// a rename.
        /// </summary>
        private void ApplySelected()
        {
            if (_selected == null)
                return;
            // Compared with the old name before it is overwritten: if Current is "Debug" and the
            // name box now holds "Test", Current becomes "Test" and still points at the same
            // configuration.
            if (_configurations.Current == _selected.Name)
                _configurations.Current = ConfigurationName;
            _selected.Name = ConfigurationName;
            _selected.TargetPath = TargetPath;
            _selected.SetDefinesFromString(Defines);
            // The item is set again so that the list shows the new name.
            int idx = lbConfigurations.Items.IndexOf(_selected);
            if (idx >= 0)
            {
                _updating = true;
                // The index is saved and set back around the replacement so the selection stays on
                // the same row.
                int sel = lbConfigurations.SelectedIndex;
                lbConfigurations.Items[idx] = _selected;
                lbConfigurations.SelectedIndex = sel;
                _updating = false;
            }
        }

        private void lbConfigurations_SelectedIndexChanged(object sender, EventArgs e)
        {
            ELSAVIAProjectConfiguration conf = lbConfigurations.SelectedItem as ELSAVIAProjectConfiguration;
            // Also returns when the same item is selected again, as when the index is restored in
            // ApplySelected.
            if (_updating || conf == _selected)
                return;
            // Must come before _selected changes; in the other order the old fields would be
            // written into the newly selected configuration.
            ApplySelected();
            _selected = conf;
            // With no selection (null) the fields are emptied.
            ConfigurationName = conf == null ? "" : conf.Name;
            TargetPath = conf == null ? "" : conf.TargetPath;
            Defines = conf == null ? "" : conf.Conditions.GetDefines();
        }

        /// <summary>Adds a configuration named "ConfigN", with the first free N.</summary>
        public ELSAVIAProjectConfiguration AddConfiguration()
        {
            // Applied first so that a pending rename, for example to "Config1", is seen by the
            // search below.
            ApplySelected();
            int n = 1;
            // With Config1 and Config3 present, n goes from 1 to 2 and the new name is "Config2".
            while (_configurations.Contains("Config" + n))
                n++;
            ELSAVIAProjectConfiguration conf = new ELSAVIAProjectConfiguration();
            conf.Name = "Config" + n;
            _configurations.Add(conf);
            lbConfigurations.Items.Add(conf);
            // Selecting the new item runs the handler, which loads its name and its empty values
            // into the fields.
            lbConfigurations.SelectedItem = conf;
            return conf;
        }

        /// <summary>Removes the selected configuration; the last one stays.</summary>
        public void RemoveConfiguration()
        {
            // Nothing happens when only one configuration is left or nothing is selected.
            if (_selected == null || _configurations.Count <= 1)
                return;
            ELSAVIAProjectConfiguration conf = _selected;
            // Cleared first, so the handler raised by the removal and by selecting index 0 skips
            // ApplySelected and just loads the first remaining configuration; unsaved field edits
            // for the removed one are dropped.
            _selected = null;
            _configurations.Remove(conf);
            lbConfigurations.Items.Remove(conf);
            lbConfigurations.SelectedIndex = 0;
        }

        /// <summary>
        /// Empty when the names are unique, else the error to show.
        /// </summary>
        public string CheckConfigurations()
        {
            ApplySelected();
            // Every pair i < j is compared once; the string == comparison is case-sensitive, so
            // "Debug" and "debug" both pass, and only the first duplicate found is reported.
            for (int i = 0; i < _configurations.Count; i++)
                for (int j = i + 1; j < _configurations.Count; j++)
                    if (_configurations[i].Name == _configurations[j].Name)
                        return Locale.Instance["@_Nome configurazione duplicato"] + " '" + _configurations[i] + "'";
            return string.Empty;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // On an error the message is shown and DialogResult stays unset, so the dialog remains
            // open for another try.
            string err = CheckConfigurations();
            if (err.Length > 0)
            {
                ELSAVIAServiceManager.ShowErrorMessage(err, MessageBoxButtons.OK);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
