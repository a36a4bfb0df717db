/*
 * Shows an open project as a tree in a docked tool panel and turns clicks, context menus and the
 * Delete key into project-manager calls. The tree holds variables, structures, HW configuration,
 * object instances, tasks with their sections and programs, and external files. It is rebuilt from
 * scratch when the manager raises ProjectLoaded and emptied on ProjectClosed; after that, adding
 * or removing programs, pages and files patches single nodes instead of rebuilding. Every node
 * that can be opened carries an ELSAVIAReference in its Tag. A double-click on such a node stores
 * it in _currRef and raises ProjectItemDoubleClick so the host can open it. The Project property
 * must be set before a project is loaded, because that is where the panel subscribes to the
 * manager's events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LORDEZO.Core.Panels;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Services;
using LORDEZO.Core.View;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Tasks;
using LORDEZO.Core.Docking;
using Velrazo.Framework.Forms;
using Velrazo.Forms;
using LORDEZO.Core.Services.Help;
using ValmeTix.PxIECEditor;
using ValmeTix;
using ValmeTix.Data;
using Velrazo.Core.Memory;
using System.IO;
using LORDEZO.Core.Services.Logging;
using LORDEZO.Core.Deploy;
using System.Drawing;
using LORDEZO.Core.Utils;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.Core.Project
{
    /// <summary>
    /// Panel che mostra i contenuti di un file e permette di visualizzare ed eventualmente modificare la
    /// lista delle pagine di codice del progetto
    /// </summary>
    public class ELSAVIAProjectPanel : ELSAVIAToolPanel
    {
        /// <summary>
        /// Subscribing to its own ProjectItemSelected here puts This_ProjectItemSelected first in
        /// that event's invocation list, ahead of any handler added later by the host.
        /// </summary>
        public ELSAVIAProjectPanel()
        {
            // Must run before anything else, because every handler below uses the tree, menus and
            // image list it creates.
            InitializeComponent();

            _settings = ELSAVIASettings.Instance;

            //Effettua la sottoscrizione all'evento

            ProjectItemSelected += new ProjectItemSelected(This_ProjectItemSelected);
        }

        /// <summary>
        /// Parent for page nodes; ProjectManager_PagesManagerChanged returns without changes while
        /// this is null.
        /// </summary>
        private TreeNode _pageNode = null;
        /// <summary>
        /// Points to the object-instances folder built in ProjectLoaded; OpenObjectsNode does
        /// nothing while it is null, for example before the first load.
        /// </summary>
        private TreeNode _objectsNode = null;

        /// <summary>
        /// Points to the HW configuration folder built in ProjectLoaded; read by
        /// OpenHwConfigurationNode.
        /// </summary>
        private TreeNode _hwConfigurationNode = null;

        /// <summary>
        /// Points to the variables node built in ProjectLoaded; read by OpenVariablesNode, and null
        /// until a project has been loaded.
        /// </summary>
        private TreeNode _variablesNode = null;
        private TreeNode _structuresNode = null;

        /// <summary>
        /// Parent of the external-file nodes; AddExternFile returns without adding while this is
        /// null, and tsmFileDel_Click only deletes direct children of it.
        /// </summary>
        private TreeNode _extFileNode = null;

        private Dictionary<TreeNode, string> _nodes = new Dictionary<TreeNode, string>();

        /// <summary>
        /// Node under the pointer at the last right-click, or null when the click hit empty space;
        /// csmPOURename_Click starts label editing on it.
        /// </summary>
        private TreeNode _currMenuNode = null;

        /// <summary>
        /// Reference of the node last opened by a double-click, set just before
        /// ProjectItemDoubleClick is raised.
        /// </summary>
        ELSAVIAReference _currRef = null;

        private ELSAVIASettings _settings = null;

        private ELSAVIAProjectManager _project = null;
        /// <summary>
        /// The setter moves all nine manager subscriptions from the old manager to the new one.
        /// Assigning the same instance returns at once, so handlers are never attached twice.
        /// Assigning null only detaches.
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get { return _project; }
            set
            {
                if (_project == value) return;

                if (_project != null)
                {
                    _project.ProjectLoading -= new ProjectLoading(ProjectManager_ProjectLoading);
                    _project.ProjectLoaded -= new ProjectLoading(ProjectManager_ProjectLoaded);
                    _project.ProjectSaving -= new ProjectSaving(ProjectManager_ProjectSaving);
                    _project.ProjectSaved -= new ProjectSaved(ProjectManager_ProjectSaved);
                    _project.ProjectClosing -= new ProjectClosing(ProjectManager_ProjectClosing);
                    _project.ProjectClosed -= new ProjectClosed(ProjectManager_ProjectClosed);
                    _project.DocumentModified -= new DocumentModified(ProjectManager_DocumentModified);
                    _project.PagesManagerChanged -= new PagesManagerChanged(ProjectManager_PagesManagerChanged);
                    _project.ProjectPOUAdded -= new ProjectPOUAdded(ProjectManager_ProjectPOUAdded);
                }
                _project = value;

                if (_project == null) return;
                _project.ProjectLoading += new ProjectLoading(ProjectManager_ProjectLoading);
                _project.ProjectLoaded += new ProjectLoading(ProjectManager_ProjectLoaded);
                _project.ProjectSaving += new ProjectSaving(ProjectManager_ProjectSaving);
                _project.ProjectSaved += new ProjectSaved(ProjectManager_ProjectSaved);
                _project.ProjectClosing += new ProjectClosing(ProjectManager_ProjectClosing);
                _project.ProjectClosed += new ProjectClosed(ProjectManager_ProjectClosed);
                _project.DocumentModified += new DocumentModified(ProjectManager_DocumentModified);
                _project.PagesManagerChanged += new PagesManagerChanged(ProjectManager_PagesManagerChanged);
                _project.ProjectPOUAdded += new ProjectPOUAdded(ProjectManager_ProjectPOUAdded);
            }
        }

        /// <summary>
        /// The three known task types share index 16 ("Task.png" in imgListItems); any other type
        /// falls back to 12 ("POU.png").
        /// </summary>
        protected int GetTaskImageIndex(ELSAVIATargetTask t)
        {
            switch (t.TypeId)
            {
                case ELSAVIATaskTypes.ttTASK_INIT: return 16;
                case ELSAVIATaskTypes.ttTASK_CYC: return 16;
                case ELSAVIATaskTypes.ttTASK_EXT: return 16;
                default: return 12;
            }
        }

        /// <summary>
        /// The result depends first on the parent task's type and then on the section's type. For
        /// example, an init section of an EXT task gives 19, a method section of an EXT task gives
        /// 22, and every section of a cyclic task gives 17. Combinations not listed return -1,
        /// which the caller assigns unchanged to the node's image indexes.
        /// </summary>
        protected int GetSectionTaskImageIndex(ELSAVIATaskSection t)
        {
            if (t.Parent.TypeId == ELSAVIATaskTypes.ttTASK_INIT)
            {
                switch (t.TypeId)
                {
                    case ELSAVIATargetTaskSectionTypes.stInit: return 19;
                    case ELSAVIATargetTaskSectionTypes.stCycle: return 17;
                    default: return -1;
                }
            }
            else if (t.Parent.TypeId == ELSAVIATaskTypes.ttTASK_CYC)
            {
                return 17;
            }
            else if (t.Parent.TypeId == ELSAVIATaskTypes.ttTASK_EXT)
            {
                switch (t.TypeId)
                {
                    case ELSAVIATargetTaskSectionTypes.stInit: return 19;
                    case ELSAVIATargetTaskSectionTypes.stCycle: return 17;
                    case ELSAVIATargetTaskSectionTypes.stEvent: return 18;
                    case ELSAVIATargetTaskSectionTypes.stMethod: return 22;
                    default: return -1;
                }
            }
            return -1;
        }

        #region Event handler

        /// <summary>
        /// Una operazione di caricamento del progetto è iniziata
        /// </summary>
        private void ProjectManager_ProjectLoading(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Una operazione di caricamento del progetto è stata completata
        /// </summary>
        private void ProjectManager_ProjectLoaded(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            // The same locale keys used here are stored in _nodes, so the labels can later be
            // re-translated with the same lookup.
            Locale loc = Locale.Instance;

            // Svuota la lista delle nodi e imposta la proprietà visibile dei controlli
            elsaviaTreeProject.Nodes.Clear();
            // Cleared together with the tree so that _nodes only maps nodes that are currently
            // shown; stale entries would otherwise be re-translated by UpdateTreeNodesText.
            _nodes.Clear();

            // The project root is always Nodes[0]; elsaviaTreeProject_DoubleClick ignores it, and
            // its cmsProject menu only offers the properties command.
            TreeNode projectNode = elsaviaTreeProject.Nodes.Add(loc["@_Progetto"]);
            projectNode.ImageIndex = 0;
            projectNode.SelectedImageIndex = 0;
            projectNode.ContextMenuStrip = cmsProject;
            _nodes.Add(projectNode, "@_Progetto");

            TreeNode node = projectNode.Nodes.Add(loc["@_Variabili"]);
            node.ImageIndex = 1;
            node.SelectedImageIndex = 1;
            _nodes.Add(node, "@_Variabili");

            // The variables node is the only fixed folder whose reference names a manager
            // (rotMANAGER with mtVARIABLES). Structures, HW configuration and objects get
            // rotNULL/mtNULL references that differ only by FileName.
            ELSAVIAReference rf = new ELSAVIAReference();
            rf.ReferenceObjectType = ReferenceObjectType.rotMANAGER;
            rf.ManagerType = ManagerType.mtVARIABLES;
            rf.FileName = "Project.$var$";
            node.Tag = rf;

            _variablesNode = node;

            node = projectNode.Nodes.Add(loc["@_Strutture"]);
            node.ImageIndex = 7;
            node.SelectedImageIndex = 7;
            _nodes.Add(node, "@_Strutture");

            // A fresh reference is created for each node because every Tag must hold its own
            // object; reusing rf would make all folders share one FileName.
            rf = new ELSAVIAReference();
            rf.ReferenceObjectType = ReferenceObjectType.rotNULL;
            rf.ManagerType = ManagerType.mtNULL;
            rf.FileName = "Project.$struct$";
            node.Tag = rf;

            _structuresNode = node;

            // Aggiunge il nodo per la configurazione HW
            node = projectNode.Nodes.Add(loc["@_Configurazione HW"]);
            node.ImageIndex = 11;
            node.SelectedImageIndex = 11;
            _nodes.Add(node, "@_Configurazione HW");

            rf = new ELSAVIAReference();
            rf.ReferenceObjectType = ReferenceObjectType.rotNULL;
            rf.ManagerType = ManagerType.mtNULL;
            rf.FileName = "Project.$hwcfg$";
            node.Tag = rf;

            _hwConfigurationNode = node;

            // Aggiunge il nodo per le istanze oggetti
            node = projectNode.Nodes.Add(loc["@_Istanze oggetti"]);
            node.ImageIndex = 3;
            node.SelectedImageIndex = 3;
            _nodes.Add(node, "@_Istanze oggetti");

            rf = new ELSAVIAReference();
            rf.ReferenceObjectType = ReferenceObjectType.rotNULL;
            rf.ManagerType = ManagerType.mtNULL;
            rf.FileName = "Project.$objects$";
            node.Tag = rf;

            _objectsNode = node;

            // Aggiunge i nodi per i task
            TreeNode taskFolderNode = projectNode.Nodes.Add(loc["@_Tasks"]);
            taskFolderNode.ImageIndex = 20;
            taskFolderNode.SelectedImageIndex = 20;
            _nodes.Add(taskFolderNode, "@_Tasks");

            // Builds one child per task of the current target; assumes Project and its
            // CurrentTarget are set, otherwise this throws. Each task node's Tag is the task
            // itself, not a ELSAVIAReference, so a double-click on a task never raises
            // ProjectItemDoubleClick.
            foreach (ELSAVIATargetTask task in this.Project.CurrentTarget.Tasks.Values)
            {
                // Task names become node labels as they are; these nodes are not in _nodes, so
                // language changes leave them untouched.
                TreeNode taskNode = taskFolderNode.Nodes.Add(task.Name);

                int img = GetTaskImageIndex(task);
                taskNode.ImageIndex = img;
                taskNode.SelectedImageIndex = img;
                taskNode.Tag = task;
                // Tasks with no sections get a node but no children.
                if (task.Sections.Count > 0)
                {
                    foreach (ELSAVIATaskSection sect in task.Sections.Values)
                    {
                        // Only sections of type ELSAVIATargetTaskSection get a node; any other section
                        // kind is skipped, together with its programs.
                        ELSAVIATargetTaskSection sect1 = sect as ELSAVIATargetTaskSection;

                        if (sect1 != null)
                        {
                            TreeNode sectNode = taskNode.Nodes.Add(sect1.Name);

                            img = GetSectionTaskImageIndex(sect1);
                            sectNode.ImageIndex = img;
                            sectNode.SelectedImageIndex = img;

                            // Only sections that allow adding programs get the "new module" menu,
                            // and only their program nodes get the rename/delete menu below.
                            // Programs under other sections have no context menu.
                            if (sect1.EnableAddProgram) sectNode.ContextMenuStrip = cmsPOUAddItems;

                            sectNode.Tag = sect1;

                            // ProgramObjects holds program names; each is looked up by its
                            // ToString() in POUDocuments. Names that are not found, or that
                            // resolve to something other than a ValmeTixPOU, produce no node.
                            foreach (object o in sect1.ProgramObjects)
                            {
                                ValmeTixPOU pou = this.Project.POUDocuments.Find(o.ToString()) as ValmeTixPOU;
                                if (pou != null)
                                {
                                    TreeNode pouNode = sectNode.Nodes.Add(pou.Name);

                                    if (sect1.EnableAddProgram) pouNode.ContextMenuStrip = cmsPOUItem;

                                    rf = new ELSAVIAReference();
                                    rf.ReferenceObjectType = ReferenceObjectType.rotPOU;

                                    // The source type chooses both the icon and the reference
                                    // name. For example, an ST program named "Main" gets image 14
                                    // and FileName "Project.Main.$elsavia$"; an LD one gets 13 and
                                    // "Project.Main.$ld$". Any other source type leaves FileName
                                    // unset and the node's image indexes unchanged.
                                    switch (pou.SourceType)
                                    {
                                        case ValmeTixPOUSourceType.epsLD:
                                            pouNode.ImageIndex = 13;
                                            pouNode.SelectedImageIndex = 13;

                                            rf.FileName = "Project." + pou.Name + ".$ld$";
                                            break;

                                        case ValmeTixPOUSourceType.epsST:
                                            pouNode.ImageIndex = 14;
                                            pouNode.SelectedImageIndex = 14;

                                            rf.FileName = "Project." + pou.Name + ".$elsavia$";
                                            break;
                                    }

                                    // The reference carries the POU itself, which
                                    // ExecDeleteCommand and elsaviaTreeProject_AfterLabelEdit read
                                    // back to delete or rename it.
                                    rf.Tag = pou;
                                    pouNode.Tag = rf;
                                }
                            }
                        }
                    }
                }
            }

            // Aggiunge il nodo per i file esterni
            _extFileNode = projectNode.Nodes.Add(loc["@_File Esterni"]);
            // Must exist before the loop below, because AddExternFile returns without adding while
            // _extFileNode is null.
            _extFileNode.ImageIndex = 9;
            _extFileNode.SelectedImageIndex = 9;
            _extFileNode.ContextMenuStrip = cmsExternFiles;
            _nodes.Add(_extFileNode, "@_File Esterni");

            // Riempe la lista dei nodi dei file esterni
            foreach (string fn in this.Project.ExternFiles)
            {
                AddExternFile(fn);
            }

            // Mostra tutti i nodi compreso l'albero vero e proprio
            elsaviaTreeProject.CollapseAll();
            elsaviaTreeProject.SelectedNode = projectNode;
            projectNode.Expand();

            taskFolderNode.ExpandAll();

        }

        /// <summary>
        /// Una operazione di salvataggio stà iniziando
        /// </summary>
        private void ProjectManager_ProjectSaving(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Una operazione di salvataggio è stata terminata
        /// </summary>
        private void ProjectManager_ProjectSaved(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Una operazione di chiusura del progetto stà iniziando (sarà possibile annullare la chiusura)
        /// </summary>
        private void ProjectManager_ProjectClosing(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// Una operazione di chiusura del progetto è stata effettuata
        /// </summary>
        private void ProjectManager_ProjectClosed(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            // Only the visible nodes are removed; _nodes and the folder fields are replaced on the
            // next ProjectLoaded.
            this.elsaviaTreeProject.Nodes.Clear();
        }

        /// <summary>
        /// E' state apportate delle modifiche ai file di codice oppure agli oggeti globali
        /// una delle due proprietà Modified di ProjectDocuments o LocalResources è diventata true
        /// </summary>
        private void ProjectManager_DocumentModified(object sender, ELSAVIAProjectManagerEventArgs e)
        {
        }

        /// <summary>
        /// È cambiato lo stato della PageManager. È stata aggiunta od eliminata una pagina ed
        /// in e.Page si trova la pagina cambiata. In e.Operation c'è il tipo di operazione
        /// eseguita sulla pagina
        /// </summary>            
        private void ProjectManager_PagesManagerChanged(object sender, PagesManagerEventArgs e)
        {
            // With no page in the arguments or no page folder there is nothing to update.
            if (e.Page == null) return;
            if (_pageNode == null) return;

            if (e.Operation == PageOperation.poADDED)
            {
                // An added page gets a node labelled with its NameAndDescription and a reference
                // named "<page name>.$page$". The folder is then expanded and the new node
                // selected, so menu commands act on it straight away.
                TreeNode pageNode = _pageNode.Nodes.Add(e.Page.NameAndDescription);
                pageNode.ImageIndex = 5;
                pageNode.SelectedImageIndex = 5;

                ELSAVIAReference rf = new ELSAVIAReference();
                rf.FileName = e.Page.Name + ".$page$";
                rf.ReferenceObjectType = ReferenceObjectType.rotPAGE;
                rf.Tag = e.Page;
                pageNode.Tag = rf;

                //Menu contestuale
                pageNode.ContextMenuStrip = cmsPage;

                _pageNode.Expand();

                elsaviaTreeProject.SelectedNode = pageNode;
            }
            else if (e.Operation == PageOperation.poREMOVED)
            {
                // The matching node is the one whose reference holds the very same page object.
                // The loop breaks right after Remove because enumeration may not continue once the
                // collection has changed.
                foreach (TreeNode n in _pageNode.Nodes)
                {
                    if (n.Tag != null)
                    {
                        ELSAVIAReference r = n.Tag as ELSAVIAReference;
                        if (r.ReferenceObjectType == ReferenceObjectType.rotPAGE)
                        {
                            if (r.Tag == e.Page)
                            {
                                _pageNode.Nodes.Remove(n);
                                break;
                            }
                        }
                    }
                }

                // The second pass sets every remaining page node's label to its page's current
                // NameAndDescription.
                foreach (TreeNode n in _pageNode.Nodes)
                {
                    if (n.Tag != null)
                    {
                        ELSAVIAReference r = n.Tag as ELSAVIAReference;
                        if (r.ReferenceObjectType == ReferenceObjectType.rotPAGE)
                        {
                            ELSAVIAPageSourceDocument pp = r.Tag as ELSAVIAPageSourceDocument;
                            if (pp != null)
                            {
                                n.Text = pp.NameAndDescription;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only programs are handled, and only when the selected node is a task section. The name
        /// is added to the section's ProgramObjects and a node is built the same way ProjectLoaded
        /// builds one. The handler relies on the section still being selected when the event
        /// arrives, as ExecAddPOUCommand leaves it.
        /// </summary>
        private void ProjectManager_ProjectPOUAdded(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            if (e.POUObject == null) return;
            if (e.POUObject.POUType != ValmeTixPOUType.ptPROGRAM) return;

            TreeNode selectedSectionNode = elsaviaTreeProject.SelectedNode;
            if (selectedSectionNode == null) return;

            ELSAVIAReference rf = null;

            if (selectedSectionNode.Tag == null) return;
            ELSAVIATargetTaskSection taskSect = selectedSectionNode.Tag as ELSAVIATargetTaskSection;
            if (taskSect == null) return;

            // Adding the name here keeps the section's list in step with the tree, so a later
            // ProjectLoaded rebuilds this program under the same section.
            taskSect.ProgramObjects.Add(e.POUObject.Name);

            TreeNode pouNode = selectedSectionNode.Nodes.Add(e.POUObject.Name);

            rf = new ELSAVIAReference();
            rf.ReferenceObjectType = ReferenceObjectType.rotPOU;

            switch (e.POUObject.SourceType)
            {
                case ValmeTixPOUSourceType.epsLD:
                    pouNode.ImageIndex = 13;
                    pouNode.SelectedImageIndex = 13;
                    rf.FileName = "Project." + e.POUObject.Name + ".$ld$";
                    break;

                case ValmeTixPOUSourceType.epsST:
                    pouNode.ImageIndex = 14;
                    pouNode.SelectedImageIndex = 14;
                    rf.FileName = "Project." + e.POUObject.Name + ".$elsavia$";
                    break;
            }

            if (rf != null)
            {
                rf.Tag = e.POUObject;
                pouNode.Tag = rf;
            }

            // Selecting the new node and then calling the double-click handler raises
            // ProjectItemDoubleClick for it, so the new program is opened at once.
            elsaviaTreeProject.SelectedNode = pouNode;

            this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
        }

        #endregion

        #region Albero e TreeNode

        private void elsaviaTreeProject_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Besides real double-clicks, this is called directly by the Open*Node methods and by
        /// ProjectManager_ProjectPOUAdded, always acting on the current SelectedNode.
        /// </summary>
        private void elsaviaTreeProject_DoubleClick(object sender, EventArgs e)
        {
            if (elsaviaTreeProject.SelectedNode == null) return;

            // The root node never opens anything.
            if (elsaviaTreeProject.SelectedNode == elsaviaTreeProject.Nodes[0]) return;
            if (elsaviaTreeProject.SelectedNode.Tag == null) return;

            // The reference is kept in _currRef before listeners are notified; nodes whose Tag is
            // not a ELSAVIAReference, such as tasks and sections, are ignored.
            _currRef = elsaviaTreeProject.SelectedNode.Tag as ELSAVIAReference;
            if (_currRef == null) return;

            // Listeners receive the node itself and can read its reference back from Node.Tag.
            ELSAVIAProjectPanelEventArgs args = new ELSAVIAProjectPanelEventArgs();
            args.Node = elsaviaTreeProject.SelectedNode;
            InvokeProjectItemDoubleClick(this, args);
        }

        /// <summary>
        /// Records the right-clicked node after the click; MouseDown has already done the same and
        /// also selected it.
        /// </summary>
        private void elsaviaTreeProject_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode n = elsaviaTreeProject.GetNodeAt(e.Location);
                _currMenuNode = n;
            }
        }

        /// <summary>
        /// Fornisce un riferimento al nodo su cui è stato premuto il pulsante del mouse
        /// </summary>
        private void elsaviaTreeProject_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeNode n = elsaviaTreeProject.GetNodeAt(e.Location);
                if (n != null)
                {
                    elsaviaTreeProject.SelectedNode = n;
                }
                _currMenuNode = n;
            }
        }

        /// <summary>
        /// Editing is refused unless the selected node holds a POU reference, so folders, tasks,
        /// sections, pages and files cannot be renamed from the tree.
        /// </summary>
        private void elsaviaTreeProject_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;
            TreeNode n = elsaviaTreeProject.SelectedNode;
            if (n == null) return;
            ELSAVIAReference rf = n.Tag as ELSAVIAReference;
            if (rf == null) return;

            if (rf.ReferenceObjectType == ReferenceObjectType.rotPOU)
                e.CancelEdit = false;
        }

        /// <summary>
        /// The rename is committed only after every check and RenamePOU succeed. Each earlier
        /// return leaves CancelEdit set, and the label reverts to its old text.
        /// </summary>
        private void elsaviaTreeProject_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = true;

            // Se la nuova label è vuota oppure nulla oppure non vi è alcun nodo associato, azzera le label
            if (string.IsNullOrEmpty(e.Label)) return;

            if (e.Node == null) return;

            // Estraggo l'oggetto del nodo riguardante un POU
            ELSAVIAReference rf = e.Node.Tag as ELSAVIAReference;
            if (rf == null) return;

            // Il nodo deve essere un programma
            if (rf.ReferenceObjectType != ReferenceObjectType.rotPOU) return;
            if (rf.Tag == null) return;

            ValmeTixPOU pou = rf.Tag as ValmeTixPOU;
            if (pou == null) return;

            // Estrae il nodo che contiene i riferimenti ai file
            TreeNode ownerNode = e.Node.Parent;
            if (ownerNode == null) return;
            if (ownerNode.Tag == null) return;

            ELSAVIATargetTaskSection section = ownerNode.Tag as ELSAVIATargetTaskSection;
            if (section == null) return;

            // Effettua la rinomina del POU
            if (!_project.RenamePOU(section, pou, e.Label)) return;

            // Aggiorna il riferimento e lo sblocco editing della cella
            rf.FileName = "Project." + pou.Name + (pou.SourceType == ValmeTixPOUSourceType.epsLD ? ".$ld$" : ".$elsavia$");
            e.CancelEdit = false;
        }

        #endregion

        #region Membri pubblici

        /// <summary>
        /// Returns a document only when the selected node holds a page reference; every other node,
        /// or no selection, gives null. Assigning this property has no effect.
        /// </summary>
        public ELSAVIADocument SelectedPage
        {
            get
            {
                //Se non vi è la pagina ritorna null
                TreeNode n = elsaviaTreeProject.SelectedNode;
                if (n == null)
                {
                    return null;
                }
                if (n.Tag == null)
                {
                    return null;
                }
                ELSAVIAReference rf = n.Tag as ELSAVIAReference;
                if (rf == null) return null;
                if (rf.ReferenceObjectType != ReferenceObjectType.rotPAGE) return null;

                return rf.Tag as ELSAVIADocument;
            }
            set
            {
            }
        }

        /// <summary>
        /// Modifica le proprietà della pagina
        /// </summary>
        /// <param name="doc"></param>
        public void ModifyPageProperties(ELSAVIAPageSourceDocument doc)
        {
        }

        /// <summary>
        /// Seleziona la ccella dell'albero corrispondente al file delle variabili
        /// simulazione del doppio click su tale cella
        /// questa funzione non segnala l'evento ProjectItemSelected
        /// </summary>
        public void OpenVariablesNode()
        {
            // Does nothing before the first project load, while the node does not exist yet.
            if (_variablesNode == null)
            {
                return;
            }
            // Selecting the node and calling the double-click handler raises
            // ProjectItemDoubleClick for it, exactly as a user double-click would.
            elsaviaTreeProject.SelectedNode = _variablesNode;
            this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same pattern as OpenVariablesNode, for the structures folder.
        /// </summary>
        public void OpenStructuresNode()
        {
            if (_structuresNode == null)
            {
                return;
            }
            elsaviaTreeProject.SelectedNode = _structuresNode;
            this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same pattern as OpenVariablesNode, for the HW configuration folder.
        /// </summary>
        public void OpenHwConfigurationNode()
        {
            if (_hwConfigurationNode == null)
            {
                return;
            }
            elsaviaTreeProject.SelectedNode = _hwConfigurationNode;
            this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same pattern as OpenVariablesNode, for the object-instances folder.
        /// </summary>
        public void OpenObjectsNode()
        {
            if (_objectsNode == null)
            {
                return;
            }
            elsaviaTreeProject.SelectedNode = _objectsNode;
            this.elsaviaTreeProject_DoubleClick(this, EventArgs.Empty);
        }
        #endregion

        #region Routine protette
        /// <summary>
        /// Se la finestra riceve la keyPressed allora viene attivata la cancellazione del controllo
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Delete acts only while the tree has focus. The base implementation still runs in
            // every case, so other dialog-key processing continues.
            if (keyData == Keys.Delete && elsaviaTreeProject.Focused)
            {
                ExecDeleteCommand();
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Re-translates only the fixed folder nodes, using the keys recorded in _nodes when the
        /// tree was built.
        /// </summary>
        protected void UpdateTreeNodesText()
        {
            Locale loc = Locale.Instance;

            foreach (TreeNode n in _nodes.Keys)
            {
                n.Text = loc[_nodes[n]];
            }
        }

        #endregion

        #region Eventi e delegate

        public event ProjectItemSelected ProjectItemSelected;
        /// <summary>
        /// Each Invoke helper raises its event only when at least one handler is attached, so
        /// raising with no listeners does nothing.
        /// </summary>
        private void InvokeProjectItemSelected(Object sender, ELSAVIAProjectPanelEventArgs e)
        {
            if (ProjectItemSelected != null)
            {
                ProjectItemSelected(sender, e);
            }
        }

        public event ProjectItemDoubleClick ProjectItemDoubleClick;
        private void InvokeProjectItemDoubleClick(Object sender, ELSAVIAProjectPanelEventArgs e)
        {
            if (ProjectItemDoubleClick != null)
            {
                ProjectItemDoubleClick(sender, e);
            }
        }

        public event ProjectPropertiesClick ProjectPropertiesClick;
        private void InvokeProjectPropertiesClick(Object sender, ELSAVIAProjectPanelEventArgs e)
        {
            if (ProjectPropertiesClick != null)
            {
                ProjectPropertiesClick(sender, e);
            }
        }
        #endregion

        #region Sottomenu
        /// <summary>
        /// Asks the manager for a new page with an empty name and does nothing when no project is
        /// set.
        /// </summary>
        private void tsmPageNuova_Click(object sender, EventArgs e)
        {
            if (this.Project == null) return;
            this.Project.AddNewPage(string.Empty);
        }

        /// <summary>
        /// This handler removes the page only in the pages manager; the node itself is removed by
        /// ProjectManager_PagesManagerChanged when it receives poREMOVED. Any exception is logged
        /// and swallowed.
        /// </summary>
        private void tsmPageDel_Click(object sender, EventArgs e)
        {
            try
            {
                ELSAVIAPageSourceDocument doc = this.SelectedPage as ELSAVIAPageSourceDocument;
                if (doc == null) return;

                this.Project.PagesManager.RemovePage(doc);
            }
            catch (Exception ex)
            {
                ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Only page documents reach ModifyPageProperties; a null selection returns first.
        /// Exceptions are logged instead of propagating to the menu.
        /// </summary>
        private void tsmPageProperty_Click(object sender, EventArgs e)
        {
            try
            {
                ELSAVIAPageSourceDocument doc = this.SelectedPage as ELSAVIAPageSourceDocument;
                if (doc == null) return;
                if (doc != null)
                {
                    this.ModifyPageProperties(doc);
                }
            }
            catch (Exception ex)
            {
                ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// The chosen file is stored relative to the folder of the project file. That same relative
        /// string becomes the list entry, the node label and the reference FileName.
        /// </summary>
        private void tsmFileAdd_Click(object sender, EventArgs e)
        {
            // Se il progetto non è stato caricato allora esce senza effettuare alcuna operazione
            if (!this.Project.Opened) return;

            // Utilizza la cartella di lavoro del progetto come nome di default
            string dir = System.IO.Path.GetDirectoryName(this.Project.ProjectFile);
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.InitialDirectory = dir;
            if (dlg.ShowDialog() != DialogResult.OK) return;

            // Aggiunge il file alla lista dei file del progetto
            string pth = ELSAVIAPathHelper.GetRelativePath(dir, dlg.FileName);
            this.Project.ExternFiles.Add(pth);

            // Aggiunge nell'albero il path del file in forma relativa
            AddExternFile(pth);
        }

        /// <summary>
        /// Only direct children of the external-files folder can be deleted here, and only after
        /// the user confirms. Removing by FileName finds the list entry because both hold the same
        /// relative path.
        /// </summary>
        private void tsmFileDel_Click(object sender, EventArgs e)
        {
            TreeNode n = elsaviaTreeProject.SelectedNode;
            if (n == null) return;
            if (n.Parent != _extFileNode) return;

            ELSAVIAReference rf = n.Tag as ELSAVIAReference;
            if (rf == null) return;
            if (string.IsNullOrEmpty(rf.FileName)) return;

            Locale loc = Locale.Instance;

            if (MessageBox.Show(loc["@_Eliminare il file selezionato?"],
                loc["@_Elimina file"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            this.Project.ExternFiles.Remove(rf.FileName);
            _extFileNode.Nodes.Remove(n);
            // Marking the project modified means the shortened file list is saved with the
            // project.
            this.Project.Modified = true;
        }
        #endregion

        /// <summary>
        /// Nodes missing from the event arguments are ignored; otherwise the selected node is
        /// passed on to UpdateFunctionsList.
        /// </summary>
        private void This_ProjectItemSelected(object sender, ELSAVIAProjectPanelEventArgs e)
        {
            if (e.Node == null) return;
            UpdateFunctionsList(e.Node);
        }

        /// <summary>
        /// Aggiorna la lista delle funzioni
        /// </summary>
        protected void UpdateFunctionsList(TreeNode node)
        {
        }

        /// <summary>
        /// Implementazione della ExecCommand
        /// </summary>
        public override bool ExecCommand(int cmd, object[] pars)
        {
            switch (cmd)
            {
                case 6:
                    ExecDeleteCommand();
                    break;

                case 14:
                    if (ExecAddPOUCommand()) return true;
                    break;
            }
            return base.ExecCommand(cmd, pars);
        }

        //Aggiorna la caption della form
        protected override void UpdateTitle()
        {
            // _locale comes from the base panel; the tab and caption both use the "@_Progetto"
            // key, after which the folder labels are re-translated.
            this.Text = _locale["@_Progetto"];
            this.TabText = _locale["@_Progetto"];
            UpdateTreeNodesText();
        }

        //Help reference
        public override LORDEZO.Core.Services.Help.ELSAVIAHelpReference GetRequestedHelpText()
        {
            // Help for this panel is requested under the key "Project_panel".
            ELSAVIAHelpReference rf = new ELSAVIAHelpReference("Project_panel");
            return rf;
        }

        #region Routine protette particolari

        /// <summary>
        /// Builds one file node under the external-files folder, with an rotEXT_FILE reference
        /// whose FileName is the path as given. The node shares the folder's menu, so add and
        /// delete are offered on each file too.
        /// </summary>
        protected void AddExternFile(string pth)
        {
            if (_extFileNode == null) return;

            TreeNode fileNode = _extFileNode.Nodes.Add(pth);
            fileNode.ImageIndex = 10;
            fileNode.SelectedImageIndex = 10;

            ELSAVIAReference rf = new ELSAVIAReference();

            rf.ReferenceObjectType = ReferenceObjectType.rotEXT_FILE;

            rf.FileName = pth;
            fileNode.Tag = rf;

            //Menu contestuale
            fileNode.ContextMenuStrip = cmsExternFiles;
        }

        /// <summary>
        /// Menu entry for the same add-program path as command 14.
        /// </summary>
        private void csmPOUNewPOU_Click(object sender, EventArgs e)
        {
            ExecAddPOUCommand();
        }

        /// <summary>
        /// BeginEdit triggers elsaviaTreeProject_BeforeLabelEdit, which checks SelectedNode.
        /// Right-button MouseDown has already made that the same node as _currMenuNode.
        /// </summary>
        private void csmPOURename_Click(object sender, EventArgs e)
        {
            if (_currMenuNode == null) return;
            _currMenuNode.BeginEdit();
        }

        /// <summary>
        /// Menu entry for the same delete path as the Delete key and command 6.
        /// </summary>
        private void csmPOUDelete_Click(object sender, EventArgs e)
        {
            ExecDeleteCommand();
        }
        #endregion

        /// <summary>
        /// Raises ProjectPropertiesClick with no node in the arguments; the host decides what to
        /// show.
        /// </summary>
        private void tsmiPrjProperties_Click(object sender, EventArgs e)
        {
            InvokeProjectPropertiesClick(this, new ELSAVIAProjectPanelEventArgs());
        }


        /// <summary>
        /// Requires an open project and a selected section that allows adding programs. The manager
        /// is told whether that section is cyclic, and its result is returned as it is, so
        /// ExecCommand can report success.
        /// </summary>
        protected bool ExecAddPOUCommand()
        {
            if (this.Project == null) return false;
            if (!this.Project.Opened) return false;

            TreeNode selectedSectionNode = elsaviaTreeProject.SelectedNode;
            if (selectedSectionNode == null) return false;

            if (selectedSectionNode.Tag == null) return false;
            ELSAVIATargetTaskSection taskSect = selectedSectionNode.Tag as ELSAVIATargetTaskSection;
            if (taskSect == null) return false;

            if (!taskSect.EnableAddProgram) return false;

            return this.Project.AddNewPOU(
                taskSect.TypeId == ELSAVIATargetTaskSectionTypes.stCycle);
        }

        /// <summary>
        /// Only program nodes are handled; any other reference type returns without action.
        /// Programs whose name contains "_ObjectsEvents" are refused with an error box. Other
        /// programs are removed from POUDocuments and then from the tree, after the user confirms.
        /// </summary>
        protected void ExecDeleteCommand()
        {
            TreeNode n = elsaviaTreeProject.SelectedNode;
            if (n == null) return;

            ELSAVIAReference rf = n.Tag as ELSAVIAReference;
            if (rf == null) return;

            if (rf.ReferenceObjectType == ReferenceObjectType.rotPOU)
            {
                ValmeTixPOU pou = rf.Tag as ValmeTixPOU;
                if (pou != null)
                {
                    if (pou.Name.Contains("_ObjectsEvents"))
                    {
                        MessageBox.Show(_locale["@_Il modulo selezionato non si può eliminare"], _locale["@_Errore"],
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (MessageBox.Show(_locale["@_Eliminare sezione di codice selezionata ?"], _locale["@_Elimina"],
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes) return;

                    //Finalmente elimino il controllo
                    _project.POUDocuments.Remove(pou);
                    TreeNode p = n.Parent;
                    if (p != null)
                    {
                        p.Nodes.Remove(n);
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Disposes the components container that owns the context menus and the image list, then
        /// lets the base panel dispose the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAProjectPanel));
            this.cmsProject = new Velrazo.Forms.PxContextMenuStrip(this.components);
            this.tsmiPrjProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.elsaviaTreeProject = new LORDEZO.Core.Project.ELSAVIATreeProject();
            this.imgListItems = new System.Windows.Forms.ImageList(this.components);
            this.cmsPOUItem = new Velrazo.Forms.PxContextMenuStrip(this.components);
            this.csmPOURename = new System.Windows.Forms.ToolStripMenuItem();
            this.csmPOUDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPage = new Velrazo.Forms.PxContextMenuStrip(this.components);
            this.tsmPageNuova = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPageDel = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPageProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsExternFiles = new Velrazo.Forms.PxContextMenuStrip(this.components);
            this.tsmFileAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmFileDel = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsPOUAddItems = new Velrazo.Forms.PxContextMenuStrip(this.components);
            this.csmPOUNewPOU = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsProject.SuspendLayout();
            this.cmsPOUItem.SuspendLayout();
            this.cmsPage.SuspendLayout();
            this.cmsExternFiles.SuspendLayout();
            this.cmsPOUAddItems.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsProject
            // 
            this.cmsProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPrjProperties});
            this.cmsProject.Name = "csmProjectItemsTree";
            this.cmsProject.Size = new System.Drawing.Size(159, 48);
            // 
            // tsmiPrjProperties
            // 
            this.tsmiPrjProperties.Name = "tsmiPrjProperties";
            this.tsmiPrjProperties.Size = new System.Drawing.Size(158, 22);
            this.tsmiPrjProperties.Text = "@_&Impostazioni";
            this.tsmiPrjProperties.Click += new System.EventHandler(this.tsmiPrjProperties_Click);
            // 
            // elsaviaTreeProject
            // 
            this.elsaviaTreeProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elsaviaTreeProject.HideSelection = false;
            this.elsaviaTreeProject.ImageIndex = 0;
            this.elsaviaTreeProject.ImageList = this.imgListItems;
            this.elsaviaTreeProject.ItemHeight = 16;
            this.elsaviaTreeProject.LabelEdit = true;
            this.elsaviaTreeProject.Location = new System.Drawing.Point(0, 0);
            this.elsaviaTreeProject.Name = "elsaviaTreeProject";
            this.elsaviaTreeProject.SelectedImageIndex = 0;
            this.elsaviaTreeProject.Size = new System.Drawing.Size(284, 300);
            this.elsaviaTreeProject.TabIndex = 2;
            this.elsaviaTreeProject.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.elsaviaTreeProject_BeforeLabelEdit);
            this.elsaviaTreeProject.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.elsaviaTreeProject_AfterLabelEdit);
            this.elsaviaTreeProject.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.elsaviaTreeProject_AfterSelect);
            this.elsaviaTreeProject.DoubleClick += new System.EventHandler(this.elsaviaTreeProject_DoubleClick);
            this.elsaviaTreeProject.MouseClick += new System.Windows.Forms.MouseEventHandler(this.elsaviaTreeProject_MouseClick);
            this.elsaviaTreeProject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.elsaviaTreeProject_MouseDown);
            // 
            // imgListItems
            // 
            this.imgListItems.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListItems.ImageStream")));
            this.imgListItems.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListItems.Images.SetKeyName(0, "project.png");
            this.imgListItems.Images.SetKeyName(1, "variables.png");
            this.imgListItems.Images.SetKeyName(2, "folder.png");
            this.imgListItems.Images.SetKeyName(3, "Objects.png");
            this.imgListItems.Images.SetKeyName(4, "tasktime.png");
            this.imgListItems.Images.SetKeyName(5, "page.png");
            this.imgListItems.Images.SetKeyName(6, "table_ico.ico");
            this.imgListItems.Images.SetKeyName(7, "");
            this.imgListItems.Images.SetKeyName(8, "table.ico");
            this.imgListItems.Images.SetKeyName(9, "extFiles.png");
            this.imgListItems.Images.SetKeyName(10, "extFile.png");
            this.imgListItems.Images.SetKeyName(11, "hwcfg.png");
            this.imgListItems.Images.SetKeyName(12, "POU.png");
            this.imgListItems.Images.SetKeyName(13, "LD_POU_Prog.png");
            this.imgListItems.Images.SetKeyName(14, "ELSAVIA_POU_Prog.png");
            this.imgListItems.Images.SetKeyName(15, "POU_prog.png");
            this.imgListItems.Images.SetKeyName(16, "Task.png");
            this.imgListItems.Images.SetKeyName(17, "TaskCycle.png");
            this.imgListItems.Images.SetKeyName(18, "TaskEvent.png");
            this.imgListItems.Images.SetKeyName(19, "TaskInit.png");
            this.imgListItems.Images.SetKeyName(20, "Tasks.png");
            this.imgListItems.Images.SetKeyName(21, "POU_add.png");
            this.imgListItems.Images.SetKeyName(22, "method.png");
            this.imgListItems.Images.SetKeyName(23, "POU_fb.png");
            this.imgListItems.Images.SetKeyName(24, "POU_fun.png");
            // 
            // cmsPOUItem
            // 
            this.cmsPOUItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.csmPOURename,
            this.csmPOUDelete});
            this.cmsPOUItem.Name = "cmsMainItem";
            this.cmsPOUItem.Size = new System.Drawing.Size(142, 48);
            // 
            // csmPOURename
            // 
            this.csmPOURename.Name = "csmPOURename";
            this.csmPOURename.Size = new System.Drawing.Size(141, 22);
            this.csmPOURename.Text = "@_&Rinomina";
            this.csmPOURename.Click += new System.EventHandler(this.csmPOURename_Click);
            // 
            // csmPOUDelete
            // 
            this.csmPOUDelete.Name = "csmPOUDelete";
            this.csmPOUDelete.Size = new System.Drawing.Size(141, 22);
            this.csmPOUDelete.Text = "@_&Elimina";
            this.csmPOUDelete.Click += new System.EventHandler(this.csmPOUDelete_Click);
            // 
            // cmsPage
            // 
            this.cmsPage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPageNuova,
            this.tsmPageDel,
            this.tsmPageProperty});
            this.cmsPage.Name = "cmsPage";
            this.cmsPage.Size = new System.Drawing.Size(169, 70);
            // 
            // tsmPageNuova
            // 
            this.tsmPageNuova.Name = "tsmPageNuova";
            this.tsmPageNuova.Size = new System.Drawing.Size(168, 22);
            this.tsmPageNuova.Text = "@_&Nuova pagina";
            this.tsmPageNuova.Click += new System.EventHandler(this.tsmPageNuova_Click);
            // 
            // tsmPageDel
            // 
            this.tsmPageDel.Name = "tsmPageDel";
            this.tsmPageDel.Size = new System.Drawing.Size(168, 22);
            this.tsmPageDel.Text = "@_&Elimina pagina";
            this.tsmPageDel.Click += new System.EventHandler(this.tsmPageDel_Click);
            // 
            // tsmPageProperty
            // 
            this.tsmPageProperty.Name = "tsmPageProperty";
            this.tsmPageProperty.Size = new System.Drawing.Size(168, 22);
            this.tsmPageProperty.Text = "@_&Proprieta";
            this.tsmPageProperty.Click += new System.EventHandler(this.tsmPageProperty_Click);
            // 
            // cmsExternFiles
            // 
            this.cmsExternFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFileAdd,
            this.tsmFileDel});
            this.cmsExternFiles.Name = "csmExternFiles";
            this.cmsExternFiles.Size = new System.Drawing.Size(159, 48);
            // 
            // tsmFileAdd
            // 
            this.tsmFileAdd.Name = "tsmFileAdd";
            this.tsmFileAdd.Size = new System.Drawing.Size(158, 22);
            this.tsmFileAdd.Text = "@_&Aggiungi file";
            this.tsmFileAdd.Click += new System.EventHandler(this.tsmFileAdd_Click);
            // 
            // tsmFileDel
            // 
            this.tsmFileDel.Name = "tsmFileDel";
            this.tsmFileDel.Size = new System.Drawing.Size(158, 22);
            this.tsmFileDel.Text = "@_&Elimina file";
            this.tsmFileDel.Click += new System.EventHandler(this.tsmFileDel_Click);
            // 
            // cmsPOUAddItems
            // 
            this.cmsPOUAddItems.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.csmPOUNewPOU});
            this.cmsPOUAddItems.Name = "csmProjectItemsTree";
            this.cmsPOUAddItems.Size = new System.Drawing.Size(172, 26);
            // 
            // csmPOUNewPOU
            // 
            this.csmPOUNewPOU.Name = "csmPOUNewPOU";
            this.csmPOUNewPOU.Size = new System.Drawing.Size(171, 22);
            this.csmPOUNewPOU.Text = "@_&Nuovo modulo";
            this.csmPOUNewPOU.Click += new System.EventHandler(this.csmPOUNewPOU_Click);
            // 
            // ELSAVIAProjectPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 447);
            this.Controls.Add(this.elsaviaTreeProject);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ELSAVIAProjectPanel";
            this.TabText = "@_Progetto";
            this.Text = "@_Progetto";
            this.cmsProject.ResumeLayout(false);
            this.cmsPOUItem.ResumeLayout(false);
            this.cmsPage.ResumeLayout(false);
            this.cmsExternFiles.ResumeLayout(false);
            this.cmsPOUAddItems.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private PxContextMenuStrip cmsProject;
        private ToolStripMenuItem tsmiPrjProperties;
        /// <summary>
        /// The one visible control; every handler above reads and edits its node collection and
        /// SelectedNode.
        /// </summary>
        private ELSAVIATreeProject elsaviaTreeProject;
        private ImageList imgListItems;
        private PxContextMenuStrip cmsPOUItem;
        private PxContextMenuStrip cmsPage;
        private ToolStripMenuItem tsmPageNuova;
        private ToolStripMenuItem tsmPageDel;
        private PxContextMenuStrip cmsExternFiles;
        private ToolStripMenuItem tsmFileAdd;
        private ToolStripMenuItem tsmFileDel;
        private ToolStripMenuItem tsmPageProperty;
        private PxContextMenuStrip cmsPOUAddItems;
        private ToolStripMenuItem csmPOUNewPOU;
        private ToolStripMenuItem csmPOURename;
        private ToolStripMenuItem csmPOUDelete;
    }
}
