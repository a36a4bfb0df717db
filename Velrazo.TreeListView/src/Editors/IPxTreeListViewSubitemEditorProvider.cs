/*
 * A provider returns an object array for a given sender and subitem.
 */
namespace Velrazo.TreeListView.Editors
{
    public interface IPxTreeListViewSubitemEditorProvider
    {
        object[] GetData(object sender, PxTreeListViewSubitem si);
    }
}
