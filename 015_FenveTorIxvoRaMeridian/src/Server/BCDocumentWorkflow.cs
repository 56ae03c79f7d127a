using System;
using System.Collections.Generic;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Provides access to the workflow of a document.
    /// </summary>
    public class BCDocumentWorkflow
    {
        /// <summary>
        /// Every workflow call queries the live document object again, so the interfaces used
        /// always follow the wrapped document.
        /// </summary>
        private readonly BCDocument _document;

        /// <summary>
        /// Queried on each access rather than cached; the cast is repeated per call.
        /// </summary>
        internal IAMDocumentWorkFlow3 TheDocumentWorkflow
        {
            get { return Utils.QueryInterface<IAMDocumentWorkFlow3>(_document.TheDocument); }
        }

        internal IAMDocumentConfigurableWorkflow TheDocumentConfigurableWorkflow
        {
            get { return Utils.QueryInterface<IAMDocumentConfigurableWorkflow>(_document.TheDocument); }
        }

        /// <summary>
        /// Only the document wrapper is kept; all workflow interfaces are derived from it on
        /// demand.
        /// </summary>
        internal BCDocumentWorkflow(BCDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            _document = document;
        }

        /// <summary>
        /// The document.
        /// </summary>
        public BCDocument Document
        {
            get { return _document; }
        }

        /// <summary>
        /// Adds a comment to the document.
        /// </summary>
        /// <param name="comment">The comment.</param>
        [Obsolete("This method might be removed from future versions. Use the \"Comment\" property setter.")]
        public void AddComment(string comment)
        {
            TheDocumentWorkflow.AddComment(comment);
        }

        /// <summary>
        /// Adds a message to the workflow log.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AddToLog(string message)
        {
            TheDocumentWorkflow.AddToLog(message);
        }

        /// <summary>
        /// Adds a message to the workflow log, optionally with a time stamp.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="timeStamp">Whether a time stamp is added.</param>
        public void AddToLogWithComment(string message, bool timeStamp)
        {
            TheDocumentWorkflow.AddToLogWithComment(message, timeStamp);
        }

        /// <summary>
        /// Adds a message with a time stamp to the workflow log.
        /// </summary>
        /// <param name="message">The message.</param>
        public void AddToLogWithTimeStamp(string message)
        {
            TheDocumentWorkflow.AddToLogWithTimeStamp(message);
        }

        /// <summary>
        /// Returns <c>true</c> if the to-do person can be changed, <c>false</c> otherwise.
        /// </summary>
        public bool CanChangeTodoPerson
        {
            get { return TheDocumentWorkflow.CanChangeTodoPerson(); }
        }

        /// <summary>
        /// Changes the workflow state of the document.
        /// </summary>
        /// <param name="state">The new state.</param>
        /// <param name="message">The message.</param>
        /// <param name="todoUserName">The user name of the to-do person.</param>
        public void ChangeState(DocumentWorkflowFlags state, string message, string todoUserName)
        {
            TheDocumentWorkflow.ChangeState((FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)state, message, todoUserName);
        }

        /// <summary>
        /// Changes the to-do person of the document.
        /// </summary>
        /// <param name="todoUserName">The user name of the new to-do person.</param>
        /// <param name="message">The message.</param>
        public void ChangeTodoPerson(string todoUserName, string message)
        {
            TheDocumentWorkflow.ChangeTodoPerson(todoUserName, message);
        }

        /// <summary>
        /// Clears the workflow log.
        /// </summary>
        public void ClearLog()
        {
            TheDocumentWorkflow.ClearLog();
        }

        /// <summary>
        /// Gets or sets the comment of the document.
        /// </summary>
        public string Comment
        {
            get { return TheDocumentWorkflow.Comment; }
            // The setter calls AddComment, so assigning a value goes through the same call as the
            // obsolete AddComment method, and reading Comment back may not return exactly the
            // assigned string.
            set { TheDocumentWorkflow.AddComment(value); }
        }

        /// <summary>
        /// Gets the users that may be assigned to the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>An array of user names.</returns>
        public Array GetPossibleStateUsers(DocumentWorkflowFlags state)
        {
            // The returned variant is cast directly, so a null result from the server is passed on
            // as null here, unlike the three-argument overload.
            return (Array) TheDocumentWorkflow.GetPossibleStateUsers((FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)state);
        }

        /// <summary>
        /// Gets the users that may be assigned to the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="userDatabaseUsers">Whether users of the user database are included.</param>
        /// <param name="activeUsers">Whether only active users are included.</param>
        /// <returns>An array of user names, empty if there are none.</returns>
        public Array GetPossibleStateUsers(DocumentWorkflowFlags state, bool userDatabaseUsers, bool activeUsers)
        {
            // Needs the newer workflow interface; a null result from the server becomes an empty
            // object array, so callers can enumerate without a null check.
            return (Array) Utils.QueryInterface<IAMDocumentWorkFlow4>(TheDocumentWorkflow).GetPossibleStateUsers2((int)state, userDatabaseUsers, activeUsers) ?? new object[0];
        }

        /// <summary>
        /// Initializes the workflow state of the document.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="todoUserName">The user name of the to-do person.</param>
        /// <param name="managerUserName">The user name of the manager.</param>
        public void InitState(DocumentWorkflowFlags state, string todoUserName, string managerUserName)
        {
            TheDocumentWorkflow.InitState((FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)state, todoUserName, managerUserName);
        }

        /// <summary>
        /// Gets the workflow log without a trailing null character.
        /// </summary>
        public string Log
        {
            get
            {
                // The server log may end with a single terminating null character, which is
                // stripped here.
                string log = TheDocumentWorkflow.Log;
                // Only a null in the last position is removed; a null elsewhere in the text leaves
                // the log unchanged. For "abc\0" the index is 3 and the result is "abc".
                int nullIndex = log.LastIndexOf('\0');
                // Returning early covers both no null at all and a null that is not the final
                // character.
                if (nullIndex < 0 || nullIndex != log.Length - 1)
                {
                    return log;
                }
                return log.Remove(nullIndex, 1);
            }
        }

        /// <summary>
        /// Gets or sets the manager of the document.
        /// </summary>
        public string Manager
        {
            get { return TheDocumentWorkflow.Manager; }
            set { TheDocumentWorkflow.Manager = value; }
        }

        /// <summary>
        /// Gets the possible next states of the document.
        /// </summary>
        public DocumentWorkflowFlags PossibleNextStates
        {
            // The raw value is cast to the flags type, so several next states can be combined in
            // one value.
            get { return (DocumentWorkflowFlags) TheDocumentWorkflow.PossibleNextStates; }
        }

        /// <summary>
        /// Revokes the document.
        /// </summary>
        public void Revoke()
        {
            TheDocumentWorkflow.Revoke();
        }

        /// <summary>
        /// Sets the state of the document to released.
        /// </summary>
        /// <param name="message">The message.</param>
        public void SetStateToReleased(string message)
        {
            TheDocumentWorkflow.SetStateToReleased(message);
        }

        /// <summary>
        /// Gets the workflow status of the document.
        /// </summary>
        public DocumentWorkflowFlags Status
        {
            get { return (DocumentWorkflowFlags)TheDocumentWorkflow.Status; }
        }

        /// <summary>
        /// Gets the workflow status text of the document.
        /// </summary>
        public string StatusText
        {
            get { return TheDocumentWorkflow.StatusText; }
        }

        /// <summary>
        /// Gets the to-do action of the document.
        /// </summary>
        public string TodoAction
        {
            get { return TheDocumentWorkflow.TodoAction; }
        }

        /// <summary>
        /// Gets or sets the to-do person of the document.
        /// </summary>
        public string TodoPerson
        {
            get { return TheDocumentWorkflow.TodoPerson; }
            set { TheDocumentWorkflow.TodoPerson = value; }
        }

        /// <summary>
        /// Assigns managers to the document.
        /// </summary>
        /// <param name="managerUserNames">The user names of the managers.</param>
        public void AssignManagers(IEnumerable<string> managerUserNames)
        {
            AssignManagers(managerUserNames, null);
        }

        /// <summary>
        /// Assigns managers to the document with the specified comment.
        /// </summary>
        /// <param name="managerUserNames">The user names of the managers.</param>
        /// <param name="comment">The comment.</param>
        public void AssignManagers(IEnumerable<string> managerUserNames, string comment)
        {
            // The names are converted to an array for the by-reference COM argument.
            object managers = Utils.ConvertCollectionToArray(managerUserNames);
            TheDocumentConfigurableWorkflow.AssignManagers(ref managers, comment);
        }

        /// <summary>
        /// Assigns to-do persons to the document.
        /// </summary>
        /// <param name="todoUserNames">The user names of the to-do persons.</param>
        public void AssignToDoPersons(IEnumerable<string> todoUserNames)
        {
            AssignToDoPersons(todoUserNames, null);
        }

        /// <summary>
        /// Assigns to-do persons to the document with the specified comment.
        /// </summary>
        /// <param name="todoUserNames">The user names of the to-do persons.</param>
        /// <param name="comment">The comment.</param>
        public void AssignToDoPersons(IEnumerable<string> todoUserNames, string comment)
        {
            object todoUsers = Utils.ConvertCollectionToArray(todoUserNames);
            TheDocumentConfigurableWorkflow.AssignToDoPersons(ref todoUsers, comment);
        }

        /// <summary>
        /// Creates a new revision of the document.
        /// </summary>
        public void CreateNewRevision()
        {
            CreateNewRevision(null);
        }

        /// <summary>
        /// Creates a new revision of the document with the specified comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public void CreateNewRevision(string comment)
        {
            TheDocumentConfigurableWorkflow.CreateNewRevision(comment);
        }

        /// <summary>
        /// Executes the specified workflow transition.
        /// </summary>
        /// <param name="transition">The transition.</param>
        public void ExecuteTransition(BCWorkflowTransition transition)
        {
            ExecuteTransition(transition, null, null, null);
        }

        /// <summary>
        /// Executes the specified workflow transition with the specified comment.
        /// </summary>
        /// <param name="transition">The transition.</param>
        /// <param name="comment">The comment.</param>
        public void ExecuteTransition(BCWorkflowTransition transition, string comment)
        {
            ExecuteTransition(transition, comment, null, null);
        }

        /// <summary>
        /// Executes the specified workflow transition with the specified comment, to-do persons and managers.
        /// </summary>
        /// <param name="transition">The transition.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="todoUserNames">The user names of the to-do persons.</param>
        /// <param name="managerUserNames">The user names of the managers.</param>
        public void ExecuteTransition(BCWorkflowTransition transition, string comment, IEnumerable<string> todoUserNames, IEnumerable<string> managerUserNames)
        {
            if (transition == null)
            {
                throw new ArgumentNullException("transition");
            }
            // Both lists are converted even when null, so the server receives whatever the
            // conversion yields for a missing list.
            object todoUsers = Utils.ConvertCollectionToArray(todoUserNames);
            object managers = Utils.ConvertCollectionToArray(managerUserNames);
            // The wrapper's underlying object must be the concrete transition class, or the cast
            // throws.
            TheDocumentConfigurableWorkflow.ExecuteTransition((AMWorkflowTransition) transition.TheWorkflowTransition, comment, ref todoUsers, ref managers);
        }

        /// <summary>
        /// Gets the user names of the managers of the document.
        /// </summary>
        public string[] Managers
        {
            // This getter queries the configurable interface from the older workflow interface,
            // while other members query it from the document; both reach the same document object.
            get { return Utils.ConvertObjectStringsToArray(Utils.QueryInterface<IAMDocumentConfigurableWorkflow>(TheDocumentWorkflow).Managers); }
        }

        /// <summary>
        /// Migrates the document to the specified workflow definition.
        /// </summary>
        /// <param name="workflowDef">The workflow definition.</param>
        public void Migrate(BCWorkflowDef workflowDef)
        {
            Migrate(workflowDef, null, null);
        }

        /// <summary>
        /// Migrates the document to the specified state of the specified workflow definition.
        /// </summary>
        /// <param name="workflowDef">The workflow definition.</param>
        /// <param name="state">The state.</param>
        public void Migrate(BCWorkflowDef workflowDef, BCWorkflowState state)
        {
            Migrate(workflowDef, state, null);
        }

        /// <summary>
        /// Migrates the document to the specified state of the specified workflow definition with the specified comment.
        /// </summary>
        /// <param name="workflowDef">The workflow definition.</param>
        /// <param name="state">The state.</param>
        /// <param name="comment">The comment.</param>
        public void Migrate(BCWorkflowDef workflowDef, BCWorkflowState state, string comment)
        {
            if (workflowDef == null)
            {
                throw new ArgumentNullException("workflowDef");
            }
            // A null state is passed through as null, which lets the migration use the server's
            // choice of state.
            TheDocumentConfigurableWorkflow.Migrate((AMWorkflowDef) workflowDef.TheWorkflowDef, state != null ? (AMWorkflowState) state.TheWorkflowState : null, comment);
        }

        /// <summary>
        /// Reroutes the document to the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        public void RerouteToState(BCWorkflowState state)
        {
            RerouteToState(state, null, null);
        }

        /// <summary>
        /// Reroutes the document to the specified state with the specified comment.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="comment">The comment.</param>
        public void RerouteToState(BCWorkflowState state, string comment)
        {
            RerouteToState(state, comment, null);
        }

        /// <summary>
        /// Reroutes the document to the specified state with the specified comment and to-do persons.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="todoUserNames">The user names of the to-do persons.</param>
        public void RerouteToState(BCWorkflowState state, string comment, IEnumerable<string> todoUserNames)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            object todoUsers = Utils.ConvertCollectionToArray(todoUserNames);
            TheDocumentConfigurableWorkflow.RerouteToState((AMWorkflowState) state.TheWorkflowState, comment, ref todoUsers);
        }

        /// <summary>
        /// Reroutes the document to the specified state with the specified comment and to-do persons, optionally ignoring security.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <param name="comment">The comment.</param>
        /// <param name="todoUserNames">The user names of the to-do persons.</param>
        /// <param name="ignoreSecurity">Whether security is ignored.</param>
        public void RerouteToState(BCWorkflowState state, string comment, IEnumerable<string> todoUserNames, bool ignoreSecurity)
        {
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }
            // The second interface is required for the security override; the query happens before
            // the user list is converted.
            IAMDocumentConfigurableWorkflow2 workflow2 = Utils.QueryInterface<IAMDocumentConfigurableWorkflow2>(TheDocumentConfigurableWorkflow);
            object todoUsers = Utils.ConvertCollectionToArray(todoUserNames);
            workflow2.RerouteToState2((AMWorkflowState) state.TheWorkflowState, comment, ref todoUsers, ignoreSecurity);
        }

        /// <summary>
        /// Revokes the workflow of the document.
        /// </summary>
        public void RevokeWorkflow()
        {
            RevokeWorkflow(null);
        }

        /// <summary>
        /// Revokes the workflow of the document with the specified comment.
        /// </summary>
        /// <param name="comment">The comment.</param>
        public void RevokeWorkflow(string comment)
        {
            TheDocumentConfigurableWorkflow.RevokeWorkflow(comment);
        }

        /// <summary>
        /// Gets the user names of the to-do persons of the document.
        /// </summary>
        public string[] TodoPersons
        {
            get { return Utils.ConvertObjectStringsToArray(TheDocumentConfigurableWorkflow.ToDoPersons); }
        }

        /// <summary>
        /// Gets the workflow definition of the document.
        /// </summary>
        public BCWorkflowDef WorkflowDef
        {
            // Wrappers come from the document's repository so the same server object maps to a
            // repository-managed wrapper.
            get { return Document.Repository.GetWrapper<BCWorkflowDef>(TheDocumentConfigurableWorkflow.WorkflowDef); }
        }

        /// <summary>
        /// Gets the workflow state of the document.
        /// </summary>
        public BCWorkflowState WorkflowState
        {
            get { return Document.Repository.GetWrapper<BCWorkflowState>(TheDocumentConfigurableWorkflow.WorkflowState); }
        }

        /// <summary>
        /// Gets the transitions that are available for the document.
        /// </summary>
        /// <returns>A collection of transitions.</returns>
        public BCReadOnlyCollection<BCWorkflowTransition> AvailableTransitions()
        {
            return AvailableTransitions(null);
        }

        /// <summary>
        /// Gets the transitions that are available for the document starting from the specified workflow definition.
        /// </summary>
        /// <param name="startWorkflowDef">The workflow definition to start, or <c>null</c>.</param>
        /// <returns>A collection of transitions.</returns>
        public BCReadOnlyCollection<BCWorkflowTransition> AvailableTransitions(BCWorkflowDef startWorkflowDef)
        {
            // A null start definition is forwarded as null, selecting the transitions of the
            // current workflow.
            AMWorkflowDef workflowDef = startWorkflowDef != null ? (AMWorkflowDef) startWorkflowDef.TheWorkflowDef : null;
            return new BCReadOnlyCollection<BCWorkflowTransition>(TheDocumentConfigurableWorkflow.get_AvailableTransitions(workflowDef), Document.Repository.GetWrapperFactory<BCWorkflowTransition>());
        }

        /// <summary>
        /// Gets the expected result of executing the specified transition.
        /// </summary>
        /// <param name="transition">The transition.</param>
        /// <returns>The expected result.</returns>
        public WorkflowTransitionResult ExpectedTransitionResult(BCWorkflowTransition transition)
        {
            if (transition == null)
            {
                throw new ArgumentNullException("transition");
            }
            // Validation happens here because the cast of a null transition would otherwise fail
            // with a less specific exception.
            return (WorkflowTransitionResult)TheDocumentConfigurableWorkflow.get_ExpectedTransitionResult((AMWorkflowTransition) transition.TheWorkflowTransition);
        }
    }
}
