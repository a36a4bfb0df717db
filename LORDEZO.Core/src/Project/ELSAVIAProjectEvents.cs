/*
 * Declares the project manager's event delegates, each taking a sender and
 * ELSAVIAProjectManagerEventArgs. Several steps come as a three-part group with a starting, a
 * finished and a failed form, such as ProjectLoading, ProjectLoaded and ProjectLoadingFail.
 */
using LORDEZO.Core.Project.Wizard;

namespace LORDEZO.Core.Project
{
    /// <summary>
    /// Document events share ELSAVIAProjectManagerEventArgs.
    /// </summary>
    public delegate void DocumentCodeFunctionAdded(object sender, ELSAVIAProjectManagerEventArgs e);
    /// <summary>
    /// These have the same signature as the project-level delegates below, so one handler method
    /// with that signature can be attached to any of them.
    /// </summary>
    public delegate void DocumentModified(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void DocumentObjectSelected(object sender, ELSAVIAProjectManagerEventArgs e);

    /// <summary>
    /// ObjectAdded, ObjectModified and ObjectRemoved share their names with delegates in
    /// LORDEZO.Core.Services.Objects that take ELSAVIAObjectsCollectionEventArgs; code that imports
    /// both namespaces must qualify these names.
    /// </summary>
    public delegate void ObjectAdded(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ObjectModified(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ObjectRemoved(object sender, ELSAVIAProjectManagerEventArgs e);

    /// <summary>
    /// Binary generation group: Generating, Generated and, instead of a Fail form, GenerationAbort.
    /// </summary>
    public delegate void ProjectBinGenerated(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectBinGenerating(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectBinGenerationAbort(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectClosed(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectClosing(object sender, ELSAVIAProjectManagerEventArgs e);
    /// <summary>
    /// Debug delegates for start, stop and error, all with the same argument type.
    /// </summary>
    public delegate void ProjectDebugError(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectDebugStarted(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectDebugStopped(object sender, ELSAVIAProjectManagerEventArgs e);
    /// <summary>
    /// Backup and restore each pair an End delegate here with a Start delegate declared further
    /// down.
    /// </summary>
    public delegate void ProjectEndBackup(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectEndRestore(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectFunctionsUpdated(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectGenerated(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectGenerating(object sender, ELSAVIAProjectManagerEventArgs e);

    /// <summary>
    /// Failure form that goes with ProjectGenerating and ProjectGenerated above.
    /// </summary>
    public delegate void ProjectGenerationFailed(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectGotoDefinitionRequest(object sender, ELSAVIAProjectManagerEventArgs e);

    /// <summary>
    /// Import group, whose failure form is named ProjectImportFail.
    /// </summary>
    public delegate void ProjectImportFail(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectImported(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectImporting(object sender, ELSAVIAProjectManagerEventArgs e);


    /// <summary>
    /// Link group; here the failure form is named in the past tense, ProjectLinkFailed.
    /// </summary>
    public delegate void ProjectLinkFailed(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectLinked(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectLinking(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectLoaded(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectLoading(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectLoadingFail(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectModified(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectObjectEventsUpdated(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectObjectSelected(object sender, ELSAVIAProjectManagerEventArgs e);

    /// <summary>
    /// Each POU change (add, modify, remove and rename) is a separate delegate type, so a handler
    /// is attached to each one it needs.
    /// </summary>
    public delegate void ProjectPOUAdded(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectPOUModified(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectPOURemoved(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectPOURenamed(object sender, ELSAVIAProjectManagerEventArgs e);

    public delegate void ProjectSaved(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectSaving(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectSavingFail(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectSettingsModified(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectStartBackup(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectStartRestore(object sender, ELSAVIAProjectManagerEventArgs e);
    
    /// <summary>
    /// Target change comes as a Changing and Changed pair.
    /// </summary>
    public delegate void ProjectTargetChanged(object sender, ELSAVIAProjectManagerEventArgs e);
    public delegate void ProjectTargetChanging(object sender, ELSAVIAProjectManagerEventArgs e);
    /// <summary>
    /// Callers must use the name exactly as declared, ProjectTemplateOverrideResquest.
    /// </summary>
    public delegate void ProjectTemplateOverrideResquest(object sender, ELSAVIAProjectManagerEventArgs e);

    /// <summary>
    /// Distinct from VariableModified in LORDEZO.Core.Project.Variables, which takes
    /// ELSAVIAVariablesManagerEventArgs instead.
    /// </summary>
    public delegate void ProjectVariableModified(object sender, ELSAVIAProjectManagerEventArgs e);
}
