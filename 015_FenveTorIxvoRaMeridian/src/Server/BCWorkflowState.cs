using System;
using System.Drawing;

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Workflow state.
    /// </summary>
    public class BCWorkflowState : BCRepositoryObject
    {
        /// <summary>
        /// The workflow state interface is held as given.
        /// </summary>
        private readonly IAMWorkflowState _theWorkflowState;
        /// <summary>
        /// The workflow definition reads this accessor when creating transitions, so a disposed
        /// state cannot be used as an endpoint.
        /// </summary>
        internal IAMWorkflowState TheWorkflowState { get { ThrowIfDisposed(); return _theWorkflowState; } }
        /// <summary>
        /// Private constructor, used through the repository factory.
        /// </summary>
        private BCWorkflowState(IAMWorkflowState objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            // The same reference is passed to the base and kept here typed.
            _theWorkflowState = objectToWrap;
        }
        /// <summary>
        /// Gets or sets whether the workflow state has manual creation of  
        /// revisions enabled. 
        /// </summary>
        public bool AllowManualCreationOfRevisions { get { return TheWorkflowState.AllowManualCreationOfRevisions; } set { TheWorkflowState.AllowManualCreationOfRevisions = value; } }
        /// <summary>
        /// Indicates whether the workflow state allows multiple to do persons to 
        /// be selected.
        /// </summary>
        public bool AllowSelectMultipleToDoPersons { get { return TheWorkflowState.AllowSelectMultipleToDoPersons; } }
        /// <summary>
        /// Gets or sets the workflow state color.
        /// </summary>
        public Color Color { get { return ColorTranslator.FromOle(TheWorkflowState.Color); } set { TheWorkflowState.Color = ColorTranslator.ToOle(value); } }
        /// <summary>
        /// Gets or sets the workflow transition representing consensus for this state.
        /// </summary>
        public BCWorkflowTransition ConsensusWorkflowTransition
        {
            // A missing consensus transition is returned as null rather than wrapped.
            get { IAMWorkflowTransition aMWorkflowTransition = TheWorkflowState.ConsensusWorkflowTransition; return aMWorkflowTransition == null ? null : Repository.GetWrapper<BCWorkflowTransition>(aMWorkflowTransition); }
            // Null clears the consensus transition; otherwise the raw transition is passed.
            set { TheWorkflowState.ConsensusWorkflowTransition = value == null ? null : (AMWorkflowTransition)value.TheWorkflowTransition; }
        }
        /// <summary>
        /// Gets or sets the description of the workflow state.
        /// </summary>
        public string Description { get { return TheWorkflowState.Description; } set { TheWorkflowState.Description = value; } }
        /// <summary>
        /// Gets or sets the display name of the workflow state.
        /// </summary>
        public string DisplayName { get { return TheWorkflowState.DisplayName; } set { TheWorkflowState.DisplayName = value; } }
        /// <summary>
        /// Gets or sets the index of the document icon.
        /// </summary>
        public int DocumentIconIndex { get { return TheWorkflowState.DocumentIconIndex; } set { TheWorkflowState.DocumentIconIndex = value; } }
        /// <summary>
        /// Gets or sets the text for the document status.
        /// </summary>
        public string DocumentStatusText { get { return TheWorkflowState.DocumentStatusText; } set { TheWorkflowState.DocumentStatusText = value; } }
        /// <summary>
        /// Gets or sets the ToDo action that appears in the ToDo list.
        /// </summary>
        public string DocumentToDoAction { get { return TheWorkflowState.DocumentToDoAction; } set { TheWorkflowState.DocumentToDoAction = value; } }
        /// <summary>
        /// Gets the object ID of the workflow state.
        /// </summary>
        public string ID { get { return TheWorkflowState.ID; } }
        /// <summary>
        /// Gets the type of access to document data.
        /// </summary>
        public WorkflowAccessKind IntendedAccessToDocumentData { get { return (WorkflowAccessKind)TheWorkflowState.IntendedAccessToDocumentData; } }
        /// <summary>
        /// Gets or sets the manager and To Do Person properties.
        /// </summary>
        public WorkflowManagerToDoFlags ManagerAndToDoPerson { get { return (WorkflowManagerToDoFlags)TheWorkflowState.ManagerAndToDoPerson; } set { TheWorkflowState.ManagerAndToDoPerson = (int)value; } }
        /// <summary>
        /// Gets or sets the object name of the workflow state.
        /// </summary>
        public string Name { get { return TheWorkflowState.Name; } set { TheWorkflowState.ChangeName = value; } }
        /// <summary>
        /// Gets or sets the type of revision numbering.
        /// </summary>
        public WorkflowVersioningKind NewRevisionNumbering { get { return (WorkflowVersioningKind)TheWorkflowState.NewRevisionNumbering; } set { TheWorkflowState.NewRevisionNumbering = (int)value; } }
        /// <summary>
        /// Gets or sets whether the revisions should be retained after the workflow has ended.
        /// </summary>
        public bool RetainRevisionsAfterWorkflowEnds { get { return TheWorkflowState.RetainRevisionsAfterWorkflowEnds; } set { TheWorkflowState.RetainRevisionsAfterWorkflowEnds = value; } }
        /// <summary>
        /// Specifies the document access permission flags for the state. 
        /// </summary>
        /// <param name="intendedAccessToDocumentData">
        /// [in] Document access persmission flags.
        /// </param>
        /// <param name="allowMultipleToDoPersons">
        /// [in] Allow multiple To Do Person-
        /// </param>
        public void SetAccessToDocumentData(WorkflowAccessKind intendedAccessToDocumentData, bool allowMultipleToDoPersons) { TheWorkflowState.SetAccessToDocumentData((int)intendedAccessToDocumentData, allowMultipleToDoPersons); }
        /// <summary>
        /// Gets a collection containing additional privileges of the To Do Person.
        /// </summary>
        public BCCollection<BCPrivilege> ToDoPersonAdditionalPrivileges { get { return new BCCollection<BCPrivilege>(TheWorkflowState.ToDoPersonAdditionalPrivileges, Repository.GetWrapperFactory<BCPrivilege>()); } }
        /// <summary>
        /// Gets the type of workflow state.
        /// </summary>
        public WorkflowStateKind Type { get { return (WorkflowStateKind)TheWorkflowState.Type; } }
        /// <summary>
        /// Modifies the display name of the workflow transition to be unique within 
        /// the workflow state.
        /// </summary>
        /// <param name="displayName">
        /// [in] Display name to be checked.
        /// </param>
        /// <returns>
        /// [retval] Unique workflow transition display name.
        /// </returns>
        public string UniqueTransitionDisplayName(string displayName) { return TheWorkflowState.UniqueTransitionDisplayName(displayName); }
        /// <summary>
        /// Gets the workflow of the workflow state.
        /// </summary>
        public BCWorkflowDef WorkflowDef { get { return Repository.GetWrapper<BCWorkflowDef>(TheWorkflowState.WorkflowDef); } }
        /// <summary>
        /// Defines the direction of the workflow transition.
        /// </summary>
        /// <returns>
        /// [retval] Collection containing the workflow transitions in the specified 
        /// direction.
        /// </returns>
        public BCReadOnlyCollection<BCWorkflowTransition> WorkflowTransitions()
        { return WorkflowTransitions(WorkflowTransitionDirection.WFTDIR_OUTGOING); }
        /// <summary>
        /// Defines the direction of the workflow transition.
        /// </summary>
        /// <param name="direction">
        /// [in] Direction of the workflow transition.
        /// </param>
        /// <returns>
        /// [out] Collection containing the workflow transitions in the specified 
        /// direction.
        /// </returns>
        public BCReadOnlyCollection<BCWorkflowTransition> WorkflowTransitions(WorkflowTransitionDirection direction)
        { return new BCReadOnlyCollection<BCWorkflowTransition>(TheWorkflowState.get_WorkflowTransitions((int)direction), Repository.GetWrapperFactory<BCWorkflowTransition>()); }

        /// <summary>
        /// Queried on each access through UnderlyingObject, so it skips the disposal check the
        /// typed accessor performs.
        /// </summary>
        public BCReadOnlyCollection<BCPropertyDef> AvailableProperties { get { return new BCReadOnlyCollection<BCPropertyDef>(Utils.QueryInterface<IAMPropertySource>(UnderlyingObject).AvailableProperties, Repository.GetWrapperFactory<BCPropertyDef>()); } }

        /// <summary>
        /// Not cached; each property-assignment member below queries this interface again.
        /// </summary>
        private IICWorkflowPropAssignments theWorkflowPropAssignments { get { return Utils.QueryInterface<IICWorkflowPropAssignments>(UnderlyingObject); } }
        /// <summary>
        /// Gets the corresponding workflow property assignment.
        /// </summary>
        /// <param name="objectID">
        /// [in] Object ID of the workflow property assignment.
        /// </param>
        /// <returns>
        /// [out] Workflow property assignment.
        /// </returns>
        public BCPropertyAssignment GetWorkflowPropertyAssignment(string objectID) { return Repository.GetWrapper<BCPropertyAssignment>(theWorkflowPropAssignments.GetWorkflowPropertyAssignment(objectID)); }
        /// <summary>
        /// Creates a new workflow property assignment.
        /// </summary>
        /// <param name="property">
        /// [in] Property definition is assigned to the current object.
        /// </param>
        /// <param name="value">
        /// [in] Property value that is assigned to the property to be assigned 
        /// to the current object.
        /// </param>
        /// <returns>
        /// [out] Workflow property assignment.
        /// </returns>
        public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value) { return NewWorkflowPropertyAssignment(property, value, null); }
        /// <summary>
        /// Creates a new workflow property assignment.
        /// </summary>
        /// <param name="property">
        /// [in] Property definition is assigned to the current object.
        /// </param>
        /// <param name="value">
        /// [in] Property value that is assigned to the property to be assigned 
        /// to the current object.
        /// </param>
        /// <param name="name">
        /// [in] Object name of the new workflow property assignment.
        /// </param>
        /// <returns>
        /// [out] Workflow property assignment.
        /// </returns>
        public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value , string name)
        {
            // A null property definition is passed through unchanged, so whether it is allowed is
            // up to the server. The value goes by reference because the interop signature takes a
            // variant by reference.
            ICPropertyAssignment assignment = theWorkflowPropAssignments.NewWorkflowPropertyAssignment(property == null ? null : (AMPropertyDef)property.ThePropertyDef , ref value, name);
            // The new assignment is wrapped through the repository, like the other objects
            // returned here.
            return Repository.GetWrapper<BCPropertyAssignment>(assignment); 
        }
        /// <summary>
        /// Gets the all property value assignments associated with this workflow.
        /// </summary>
        /// <returns>
        /// [out] Collection containing all workflow property assignments.
        /// </returns>
        public BCCollection<BCPropertyAssignment> WorkflowPropertyAssignments { get { return new BCCollection<BCPropertyAssignment>(theWorkflowPropAssignments.WorkflowPropertyAssignments, Repository.GetWrapperFactory<BCPropertyAssignment>()); } }
    }
}
