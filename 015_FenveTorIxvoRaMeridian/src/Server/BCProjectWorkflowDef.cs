using System;
using System.Security.Permissions;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCProjectWorkflowDef class

	/// <summary>
	/// Represents the workflow of a project definition.
	/// </summary>
	/// <seealso cref="BCProjectDefinition" />
	/// <seealso cref="BCProjectWorkflowState" />
	/// <seealso cref="BCProjectWorkflowTransition" />
	public class BCProjectWorkflowDef : BCRepositoryObject
	{
		#region Construction

		private readonly IICProjectWorkflowDef _theProjectWorkflowDef;

		internal IICProjectWorkflowDef TheProjectWorkflowDef
		{
			// Every access checks disposal before returning the wrapped workflow definition.
			get { ThrowIfDisposed(); return _theProjectWorkflowDef; }
		}

		private BCProjectWorkflowDef(IICProjectWorkflowDef objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			_theProjectWorkflowDef = objectToWrap;
		}

		#endregion

		#region Workflow States
		
		/// <summary>
		/// Fetches the workflow state of a project definition's workflow definition, specified by its ID.
		/// </summary>
		/// <param name="objectID">The workflow state ID.</param>
		/// <returns>The <c>BCProjectWorkflowState</c> instance.</returns>
		public BCProjectWorkflowState GetWorkflowState(string objectID)
		{
			return Repository.GetWrapper<BCProjectWorkflowState>(TheProjectWorkflowDef.GetWorkflowState(objectID));
		}

		/// <summary>
		/// Fetches the workflow transition of a project definition's workflow definition, specified by its ID.
		/// </summary>
		/// <param name="objectID">The workflow transition ID.</param>
		/// <returns>The <c>BCProjectWorkflowTransition</c> instance.</returns>
		public BCProjectWorkflowTransition GetWorkflowTransition(string objectID)
		{
			return Repository.GetWrapper<BCProjectWorkflowTransition>(
				TheProjectWorkflowDef.GetWorkflowTransition(objectID));
		}

		/// <summary>
		/// Gets or sets a value indicating how manager roles are assigned when a project is created.
		/// </summary>
		public WorkflowManagerOption ManagerOption {
			get { return (WorkflowManagerOption)TheProjectWorkflowDef.ManagerOption; }
			set { TheProjectWorkflowDef.ManagerOption = (int)value; }
		}
		
		/// <summary>
		/// Instantiates a new intermediate workflow state.
		/// </summary>
		/// <returns>A new workflow state.</returns>
		public BCProjectWorkflowState NewWorkflowState()
		{
			// With no kind given, an intermediate state is created.
			return NewWorkflowState(null, WorkflowStateKind.WFSTT_INTERMEDIATE_STATE);
		}

		/// <summary>
		/// Instantiates a new intermediate workflow state with the specified name.
		/// </summary>
		/// <param name="name">The name for the object.</param>
		/// <returns>A new workflow state.</returns>
		public BCProjectWorkflowState NewWorkflowState(string name)
		{
			// An intermediate state is created when only a name is given.
			return NewWorkflowState(name, WorkflowStateKind.WFSTT_INTERMEDIATE_STATE);
		}

		/// <summary>
		/// Instantiates a new workflow state with the specified name and type.
		/// </summary>
		/// <param name="name">The name for the object.</param>
		/// <param name="type">The type of <c>BCProjectWorkflowState</c> to create.</param>
		/// <returns>A new workflow state.</returns>
		public BCProjectWorkflowState NewWorkflowState(string name, WorkflowStateKind type)
		{
			return Repository.GetWrapper<BCProjectWorkflowState>(
				TheProjectWorkflowDef.NewWorkflowState(name, (int)type));
		}

		#endregion

		#region Workflow Transitions

		/// <summary>
		/// Instantiates a new workflow transition.
		/// </summary>
		/// <param name="name">The name for the object.</param>
		/// <param name="sourceState">The source state for the new object.</param>
		/// <param name="targetState">The target state for the new object.</param>
		/// <returns>A new workflow transition.</returns>
		public BCProjectWorkflowTransition NewWorkflowTransition(string name, 
			BCProjectWorkflowState sourceState, BCProjectWorkflowState targetState)
		{
			// Both states are dereferenced to reach their COM objects, so null is rejected with
			// the parameter's name instead of a NullReferenceException.
			if (sourceState == null)
			{
				throw new ArgumentNullException("sourceState");
			}
			if (targetState == null)
			{
				throw new ArgumentNullException("targetState");
			}
			// The COM method expects the concrete ICProjectWorkflowState, so each state's
			// interface is cast to it.
			return Repository.GetWrapper<BCProjectWorkflowTransition>(
				TheProjectWorkflowDef.NewWorkflowTransition(name, (ICProjectWorkflowState) sourceState.TheProjectWorkflowState, 
				(ICProjectWorkflowState) targetState.TheProjectWorkflowState));
		}

		#endregion
		
		#region Properties

		/// <summary>
		/// Gets a value representing the project definition this object is tied to.
		/// </summary>
		public BCProjectDefinition ProjectDefinition {
			get { return Repository.GetWrapper<BCProjectDefinition>(TheProjectWorkflowDef.ProjectDefinition); }
		}

		/// <summary>
		/// Fetches a collection of this <c>BCProjectWorkflowDef</c> instance's workflow states.
		/// </summary>
		public BCCollection<BCProjectWorkflowState> WorkflowStates {
			get
			{
				// Each access builds a new collection wrapper, so callers should hold the result
				// while iterating.
				return new BCCollection<BCProjectWorkflowState>(TheProjectWorkflowDef.WorkflowStates,
					Repository.GetWrapperFactory<BCProjectWorkflowState>());
			}
		}

		/// <summary>
		/// Fetches a collection of this <c>BCProjectWorkflowDef</c> instance's workflow transitions.
		/// </summary>
		public BCCollection<BCProjectWorkflowTransition> WorkflowTransitions {
			get
			{
				return new BCCollection<BCProjectWorkflowTransition>(TheProjectWorkflowDef.WorkflowTransitions,
					Repository.GetWrapperFactory<BCProjectWorkflowTransition>());
			}
		}
		#endregion
	}
	#endregion
}
