/*
 * Structure manager delegates, each taking ELSAVIAStructuresManagerEventArgs. Structures and their
 * items each get Added, Modified and Removed delegates, and removal also has a Removing form for
 * both. Loading and saving have one delegate each.
 */
namespace LORDEZO.Core.Project.Structures
{
    public delegate void StructureAdded(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureItemAdded(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureItemModified(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureItemRemoved(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureItemRemoving(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureModified(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureRemoved(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructureRemoving(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructuresLoaded(object sender, ELSAVIAStructuresManagerEventArgs e);

    public delegate void StructuresSaved(object sender, ELSAVIAStructuresManagerEventArgs e);
    
 }
