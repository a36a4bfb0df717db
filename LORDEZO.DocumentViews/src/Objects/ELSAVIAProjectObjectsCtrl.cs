/*
 * Shows a project's objects as rows in a ListView and the selected one in an ELSAVIAPropertyGrid
 * beside it. Setting Project subscribes to the project's object collection events, and these keep
 * the list in step: an added object gets a new selected row, a removed object loses its row and
 * the selection is cleared, and a modified object has its row text rewritten. A list click flows
 * through SelectedIndexChanged into SelectedObject, which loads the grid and the shared static
 * current object. Edits made in the grid are written back to the object as property or event
 * values. Copy, cut, paste, delete and select-all can come from keys, the context menu or
 * MenageCommand codes; paste and drag-drop add a clone through the project, and the ObjectAdded
 * event then updates the list.
 */
using Velrazo.Core.Globalization;
using Velrazo.TreeListView;
using ValmeTix;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Each instance has its own list, grid and project. Instances share only the static current
    /// object.
    /// </summary>
    public class ELSAVIAProjectObjectsCtrl : UserControl
    {
        /// <summary>
        /// Static, so it is shared by every instance: it holds the object last selected in any of
        /// these controls. GetCurrentObject and pgObject_CreateObjectEvent read it.
        /// </summary>
        private static ELSAVIAObject _currObj = null;
        /// <summary>
        /// Backing field of SelectedObject. The help handler and the grid-edit handler read it
        /// through the property.
        /// </summary>
        protected object _selectedObject = null;
        /// <summary>
        /// Backing field of Project. It is null until a project is assigned. Paste, removal,
        /// drag-drop and the collection handlers all go through it.
        /// </summary>
        protected ELSAVIAProjectManager _project = null;
        /// <summary>
        /// Maps each context menu item to its designer text, which serves as the untranslated
        /// lookup key. Locale_CultureChanged overwrites Text with the translation, so a later
        /// culture change must look up this stored key and not the previous translation.
        /// </summary>
        Dictionary<object, string> _cmdText = new Dictionary<object, string>();

        #region WINDOWS FORM
        private System.ComponentModel.IContainer components;
        private ListView lvObjects;
        private SplitContainer splitContainer;
        private ELSAVIAPropertyGrid pgObject;
        private ColumnHeader colName;
        private ColumnHeader colType;
        private ColumnHeader colDescr;
        private ColumnHeader colFile;
        #endregion

        public ELSAVIAProjectObjectsCtrl()
        {
            // Must run first: it creates the menu items whose designer texts are captured below,
            // and it wires the list, menu and grid handlers.
            InitializeComponent();
            pgObject.HookDoubleClick();
            // These entries must be added before the first Locale_CultureChanged call below, which
            // reads them.
            _cmdText.Add(cmiCopy, cmiCopy.Text);
            _cmdText.Add(cmiCut, cmiCut.Text);
            _cmdText.Add(cmiPaste, cmiPaste.Text);
            _cmdText.Add(cmiView, cmiView.Text);
            _cmdText.Add(cmiViewDetails, cmiViewDetails.Text);
            _cmdText.Add(cmiViewLargeIcons, cmiViewLargeIcons.Text);
            _cmdText.Add(cmiViewList, cmiViewList.Text);
            Locale.Instance.CultureChanged += Locale_CultureChanged;
            // Runs once here so the menu shows translated texts before any culture change happens.
            Locale_CultureChanged(Locale.Instance, new LocaleEventArgs());
            // Help requests on this control, such as F1, go to the handler below.
            HelpRequested += ELSAVIAProjectObjectsCtrl_HelpRequested;
        }

        /// <summary>
        /// Help is opened by the selected object's ObjectType as an index key. Nothing happens
        /// without a selected ELSAVIAObject or without a HelpManager.
        /// </summary>
        private void ELSAVIAProjectObjectsCtrl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (SelectedObject == null)
                return;

            ELSAVIAObject text = SelectedObject as ELSAVIAObject;
            if (text == null)
                return;

            string p_key = text.ObjectType;

            ELSAVIASettings settings = ELSAVIAServiceManager.SettingsService;
            if (settings.HelpManager != null)
            {
                ELSAVIAHelpReference reference = new ELSAVIAHelpReference(p_key, ELSAVIAHelpType.htOBJECT);
                settings.HelpManager.ShowApplicationHelp(reference);
            }
        }

        /// <summary>
        /// Replaces each menu text with the locale's lookup of its stored key. The sender must be a
        /// Locale, so the constructor passes Locale.Instance; any other sender is ignored.
        /// </summary>
        private void Locale_CultureChanged(object sender, LocaleEventArgs e)
        {
            Locale locale = sender as Locale;
            if (locale == null)
                return;

            cmiCopy.Text = locale[_cmdText[cmiCopy]];
            cmiCut.Text = locale[_cmdText[cmiCut]];
            cmiPaste.Text = locale[_cmdText[cmiPaste]];
            cmiView.Text = locale[_cmdText[cmiView]];
            cmiViewDetails.Text = locale[_cmdText[cmiViewDetails]];
            cmiViewLargeIcons.Text = locale[_cmdText[cmiViewLargeIcons]];
            cmiViewList.Text = locale[_cmdText[cmiViewList]];
        }

        #region PROPRIETA'
        /// <summary>
        /// Setting this loads the grid and selects the matching list item. It does not update
        /// _currObj, so callers that need it set it separately.
        /// </summary>
        public Object SelectedObject
        {
            get
            {
                return _selectedObject;
            }
            set
            {
                _selectedObject = value;
                // Clearing first means that assigning the same instance again still reloads the
                // grid.
                pgObject.SelectedObject = null;
                pgObject.SelectedObject = value;

                // Matches by reference. Other selected items stay selected. Selecting here may
                // raise SelectedIndexChanged, which assigns this property again.
                foreach (ListViewItem item in lvObjects.Items)
                {
                    if (item.Tag == value)
                    {
                        item.Selected = true;
                        item.Focused = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Assigning the same project again first unhooks and then rehooks, so handlers are never
        /// attached twice, and the list is still rebuilt.
        /// </summary>
        public ELSAVIAProjectManager Project
        {
            get
            {
                return _project;
            }
            set
            {
                // Unhooks the previous project first so its events stop updating this list. Then
                // the list is rebuilt from the new project.
                if (_project != null)
                {
                    _project.ProjectObjects.ObjectAdded -= Objects_ObjectAdded;
                    _project.ProjectObjects.ObjectRemoved -= Objects_ObjectRemoved;
                    _project.ProjectObjects.ObjectModified -= Objects_ObjectModified;
                    _project.ProjectClosing -= Project_ProjectClosing;
                }

                _project = value;

                if (_project != null)
                {
                    _project.ProjectObjects.ObjectAdded += Objects_ObjectAdded;
                    _project.ProjectObjects.ObjectRemoved += Objects_ObjectRemoved;
                    _project.ProjectObjects.ObjectModified += Objects_ObjectModified;
                    _project.ProjectClosing += Project_ProjectClosing;
                }

                // Also runs for a null project, which leaves the list empty.
                UpdateObjectsList();
            }
        }

        #endregion

        #region METODI PUBBLICI
        /// <summary>
        /// Ctrl+X runs the same removal as Delete, including the confirmation prompt.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // KeyEventArgs splits keyData into modifier flags and KeyCode, so Ctrl+Shift+C still
            // counts as Ctrl+C.
            KeyEventArgs key = new KeyEventArgs(keyData);
            if (key.Control)
            {
                switch (key.KeyCode)
                {
                    case Keys.C:
                        {
                            CmdCopyObject();
                        }
                        break;

                    case Keys.V:
                        {
                            CmdPasteObject();
                        }
                        break;

                    case Keys.X:
                        {
                            CmdRemoveObject();
                        }
                        break;

                    // Unlike Delete, the Ctrl shortcuts are not checked against grid focus.
                    case Keys.A:
                        {
                            CmdSelectAll();
                        }
                        break;

                    default: break;
                }
            }
            else if (keyData == Keys.Delete)
            {
                // Delete is ignored while the property grid has focus, so deleting text in a grid
                // cell never removes objects.
                if (!pgObject.ContainsFocus)
                    CmdRemoveObject();
            }

            // The key always reaches the base class, even when it was handled above.
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Returns the static object last set by a list selection or by command 15 in any instance.
        /// It is null until then, and removing an object does not reset it.
        /// </summary>
        public static ELSAVIAObject GetCurrentObject()
        {
            return _currObj;
        }

        /// <summary>
        /// Commands 3 and 6 both remove the selection. Unlisted codes are ignored.
        /// </summary>
        public void MenageCommand(int cmd)
        {
            switch (cmd)
            {
                case 4:
                    {
                        CmdCopyObject();
                    }
                    break;

                case 3:
                    {
                        CmdRemoveObject();
                    }
                    break;

                case 6:
                    {
                        CmdRemoveObject();
                    }
                    break;

                case 5:
                    {
                        CmdPasteObject();
                    }
                    break;

                case 7:
                    {
                        CmdSelectAll();
                    }
                    break;

                case 15:
                    {
                        // Takes the object the grid shows, clears the grid and reassigns it
                        // through SelectedObject, so the list selection and _currObj follow.
                        // Nothing happens when the grid is empty.
                        object chi = pgObject.SelectedObject;
                        pgObject.SelectedObject = null;
                        if (chi != null)
                        {
                            this.SelectedObject = chi;
                            _currObj = chi as ELSAVIAObject;
                        }
                    }
                    break;

                default: break;
            }
        }

        public void SelectCode(ELSAVIAReference reference)
        {
        }
        #endregion

        #region COMANDI
        /// <summary>
        /// Works only when exactly one item is selected. The clipboard holds just the object's name
        /// under the "ELSAVIAObject" format, not the object itself.
        /// </summary>
        protected void CmdCopyObject()
        {
            ListView.SelectedIndexCollection indices = lvObjects.SelectedIndices;
            if (indices == null)
                return;

            if (indices.Count != 1)
                return;

            ListViewItem item = lvObjects.Items[indices[0]];
            if (item.Tag == null)
                return;

            ELSAVIAObject obj = item.Tag as ELSAVIAObject;
            if (obj == null)
                return;

            obj.Clone();
            // CmdPasteObject reads this value back under the same format name, so both places must
            // use the same string.
            System.Windows.Forms.Clipboard.SetData("ELSAVIAObject", obj.Name);
        }

        protected void CmdPasteObject()
        {
            if (!System.Windows.Forms.Clipboard.ContainsData("ELSAVIAObject"))
                return;

            // The as cast gives null when the format holds something other than a string, and that
            // ends the paste.
            string name = System.Windows.Forms.Clipboard.GetData("ELSAVIAObject") as string;
            if (String.IsNullOrEmpty(name))
                return;

            // Paste finds the object by name in the current project. If that name is not in
            // ProjectObjects, nothing is pasted and nothing is reported.
            ELSAVIAObject obj = Project.ProjectObjects.Find(name);
            if (obj == null)
                return;

            // Adds a clone, never the found instance. The ObjectAdded handler then selects the new
            // item.
            Project.AddObject(obj.Clone());
        }

        protected void CmdRemoveObject()
        {
            ListView.SelectedIndexCollection indices = lvObjects.SelectedIndices;
            if (indices == null)
                return;

            if (indices.Count <= 0)
                return;

            Locale l = Locale.Instance;
            // One confirmation covers the whole selection. Anything but Yes removes nothing.
            if (MessageBox.Show(l["@_Eliminare gli oggetti selezionati ?"], l["@_Elimina"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            // Goes from the last selected index down. Removing a list item renumbers only the
            // items after it, so the lower indices still to be visited stay valid.
            for (int i = indices.Count - 1; i >= 0; i--)
            {
                ListViewItem item = lvObjects.Items[indices[i]];
                if (item.Tag != null)
                {
                    ELSAVIAObject obj = item.Tag as ELSAVIAObject;
                    if (obj != null)
                        Project.ProjectObjects.Remove(obj);
                }
            }
        }

        /// <summary>
        /// Each Selected change may raise SelectedIndexChanged. Once all items are selected, the
        /// grid shows the first item in the list.
        /// </summary>
        protected void CmdSelectAll()
        {
            foreach (ListViewItem item in lvObjects.Items)
            {
                item.Selected = true;
            }
        }
        #endregion

        #region METODI PRIVATI
        /// <summary>
        /// Rebuilds the list from scratch. It clears the list, reattaches the project's image lists
        /// and adds one row per object in the collection's order.
        /// </summary>
        private void UpdateObjectsList()
        {
            lvObjects.Items.Clear();
            if (Project == null)
                return;
            lvObjects.LargeImageList = Project.TargetObjectsManager.LargeImageList;
            lvObjects.SmallImageList = Project.TargetObjectsManager.SmallImageList;
            foreach (ELSAVIAObject obj in Project.ProjectObjects)
            {
                AddObject(obj);
            }
        }

        /// <summary>
        /// Adds one row for obj and returns it so that the ObjectAdded handler can select it.
        /// </summary>
        private ListViewItem AddObject(ELSAVIAObject obj)
        {
            // The image lists are filled in when they are missing, because the index lookup below
            // reads LargeImageList.
            if (lvObjects.LargeImageList == null)
                lvObjects.LargeImageList = Project.TargetObjectsManager.LargeImageList;
            if (lvObjects.SmallImageList == null)
                lvObjects.SmallImageList = Project.TargetObjectsManager.SmallImageList;

            // Images are keyed by ObjectType. When no image has that key, IndexOfKey returns -1
            // and the item has no image.
            int imageIndex = lvObjects.LargeImageList.Images.IndexOfKey(obj.ObjectType);
            // One image index serves both views, so the large and small image lists must hold
            // their images in the same key order.
            ListViewItem item = lvObjects.Items.Add(obj.Name, imageIndex);
            item.Tag = obj;
            // Sub-items must follow the column order Name, Version, Description, Type, File.
            // ModifyObject writes SubItems[0..4] in that order, and SubItems[0] is the item text.
            item.SubItems.Add(obj.Version);
            item.SubItems.Add(obj.Description);
            item.SubItems.Add(obj.ObjectType);
            // For example, FolderName "Objects" and FileName "Motor.xml" give "Objects\Motor.xml".
            item.SubItems.Add(obj.FolderName + Path.DirectorySeparatorChar + obj.FileName);

            return item;
        }

        /// <summary>
        /// Removes the first row whose Tag is obj, matched by reference. Leaving the loop right
        /// after the removal avoids continuing to enumerate a collection that has changed. If no
        /// row matches, nothing changes.
        /// </summary>
        private void RemoveObject(ELSAVIAObject obj)
        {
            foreach (ListViewItem item in lvObjects.Items)
            {
                if (item.Tag == obj)
                {
                    lvObjects.Items.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Rewrites the matching row in place, so the item and its selection are kept. If no row
        /// matches, nothing changes.
        /// </summary>
        private void ModifyObject(ELSAVIAObject obj)
        {
            foreach (ListViewItem item in lvObjects.Items)
            {
                if (item.Tag == obj)
                {
                    // SubItems[0] is the item's own text, so this also renames the row.
                    item.SubItems[0].Text = obj.Name;
                    item.SubItems[1].Text = obj.Version;
                    item.SubItems[2].Text = obj.Description;
                    item.SubItems[3].Text = obj.ObjectType;
                    item.SubItems[4].Text = obj.FolderName + Path.DirectorySeparatorChar + obj.FileName;
                    break;
                }
            }
        }
        #endregion

        #region EVENTI

        private void Project_ProjectClosing(object sender, ELSAVIAProjectManagerEventArgs e)
        {
            // The grid is cleared so it no longer references the closing project's objects.
            pgObject.SelectedObject = null;
        }

        private void Objects_ObjectAdded(object sender, ELSAVIAObjectsCollectionEventArgs e)
        {
            if (e.Object == null)
                return;

            ListViewItem item = AddObject(e.Object);
            // Rows selected earlier stay selected, so SelectedIndexChanged may put the first of
            // them into the grid and into _currObj. Assigning SelectedObject afterwards makes the
            // grid show the new object.
            item.Selected = true;
            item.Focused = true;
            this.SelectedObject = e.Object;

            // The CANopen data is refreshed from the collection's CANOpenInfos after every add and
            // every remove.
            _project.HWManager.CanOpenManager.CANOpenDataManager.UpdateFromObjects(_project.ProjectObjects.CANOpenInfos);
        }

        private void Objects_ObjectRemoved(object sender, ELSAVIAObjectsCollectionEventArgs e)
        {
            if (e.Object == null)
                return;

            RemoveObject(e.Object);
            // Clears the selection after any removal, whichever object was removed.
            this.SelectedObject = null;

            _project.HWManager.CanOpenManager.CANOpenDataManager.UpdateFromObjects(_project.ProjectObjects.CANOpenInfos);

        }

        private void Objects_ObjectModified(object sender, ELSAVIAObjectsCollectionEventArgs e)
        {
            if (e.Object == null)
            {
                return;
            }

            // Only the row text changes. The grid is not reloaded here.
            ModifyObject(e.Object);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            // Only data stored under the full ELSAVIAObject type name is accepted, and only as a copy.
            object obj = drgevent.Data.GetData("LORDEZO.Core.Services.Objects.ELSAVIAObject");
            if ((obj != null) && (obj is ELSAVIAObject))
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            object obj = drgevent.Data.GetData("LORDEZO.Core.Services.Objects.ELSAVIAObject");
            if (obj == null)
            {
                // Data that is not in the expected format goes to the base class, so DragDrop
                // subscribers still see it.
                base.OnDragDrop(drgevent);
                return;
            }

            ELSAVIAObject o = obj as ELSAVIAObject;
            if (o == null)
            {
                base.OnDragDrop(drgevent);
                return;
            }

            // Adds a clone, never the dragged instance. On success base.OnDragDrop is not called,
            // so DragDrop subscribers are not raised.
            Project.AddObject(o.Clone());
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lvObjects = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colVersion = new System.Windows.Forms.ColumnHeader();
            this.colDescr = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colFile = new System.Windows.Forms.ColumnHeader();
            this.cmsObjectsList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiViewLargeIcons = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiViewList = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiViewDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmiCut = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.cmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.pgObject = new LORDEZO.DocumentViews.Objects.ELSAVIAPropertyGrid();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.cmsObjectsList.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvObjects
            // 
            this.lvObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colVersion,
            this.colDescr,
            this.colType,
            this.colFile});
            this.lvObjects.ContextMenuStrip = this.cmsObjectsList;
            this.lvObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvObjects.FullRowSelect = true;
            this.lvObjects.GridLines = true;
            this.lvObjects.HideSelection = false;
            this.lvObjects.Location = new System.Drawing.Point(0, 0);
            this.lvObjects.Name = "lvObjects";
            this.lvObjects.Size = new System.Drawing.Size(395, 434);
            this.lvObjects.TabIndex = 0;
            this.lvObjects.UseCompatibleStateImageBehavior = false;
            this.lvObjects.View = System.Windows.Forms.View.Details;
            this.lvObjects.SelectedIndexChanged += new System.EventHandler(this.lvObjects_SelectedIndexChanged);
            // 
            // colName
            // 
            this.colName.Text = "@_Nome";
            this.colName.Width = 120;
            // 
            // colVersion
            // 
            this.colVersion.Text = "@_Versione";
            this.colVersion.Width = 70;
            // 
            // colDescr
            // 
            this.colDescr.Text = "@_Descrizione";
            this.colDescr.Width = 250;
            // 
            // colType
            // 
            this.colType.Text = "@_Tipo";
            this.colType.Width = 200;
            // 
            // colFile
            // 
            this.colFile.Text = "@_File";
            this.colFile.Width = 250;
            // 
            // cmsObjectsList
            // 
            this.cmsObjectsList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiView,
            this.toolStripSeparator1,
            this.cmiCut,
            this.cmiCopy,
            this.cmiPaste});
            this.cmsObjectsList.Name = "cmsObjectsList";
            this.cmsObjectsList.Size = new System.Drawing.Size(126, 98);
            this.cmsObjectsList.Opening += new System.ComponentModel.CancelEventHandler(this.cmsObjectsList_Opening);
            // 
            // cmiView
            // 
            this.cmiView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiViewLargeIcons,
            this.cmiViewList,
            this.cmiViewDetails});
            this.cmiView.Name = "cmiView";
            this.cmiView.Size = new System.Drawing.Size(125, 22);
            this.cmiView.Text = "@_&Vista";
            // 
            // cmiViewLargeIcons
            // 
            this.cmiViewLargeIcons.Name = "cmiViewLargeIcons";
            this.cmiViewLargeIcons.Size = new System.Drawing.Size(156, 22);
            this.cmiViewLargeIcons.Text = "@_Icone grandi";
            this.cmiViewLargeIcons.Click += new System.EventHandler(this.cmiViewLargeIcons_Click);
            // 
            // cmiViewList
            // 
            this.cmiViewList.Name = "cmiViewList";
            this.cmiViewList.Size = new System.Drawing.Size(156, 22);
            this.cmiViewList.Text = "@_Elenco";
            this.cmiViewList.Click += new System.EventHandler(this.cmiViewList_Click);
            // 
            // cmiViewDetails
            // 
            this.cmiViewDetails.Name = "cmiViewDetails";
            this.cmiViewDetails.Size = new System.Drawing.Size(156, 22);
            this.cmiViewDetails.Text = "@_Dettagli";
            this.cmiViewDetails.Click += new System.EventHandler(this.cmiViewDetails_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(122, 6);
            // 
            // cmiCut
            // 
            this.cmiCut.Name = "cmiCut";
            this.cmiCut.Size = new System.Drawing.Size(125, 22);
            this.cmiCut.Text = "@_&Taglia";
            this.cmiCut.Click += new System.EventHandler(this.cmiCut_Click);
            // 
            // cmiCopy
            // 
            this.cmiCopy.Name = "cmiCopy";
            this.cmiCopy.Size = new System.Drawing.Size(125, 22);
            this.cmiCopy.Text = "@_&Copia";
            this.cmiCopy.Click += new System.EventHandler(this.cmiCopy_Click);
            // 
            // cmiPaste
            // 
            this.cmiPaste.Name = "cmiPaste";
            this.cmiPaste.Size = new System.Drawing.Size(125, 22);
            this.cmiPaste.Text = "@_Incolla";
            this.cmiPaste.Click += new System.EventHandler(this.cmiPaste_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(0, 28);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.lvObjects);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.pgObject);
            this.splitContainer.Size = new System.Drawing.Size(678, 434);
            this.splitContainer.SplitterDistance = 395;
            this.splitContainer.TabIndex = 1;
            // 
            // pgObject
            // 
            this.pgObject.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pgObject.Location = new System.Drawing.Point(0, 0);
            this.pgObject.Name = "pgObject";
            this.pgObject.Size = new System.Drawing.Size(279, 434);
            this.pgObject.TabIndex = 0;
            this.pgObject.SelectObjectEvent += new LORDEZO.DocumentViews.Objects.SelectObjectEvent(this.pgObject_SelectObjectEvent);
            this.pgObject.CreateObjectEvent += new LORDEZO.DocumentViews.Objects.CreateObjectEvent(this.pgObject_CreateObjectEvent);
            this.pgObject.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgObject_PropertyValueChanged);
            // 
            // mainToolStrip
            // 
            this.mainToolStrip.Location = new System.Drawing.Point(0, 0);
            this.mainToolStrip.Name = "mainToolStrip";
            this.mainToolStrip.Size = new System.Drawing.Size(678, 25);
            this.mainToolStrip.TabIndex = 2;
            this.mainToolStrip.Text = "toolStrip1";
            // 
            // ELSAVIAProjectObjectsCtrl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainToolStrip);
            this.Controls.Add(this.splitContainer);
            this.Name = "ELSAVIAProjectObjectsCtrl";
            this.Size = new System.Drawing.Size(678, 462);
            this.cmsObjectsList.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        /// <summary>
        /// Runs on list clicks, and also when SelectedObject, CmdSelectAll or the ObjectAdded
        /// handler select items.
        /// </summary>
        private void lvObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With several items selected, the grid shows the first one in SelectedIndices. In
            // every rejected case below, only the grid is cleared: SelectedObject and _currObj
            // keep their values.
            ListView.SelectedIndexCollection indices = lvObjects.SelectedIndices;
            if (indices == null)
            {
                pgObject.SelectedObject = null;
                return;
            }

            if (indices.Count <= 0)
            {
                pgObject.SelectedObject = null;
                return;
            }

            ListViewItem item = lvObjects.Items[indices[0]];
            if (item.Tag == null)
            {
                pgObject.SelectedObject = null;
                return;
            }

            ELSAVIAObject obj = item.Tag as ELSAVIAObject;
            if (obj == null)
            {
                pgObject.SelectedObject = null;
                return;
            }

            // Updates both the instance selection and the shared static, so GetCurrentObject and
            // event code created from the grid follow list clicks.
            this.SelectedObject = obj;
            _currObj = obj;
        }

        /// <summary>
        /// Grid edits are copied back by row label. If a property and an event share a name, the
        /// property wins.
        /// </summary>
        private void pgObject_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (this.SelectedObject == null)
                return;

            ELSAVIAObject obj = this.SelectedObject as ELSAVIAObject;
            // The changed row's label is matched against property names first and event names
            // second. A label that matches neither is ignored.
            if (obj.Properties.FindFromName(e.ChangedItem.Label) != null)
            {
                obj.SetPropertyValue(e.ChangedItem.Label, e.ChangedItem.Value);
            }
            else
            {
                ELSAVIAObjectEvent evt = obj.Events.FindFromName(e.ChangedItem.Label);
                if (evt != null)
                {
                    evt.Value = e.ChangedItem.Value;
                }
            }
        }

        #region MENU CONTESTUALE OGGETTI

        /// <summary>
        /// Cut removes after confirmation only. Nothing is placed on the clipboard.
        /// </summary>
        private void cmiCut_Click(object sender, EventArgs e)
        {
            CmdRemoveObject();
        }

        private void cmiCopy_Click(object sender, EventArgs e)
        {
            CmdCopyObject();
        }

        private void cmiPaste_Click(object sender, EventArgs e)
        {
            CmdPasteObject();
        }

        private void cmsObjectsList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Large icon view draws from LargeImageList, using the image index set in AddObject.
        /// </summary>
        private void cmiViewLargeIcons_Click(object sender, EventArgs e)
        {
            lvObjects.View = global::System.Windows.Forms.View.LargeIcon;
        }

        private void cmiViewList_Click(object sender, EventArgs e)
        {
            lvObjects.View = global::System.Windows.Forms.View.List;
        }

        /// <summary>
        /// Details view is the one that shows the five columns filled by AddObject.
        /// </summary>
        private void cmiViewDetails_Click(object sender, EventArgs e)
        {
            lvObjects.View = global::System.Windows.Forms.View.Details;
        }
        #endregion

        private ColumnHeader colVersion;
        private ContextMenuStrip cmsObjectsList;
        private ToolStripMenuItem cmiCut;
        private ToolStripMenuItem cmiCopy;
        private ToolStripMenuItem cmiPaste;
        private ToolStripMenuItem cmiView;
        private ToolStripMenuItem cmiViewLargeIcons;
        private ToolStripMenuItem cmiViewList;
        private ToolStripMenuItem cmiViewDetails;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStrip mainToolStrip;
        private void pgObject_CreateObjectEvent(object sender, ELSAVIAObjectEvent e)
        {
            // Nothing is created until some instance has set the current object.
            if (_currObj == null)
                return;

            // The function code is named after the static current object, which is the last one
            // selected in any instance.
            Project.AddObjectEventFunctionCode(e.GetFunctionCode(_currObj.Name));
        }

        private void pgObject_SelectObjectEvent(object sender, string e)
        {
        }
    }



}
