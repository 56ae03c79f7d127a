using System;
using System.Security.Permissions;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
	#region BCWorkflowTransition class

	/// <summary>
	/// Represents a transition in a workflow.
	/// </summary>
	/// <seealso cref="BCWorkflowState" />
	/// <seealso cref="BCWorkflowDef" />
	/// <seealso cref="BCWorkflowCondition" />
	/// <seealso cref="BCWorkflowInterlockCondition" />
	/// <seealso cref="BCPropertyAssignment" />
	public class BCWorkflowTransition : BCRepositoryObject
	{
		#region Construction

		private readonly IAMWorkflowTransition _theWorkflowTransition;

		internal IAMWorkflowTransition TheWorkflowTransition
		{
			// Every access checks disposal first, so a disposed wrapper throws here instead of
			// reaching the released COM object.
			get { ThrowIfDisposed(); return _theWorkflowTransition; }
		}

		/// <summary>
		/// The interface is queried again on each access and not cached. It reads UnderlyingObject
		/// directly, so it skips the disposal check that TheWorkflowTransition makes.
		/// </summary>
		private IAMWorkflowFilter theWorkflowFilter
		{
			get { return Utils.QueryInterface<IAMWorkflowFilter>(UnderlyingObject); }
		}

		/// <summary>
		/// Like theWorkflowFilter, this is queried on each use from the same underlying COM object.
		/// </summary>
		private IICWorkflowPropAssignments theWorkflowPropAssignments
		{
			get { return Utils.QueryInterface<IICWorkflowPropAssignments>(UnderlyingObject); }
		}

		/// <summary>
		/// Like theWorkflowFilter, this is queried on each use from the same underlying COM object.
		/// </summary>
		private IICWorkflowInterlockFilter theWorkflowInterlockFilter
		{
			get { return Utils.QueryInterface<IICWorkflowInterlockFilter>(UnderlyingObject); }
		}

		/// <summary>
		/// The constructor is private, so instances come only from the repository's wrapper
		/// factory, which keeps one way of building wrappers.
		/// </summary>
		private BCWorkflowTransition(IAMWorkflowTransition objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			_theWorkflowTransition = objectToWrap;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value that indicates whether a new revision is created after the 
		///  workflow is executed.
		/// </summary>
		public bool CreateNewRevisionWhenExecuted {
			get { return TheWorkflowTransition.CreateNewRevisionWhenExecuted; }
			set { TheWorkflowTransition.CreateNewRevisionWhenExecuted = value; }
		}
		
		/// <summary>
		/// Gets or sets the description for this workflow transition.
		/// </summary>
		public string Description {
			get { return TheWorkflowTransition.Description; }
			set { TheWorkflowTransition.Description = value; }
		}
		
		/// <summary>
		/// Gets or sets the display name for this workflow transition.
		/// </summary>
		public string DisplayName {
			get { return TheWorkflowTransition.DisplayName; }
			set { TheWorkflowTransition.DisplayName = value; }
		}
		
		/// <summary>
		/// Gets or sets the user-defined equivalence tag for this workflow transition.
		/// </summary>
		public string EquivalenceTag {
			get { return TheWorkflowTransition.EquivalenceTag; }
			set { TheWorkflowTransition.EquivalenceTag = value; }
		}

		/// <summary>
		/// Gets or sets the equivalence type for this workflow transition.
		/// </summary>
		public WorkflowTransitionEquivalenceKind EquivalenceType {
			get { return (WorkflowTransitionEquivalenceKind)TheWorkflowTransition.EquivalenceType; }
			set { TheWorkflowTransition.EquivalenceType = (int)value; }
		}
		
		/// <summary>
		/// Gets or sets a value that indicates whether a transition's filter conditions are evaluated.
		/// </summary>
		public bool EvaluateFilterConditions {
			get { return TheWorkflowTransition.EvaluateFilterConditions; }
			set { TheWorkflowTransition.EvaluateFilterConditions = value; }
		}
		
		/// <summary>
		/// Gets a value that uniquely identifies this workflow transition.
		/// </summary>
		public string ID {
			get { return TheWorkflowTransition.ID; }
		}

		/// <summary>
		/// Gets or sets the index number of the icon to be displayed when you call the 
		/// <see cref="BCEnvironment.CreateDialog()" /> or <see cref="BCEnvironment.CreateBuilder" /> method 
		/// to configure this workflow.
		/// </summary>
		public int IconIndex {
			get { return TheWorkflowTransition.IconIndex; }
			set { TheWorkflowTransition.IconIndex = value; }
		}
		
		/// <summary>
		/// Gets or sets the name of the workflow transition.
		/// </summary>
		/// <remarks>
		/// <para>Note that transition names must be unique.</para>
		/// </remarks>
		public string Name {
			get { return TheWorkflowTransition.Name; }
			// Renaming goes through ChangeName rather than a Name setter, so the getter and setter
			// use different COM members.
			set { TheWorkflowTransition.ChangeName = value; }
		}

		/// <summary>
		/// Gets or sets what version is numbered when a new revision is created.
		/// </summary>
		public WorkflowVersioningKind NewRevisionNumbering {
			get { return (WorkflowVersioningKind)TheWorkflowTransition.NewRevisionNumbering; }
			set { TheWorkflowTransition.NewRevisionNumbering = (int)value; }
		}

		/// <summary>
		/// Gets or sets a value that indicates whether all document revisions are deleted upon exiting the workflow,
		/// except the current revision.
		/// </summary>
		public bool RetainRevisionsAfterWorkflowEnds {
			get { return TheWorkflowTransition.RetainRevisionsAfterWorkflowEnds; }
			set { TheWorkflowTransition.RetainRevisionsAfterWorkflowEnds = value; }
		}
		
		/// <summary>
		/// Gets a value that represents the source state of this workflow transition.
		/// </summary>
		public BCWorkflowState SourceState {
			get {
				IAMWorkflowState iAMWorkflowState = TheWorkflowTransition.SourceState;
				// A transition can lack a source state, so a null COM state returns null instead
				// of being passed to GetWrapper.
				return iAMWorkflowState == null ? null : Repository.GetWrapper<BCWorkflowState>(
					iAMWorkflowState);
			}
		}
		
		/// <summary>
		/// Gets a value that represents the target state of this workflow transition.
		/// </summary>
		public BCWorkflowState TargetState {
			get {
				IAMWorkflowState iAMWorkflowState = TheWorkflowTransition.TargetState;
				// A null target state maps to null in the same way as SourceState.
				return iAMWorkflowState == null ? null : Repository.GetWrapper<BCWorkflowState>(
					iAMWorkflowState);
			}
		}

		/// <summary>
		/// Gets a value that represents the workflow definition for this workflow transition.
		/// </summary>
		public BCWorkflowDef WorkflowDef
		{
			// Unlike the state properties, this passes the COM value to GetWrapper without a null
			// check.
			get { return Repository.GetWrapper<BCWorkflowDef>(TheWorkflowTransition.WorkflowDef); }
		}

		/// <summary>
		/// Instantiates a read-only collection of the available properties that this component 
		///  can filter on.
		/// </summary>
		public BCReadOnlyCollection<BCPropertyDef> AvailableProperties
		{
			get
			{
				// The property source is queried on each access, and each call builds a new
				// read-only collection over the COM list.
				return new BCReadOnlyCollection<BCPropertyDef>(
					Utils.QueryInterface<IAMPropertySource>(UnderlyingObject).AvailableProperties,
					Repository.GetWrapperFactory<BCPropertyDef>());
			}
		}
		#endregion

		#region Condition Filter

		/// <summary>
		/// Fetches the workflow condition with the specified ID.
		/// </summary>
		/// <param name="objectID">The ID of the workflow condition to fetch.</param>
		/// <returns>The workflow condition requested, or <b>null</b> if no workflow condition was found to 
		///  match the specified ID.</returns>
		public BCWorkflowCondition GetWorkflowCondition(string objectID)
		{
			return Repository.GetWrapper<BCWorkflowCondition>(theWorkflowFilter.GetWorkflowCondition(objectID));
		}

		/// <summary>
		/// Gets or sets a value that indicates whether document attributes must match one of the State's available 
		/// Transitions with filtering enabled to execute that transition.
		/// </summary>
		public bool LogicalOR {
			get { return theWorkflowFilter.LogicalOR; }
			set { theWorkflowFilter.LogicalOR = value; }
		}
		
		/// <summary>
		/// Instantiates a new workflow condition and adds it to this <c>BCWorkflowTransition</c> instance's
		/// collection of conditions.
		/// </summary>
		/// <returns>A new workflow condition.</returns>
		public BCWorkflowCondition NewWorkflowCondition()
		{
			// A null name is passed on, leaving the naming of the new condition to the COM object.
			return NewWorkflowCondition(null);
		}
		
		/// <summary>
		/// Instantiates a new workflow condition with the specified name and adds it to this 
		/// <c>BCWorkflowTransition</c> instance's collection of conditions.
		/// </summary>
		/// <param name="name">The name to give to the new object.</param>
		/// <returns>A new workflow condition.</returns>
		public BCWorkflowCondition NewWorkflowCondition(string name)
		{
			// The new COM condition is wrapped through the repository, so the returned object is
			// the repository's wrapper for it.
			return Repository.GetWrapper<BCWorkflowCondition>(theWorkflowFilter.NewWorkflowCondition(name));
		}

		/// <summary>
		/// Fetches this <c>BCWorkflowTransition</c> instance's workflow conditions.
		/// </summary>
		public BCCollection<BCWorkflowCondition> WorkflowConditions
		{
			get
			{
				// Each access builds a new collection wrapper, so callers should hold the result
				// instead of reading the property in a loop.
				return new BCCollection<BCWorkflowCondition>(theWorkflowFilter.WorkflowConditions,
					Repository.GetWrapperFactory<BCWorkflowCondition>());
			}
		}
		#endregion

		#region Property Assignment

		/// <summary>
		/// Fetches the workflow property assignment with the specified ID.
		/// </summary>
		/// <param name="objectID">The ID of the workflow property assignment to fetch.</param>
		/// <returns>The workflow property assignment requested, or null if no workflow property assignment was found to 
		///  match the specified ID.</returns>
		public BCPropertyAssignment GetWorkflowPropertyAssignment(string objectID)
		{
			return Repository.GetWrapper<BCPropertyAssignment>(
				theWorkflowPropAssignments.GetWorkflowPropertyAssignment(objectID));
		}

		/// <summary>
		/// Instantiates a new workflow property assignment and adds it to this 
		/// <c>BCWorkflowTransition</c> instance's collection of property assignments.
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
		/// <c>BCWorkflowTransition</c> instance's collection of property assignments.
		/// </summary>
		/// <param name="property">The property to assign.</param>
		/// <param name="value">The value to assign to the given property.</param>
		/// <param name="name">The name to give to the new object.</param>
		/// <returns>A new workflow property assignment.</returns>
		public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value, String name)
		{
			// The COM method takes the value by ref. Only the local copy of the parameter is
			// passed, so the caller's variable is never changed. A null property is passed as a
			// null COM definition.
			ICPropertyAssignment iCWorkflowPropAssignment = theWorkflowPropAssignments.NewWorkflowPropertyAssignment(
				property == null ? null : (AMPropertyDef) property.ThePropertyDef, ref value, name);
			
			// build COM wrapper
			return Repository.GetWrapper<BCPropertyAssignment>(iCWorkflowPropAssignment);
		}

		/// <summary>
		/// Fetches this <c>BCWorkflowTransition</c> instance's workflow property assignments.
		/// </summary>
		public BCCollection<BCPropertyAssignment> WorkflowPropertyAssignments
		{
			get
			{
				return new BCCollection<BCPropertyAssignment>(theWorkflowPropAssignments.WorkflowPropertyAssignments,
					Repository.GetWrapperFactory<BCPropertyAssignment>());
			}
		}
		#endregion

		#region Interlock Condition

		/// <summary>
		/// Fetches the workflow interlock condition with the specified ID.
		/// </summary>
		/// <param name="objectID">The ID of the workflow interlock condition to fetch.</param>
		/// <returns>The workflow interlock condition requested, or null if no workflow interlock condition was found 
		///  to match the specified ID.</returns>
		public BCWorkflowInterlockCondition GetWorkflowInterlockCondition(string objectID)
		{
			// The COM call takes the ID as a by-ref object, so the string is boxed into a local
			// first.
			object id = objectID;
			return Repository.GetWrapper<BCWorkflowInterlockCondition>(
				theWorkflowInterlockFilter.GetWorkflowInterlockCondition(ref id));
		}

		/// <summary>
		/// Instantiates a new workflow interlock condition and adds it to this 
		/// <c>BCWorkflowTransition</c> instance's collection of interlock conditions.
		/// </summary>
		/// <param name="name">The name to give the new object.</param>
		/// <returns>A new workflow interlock condition.</returns>
		public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name)
		{
			// The defaults shared by the shorter overloads are the parent project location, a
			// default result of false and an index of -1.
			return NewWorkflowInterlockCondition(name,
				WorkflowInterlockLocation.WFILOCK_LOCATION_PARENT_PROJECT, false, -1);
		}
		
		/// <summary>
		/// Instantiates a new workflow interlock condition with the specified name and property assignment location, 
		/// and adds it to this <c>BCWorkflowTransition</c> instance's collection of interlock conditions.
		/// </summary>
		/// <param name="name">The name to give the new object.</param>
		/// <param name="location">The interlock location to give the new object.</param>
		/// <returns>A new workflow interlock condition.</returns>
		public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name,
			WorkflowInterlockLocation location)
		{
			// Uses the same defaults as the name-only overload, except for the location given
			// here.
			return NewWorkflowInterlockCondition(name, location, false, -1);
		}

		/// <summary>
		/// Instantiates a new workflow interlock condition with the specified name, property assignment location,
		/// and result, and adds it to this <c>BCWorkflowTransition</c> instance's collection of interlock conditions.
		/// </summary>
		/// <param name="name">The name to give the new object.</param>
		/// <param name="location">The interlock location to give the new object.</param>
		/// <param name="defaultResult">The result to give the new object.</param>
		/// <returns>A new workflow interlock condition.</returns>
		public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name,
			WorkflowInterlockLocation location, bool defaultResult)
		{
			// An index of -1 is passed on unchanged, and the COM call decides what it means.
			return NewWorkflowInterlockCondition(name, location, defaultResult, -1);
		}

		/// <summary>
		/// Instantiates a new workflow interlock condition with the specified name, property assignment location,
		/// result, and index, and adds it to this <c>BCWorkflowTransition</c> instance's collection of interlock 
		/// conditions.
		/// </summary>
		/// <param name="name">The name to give the new object.</param>
		/// <param name="location">The interlock location to give the new object.</param>
		/// <param name="defaultResult">The result to give the new object.</param>
		/// <param name="index">The index of this object within the collection.</param>
		/// <returns>A new workflow interlock condition.</returns>
		public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name,
			WorkflowInterlockLocation location, bool defaultResult, Int32 index)
		{	

			// All interlock overloads end up here, so any change to the defaults must be made in
			// the shorter overloads.
			ICWorkflowInterlockCondition iCWorkflowInterlockCondition = 
				theWorkflowInterlockFilter.NewWorkflowInterlockCondition(name, (int)location, defaultResult, index);
			return Repository.GetWrapper<BCWorkflowInterlockCondition>(iCWorkflowInterlockCondition);
		}

		/// <summary>
		/// Fetches this <c>BCWorkflowTransition</c> instance's workflow interlock conditions.
		/// </summary>
		public BCCollection<BCWorkflowInterlockCondition> WorkflowInterlockConditions
		{
			get
			{
				return new BCCollection<BCWorkflowInterlockCondition>(
					theWorkflowInterlockFilter.WorkflowInterlockConditions,
					Repository.GetWrapperFactory<BCWorkflowInterlockCondition>());
			}
		}
		#endregion
	}
	#endregion
}
