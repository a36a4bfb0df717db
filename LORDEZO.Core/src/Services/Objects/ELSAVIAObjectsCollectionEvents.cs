/*
 * Delegates taking ELSAVIAObjectsCollectionEventArgs; their names repeat delegates in
 * LORDEZO.Core.Project, so code that imports both namespaces must qualify them.
 */
namespace LORDEZO.Core.Services.Objects
{
    public delegate void ObjectAdded(object sender, ELSAVIAObjectsCollectionEventArgs e);

    public delegate void ObjectModified(object sender, ELSAVIAObjectsCollectionEventArgs e);

    public delegate void ObjectRemoved(object sender, ELSAVIAObjectsCollectionEventArgs e);
}
