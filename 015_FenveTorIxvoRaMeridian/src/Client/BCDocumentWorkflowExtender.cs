namespace FenveTor.IxvoRa.Meridian.Client
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;
	using AMEdmUI = FenveTor.IxvoRa.Interop.AMEdmUI;
	using AMUI = FenveTor.IxvoRa.Interop.AMUI;
	using AMX = FenveTor.IxvoRa.Interop.AMPersistEnv;
	using FenveTor.IxvoRa.Meridian.Server;

	/// <summary>
	/// Wrapper for the <c>AMEdmUI</c> component's document extender and workflow extender.
	/// </summary>
	public class BCDocumentWorkflowExtender : DisposableObject
	{
		/// <summary>
		/// Holds the traced version extender; it is set to null once disposal has run, so it must
		/// only be reached through TheVersionExtender, which throws after dispose.
		/// </summary>
		private AMEdmUI.IAMVersionExtender3 _theVersionExtender;
		private AMEdmUI.IAMSDWFExtender _theSDWFExtender;
		private AMEdmUI.IAMCWFExtender _theCWFExtender;
		private readonly BCDocument _document;

		private AMEdmUI.IAMVersionExtender3 TheVersionExtender
		{
			get
			{
				ThrowIfDisposed();

				return this._theVersionExtender;
			}
		}

		private AMEdmUI.IAMSDWFExtender TheSDWFExtender
		{
			get
			{
				ThrowIfDisposed();

				return this._theSDWFExtender;
			}
		}

		private AMEdmUI.IAMCWFExtender TheCWFExtender
		{
			get
			{
				ThrowIfDisposed();

				return this._theCWFExtender;
			}
		}

		private AMEdmUI.IAMExtenderOptions TheExtenderOptions
		{
			get
			{
				// This is queried from the version extender on every access, so the options always
				// belong to that same COM object and the getter throws once this instance is
				// disposed.
				return Utils.QueryInterface<AMEdmUI.IAMExtenderOptions>(this.TheVersionExtender);
			}
		}

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="document">The document to wrap.</param>
		public BCDocumentWorkflowExtender(BCDocument document)
			: this(document, null, null)
		{
		}

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="document">The document to wrap.</param>
		/// <param name="services">The service provider object. This can be specified to make dialog boxes that can be
		/// invoked from the extender methods treat this provider object as their parent.</param>
		public BCDocumentWorkflowExtender(BCDocument document, BCServiceProvider services)
			: this(document, services, null)
		{
		}

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="document">The document to wrap.</param>
		/// <param name="services">The service provider object. This can be specified to make dialog boxes that can be
		/// invoked from the extender methods treat this provider object as their parent.</param>
		/// <param name="owner">The owner window. This can be specified to make dialog boxes that can be invoked from
		/// the extender methods treat this provider object as their parent.</param>
		public BCDocumentWorkflowExtender(BCDocument document, BCServiceProvider services, IWin32Window owner)
			: this(CreateTracedComInstance(document), document, services, owner)
		{
		}

		/// <summary>
		/// The version extender is created before this constructor runs, so the base class receives
		/// it as the wrapped object; the workflow extenders are created here and released in
		/// OnDispose.
		/// </summary>
		private BCDocumentWorkflowExtender(AMEdmUI.IAMVersionExtender objectToWrap, BCDocument document, BCServiceProvider services, IWin32Window owner)
			: base(objectToWrap)
		{
			// The document has to be stored first, because every Init call below reads its
			// versionable or document object.
			this._document = document;

			// Create the wrapped workflow version extender instance.
			this._theVersionExtender = Utils.QueryInterface<AMEdmUI.IAMVersionExtender3>(objectToWrap);

			// Initialize the version extender.
			this._theVersionExtender.Init((AMEdm.IAMVersionable)this._document.Versionable.TheVersionable, Utils.GetOwnerHandle(owner), services != null ? services.TheServiceProvider : null);

			// Create the wrapped workflow extender instance.
			this._theSDWFExtender = (AMEdmUI.IAMSDWFExtender)ComInterceptor.GetWrapper(
					new AMEdmUI.AMSDWFExtenderClass(),
					typeof(AMEdmUI.IAMSDWFExtender),
					document.Repository.ObjectTracer,
					true);

			// Initialize the workflow extender.
			this._theSDWFExtender.Init(Utils.QueryInterface<AMEdm.IAMDocumentWorkFlow>(this._document.TheDocument), Utils.GetOwnerHandle(owner), services != null ? services.TheServiceProvider : null);

			// The configurable workflow extender is traced through the same repository tracer as
			// the other two extenders.
			this._theCWFExtender = (AMEdmUI.IAMCWFExtender)ComInterceptor.GetWrapper(
					new AMEdmUI.AMCWFExtenderClass(),
					typeof(AMEdmUI.IAMCWFExtender),
					document.Repository.ObjectTracer,
					true);

			// Initialize the configurable workflow extender.
			this._theCWFExtender.Init(Utils.QueryInterface<AMEdm.IAMDocumentConfigurableWorkflow>(this._document.TheDocument), Utils.GetOwnerHandle(owner), services != null ? services.TheServiceProvider : null);
		}

		private static AMEdmUI.IAMVersionExtender CreateTracedComInstance(BCDocument document)
		{
			// The null check sits here, not in the constructor, because this helper runs inside
			// the constructor chain before any constructor body, and it reads document.Repository.
			if (document == null)
				throw new ArgumentNullException("document");

			return (AMEdmUI.IAMVersionExtender)ComInterceptor.GetWrapper(
					new AMEdmUI.AMVersionExtenderClass(),
					typeof(AMEdmUI.IAMVersionExtender),
					document.Repository.ObjectTracer,
					true);
		}

		/// <summary>
		/// Disposes of this instance's owned resources.
		/// </summary>
		protected override void OnDispose()
		{
			// The guard keeps a second dispose from calling Init on fields that are already null.
			if (!this.IsDisposed)
			{
				// Deinitialize the version extender instance
				using (IDisposable d = (IDisposable)this._theVersionExtender)
					this._theVersionExtender.Init(null, Utils.GetOwnerHandle(null), null);

				// Deinitialize the workflow extender instance
				using (IDisposable d = (IDisposable)this._theSDWFExtender)
					this._theSDWFExtender.Init(null, Utils.GetOwnerHandle(null), null);

				// Deinitialize the workflow extender instance
				using (IDisposable d = (IDisposable)this._theCWFExtender)
					this._theCWFExtender.Init(null, Utils.GetOwnerHandle(null), null);

				// The fields are cleared so a later access cannot reach released COM objects.
				this._theVersionExtender = null;
				this._theSDWFExtender = null;
				this._theCWFExtender = null;
			}

			// The base class is disposed last, after all three extenders are released.
			base.OnDispose();
		}

		/// <summary>
		/// Gets the document wrapped by this instance.
		/// </summary>
		public BCDocument Document
		{
			get { return this._document; }
		}

		/// <summary>
		/// Sets new revision into workarea
		/// </summary>
		/// <param name="workArea">CAD revision to a add.</param>
		public void AfterAssignToWorkArea(BCWorkPackage workArea)
		{
			this.TheVersionExtender.AfterAssignToWP(workArea != null ? workArea.UnderlyingObject : null);
		}

		/// <summary>
		/// Unlocks the current CAD source file revision
		/// </summary>
		/// <param name="workArea">CAD WorkPackage in which to relay the task.</param>
		/// <param name="reassign">If true then original ToDoPerson is kept as is.</param>
		public void AfterDiscard(BCWorkPackage workArea, bool reassign)
		{
			this.TheVersionExtender.AfterDiscard(workArea != null ? workArea.UnderlyingObject : null, reassign);
		}

		/// <summary>
		/// Check-ins the CAD source file, removing the lock status.
		/// </summary>
		/// <param name="workArea">CAD WorkPackage in which to relay the task.</param>
		/// <param name="reassign">If true then original ToDoPerson is kept as is.</param>
		public void AfterRelease(BCWorkPackage workArea, bool reassign)
		{
			this.TheVersionExtender.AfterRelease(workArea != null ? workArea.UnderlyingObject : null, reassign);
		}

		/// <summary>
		/// Deletes a revision from an associated work area.
		/// </summary>
		/// <param name="workArea">The work area from which the revision is to be deleted.</param>
		public void BeforeAssignToWorkArea(BCWorkPackage workArea)
		{
			this.TheVersionExtender.BeforeAssignToWP(workArea != null ? workArea.UnderlyingObject : null);
		}

		/// <summary>
		/// Obtains the back-up file associated with the current CAD source file revision and unlocks it.
		/// </summary>
		/// <param name="workArea">CAD WorkPackage in which to relay the task.</param>
		/// <param name="reassign">If <c>true</c> then original ToDoPerson is kept as is.</param>
		public void BeforeDiscard(BCWorkPackage workArea, ref bool reassign)
		{
			this.TheVersionExtender.BeforeDiscard(workArea != null ? workArea.UnderlyingObject : null, ref reassign);
		}

		/// <summary>
		/// Updates the mendatory properties of the CAD source file revision.
		/// </summary>
		/// <param name="workArea">CAD WorkPackage in which to relay the task.</param>
		/// <param name="reassign">If <c>true</c> then original ToDoPerson is kept as is.</param>
		public void BeforeRelease(BCWorkPackage workArea, ref bool reassign)
		{
			this.TheVersionExtender.BeforeRelease(workArea != null ? workArea.UnderlyingObject : null, ref reassign);
		}

		/// <summary>
		/// Begin a draft version of a document.
		/// </summary>
		public string BeginDraftVersion()
		{
			// An empty message and no work list are passed by default.
			return this.BeginDraftVersion(String.Empty, null);
		}

		/// <summary>
		/// Begin a draft version of a document.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		public string BeginDraftVersion(string message)
		{
			return this.BeginDraftVersion(message, null);
		}

		/// <summary>
		/// Begin a draft version of a document.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="workList">The work list.</param>
		public string BeginDraftVersion(string message, BCWorkList workList)
		{
			string newRevision;
			// The new revision reported by the extender is returned to the caller.
			this.TheVersionExtender.BeginDraftVersion(message, workList != null ? (AMEdm.AMWorkList)workList.TheWorkList : null, out newRevision);
			return newRevision;
		}

		/// <summary>
		/// Begin a draft version for a document and all its references.
		/// </summary>
		public void BeginDraftVersionWithRefs()
		{
			// A refLevel of 0 begins the draft version for this document only, not for its
			// references.
			this.BeginDraftVersionWithRefs(String.Empty, null, 0);
		}

		/// <summary>
		/// Begin a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		public void BeginDraftVersionWithRefs(string message)
		{
			this.BeginDraftVersionWithRefs(message, null, 0);
		}

		/// <summary>
		/// Begin a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="workList">The work list.</param>
		public void BeginDraftVersionWithRefs(string message, BCWorkList workList)
		{
			this.BeginDraftVersionWithRefs(message, workList, 0);
		}

		/// <summary>
		/// Begin a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="workList">The work list.</param>
		/// <param name="refLevel">The level of references to begin the draft version for. (0 means do not begin for references.)</param>
		public void BeginDraftVersionWithRefs(string message, BCWorkList workList, int refLevel)
		{
			this.TheVersionExtender.BeginDraftVersionWithRefs(message, workList != null ? (AMEdm.AMWorkList)workList.TheWorkList : null, refLevel);
		}

		/// <summary>
		/// Create working copy.
		/// </summary>
		public void CreateWorkingCopy()
		{
			this.CreateWorkingCopy(null);
		}

		/// <summary>
		/// Create working copy.
		/// </summary>
		/// <param name="workList">The work list.</param>
		public void CreateWorkingCopy(BCWorkList workList)
		{
			this.TheVersionExtender.CreateWorkingCopy(workList != null ? (AMEdm.AMWorkList)workList.TheWorkList : null);
		}

		/// <summary>
		/// End a draft version of a document.
		/// </summary>
		public void EndDraftVersion()
		{
			this.EndDraftVersion(String.Empty, false, false);
		}

		/// <summary>
		/// End a draft version of a document.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		public void EndDraftVersion(string message)
		{
			this.EndDraftVersion(message, false, false);
		}

		/// <summary>
		/// End a draft version of a document.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="abort">Indicates whether to abort the document begin changes operation without releasing the new document's revision.</param>
		public void EndDraftVersion(string message, bool abort)
		{
			this.EndDraftVersion(message, abort, false);
		}

		/// <summary>
		/// End a draft version of a document.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="abort">Indicates whether to abort the begin changes operation without releasing the document's revision.</param>
		/// <param name="reassign"><c>true</c> to keep the ToDo person for the document the same, otherwise <c>false</c>.</param>
		public void EndDraftVersion(string message, bool abort, bool reassign)
		{
			string newRevision;
			// The revision reported through newRevision is thrown away, unlike BeginDraftVersion,
			// which returns it.
			this.TheVersionExtender.EndDraftVersion(message, abort, reassign, out newRevision);
		}

		/// <summary>
		/// End a draft version for a document and all its references.
		/// </summary>
		public void EndDraftVersionWithRefs()
		{
			// A refLevel of 0 ends the draft version for this document only.
			this.EndDraftVersionWithRefs(String.Empty, false, false, 0);
		}

		/// <summary>
		/// End a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		public void EndDraftVersionWithRefs(string message)
		{
			this.EndDraftVersionWithRefs(message, false, false, 0);
		}

		/// <summary>
		/// End a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="abort">Indicates whether to abort the document begin changes operation without releasing the new document's revision.</param>
		public void EndDraftVersionWithRefs(string message, bool abort)
		{
			this.EndDraftVersionWithRefs(message, abort, false, 0);
		}

		/// <summary>
		/// End a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="abort">Indicates whether to abort the begin changes operation without releasing the document's revision.</param>
		/// <param name="reassign"><c>true</c> to keep the ToDo person for the document the same, otherwise <c>false</c>.</param>
		public void EndDraftVersionWithRefs(string message, bool abort, bool reassign)
		{
			this.EndDraftVersionWithRefs(message, abort, reassign, 0);
		}

		/// <summary>
		/// End a draft version for a document and all its references.
		/// </summary>
		/// <param name="message">A message describing the reason for updating the draft version.</param>
		/// <param name="abort">Indicates whether to abort the begin changes operation without releasing the document's revision.</param>
		/// <param name="reassign"><c>true</c> to keep the ToDo person for the document the same, otherwise <c>false</c>.</param>
		/// <param name="refLevel">The level of references to end the draft version for. (0 means do not end for references.)</param>
		public void EndDraftVersionWithRefs(string message, bool abort, bool reassign, int refLevel)
		{
			string newRevision;
			// The revision reported through newRevision is thrown away.
			this.TheVersionExtender.EndDraftVersionWithRefs(message, abort, reassign, refLevel, out newRevision);
		}

		/// <summary>
		/// Restore any versionable object.
		/// </summary>
		/// <param name="revision">The versionable object.</param>
		public void RestoreVersion(BCVersionable revision)
		{
			if (revision == null)
				throw new ArgumentNullException("revision");

			this.TheVersionExtender.RestoreVersion((AMEdm.IAMVersionable)revision.TheVersionable);
		}

		/// <summary>
		/// Revoke a working copy.
		/// </summary>
		/// <param name="reassign"><c>true</c> to keep the ToDo person for the document the same, otherwise <c>false</c>.</param>
		public void RevokeWorkingCopy(bool reassign)
		{
			this.TheVersionExtender.RevokeWorkingCopy(reassign);
		}

		/// <summary>
		/// Start quick change for a document.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="todoUserName">Name of the to do user.</param>
		public void StartQuickChangeFor(string message, string todoUserName)
		{
			this.TheVersionExtender.StartQuickChangeFor(message, todoUserName);
		}

		/// <summary>
		/// Submit a working copy.
		/// </summary>
		/// <param name="reassign">
		/// Indicates whether to keep the ToDo person for the document the same as in the previous state.
		/// </param>
		public void SubmitWorkingCopy(bool reassign)
		{
			this.TheVersionExtender.SubmitWorkingCopy(reassign);
		}

		/// <summary>
		/// Changes the workflow manager for a workflow to the specified user.
		/// </summary>
		/// <param name="managerUserName">Manager user name.</param>
		public void ChangeManager(string managerUserName)
		{
			this.TheSDWFExtender.ChangeManager(managerUserName);
		}

		/// <summary>
		/// Changes the workflow state of the workflow.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="message">The message.</param>
		/// <param name="todoUserName">Name of the to do user.</param>
		public void ChangeState(DocumentWorkflowFlags state, string message, string todoUserName)
		{
			this.TheSDWFExtender.ChangeState((FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)state, message, todoUserName);
		}

		/// <summary>
		/// Changes the user that is currently in the ToDo list of the document.
		/// </summary>
		/// <param name="todoUserName">Name of the to do user.</param>
		/// <param name="message">The message.</param>
		public void ChangeToDoPerson(string todoUserName, string message)
		{
			this.TheSDWFExtender.ChangeToDoPerson(todoUserName, message);
		}

		/// <summary>
		/// Revokes the start of the workflow.
		/// </summary>
		public void Revoke()
		{
			this.TheSDWFExtender.Revoke();
		}

		/// <summary>
		/// Assigns the managers of the workflow.
		/// </summary>
		/// <param name="managerUserNames">The manager user login names.</param>
		public void AssignManagers(IEnumerable<String> managerUserNames)
		{
			this.AssignManagers(managerUserNames, null);
		}

		/// <summary>
		/// Assigns the managers of the workflow.
		/// </summary>
		/// <param name="managerUserNames">The manager user login names.</param>
		/// <param name="comment">A new manager comment in the workflow state.</param>
		public void AssignManagers(IEnumerable<String> managerUserNames, String comment)
		{
			// The COM call takes the names and the comment as by-ref Object values, so they are
			// wrapped in locals first.
			Object prs = Utils.ConvertCollectionToArray(managerUserNames);
			Object dummy = comment;
			this.TheCWFExtender.AssignManagers(ref prs, ref dummy);
		}

		/// <summary>
		/// Assigns the to-do persons of the workflow.
		/// </summary>
		/// <param name="todoUserNames">The to-do user login names.</param>
		public void AssignToDoPersons(IEnumerable<String> todoUserNames)
		{
			this.AssignToDoPersons(todoUserNames, null);
		}

		/// <summary>
		/// Assigns the to-do persons of the workflow.
		/// </summary>
		/// <param name="todoUserNames">The to-do user login names.</param>
		/// <param name="comment">A new comment in the workflow state.</param>
		public void AssignToDoPersons(IEnumerable<String> todoUserNames, String comment)
		{
			Object prs = Utils.ConvertCollectionToArray(todoUserNames);
			Object dummy = comment;
			this.TheCWFExtender.AssignToDoPersons(ref prs, ref dummy);
		}

		/// <summary>
		/// Creates a new document revision.
		/// </summary>
		public void CreateNewRevision()
		{
			this.CreateNewRevision(null);
		}

		/// <summary>
		/// Creates a new document revision.
		/// </summary>
		/// <param name="comment">The comment.</param>
		public void CreateNewRevision(String comment)
		{
			Object dummy1 = comment;

			AMEdmUI.IAMCWFExtender dummy = this.TheCWFExtender;

			// The comment is copied into a separate local because the COM call takes it by
			// reference.
			Object dummy2 = dummy1;
			dummy.CreateNewRevision(ref dummy2);
		}

		/// <summary>
		/// Executes a transition on the workflow.
		/// </summary>
		/// <param name="transition">The transition.</param>
		public void ExecuteTransition(BCWorkflowTransition transition)
		{
			this.ExecuteTransition(transition, null, null, null);
		}

		/// <summary>
		/// Executes a transition on the workflow.
		/// </summary>
		/// <param name="transition">The transition.</param>
		/// <param name="comment">The comment.</param>
		public void ExecuteTransition(BCWorkflowTransition transition, String comment)
		{
			this.ExecuteTransition(transition, comment, null, null);
		}

		/// <summary>
		/// Executes a transition on the workflow.
		/// </summary>
		/// <param name="transition">The transition.</param>
		/// <param name="comment">The comment.</param>
		/// <param name="todoUserNames">The to-do user login names.</param>
		/// <param name="managerUserNames">The manager user login names.</param>
		public void ExecuteTransition(BCWorkflowTransition transition, String comment, IEnumerable<String> todoUserNames, IEnumerable<String> managerUserNames)
		{
			// The transition is checked here because its COM object is read before the call, while
			// null to-do and manager lists are passed on to ConvertCollectionToArray.
			if (transition == null)
				throw new ArgumentNullException("transition");

			Object prs = Utils.ConvertCollectionToArray(todoUserNames);
			Object manns = Utils.ConvertCollectionToArray(managerUserNames);

			AMEdmUI.IAMCWFExtender dummy = this.TheCWFExtender;
			AMEdm.AMWorkflowTransition dummy2 = (AMEdm.AMWorkflowTransition)transition.TheWorkflowTransition;
			Object dummy3 = comment;

			dummy.ExecuteTransition(dummy2, ref dummy3, ref prs, ref manns);
		}

		/// <summary>
		/// Gets the equivalent workflow transition.
		/// </summary>
		/// <param name="workflowDefID">The workflow def ID.</param>
		/// <param name="transitionID">The transition ID.</param>
		/// <param name="equivalenceType">Type of the equivalence.</param>
		/// <param name="equivalenceData">The equivalence data.</param>
		public BCWorkflowTransition GetEquivalentTransition(String workflowDefID, String transitionID, WorkflowTransitionEquivalenceKind equivalenceType, String equivalenceData)
		{
			// The equivalence kind is cast straight to the COM enum, so both enums must keep the
			// same numeric values.
			AMEdm.AMWorkflowTransition trn = this.TheCWFExtender.GetEquivalentTransition(workflowDefID, transitionID, (FenveTor.IxvoRa.Interop.AMEdm.WORKFLOW_TRANSITION_EQUIVALENCE)(AMEdm.AMWorkflowTransitionEquivalenceKind)equivalenceType, equivalenceData);
			// A null result is returned as null rather than wrapped.
			if (trn == null)
				return null;
			return this.Document.Repository.GetWrapper<BCWorkflowTransition>(trn);
		}

		/// <summary>
		/// Gets the workflow transition's default manager users.
		/// </summary>
		/// <param name="transition">The transition.</param>
		/// <param name="initialManagerUserNames">The initial manager user login names.</param>
		/// <param name="possibleManagerUserNames">The possible manager user login names.</param>
		public void GetDefaultManagers(BCWorkflowTransition transition, out string[] initialManagerUserNames, out string[] possibleManagerUserNames)
		{
			// A null transition is passed on to GetManagers as null instead of throwing.
			AMEdm.IAMWorkflowTransition tran = transition != null ? transition.TheWorkflowTransition : null;
			Int32 actnum = 0;
			Object allg = null;
			Object prss = null;
			Object allprs = null;
			// The action number and the group data come back by reference but are not used; only
			// the initial and possible person lists are returned.
			this.TheCWFExtender.GetManagers(tran, ref actnum, ref allg, ref prss, ref allprs);
			initialManagerUserNames = Utils.ConvertObjectStringsToArray(prss);
			possibleManagerUserNames = Utils.ConvertObjectStringsToArray(allprs);
		}

		/// <summary>
		/// Gets the workflow state's default to-do users.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="initialTodoUserNames">The initial to-do user login names.</param>
		/// <param name="possibleTodoUserNames">The possible to-do user login names.</param>
		public void GetDefaultTodoPersons(BCWorkflowState state, out string[] initialTodoUserNames, out string[] possibleTodoUserNames)
		{
			this.DoGetDefaultTodoPersons(state, out initialTodoUserNames, out possibleTodoUserNames);
		}

		/// <summary>
		/// Gets the workflow transition's default to-do users.
		/// </summary>
		/// <param name="transition">The transition.</param>
		/// <param name="initialTodoUserNames">The initial to-do user login names.</param>
		/// <param name="possibleTodoUserNames">The possible to-do user login names.</param>
		public void GetDefaultTodoPersons(BCWorkflowTransition transition, out string[] initialTodoUserNames, out string[] possibleTodoUserNames)
		{
			this.DoGetDefaultTodoPersons(transition, out initialTodoUserNames, out possibleTodoUserNames);
		}

		/// <summary>
		/// The parameter is typed as DisposableObject so that one method serves both a transition
		/// and a state.
		/// </summary>
		private void DoGetDefaultTodoPersons(DisposableObject transitionOrState, out string[] initialTodoUserNames, out string[] possibleTodoUserNames)
		{
			Int32 actnum = 0;
			Object alg = null;
			Object prss = null;
			Object allprs = null;
			BCWorkflowTransition transition = transitionOrState as BCWorkflowTransition;
			// Any argument that is not a transition, null included, is handled as a state.
			if (transition != null)
				this.TheCWFExtender.GetTransitionUsers((AMEdm.AMWorkflowTransition)transition.TheWorkflowTransition, ref actnum, ref alg, ref prss, ref allprs);
			else
			{
				// A null state is passed to GetStateUsers as null.
				Object state = transitionOrState != null ? transitionOrState.UnderlyingObject : null;
				this.TheCWFExtender.GetStateUsers(ref actnum, ref alg, ref prss, ref allprs, ref state);
			}
			// prss holds the initial persons and allprs the possible ones, in the same order as
			// GetDefaultManagers.
			initialTodoUserNames = Utils.ConvertObjectStringsToArray(prss);
			possibleTodoUserNames = Utils.ConvertObjectStringsToArray(allprs);
		}

		/// <summary>
		/// Migrates the specified current workflow state to another workflow definition.
		/// </summary>
		/// <param name="workflowDef">The workflow definition.</param>
		public void Migrate(BCWorkflowDef workflowDef)
		{
			this.Migrate(workflowDef, null, null);
		}

		/// <summary>
		/// Migrates the specified current workflow state to another workflow definition.
		/// </summary>
		/// <param name="workflowDef">The workflow definition.</param>
		/// <param name="state">The state.</param>
		public void Migrate(BCWorkflowDef workflowDef, BCWorkflowState state)
		{
			this.Migrate(workflowDef, state, null);
		}

		/// <summary>
		/// Migrates the specified current workflow state to another workflow definition.
		/// </summary>
		/// <param name="workflowDef">The workflow definition.</param>
		/// <param name="state">The state.</param>
		/// <param name="comment">The comment.</param>
		public void Migrate(BCWorkflowDef workflowDef, BCWorkflowState state, String comment)
		{
			Object dummy = comment;
			// A null workflow definition or state is passed on as null.
			this.TheCWFExtender.Migrate(workflowDef != null ? (AMEdm.AMWorkflowDef)workflowDef.TheWorkflowDef : null, state != null ? (AMEdm.AMWorkflowState)state.TheWorkflowState : null, ref dummy);
		}

		/// <summary>
		/// Reroutes the specified state.
		/// </summary>
		/// <param name="state">The state.</param>
		public void Reroute(BCWorkflowState state)
		{
			this.Reroute(state, null, null);
		}

		/// <summary>
		/// Reroutes the specified state.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="comment">The comment.</param>
		public void Reroute(BCWorkflowState state, String comment)
		{
			this.Reroute(state, comment, null);
		}

		/// <summary>
		/// Reroutes the specified state.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="comment">The comment.</param>
		/// <param name="todoUserNames">The to-do user login names.</param>
		public void Reroute(BCWorkflowState state, String comment, IEnumerable<String> todoUserNames)
		{
			// The COM call takes the state by reference as Object, so it goes into a local first.
			Object state2 = state != null ? state.TheWorkflowState : null;
			Object dummy = comment;
			Object todos = Utils.ConvertCollectionToArray(todoUserNames);
			this.TheCWFExtender.Reroute(ref state2, ref dummy, ref todos);
		}

		/// <summary>
		/// Runs the transition wizard for the given transition.
		/// </summary>
		/// <param name="transition">The transition.</param>
		public void RunTransitionWizard(BCWorkflowTransition transition)
		{
			if (transition == null)
				throw new ArgumentNullException("transition");

			this.TheCWFExtender.RunTransitionWizard((AMEdm.AMWorkflowTransition)transition.TheWorkflowTransition);
		}

		/// <summary>
		/// Gets or sets extender's options.
		/// </summary>
		/// <value>The options.</value>
		public ExtenderOptionFlags Options
		{
			get
			{
				// The COM options are an Int32 bit mask that maps directly onto
				// ExtenderOptionFlags.
				return (ExtenderOptionFlags)this.TheExtenderOptions.Options;
			}
			set
			{
				this.TheExtenderOptions.Options = (Int32)value;
			}
		}
	}
}
