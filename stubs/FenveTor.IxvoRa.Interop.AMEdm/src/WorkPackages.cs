// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): workpackages.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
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
        void AddDocumentWithComment(string message, AMDocument p2);
        void RemoveDocument(AMDocument p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_Documents(object p1, int p2);
        string EmailAddress { get; set; }
        string Initials { get; set; }
        string UserFullName { get; }
        string User { get; }
    }

    public partial interface IAMWorkPackage
    {
    }

    public partial interface IAMWorkPackage2 : IAMWorkPackage
    {
        void AddDocument(IAMDocument10 theDocument);
        void ExecuteTransition(IAMWorkPackageTransition2 theWorkPackageTransition, out AMBaseline amBaseline, out AMBaseline amTargetBaseline);
        object GetBaseline(string objectID);
        object GetSelection(string objectID);
        object GetSubWorkPackage(string objectID);
        object GetWorkList(string objectID);
        object MakeSelection(FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection theReadOnlyCollection);
        object NewBaseline();
        object NewSelection();
        IAMWorkPackage NewSubWorkPackage(IAMWorkPackageTemplate3 theWorkPackageTemplate);
        void ReleaseDocument(IAMDocument10 theDocument, bool reAssign);
        void RemoveDocument(IAMDocument10 theDocument, bool reAssign);
        void RemoveSubWorkPackage(IAMWorkPackage2 theWorkPackage);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_Documents(object p1, int p2);
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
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
        object GetTransition(string objectID);
        object GetWorkPackageTemplate(string objectID);
        string UniqueTransitionDisplayName(string displayName);
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AllowIndividualCancelNoReassignRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AllowIndividualCancelWithReassignRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AllowIndividualReleaseNoReassignRights { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AllowIndividualReleaseWithReassignRights { get; }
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
        object GetState(string objectID);
        object GetTransition(string objectID);
        object NewState(string name);
        object NewTransition(string name);
        FenveTor.IxvoRa.Interop.AMOm.AMClass AMClass { get; }
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        string ChangeName { get; set; }
        object ColumnPropertyDefCollection { get; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        object InitialState { get; }
        bool MaintainHistory { get; set; }
        string Name { get; }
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
        FenveTor.IxvoRa.Interop.AMOm.AMACCESSRIGHTS AccessRights { get; }
        int ActionForChangedDocs { get; set; }
        int ActionForUnchangedDocs { get; set; }
        bool CanExecute { get; }
        string ChangeName { get; set; }
        bool CreateBaseline { get; set; }
        bool CreateTargetBaseline { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        string Name { get; }
        int PictureIndex { get; set; }
        AMWorkPackageState SourceState { get; set; }
        AMWorkPackageState TargetState { get; set; }
    }
}
