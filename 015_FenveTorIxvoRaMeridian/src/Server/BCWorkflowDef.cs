using System;

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Workflow definition.
    /// </summary>
    public class BCWorkflowDef : BCRepositoryObject
    {
        /// <summary>
        /// Held as handed over by the repository.
        /// </summary>
        private readonly IAMWorkflowDef _theWorkflowDef;
        /// <summary>
        /// Checks disposal before any member reaches the server object.
        /// </summary>
        internal IAMWorkflowDef TheWorkflowDef { get { ThrowIfDisposed(); return _theWorkflowDef; } }
        /// <summary>
        /// Private constructor; wrappers are created through the repository.
        /// </summary>
        private BCWorkflowDef(IAMWorkflowDef objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            // Kept typed so that calls need no cast.
            _theWorkflowDef = objectToWrap;
        }
        /// <summary>
        /// Gets or sets the workflow description for display. 
        /// </summary>
        public string Description { get { return TheWorkflowDef.Description; } set { TheWorkflowDef.Description = value; } }
        /// <summary>
        /// Gets or sets the display name of the workflow. 
        /// </summary>
        public string DisplayName { get { return TheWorkflowDef.DisplayName; } set { TheWorkflowDef.DisplayName = value; } }
        /// <summary>
        /// Gets the environment of the application environment object. 
        /// </summary>
        public BCEnvironment Environment { get { return Repository.Environment; } }
        /// <summary>
        /// Gets the workflow state specified by the object ID.
        /// </summary>
        /// <param name="objectID">
        /// [in] Workflow state in the current workflow definition.
        /// </param>
        /// <returns>
        /// [out] Workflow state in the current workflow definition.
        /// </returns>
        public BCWorkflowState GetWorkflowState(string objectID) { return Repository.GetWrapper<BCWorkflowState>(TheWorkflowDef.GetWorkflowState(objectID)); }
        /// <summary>
        /// Gets the workflow transition specified by the object ID.
        /// </summary>
        /// <param name="objectID">
        /// [in] Workflow transition in the current workflow definition.
        /// </param>
        /// <returns>
        /// [out] Workflow transition in the current workflow definition.
        /// </returns>
        public BCWorkflowTransition GetWorkflowTransition(string objectID) { return Repository.GetWrapper<BCWorkflowTransition>(TheWorkflowDef.GetWorkflowTransition(objectID)); }
        /// <summary>
        /// Gets the object ID of the workflow definition. 
        /// </summary>
        public string ID { get { return TheWorkflowDef.ID; } }
        /// <summary>
        /// Gets or sets the workflow manager option. 
        /// </summary>
        public WorkflowManagerOption ManagerOption { get { return (WorkflowManagerOption)TheWorkflowDef.ManagerOption; } set { TheWorkflowDef.ManagerOption = (int)value; } }
        /// <summary>
        /// Gets or sets the (unique) object name of the workflow. 
        /// </summary>
        public string Name { get { return TheWorkflowDef.Name; } set { TheWorkflowDef.ChangeName = value; } }
        /// <summary>
        /// Creates a new workflow state and adds it to the workflow definition.
        /// </summary>
        /// <returns>
        /// [out] New workflow state.
        /// </returns>
        public BCWorkflowState NewWorkflowState() { return NewWorkflowState(null, WorkflowStateKind.WFSTT_INTERMEDIATE_STATE); }
        /// <summary>
        /// Creates a new workflow state and adds it to the workflow definition.
        /// </summary>
        /// <param name="name">
        /// [in] Name of the new workflow state.
        /// </param>
        /// <returns>
        /// [retval] New workflow state.
        /// </returns>
        public BCWorkflowState NewWorkflowState(string name) { return NewWorkflowState(name, WorkflowStateKind.WFSTT_INTERMEDIATE_STATE); }
        /// <summary>
        /// Creates a new workflow state and adds it to the workflow definition.
        /// </summary>
        /// <param name="name">
        /// [in] Name of the new workflow state.
        /// </param>
        /// <param name="type">
        /// [in] Type of the new workflow state.
        /// </param>
        /// <returns>
        /// [retval] New workflow state.
        /// </returns>
        public BCWorkflowState NewWorkflowState(string name, WorkflowStateKind type) { return Repository.GetWrapper<BCWorkflowState>(TheWorkflowDef.NewWorkflowState(name, (int)type)); }
        /// <summary>
        /// Creates a new workflow transition and adds it to the workflow definition.
        /// </summary>
        /// <param name="name">
        /// [in] Name of the new workflow transition.
        /// </param>
        /// <param name="sourceState">
        /// [in] Source state of the new transition in the  
        /// current workflow definition.
        /// </param>
        /// <param name="targetState">
        /// [in] Target state of the new transition in the 
        /// current workflow definition.
        /// </param>
        /// <returns>
        /// [out] New workflow transition in the current workflow definition.
        /// </returns>
        public BCWorkflowTransition NewWorkflowTransition(string name , BCWorkflowState sourceState , BCWorkflowState targetState) 
        {
            // Both states are required; the name may be null.
            if (sourceState == null) throw new ArgumentNullException("sourceState");
            // The states are checked before either is unwrapped, so a null argument never reaches
            // the COM call.
            if (targetState == null) throw new ArgumentNullException("targetState");
            // Reading TheWorkflowState throws if either state wrapper is disposed; the raw objects
            // are cast to the coclass type for interop.
            return Repository.GetWrapper<BCWorkflowTransition>(TheWorkflowDef.NewWorkflowTransition(name, (AMWorkflowState)sourceState.TheWorkflowState, (AMWorkflowState)targetState.TheWorkflowState)); 
        }
        /// <summary>
        /// Gets a collection containing all workflow states defined in this workflow definition.
        /// </summary>
        public BCCollection<BCWorkflowState> WorkflowStates { get { return new BCCollection<BCWorkflowState>(TheWorkflowDef.WorkflowStates, Repository.GetWrapperFactory<BCWorkflowState>()); } }
        /// <summary>
        /// Gets a collection containing all workflow transitions defined in this workflow definition.
        /// </summary>
        public BCCollection<BCWorkflowTransition> WorkflowTransitions { get { return new BCCollection<BCWorkflowTransition>(TheWorkflowDef.WorkflowTransitions, Repository.GetWrapperFactory<BCWorkflowTransition>()); } }
    }
}
