/*
 * Reads target definition files (*.def XML) from a Targets folder under the application path into
 * ELSAVIATargetData records. The records are keyed by target name in a collection held by the
 * ELSAVIATargetManager singleton, next to a 32x32 image list keyed by the same names. Initialize
 * must run first: until then the definitions collection is empty and TargetsImages is null.
 * LoadTarget turns a record into an IVTBTarget by building an ELSAVIATargetBase from its .def
 * file, and GetDefineCode loads every defined target to emit one define line per distinct
 * CodeDefineName. The manager form lists the same records with their images and shows the selected
 * one, or its loaded target, in a property grid.
 */
using System.Windows.Forms;
using System.IO;
using System;
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Velrazo.Core;
using Velrazo.Globalization;

namespace LORDEZO.Core.Services.Target
{
    /// <summary>
    /// rappresenta i dati dichiarati in un file di definizione di un target
    /// </summary>
    public class ELSAVIATargetData
    {
        /// <summary>
        /// These defaults are what a record keeps when its .def file lacks the matching element;
        /// for example TypeId stays -1 when there is no Tipo element.
        /// </summary>
        bool _enableCodeUpload = false;
        string _name = string.Empty;
        string _defFileName = string.Empty;
        int _typeId = -1;
        string _description = string.Empty;
        /// <summary>
        /// Extra type ids that also identify this target; FindTargetFromTypeId and TargetPresent
        /// match them as well as TypeId.
        /// </summary>
        List<int> _alias = new List<int>();
        string _oldObjectName = string.Empty;
        public ELSAVIATargetData()
        { }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string DefFileName
        {
            get
            {
                return _defFileName;
            }
            set
            {
                _defFileName = value;
            }
        }

        public int TypeId
        {
            get
            {
                return _typeId;
            }
            set
            {
                _typeId = value;
            }
        }

        public List<int> Alias
        {
            get
            {
                return _alias;
            }
            set
            {
                _alias = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public bool EnableCodeUpload
        {
            get
            {
                return _enableCodeUpload;
            }
            set
            {
                _enableCodeUpload = value;
            }
        }

        public string OldObjectName
        {
            get
            {
                return _oldObjectName;
            }
            set
            {
                _oldObjectName = value;
            }
        }

        /// <summary>
        /// Only Name is checked, because the name becomes the dictionary key; Initialize drops
        /// records whose file had no non-empty Nome element.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Name))
                    return true;
                return false;
            }
        }
    }
    /// <summary>
    /// collezione di target definiti
    /// </summary>
    public class ELSAVIATargetDataCollection : Dictionary<string, ELSAVIATargetData>
    {
        /// <summary>
        /// Scans targets in dictionary enumeration order and, for each, tests TypeId and then each
        /// alias, returning the first hit or null. Example: a target with TypeId 10 and Alias [11,
        /// 12] is returned for 12.
        /// </summary>
        public ELSAVIATargetData FindTargetFromTypeId(int typeId)
        {
            foreach (ELSAVIATargetData targetData in this.Values)
            {
                if (targetData.TypeId == typeId)
                    return targetData;
                foreach (int tid in targetData.Alias)
                {
                    if (tid == typeId)
                        return targetData;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Single shared instance, reached through Instance, that also acts as a name-to-IVTBTarget
    /// dictionary; LoadTarget returns an entry from it when one exists under the requested name.
    /// </summary>
    public sealed class ELSAVIATargetManager : Dictionary<string, IVTBTarget>
    {
        #region variabili private

        private const string TARGETS_FOLDER = "Targets";
        private const string GLOBALDEFS_FILE = "ELSAVIATargetGlobalDefs.xml";
        /// <summary>
        /// Created eagerly through the private constructor, so every caller of Instance shares one
        /// definitions collection and one image list.
        /// </summary>
        private static ELSAVIATargetManager _instance = new ELSAVIATargetManager();
        /// <summary>
        /// Static, so TargetsPath depends on the last Initialize call; before any call it is just
        /// the separator followed by Targets.
        /// </summary>
        private static string _appPath = string.Empty;
        private static string _targetsPath = string.Empty;
        private ImageList _targetsImages;
        private IVTBTargetManagerOutput _output;
        private ELSAVIAGlobalFunctionsCollection _globalFunctions = new ELSAVIAGlobalFunctionsCollection();
        private ELSAVIAGlobalVariablesCollection _globalVariables = new ELSAVIAGlobalVariablesCollection();
        #endregion

        #region costruttori
        private ELSAVIATargetManager() { }
        #endregion

        #region  proprieta'
        public static ELSAVIATargetManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public string TargetsPath
        {
            get
            {
                return _appPath + Path.DirectorySeparatorChar + TARGETS_FOLDER;
            }
        }

        /// <summary>
        /// restituiamo la collezione dei target definiti
        /// </summary>
        public ELSAVIATargetDataCollection TargetsDefinitions
        {
            get
            {
                return _targetsDefinitions;
            }
        }
        /// <summary>
        /// Keyed by target name and filled by Initialize, which adds to it without clearing it
        /// first; a repeated name therefore throws inside the per-file try, and that file is logged
        /// and skipped.
        /// </summary>
        ELSAVIATargetDataCollection _targetsDefinitions = new ELSAVIATargetDataCollection();

        /// <summary>
        /// restituiamo la lista delle immagini dei target
        /// </summary>
        public ImageList TargetsImages
        {
            get
            {
                return _targetsImages;
            }
        }

        public IVTBTargetManagerOutput Output
        {
            get
            {
                return _output;
            }
            set
            {
                _output = value;
            }
        }

        /// <summary>
        /// elenco delle funzioni globali che fanno parte del target corrente
        /// </summary>
        public ELSAVIAGlobalFunctionsCollection GlobalFunctions
        {
            get
            {
                return _globalFunctions;
            }
        }

        public ELSAVIAGlobalVariablesCollection GlobalVariables
        {
            get
            {
                return _globalVariables;
            }
        }
        #endregion

        #region metodi
        /// <summary>
        /// caricaiamo tutti i file con estensione .def dalla cartella Targets
        /// </summary>
        /// <param name="appPath"></param>
        public void Initialize(string appPath)
        {
            _appPath = appPath;
            _targetsPath = appPath + Path.DirectorySeparatorChar + TARGETS_FOLDER;
            // A missing folder returns before the image list is created, leaving TargetsImages
            // null and no definitions loaded.
            if (!Directory.Exists(_targetsPath))
                return;
            _targetsImages = new ImageList();
            _targetsImages.ColorDepth = ColorDepth.Depth32Bit;
            _targetsImages.ImageSize = new Size(32, 32);
            // Only files directly in the folder are searched; each file is parsed inside its own
            // try, so one bad file is logged and the rest still load.
            string[] files = Directory.GetFiles(_targetsPath, "*.def");
            foreach (string file in files)
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    XmlNodeList defs = doc.GetElementsByTagName("Target");
                    // GetElementsByTagName searches the whole document, so a file with no Target
                    // element or with several is skipped without logging.
                    if (defs.Count != 1)
                        continue;
                    XmlNode rn = defs[0];
                    ELSAVIATargetData targetData = new ELSAVIATargetData();
                    targetData.DefFileName = file;
                    foreach (XmlNode childNode in rn.ChildNodes)
                    {
                        if (childNode.Name == "Nome")
                        {
                            targetData.Name = childNode.InnerText;
                        }
                        // This test is not chained to the Nome test, and the image is stored under
                        // the Name read so far; it matches the list item key only when Nome comes
                        // before Immagine in the file.
                        if (childNode.Name == "Immagine")
                        {
                            // The image file name is relative to the Targets folder; a missing
                            // file leaves the target without an image and no error.
                            string fn = _targetsPath + Path.DirectorySeparatorChar + childNode.InnerText;
                            if (File.Exists(fn))
                            {
                                Image img = Image.FromFile(fn);
                                _targetsImages.Images.Add(targetData.Name, img);
                            }
                        }
                        else if (childNode.Name == "Descrizione")
                        {
                            targetData.Description = childNode.InnerText;
                        }
                        else if (childNode.Name == "OldObjectName")
                        {
                            targetData.OldObjectName = childNode.InnerText;
                        }
                        else if (childNode.Name == "Tipo")
                        {
                            // A non-numeric Tipo throws out to the per-file catch, so the whole
                            // file is logged and skipped.
                            targetData.TypeId = System.Convert.ToInt32(childNode.InnerText);
                        }
                        else if (childNode.Name == "Settings")
                        {
                            foreach (XmlNode settingsNode in childNode.ChildNodes)
                            {
                                // Only the first EnableCodeUpload element counts;
                                // Convert.ToBoolean accepts True or False in any letter case, and
                                // any other text sets false.
                                if (settingsNode.Name == "EnableCodeUpload")
                                {
                                    try
                                    {
                                        targetData.EnableCodeUpload = System.Convert.ToBoolean(settingsNode.InnerText);
                                        break;
                                    }
                                    catch
                                    {
                                        targetData.EnableCodeUpload = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else if (childNode.Name == "Alias")
                        {
                            // Each comma-separated entry is parsed on its own and unreadable ones
                            // are dropped; Convert.ToInt32 tolerates surrounding spaces, so the
                            // text 5, x,7 gives aliases 5 and 7.
                            string[] items = childNode.InnerText.Split(',');
                            foreach (string s in items)
                            {
                                try
                                {
                                    targetData.Alias.Add(System.Convert.ToInt32(s));
                                }
                                catch
                                { }
                            }
                        }
                    }
                    if (!targetData.IsValid)
                        continue;
                    // Dictionary.Add throws on a name already loaded from an earlier file; the
                    // catch below logs it, and the earlier definition stays.
                    _targetsDefinitions.Add(targetData.Name, targetData);
                }
                catch (Exception ex)
                {
                    ELSAVIAServiceManager.LoggingService.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// tenta di caricare il target identificato dai dati passati per parametro
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public IVTBTarget LoadTarget(ELSAVIATargetData data)
        {
            if (data == null)
                return null;
            // A target already held in this dictionary under the same name is returned as is.
            // Otherwise a new ELSAVIATargetBase is built and initialised with the folder of its
            // .def file. It is returned without being stored here, and null means the .def file
            // did not load.
            if (this.ContainsKey(data.Name))
            {
                IVTBTarget tgt = this[data.Name];
                return tgt;
            }
            ELSAVIATargetBase target = new ELSAVIATargetBase();
            if (!target.LoadDefFile(data))
                return null;
            target.Initialize(Path.GetDirectoryName(data.DefFileName));
            return target;
        }

        /// <summary>
        /// Looks the name up in TargetsDefinitions, not in the loaded targets; an unknown name
        /// gives null.
        /// </summary>
        public IVTBTarget LoadTarget(string name)
        {
            if (!this.TargetsDefinitions.ContainsKey(name))
                return null;
            ELSAVIATargetData data = this.TargetsDefinitions[name];
            return LoadTarget(data);
        }

        /// <summary>
        /// Uses the same type id and alias match as FindTargetFromTypeId, returning only whether
        /// any definition matches.
        /// </summary>
        public bool TargetPresent(int typeId)
        {
            foreach (ELSAVIATargetData data in this.TargetsDefinitions.Values)
            {
                if (data.TypeId == typeId)
                    return true;
                foreach (int tid in data.Alias)
                {
                    if (tid == typeId)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows the manager form modally and returns when it closes.
        /// </summary>
        public void MenageTargets()
        {
            ELSAVIATargetsManagerForm form = new ELSAVIATargetsManagerForm();
            form.ShowDialog();
        }

        /// <summary>
        /// Each definition is loaded through LoadTarget, so this costs one target load for every
        /// definition not already held here. Targets that do not load are skipped, and a
        /// CodeDefineName already written is not repeated. Example: two targets sharing define X,
        /// with CompileTypeId 3 and 5, give the single line X as 3 when the first is enumerated
        /// first.
        /// </summary>
        public string GetDefineCode()
        {
            StringBuilder sb = new StringBuilder();
            List<string> defines = new List<string>();
            foreach (ELSAVIATargetData targetData in this.TargetsDefinitions.Values)
            {
                IVTBTarget t = LoadTarget(targetData);
                if (t != null)
                {
                    string s = t.CodeDefineName;
                    if (!defines.Contains(s))
                    {
                        defines.Add(s);
                        sb.AppendFormat("{0} as {1}\n", s, t.CompileTypeId.ToString());
                    }
                }
            }
            return sb.ToString();
        }
        #endregion
    }

    /// <summary>
    /// form della definizione dei target
    /// </summary>
    public class ELSAVIATargetsManagerForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Velrazo.Globalization.LocaleMng localeMng;
        private ListView lvTargets;
        private PropertyGrid pgTarget;
        public ELSAVIATargetsManagerForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after the base load. Each item's ImageKey is the target name, the same key
        /// Initialize used for the images, and the record is kept in Tag for the selection handler.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ELSAVIATargetManager targetManager = ELSAVIATargetManager.Instance;
            lvTargets.LargeImageList = targetManager.TargetsImages;
            lvTargets.SmallImageList = targetManager.TargetsImages;
            foreach (ELSAVIATargetData targetData in targetManager.TargetsDefinitions.Values)
            {
                ListViewItem item = lvTargets.Items.Add(targetData.Name);
                item.ImageKey = targetData.Name;
                item.Tag = targetData;
            }
        }

        /// <summary>
        /// Acts only on a single selection. The raw record is shown first; if its .def file loads
        /// into a new ELSAVIATargetBase, the grid switches to that target object, which here is not
        /// initialised with a folder as LoadTarget does.
        /// </summary>
        private void lvTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListView.SelectedListViewItemCollection sel = lvTargets.SelectedItems;
            if (sel.Count != 1)
                return;
            if (sel[0].Tag == null)
                return;
            ELSAVIATargetData td = sel[0].Tag as ELSAVIATargetData;
            if (td == null)
                return;
            pgTarget.SelectedObject = td;
            ELSAVIATargetBase target = new ELSAVIATargetBase();
            if (!target.LoadDefFile(td))
                return;
            this.pgTarget.SelectedObject = target;
        }

        #region stato

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #endregion

        #region  component
        private void InitializeComponent()
        {
            this.lvTargets = new System.Windows.Forms.ListView();
            this.localeMng = new Velrazo.Globalization.LocaleMng();
            this.pgTarget = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // lvTargets
            // 
            this.lvTargets.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lvTargets.Location = new System.Drawing.Point(12, 12);
            this.lvTargets.Name = "lvTargets";
            this.lvTargets.Size = new System.Drawing.Size(168, 378);
            this.lvTargets.TabIndex = 0;
            this.lvTargets.UseCompatibleStateImageBehavior = false;
            this.lvTargets.SelectedIndexChanged += new System.EventHandler(this.lvTargets_SelectedIndexChanged);
            // 
            // localeMng
            // 
            this.localeMng.Form = this;
            // 
            // pgTarget
            // 
            this.pgTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgTarget.Location = new System.Drawing.Point(186, 12);
            this.pgTarget.Name = "pgTarget";
            this.pgTarget.Size = new System.Drawing.Size(413, 378);
            this.pgTarget.TabIndex = 1;
            // 
            // ELSAVIATargetsManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(611, 402);
            this.Controls.Add(this.pgTarget);
            this.Controls.Add(this.lvTargets);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ELSAVIATargetsManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "@_Gestione targets";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
