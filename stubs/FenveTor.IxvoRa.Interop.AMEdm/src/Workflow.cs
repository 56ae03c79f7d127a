// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): workflow.
// Only the members that the program's code uses; the type library's GUIDs and DispIds are not known
// here, so none are given.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    /// <summary>Coclass interface of AMWorkflowDefClass.</summary>
    public partial interface AMWorkflowDef : IAMWorkflowDef
    {
    }

    /// <summary>Coclass interface of AMWorkflowStateClass.</summary>
    public partial interface AMWorkflowState : IAMWorkflowState
    {
    }

    /// <summary>Coclass interface of AMWorkflowTransitionClass.</summary>
    public partial interface AMWorkflowTransition : IAMWorkflowTransition
    {
    }

    public partial interface IAMDocumentConfigurableWorkflow
    {
        void AssignManagers(ref object managers, string comment);
        void AssignToDoPersons(ref object todoUsers, string comment);
        void CreateNewRevision(string comment);
        void ExecuteTransition(AMWorkflowTransition p1, string comment, ref object todoUsers, ref object managers);
        void Migrate(AMWorkflowDef p1, AMWorkflowState p2, string comment);
        void RerouteToState(AMWorkflowState p1, string comment, ref object todoUsers);
        void RevokeWorkflow(string comment);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_AvailableTransitions(AMWorkflowDef workflowDef);
        int get_ExpectedTransitionResult(AMWorkflowTransition p1);
        object Managers { get; }
        object ToDoPersons { get; }
        object WorkflowDef { get; }
        object WorkflowState { get; }
    }

    public partial interface IAMDocumentWorkFlow
    {
    }

    public partial interface IAMDocumentWorkFlow3 : IAMDocumentWorkFlow
    {
        void AddComment(string comment);
        void AddToLog(string message);
        void AddToLogWithComment(string message, bool timeStamp);
        void AddToLogWithTimeStamp(string message);
        bool CanChangeTodoPerson();
        void ChangeState(DWF_STATES p1, string message, string todoUserName);
        void ChangeTodoPerson(string todoUserName, string message);
        void ClearLog();
        object GetPossibleStateUsers(DWF_STATES p1);
        void InitState(DWF_STATES p1, string todoUserName, string managerUserName);
        void Revoke();
        void SetStateToReleased(string message);
        string Comment { get; }
        string Log { get; }
        string Manager { get; set; }
        DWF_STATES PossibleNextStates { get; }
        string StatusText { get; }
        DWF_STATES Status { get; }
        string TodoAction { get; }
        string TodoPerson { get; set; }
    }

    public partial interface IAMWorkflowCondition
    {
        bool CanBeOverridden { get; set; }
        string DisplayName { get; set; }
        string Explanation { get; set; }
        string ID { get; }
        string Name { get; }
        int Operator { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef Property { get; set; }
        int Scope { get; set; }
        object Value { get; }
    }

    public partial interface IAMWorkflowDef
    {
        object GetWorkflowState(string objectID);
        object GetWorkflowTransition(string objectID);
        object NewWorkflowState(string name, int p2);
        object NewWorkflowTransition(string name, AMWorkflowState p2, AMWorkflowState p3);
        string ChangeName { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int ManagerOption { get; set; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowStates { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowTransitions { get; }
    }

    public partial interface IAMWorkflowFilter
    {
        object GetWorkflowCondition(string objectID);
        object NewWorkflowCondition(string name);
        bool LogicalOR { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowConditions { get; }
    }

    public partial interface IAMWorkflowInterlock
    {
        void SetSourceObjectsWithLogicalScope(int p1, int p2);
        string ChangeName { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int InterlockType { get; }
        int LogicalScope { get; }
        string Name { get; }
        object ProjectDefinition { get; }
        int SourceObjects { get; }
    }

    public partial interface IAMWorkflowState
    {
        void SetAccessToDocumentData(int p1, bool allowMultipleToDoPersons);
        string UniqueTransitionDisplayName(string displayName);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_WorkflowTransitions(int p1);
        bool AllowManualCreationOfRevisions { get; set; }
        bool AllowSelectMultipleToDoPersons { get; }
        string ChangeName { get; set; }
        int Color { get; set; }
        IAMWorkflowTransition ConsensusWorkflowTransition { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        int DocumentIconIndex { get; set; }
        string DocumentStatusText { get; set; }
        string DocumentToDoAction { get; set; }
        string ID { get; }
        int IntendedAccessToDocumentData { get; }
        int ManagerAndToDoPerson { get; set; }
        string Name { get; }
        int NewRevisionNumbering { get; set; }
        bool RetainRevisionsAfterWorkflowEnds { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ToDoPersonAdditionalPrivileges { get; }
        int Type { get; }
        object WorkflowDef { get; }
    }

    public partial interface IAMWorkflowTransition
    {
        string ChangeName { get; set; }
        bool CreateNewRevisionWhenExecuted { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string EquivalenceTag { get; set; }
        int EquivalenceType { get; set; }
        bool EvaluateFilterConditions { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        int NewRevisionNumbering { get; set; }
        bool RetainRevisionsAfterWorkflowEnds { get; set; }
        IAMWorkflowState SourceState { get; }
        IAMWorkflowState TargetState { get; }
        object WorkflowDef { get; }
    }

    /// <summary>Coclass interface of ICProjectDefinitionClass.</summary>
    public partial interface ICProjectDefinition : IICProjectDefinition
    {
    }

    /// <summary>Coclass interface of ICProjectWorkflowStateClass.</summary>
    public partial interface ICProjectWorkflowState : IICProjectWorkflowState
    {
    }

    /// <summary>Coclass interface of ICProjectWorkflowTransitionClass.</summary>
    public partial interface ICProjectWorkflowTransition : IICProjectWorkflowTransition
    {
    }

    /// <summary>Coclass interface of ICPropertyAssignmentClass.</summary>
    public partial interface ICPropertyAssignment : IICPropertyAssignment
    {
    }

    /// <summary>Coclass interface of ICWorkflowInterlockConditionClass.</summary>
    public partial interface ICWorkflowInterlockCondition : IICWorkflowInterlockCondition
    {
    }

    public partial interface IICProjectDefinition
    {
        object NewWorkflowInterlock(int iAMType, string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllowedAsSubProjectDefs { get; }
        string ChangeName { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        AMFolderType FolderType { get; set; }
        string ID { get; }
        string Name { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection SubProjectDefinitions { get; }
        bool TopLevelProjectAllowed { get; set; }
        object WorkflowDefinition { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowInterlocks { get; }
    }

    public partial interface IICProjectWorkflow
    {
        void AssignManagers(ref object managerUserNames, string comment);
        void ExecuteTransition(IICProjectWorkflowTransition theProjectWorkflowTransition, string comment, ref object myManagerUserNames);
        void Migrate(IICProjectWorkflowState theProjectWorkflowState, string comment, ref object myManagerUserNames);
        int get_ExpectedTransitionResult(IICProjectWorkflowTransition theProjectWorkflowTransition);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableTransitions { get; }
        object Managers { get; }
        string StatusText { get; }
        int Status { get; }
        string TodoAction { get; }
        object WorkflowDef { get; }
        object WorkflowState { get; }
    }

    public partial interface IICProjectWorkflow2 : IICProjectWorkflow
    {
        void RerouteToState(IICProjectWorkflowState theProjectWorkflowState, string comment, ref object myManagerUserNames);
    }

    public partial interface IICProjectWorkflow3 : IICProjectWorkflow2
    {
        void RerouteToState2(IICProjectWorkflowState theProjectWorkflowState, string comment, ref object myManagerUserNames, bool ignoreSecurity);
    }

    public partial interface IICProjectWorkflowDef
    {
        object GetWorkflowState(string objectID);
        object GetWorkflowTransition(string objectID);
        object NewWorkflowState(string name, int p2);
        object NewWorkflowTransition(string name, ICProjectWorkflowState p2, ICProjectWorkflowState p3);
        int ManagerOption { get; set; }
        object ProjectDefinition { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowStates { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowTransitions { get; }
    }

    public partial interface IICProjectWorkflowState
    {
        string UniqueTransitionDisplayName(string displayName);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_WorkflowTransitions(int p1);
        bool AllowSelectMultipleManagers { get; set; }
        string ChangeName { get; set; }
        int Color { get; set; }
        ICProjectWorkflowTransition ConsensusWorkflowTransition { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int ManagerAndToDoPerson { get; set; }
        string Name { get; }
        string ProjectStatusText { get; set; }
        string ProjectToDoAction { get; set; }
        int Type { get; }
        object WorkflowDef { get; }
    }

    public partial interface IICProjectWorkflowTransition
    {
        string ChangeName { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string EquivalenceTag { get; set; }
        int EquivalenceType { get; set; }
        bool EvaluateFilterConditions { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        ICProjectWorkflowState SourceState { get; }
        ICProjectWorkflowState TargetState { get; }
        object WorkflowDef { get; }
    }

    public partial interface IICPropertyAssignment
    {
        void ChangePropertyAssignment(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, ref object p2);
        string DisplayName { get; }
        string ID { get; }
        string Name { get; }
        object Property { get; }
        object Value { get; }
    }

    public partial interface IICWorkflowInterlockCondition
    {
        bool DefaultResult { get; set; }
        int InterlockLocation { get; set; }
        string InterlockName { get; set; }
        string Name { get; }
        object NextWorkflowInterlockCondition { get; }
        int WorkflowInterlockConditionIndex { get; }
    }

    public partial interface IICWorkflowInterlockFilter
    {
        object GetWorkflowInterlockCondition(ref object id);
        ICWorkflowInterlockCondition NewWorkflowInterlockCondition(string name, int p2, bool defaultResult, int index);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowInterlockConditions { get; }
    }

    public partial interface IICWorkflowPropAssignments
    {
        object GetWorkflowPropertyAssignment(string objectID);
        ICPropertyAssignment NewWorkflowPropertyAssignment(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, ref object p2, string name);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowPropertyAssignments { get; }
    }
}
