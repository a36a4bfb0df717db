namespace Velrazo.TreeListView.Editors
{
    /// <summary>
    /// Contract for in-place subitem editors; IsEditing is true between StartEdit and StopEdit.
    /// </summary>
    public interface IPxTreeListViewSubitemEditor
    {
        bool IsEditing { get; }

        IPxTreeListViewSubitemEditorProvider Provider { get; set; }

        /// <summary>
        /// This signals the editor to start editing the Subitem.
        /// The editor should call UpdateData() at some point to
        /// refresh the data. 
        /// </summary>
        void StartEdit(PxTreeListViewSubitem si);

        /// <summary>
        /// This signals to the editor to stop editing the data.
        /// </summary>
        void StopEdit(bool update);
    }
}
