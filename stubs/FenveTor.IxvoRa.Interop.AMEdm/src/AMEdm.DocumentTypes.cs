// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): the interfaces and members the vault API (015) queries beyond the others here.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    public enum WORKFLOW_INTERLOCK_TYPE
    {
        WFILOCK_TYPE_PROJECT_WORKFLOW = 0,
        WFILOCK_TYPE_DOCUMENT_WORKFLOW = 1
    }

    public partial interface IAMDocumentType
    {
        bool IsHybrid { get; }
    }

    public partial interface IAMDocumentType7
    {
        int RevisionBehaviourOnReplacement { get; set; }
    }

    public partial interface IAMDocumentType8
    {
        bool IncreaseVersionOnInitialReleaseFromWA { get; set; }
        bool IncreaseVersionOnInitialSubmit { get; set; }
    }

    public partial interface IAMDocumentType10
    {
        int InitialWFStateAfterRestore { get; set; }
        int PreferableWorkflowType { get; set; }
        AMWorkflowDef WorkflowAfterDeriveReplace { get; set; }
        AMWorkflowDef WorkflowAfterRevert { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_AvailableWorkflowDefinitions(int Kind);
    }

    public partial interface IAMDocument11
    {
        string MasterCopyID { get; }
        AMDocument MasterCopy { get; }
        string ProjectScopeID { get; }
    }

    public partial interface IAMDocument16
    {
        string ForgeID { get; set; }
    }

    public partial interface IAMDocumentConfigurableWorkflow2
    {
        void RerouteToState2(AMWorkflowState State, string Comment, ref object ToDoUsers, bool IgnoreSecurity);
    }

    public partial interface IAMDocumentWorkFlow4
    {
        object GetPossibleStateUsers2(int State, bool UserDatabaseUsers, bool ActiveUsers);
    }

    public partial interface IAMFieldPathFolderTypeAvailability
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection CreatableFolderTypes { get; }
        bool DisableAMFolder { get; set; }
    }

    public partial interface IAMFieldPathLevelEx
    {
        AMFolderType DefaultFolderType { get; set; }
    }

    public partial interface IAMSelection2
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection get_Documents2(ref object PropertyDefs, int Flags, int SortOn);
    }

    public partial interface IAMVersionable6
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection VersionsEx { get; }
    }

    public partial interface IAMVersionable9
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_VersionsEx2(ref object PropertyDefs, int Flags);
    }

    public partial interface IAMWorkPackage3
    {
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection ExecuteTransitionEx(IAMWorkPackageTransition2 Transition, out AMBaseline Baseline, out AMBaseline TargetBaseline);
    }

    public partial interface IAMWorkPackage4
    {
        object CreatedFrom { get; }
    }

    /// <summary>Coclass interface of AMWorkPackageTransitionClass.</summary>
    public partial interface AMWorkPackageTransition : IAMWorkPackageTransition2
    {
    }
}
