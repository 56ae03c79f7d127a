using System;
using System.Drawing;
using System.Security.Permissions;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCProjectWorkflowState class

	/// <summary>
	/// Represents a workflow state which is assigned to a project when the project is instantiated and has a 
	///  workflow assigned to it.
	/// </summary>
	/// <seealso cref="BCProjectWorkflowTransition" />
	public class BCProjectWorkflowState : BCRepositoryObject
	{
		#region Construction

		private readonly IICProjectWorkflowState _theProjectWorkflowState;

		internal IICProjectWorkflowState TheProjectWorkflowState
		{
			// Every access checks disposal before returning the wrapped state.
			get { ThrowIfDisposed(); return _theProjectWorkflowState; }
		}

		/// <summary>
		/// The property assignment interface is queried from the same COM object on each use.
		/// </summary>
		private IICWorkflowPropAssignments theWorkflowPropAssignments
		{
			get { return Utils.QueryInterface<IICWorkflowPropAssignments>(UnderlyingObject); }
		}

		private BCProjectWorkflowState(IICProjectWorkflowState objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			_theProjectWorkflowState = objectToWrap;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value that indicates whether more than one manager can be designated for this state.
		/// </summary>
		public bool AllowSelectMultipleManagers {
			get { return TheProjectWorkflowState.AllowSelectMultipleManagers; }
			set { TheProjectWorkflowState.AllowSelectMultipleManagers = value; }
		}

		/// <summary>
		/// Gets or sets the color for this workflow state, as determined by the workflow.
		/// </summary>
		public Color Color {
			// COM stores the color as an OLE color value, so it is converted in both directions.
			// Conversion by OLE value can lose the alpha channel and a named colour's identity.
			get { return ColorTranslator.FromOle(TheProjectWorkflowState.Color); }
			set { TheProjectWorkflowState.Color = ColorTranslator.ToOle(value); }
		}
		
		/// <summary>
		/// Gets or sets the project workflow transition that the ToDo Action field is based on, if any.
		/// </summary>
		public BCProjectWorkflowTransition ConsensusWorkflowTransition {
			get {
				ICProjectWorkflowTransition iCProjectWorkflowTransition = 
					TheProjectWorkflowState.ConsensusWorkflowTransition;
				
				// A state may have no consensus transition, so null maps to null.
				return iCProjectWorkflowTransition == null ? null :
					Repository.GetWrapper<BCProjectWorkflowTransition>(iCProjectWorkflowTransition);
			}
			set {
				// Assigning null clears the consensus transition. Any other value is cast to the
				// concrete COM transition type that the setter expects.
				TheProjectWorkflowState.ConsensusWorkflowTransition = value == null ? null :
					(ICProjectWorkflowTransition) value.TheProjectWorkflowTransition;
			}
		}
		
		/// <summary>
		/// Gets or sets the description for this workflow state.
		/// </summary>
		public string Description {
			get { return TheProjectWorkflowState.Description; }
			set { TheProjectWorkflowState.Description = value; }
		}
		
		/// <summary>
		/// Gets or sets the display name for this workflow state.
		/// </summary>
		public string DisplayName {
			get { return TheProjectWorkflowState.DisplayName; }
			set { TheProjectWorkflowState.DisplayName = value; }
		}

		/// <summary>
		/// Gets a value that uniquely identifies this workflow state.
		/// </summary>
		public string ID {
			get { return TheProjectWorkflowState.ID; }
		}

		/// <summary>
		/// Gets or sets a value that indicates who can manage a project in this state, as well as who receives 
		/// ToDo tasks regarding this project.
		/// </summary>
		public WorkflowManagerToDoFlags ManagerAndToDoPerson {
			get { return (WorkflowManagerToDoFlags)TheProjectWorkflowState.ManagerAndToDoPerson; }
			set { TheProjectWorkflowState.ManagerAndToDoPerson = (int)value; }
		}
		
		/// <summary>
		/// Gets or sets the workflow state name.
		/// </summary>
		public string Name {
			get { return TheProjectWorkflowState.Name; }
			// Renaming writes ChangeName, while the getter reads Name.
			set { TheProjectWorkflowState.ChangeName = value; }
		}

		/// <summary>
		/// Gets or sets a string that appears in the projects and folders GUI to describe a project's status in 
		/// this state.
		/// </summary>
		public string ProjectStatusText {
			get { return TheProjectWorkflowState.ProjectStatusText; }
			set { TheProjectWorkflowState.ProjectStatusText = value; }
		}
		
		/// <summary>
		/// Gets or sets the text that appears in the To Do Action field when a task is assigned in this state.
		/// </summary>
		public string ProjectToDoAction {
			get { return TheProjectWorkflowState.ProjectToDoAction; }
			set { TheProjectWorkflowState.ProjectToDoAction = value; }
		}
		
		/// <summary>
		/// Gets a value that indicates the type of this workflow state.
		/// </summary>
		public WorkflowStateKind Type { get { return (WorkflowStateKind)TheProjectWorkflowState.Type; } }

		/// <summary>
		/// Generates a unique display name for a transition using the specified name hint if it is valid (not in use).
		/// </summary>
		/// <param name="displayName">A string for which the method checks to verify that it is a valid field display 
		///  name.</param>
		/// <returns>The display name provided if valid, otherwise a new valid display name.</returns>
		public String UniqueTransitionDisplayName(String displayName)
		{
			// The COM object returns the hint unchanged if it is free. Otherwise it returns a
			// different unused name, so callers must use the returned string.
			return TheProjectWorkflowState.UniqueTransitionDisplayName(displayName);
		}

		/// <summary>
		/// Gets a value representing the workflow definition for this state.
		/// </summary>
		public BCProjectWorkflowDef WorkflowDef {
			get { return Repository.GetWrapper<BCProjectWorkflowDef>(TheProjectWorkflowState.WorkflowDef); }
		}
		#endregion

		#region Transitions

		/// <summary>
		/// Fetches all of this state's outgoing transitions.
		/// </summary>
		/// <returns>A collection of workflow transitions.</returns>
		public BCReadOnlyCollection<BCProjectWorkflowTransition> WorkflowTransitions()
		{
			// With no direction given, only outgoing transitions are returned.
			return WorkflowTransitions(WorkflowTransitionDirection.WFTDIR_OUTGOING);
		}

		/// <summary>
		/// Fetches this state's transitions using the given direction.
		/// </summary>
		/// <param name="direction">The direction of transition to fetch.</param>
		/// <returns>A collection of workflow transitions.</returns>
		public BCReadOnlyCollection<BCProjectWorkflowTransition> WorkflowTransitions(
			WorkflowTransitionDirection direction)
		{
			// The indexed COM property is reached through get_WorkflowTransitions because C#
			// cannot call parameterized COM properties directly.
			return new BCReadOnlyCollection<BCProjectWorkflowTransition>(
				TheProjectWorkflowState.get_WorkflowTransitions((int)direction),
				Repository.GetWrapperFactory<BCProjectWorkflowTransition>());
		}
		#endregion

		#region Property Assignment

		/// <summary>
		/// Instantiates a <see cref="BCReadOnlyCollection{BCPropertyDef}" /> of the available properties that 
		///  this component can filter.
		/// </summary>
		public BCReadOnlyCollection<BCPropertyDef> AvailableProperties
		{
			get
			{
				return new BCReadOnlyCollection<BCPropertyDef>(
					Utils.QueryInterface<IAMPropertySource>(UnderlyingObject).AvailableProperties,
					Repository.GetWrapperFactory<BCPropertyDef>());
			}
		}

		/// <summary>
		/// Fetches the workflow property assignment with the specified ID.
		/// </summary>
		/// <param name="objectID">The ID of the workflow property assignment to fetch.</param>
		/// <returns>The workflow property assignment requested, or <b>null</b> if no workflow property assignment was 
		///  found to match the specified ID.</returns>
		public BCPropertyAssignment GetWorkflowPropertyAssignment(string objectID)
		{
			return Repository.GetWrapper<BCPropertyAssignment>(
				theWorkflowPropAssignments.GetWorkflowPropertyAssignment(objectID));
		}

		/// <summary>
		/// Instantiates a new workflow property assignment and adds it to this <c>BCProjectWorkflowState</c>
		/// instance's collection of property assignments.
		/// </summary>
		/// <param name="property">The property to assign.</param>
		/// <param name="value">The value to assign to the given property.</param>
		/// <returns>A new workflow property assignment.</returns>
		public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value)
		{
			return NewWorkflowPropertyAssignment(property, value, null);
		}
		
		/// <summary>
		/// Instantiates a new workflow property assignment with the specified name and adds it to this 
		/// <c>BCProjectWorkflowState</c> instance's collection of property assignments.
		/// </summary>
		/// <param name="property">The property to assign.</param>
		/// <param name="value">The value to assign to the given property.</param>
		/// <param name="name">The name to give to the new object.</param>
		/// <returns>A new workflow property assignment.</returns>
		public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value, String name)
		{
			// The value is passed by ref to COM, but only this method's copy is passed, so the
			// caller's argument is unaffected. A null property is passed as a null COM definition.
			ICPropertyAssignment iCWorkflowPropAssignment = 
				theWorkflowPropAssignments.NewWorkflowPropertyAssignment(
					property == null ? null : (AMPropertyDef) property.ThePropertyDef, ref value, name);
			
			// build COM wrapper
			return Repository.GetWrapper<BCPropertyAssignment>(iCWorkflowPropAssignment);
		}

		/// <summary>
		/// Fetches this <c>BCProjectWorkflowState</c> object's workflow property assignments.
		/// </summary>
		public BCCollection<BCPropertyAssignment> WorkflowPropertyAssignments
		{
			get
			{
				// Each access builds a new collection wrapper over the COM assignment list.
				return new BCCollection<BCPropertyAssignment>(theWorkflowPropAssignments.WorkflowPropertyAssignments,
					Repository.GetWrapperFactory<BCPropertyAssignment>());
			}
		}
		#endregion
	}
	#endregion
}
