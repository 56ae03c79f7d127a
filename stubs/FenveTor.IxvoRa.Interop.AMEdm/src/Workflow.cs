// Stand-in for the vault server's COM type library AMEdm (interop assembly FenveTor.IxvoRa.Interop.AMEdm): workflow.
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
        void AssignManagers(ref object p1, string p2);
        void AssignToDoPersons(ref object p1, string p2);
        void CreateNewRevision(string p1);
        void ExecuteTransition(AMWorkflowTransition p1, string p2, ref object p3, ref object p4);
        void Migrate(AMWorkflowDef p1, AMWorkflowState p2, string p3);
        void RerouteToState(AMWorkflowState p1, string p2, ref object p3);
        void RevokeWorkflow(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_AvailableTransitions(AMWorkflowDef p1);
        object get_ExpectedTransitionResult(AMWorkflowTransition p1);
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
        void AddComment(string p1);
        void AddToLog(string p1);
        void AddToLogWithComment(string p1, bool p2);
        void AddToLogWithTimeStamp(string p1);
        bool CanChangeTodoPerson();
        void ChangeState(DWF_STATES p1, string p2, string p3);
        void ChangeTodoPerson(string p1, string p2);
        void ClearLog();
        object GetPossibleStateUsers(DWF_STATES p1);
        void InitState(DWF_STATES p1, string p2, string p3);
        void Revoke();
        void SetStateToReleased(string p1);
        string Comment { get; }
        string Log { get; }
        string Manager { get; set; }
        object PossibleNextStates { get; }
        object Status { get; }
        string StatusText { get; }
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
        object GetWorkflowState(string p1);
        object GetWorkflowTransition(string p1);
        object NewWorkflowState(string p1, int p2);
        object NewWorkflowTransition(string p1, AMWorkflowState p2, AMWorkflowState p3);
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int ManagerOption { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowStates { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowTransitions { get; }
    }

    public partial interface IAMWorkflowFilter
    {
        object GetWorkflowCondition(string p1);
        object NewWorkflowCondition(string p1);
        bool LogicalOR { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowConditions { get; }
    }

    public partial interface IAMWorkflowInterlock
    {
        void SetSourceObjectsWithLogicalScope(int p1, int p2);
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        object InterlockType { get; }
        object LogicalScope { get; }
        string Name { get; }
        string ChangeName { get; set; }
        object ProjectDefinition { get; }
        object SourceObjects { get; }
    }

    public partial interface IAMWorkflowState
    {
        void SetAccessToDocumentData(int p1, bool p2);
        string UniqueTransitionDisplayName(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_WorkflowTransitions(int p1);
        bool AllowManualCreationOfRevisions { get; set; }
        bool AllowSelectMultipleToDoPersons { get; }
        int Color { get; set; }
        IAMWorkflowTransition ConsensusWorkflowTransition { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        int DocumentIconIndex { get; set; }
        string DocumentStatusText { get; set; }
        string DocumentToDoAction { get; set; }
        string ID { get; }
        object IntendedAccessToDocumentData { get; }
        int ManagerAndToDoPerson { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
        int NewRevisionNumbering { get; set; }
        bool RetainRevisionsAfterWorkflowEnds { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection ToDoPersonAdditionalPrivileges { get; }
        object Type { get; }
        object WorkflowDef { get; }
    }

    public partial interface IAMWorkflowTransition
    {
        bool CreateNewRevisionWhenExecuted { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string EquivalenceTag { get; set; }
        int EquivalenceType { get; set; }
        bool EvaluateFilterConditions { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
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
        object NewWorkflowInterlock(int p1, string p2);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AllowedAsSubProjectDefs { get; }
        string Description { get; set; }
        string DisplayName { get; set; }
        AMFolderType FolderType { get; set; }
        string ID { get; }
        string Name { get; }
        string ChangeName { get; set; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection SubProjectDefinitions { get; }
        bool TopLevelProjectAllowed { get; set; }
        object WorkflowDefinition { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowInterlocks { get; }
    }

    public partial interface IICProjectWorkflow
    {
        void AssignManagers(ref object p1, string p2);
        void ExecuteTransition(IICProjectWorkflowTransition p1, string p2, ref object p3);
        void Migrate(IICProjectWorkflowState p1, string p2, ref object p3);
        object get_ExpectedTransitionResult(IICProjectWorkflowTransition p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection AvailableTransitions { get; }
        object Managers { get; }
        object Status { get; }
        string StatusText { get; }
        string TodoAction { get; }
        object WorkflowDef { get; }
        object WorkflowState { get; }
    }

    public partial interface IICProjectWorkflow2 : IICProjectWorkflow
    {
        void RerouteToState(IICProjectWorkflowState p1, string p2, ref object p3);
    }

    public partial interface IICProjectWorkflow3 : IICProjectWorkflow2
    {
        void RerouteToState2(IICProjectWorkflowState p1, string p2, ref object p3, bool p4);
    }

    public partial interface IICProjectWorkflowDef
    {
        object GetWorkflowState(string p1);
        object GetWorkflowTransition(string p1);
        object NewWorkflowState(string p1, int p2);
        object NewWorkflowTransition(string p1, ICProjectWorkflowState p2, ICProjectWorkflowState p3);
        int ManagerOption { get; set; }
        object ProjectDefinition { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowStates { get; }
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowTransitions { get; }
    }

    public partial interface IICProjectWorkflowState
    {
        string UniqueTransitionDisplayName(string p1);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewROCollection get_WorkflowTransitions(int p1);
        bool AllowSelectMultipleManagers { get; set; }
        int Color { get; set; }
        ICProjectWorkflowTransition ConsensusWorkflowTransition { get; set; }
        string Description { get; set; }
        string DisplayName { get; set; }
        string ID { get; }
        int ManagerAndToDoPerson { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
        string ProjectStatusText { get; set; }
        string ProjectToDoAction { get; set; }
        object Type { get; }
        object WorkflowDef { get; }
    }

    public partial interface IICProjectWorkflowTransition
    {
        string Description { get; set; }
        string DisplayName { get; set; }
        string EquivalenceTag { get; set; }
        int EquivalenceType { get; set; }
        bool EvaluateFilterConditions { get; set; }
        string ID { get; }
        int IconIndex { get; set; }
        string Name { get; }
        string ChangeName { get; set; }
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
        object GetWorkflowInterlockCondition(ref object p1);
        ICWorkflowInterlockCondition NewWorkflowInterlockCondition(string p1, int p2, bool p3, int p4);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowInterlockConditions { get; }
    }

    public partial interface IICWorkflowPropAssignments
    {
        object GetWorkflowPropertyAssignment(string p1);
        ICPropertyAssignment NewWorkflowPropertyAssignment(FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef p1, ref object p2, string p3);
        FenveTor.IxvoRa.Interop.AMOm.IAMTableViewCollection WorkflowPropertyAssignments { get; }
    }
}
