/*
 * Base grid for motor-drive data. The constructor registers a combo editor and a hexadecimal
 * numeric editor, and makes the control its own editor provider. It also routes the begin-edit,
 * end-edit and draw-subitem events to protected virtual hooks that do nothing here. Subclasses
 * fill in those hooks together with UpdateColumns, UpdateColumnsText, UpdateItems and GetData.
 * Initialize only calls UpdateItems, so it shows nothing until a subclass overrides that method.
 */
using Velrazo.TreeListView;
using Velrazo.TreeListView.Editors;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LORDEZO.Forms.MotorDrives
{
    public class ELSAVIAMotorDriveDataListViewBase : PxTreeListView, IPxTreeListViewSubitemEditorProvider
    {
        public ELSAVIAMotorDriveDataListViewBase()
            : base()
        { 
            // registra os editores customizados no listview
            RegisterEditor(new PxTreeListViewComboEditor());
            RegisterEditor(new PxTreeListViewHexNumericEditor());
            // EditorProvider is pointed at this control, which implements the provider interface
            // through GetData below, so subclasses supply editor choices by overriding GetData.
            EditorProvider = this;
            SubItemBeginEdit += new SubItemBeginEdit(This_SubItemBeginEdit);
            SubItemEndEdit += new SubItemEndEdit(This_SubItemEndEdit);
            DrawSubItem += new DrawSubItem(This_DrawSubItem);
        }

        /// <summary>
        /// Key that subclasses look up in the drive definitions service to offer names and default
        /// values; when it is null, empty or unknown to the service, no lookup is made.
        /// </summary>
        public String DriveDefinitionFile { get; set; }

        public virtual void ResetSelection() // remove a selecao atual da arvore
        {
            SelectedItems.Clear();
        }

        public virtual void Initialize() // inicializa o listview com dados default
        {
            UpdateItems();
        }

        public virtual void UpdateColumns()
        { }
        public virtual void UpdateColumnsText()
        { }
        protected virtual void UpdateItems()
        { }

        public virtual void AddItem(PxTreeListViewItem item)
        {
            Items.Add(item);
        }

        public virtual void RemoveItem(PxTreeListViewItem item)
        {
            Items.Remove(item);
        }

        /// <summary>
        /// Does nothing here; a subclass may override it to act on a command number.
        /// </summary>
        public virtual void ExecCommand(int cmd)
        { }

        #region eventos locais

        /// <summary>
        /// Each of these three handlers only forwards to a virtual hook below, so subclasses react
        /// by overriding the hook rather than subscribing to the event.
        /// </summary>
        private void This_SubItemBeginEdit(object sender, PxTreeListViewEventArgs e)
        {
            this.BeginItemEdit(sender, e);
        }

        private void This_SubItemEndEdit(object sender, PxTreeListViewEventArgs e)
        {
            this.EndItemEdit(sender, e);
        }

        private void This_DrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        {
            this.CustomDrawSubItem(sender, e);
        }

        #endregion
        #region eventos MINE

        /// <summary>
        /// trigger do evento antes do inicio da edicao de um subitem
        /// </summary>
        protected virtual void BeginItemEdit(object sender, PxTreeListViewEventArgs e)
        { }
        /// <summary>
        /// trigger do evento ao concluir a edicao de um subitem
        /// </summary>
        protected virtual void EndItemEdit(object sender, PxTreeListViewEventArgs e)
        { }
        /// <summary>
        /// trigger do evento de desenho de um subitem
        /// </summary>
        protected virtual void CustomDrawSubItem(object sender, PxTreeListViewOwnerDrawEventArgs e)
        { }

        #endregion

        #region criar editor de combobox para usar apenas na coluna Name

        /// <summary>
        /// Returning null means the subitem has no list of choices; subclasses return null in the
        /// same way for columns without choices.
        /// </summary>
        public virtual object[] GetData(object sender, PxTreeListViewSubitem si)
        {
            return null;
        }
        #endregion
    }
}
