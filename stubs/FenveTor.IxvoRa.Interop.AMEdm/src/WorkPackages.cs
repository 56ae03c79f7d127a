// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): workpackages.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMWorkListClass.</summary>
    public partial interface AMWorkList : IAMWorkList4
    {
    }

    /// <summary>Coclass interface of AMWorkPackageClass.</summary>
    public partial interface AMWorkPackage : IAMWorkPackage2
    {
    }

    /// <summary>Coclass interface of AMWorkPackageStateClass.</summary>
    public partial interface AMWorkPackageState : IAMWorkPackageState
    {
    }

    /// <summary>Coclass interface of AMWorkPackageTemplateClass.</summary>
    public partial interface AMWorkPackageTemplate : IAMWorkPackageTemplate3
    {
    }

    public partial interface IAMWorkIsolationMode2
    {
        int OnImportDocument { get; set; }
        bool WorkIsolationMode { get; set; }
    }

    public partial interface IAMWorkList
    {
        string ID { get; }
    }

    public partial interface IAMWorkList4 : IAMWorkList
    {
        void AddDocument(AMDocument p1);
        void AddDocumentWithComment(string p1, AMDocument p2);
        void RemoveDocument(AMDocument p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_Documents(object p1, int p2);
        string EmailAddress { get; set; }
        string Initials { get; set; }
        string User { get; }
        string UserFullName { get; }
    }

    public partial interface IAMWorkPackage
    {
    }

    public partial interface IAMWorkPackage2 : IAMWorkPackage
    {
        void AddDocument(IAMDocument10 p1);
        void ExecuteTransition(IAMWorkPackageTransition2 p1, out AMBaseline p2, out AMBaseline p3);
        object GetBaseline(string p1);
        object GetSelection(string p1);
        object GetSubWorkPackage(string p1);
        object GetWorkList(string p1);
        object MakeSelection(FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection p1);
        object NewBaseline();
        object NewSelection();
        IAMWorkPackage NewSubWorkPackage(IAMWorkPackageTemplate3 p1);
        void ReleaseDocument(IAMDocument10 p1, bool p2);
        void RemoveDocument(IAMDocument10 p1, bool p2);
        void RemoveSubWorkPackage(IAMWorkPackage2 p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_Documents(object p1, int p2);
        object AccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Baselines { get; }
        object ColumnPropertyDefCollection { get; }
        System.DateTime CreationDate { get; }
        object CurrentState { get; }
        string DisplayName { get; set; }
        string ID { get; }
        bool MaintainHistory { get; set; }
        string Name { get; }
        object ParentWorkPackage { get; }
        string Path { get; }
        bool RetainHistory { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Selections { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection SubWorkPackages { get; }
        object Template { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection WorkLists { get; }
    }

    public partial interface IAMWorkPackageState
    {
        object GetTransition(string p1);
        object GetWorkPackageTemplate(string p1);
        string UniqueTransitionDisplayName(string p1);
        object AccessRights { get; }
        object AllowIndividualCancelNoReassignRights { get; }
        object AllowIndividualCancelWithReassignRights { get; }
        object AllowIndividualReleaseNoReassignRights { get; }
        object AllowIndividualReleaseWithReassignRights { get; }
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection PossibleSubWorkPackageTypes { get; }
        bool RequireChangeThroughSubWP { get; set; }
        int StateFlags { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection Transitions { get; }
        object WorkPackageTemplate { get; }
    }

    public partial interface IAMWorkPackageTemplate
    {
    }

    public partial interface IAMWorkPackageTemplate3 : IAMWorkPackageTemplate
    {
        void CheckTemplate();
        object GetState(string p1);
        object GetTransition(string p1);
        object NewState(string p1);
        object NewTransition(string p1);
        FenveTor.IxvoRa.Interop.AMOm.AMClass AMClass { get; }
        object AccessRights { get; }
        object ColumnPropertyDefCollection { get; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        object InitialState { get; }
        bool MaintainHistory { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
        bool RetainHistory { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection States { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection Transitions { get; }
        bool VaultLevelAllowed { get; set; }
        bool WorkIsolationMode { get; set; }
    }

    public partial interface IAMWorkPackageTransition
    {
    }

    public partial interface IAMWorkPackageTransition2 : IAMWorkPackageTransition
    {
        object AccessRights { get; }
        int ActionForChangedDocs { get; set; }
        int ActionForUnchangedDocs { get; set; }
        bool CanExecute { get; }
        bool CreateBaseline { get; set; }
        bool CreateTargetBaseline { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
        string ChangeName { get; set; }
        int PictureIndex { get; set; }
        AMWorkPackageState SourceState { get; set; }
        AMWorkPackageState TargetState { get; set; }
    }
}
