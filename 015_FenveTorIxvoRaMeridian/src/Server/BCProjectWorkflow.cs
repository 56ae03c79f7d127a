namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    /// <summary>
    /// Class containing the properties and methods that allow to maintain the instance managers,
    ///             query the available transitions and perform transitions for their project.
    ///             The methods and properties allow to find out the current status for this project
    ///             as well.
    /// </summary>
    public class BCProjectWorkflow
    {
        /// <summary>
        /// This is not a repository object itself; it borrows the project's COM object and its
        /// lifetime.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow _theProjectWorkflow;
        private readonly BCProject _project;
        internal FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow TheProjectWorkflow
        {
            get
            {
                // Disposal is tracked by the owning project, so the workflow becomes unusable as
                // soon as the project is disposed.
                if (_project.IsDisposed) 
                    throw new ObjectDisposedException(GetType().Name);

                return _theProjectWorkflow;
            }
        }
        
        
        /// <summary>
        /// Throws if the project's COM object does not support the project workflow interface.
        /// </summary>
        internal BCProjectWorkflow(BCProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            // The project is stored first because the workflow interface is obtained from its COM
            // object.
            this._project = project;
            this._theProjectWorkflow
                = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow>(this._project.TheProject);
        }
        /// <summary>
        /// Gets the specified project for the instance on which a method or property is being 
        ///             invoked.
        /// </summary>
        /// <value>
        /// The specified project.
        /// </value>
        public BCProject Project
        {
            get { return this._project; }
        }
        /// <summary>
        /// Assigns the specified manager(s) to the project which are allowed to perform a 
        ///             transition or maintain members in the project.
        /// </summary>
        /// <param name="managerUserNames">
        /// An array of strings containing the user names of the managers to assign.
        /// </param>
        public void AssignManagers(System.Collections.Generic.IEnumerable<string> managerUserNames)
        {
            this.AssignManagers(managerUserNames, null);
        }
        /// <summary>
        /// Assigns the specified manager(s) to the project which are allowed to perform a 
        ///             transition or maintain members in the project.
        /// </summary>
        /// <param name="managerUserNames">
        /// An array of strings containing the user names of the managers to assign.
        /// </param>
        /// <param name="comment">
        /// The comment, if any, for assigning this manager.
        /// </param>
        public void AssignManagers(System.Collections.Generic.IEnumerable<string> managerUserNames, string comment)
        {
            // The second argument to the conversion differs from the other calls in this class;
            // this call is the only one that passes true.
            Object managerUserNames2 = Utils.ConvertCollectionToArray(managerUserNames, true);
            // The array goes by reference because the COM signature declares the parameter as an
            // in/out VARIANT.
            this.TheProjectWorkflow.AssignManagers(ref managerUserNames2, comment);
        }
        /// <summary>
        /// Gets the available transitions.
        /// </summary>
        /// <value>
        /// An array of available transitions in this project.
        /// </value>
        public BCReadOnlyCollection<BCProjectWorkflowTransition> AvailableTransitions
        {
            get
            {
                // Wrappers are produced by the owning project's repository, so the transitions
                // share that repository's lifetime.
                return new BCReadOnlyCollection<BCProjectWorkflowTransition>(
                    this.TheProjectWorkflow.AvailableTransitions,
                    this.Project.Repository.GetWrapperFactory<BCProjectWorkflowTransition>());
            }
        }
        /// <summary>
        /// Executes a transition on the project and makes the project move from the current 
        ///             state to another, if the transition context and the project allows it.
        /// </summary>
        /// <param name="transition">
        /// The transition object to execute.
        /// </param>
        public void ExecuteTransition(BCProjectWorkflowTransition transition)
        {
            // Executes with no comment and no manager reassignment.
            this.ExecuteTransition(transition, null, null);
        }
        /// <summary>
        /// Executes a transition on the project and makes the project move from the current 
        ///             state to another, if the transition context and the project allows it.
        /// </summary>
        /// <param name="transition">
        /// The transition object to execute.
        /// </param>
        /// <param name="comment">
        /// The comment associated with this transition, if any.
        /// </param>
        public void ExecuteTransition(BCProjectWorkflowTransition transition, string comment)
        {
            this.ExecuteTransition(transition, comment, null);
        }
        /// <summary>
        /// Executes a transition on the project and makes the project move from the current 
        ///             state to another, if the transition context and the project allows it.
        /// </summary>
        /// <param name="transition">
        /// The transition object to execute.
        /// </param>
        /// <param name="comment">
        /// The comment associated with this transition, if any.
        /// </param>
        /// <param name="managerUserNames">
        /// An array of strings containing the user names of the managers to reassigned, if any.
        /// </param>
        public void ExecuteTransition(BCProjectWorkflowTransition transition, string comment, 
            System.Collections.Generic.IEnumerable<string> managerUserNames)
        {
            // The transition must be given; comment and managers may be null.
            if (transition == null)
                throw new System.ArgumentNullException("transition");
            
            // A null manager list is passed to the conversion as is, so callers may omit
            // reassignment.
            Object myManagerUserNames = Utils.ConvertCollectionToArray(managerUserNames);
            this.TheProjectWorkflow.ExecuteTransition(
                transition.TheProjectWorkflowTransition, comment, ref myManagerUserNames);
        }
        /// <summary>
        /// Gets a collection of user name strings that identify the managers responsible for 
        ///             the project.
        /// </summary>
        /// <value>
        /// An array of manager user names.
        /// </value>
        public string[] Managers
        {
            // Converts the COM variant array into a managed string array on each read.
            get { return Utils.ConvertObjectStringsToArray(this.TheProjectWorkflow.Managers); }
        }
        /// <summary>
        /// Migrate the project to a specified state, bypassing the last execution context or 
        ///             event of the project being migrated. It is recommended that the transition
        ///             context be valid to the current state of instance and the target state.
        /// </summary>
        /// <param name="state">
        /// The state that the project will move to.
        /// </param>
        public void Migrate(BCProjectWorkflowState state)
        {
            // Migrates with no comment and no manager reassignment.
            this.Migrate(state, null, null);
        }
        /// <summary>
        /// Migrate the project to a specified state, bypassing the last execution context or 
        ///             event of the project being migrated. It is recommended that the transition
        ///             context be valid to the current state of instance and the target state.
        /// </summary>
        /// <param name="state">
        /// The state that the project will move to.
        /// </param>
        /// <param name="comment">
        /// The comment associated with this migration, if any.
        /// </param>
        public void Migrate(BCProjectWorkflowState state, string comment)
        {
            this.Migrate(state, comment, null);
        }
        /// <summary>
        /// Migrate the project to a specified state, bypassing the last execution context or 
        ///             event of the project being migrated. It is recommended that the transition
        ///             context be valid to the current state of instance and the target state.
        /// </summary>
        /// <param name="state">
        /// The state that the project will move to.
        /// </param>
        /// <param name="comment">
        /// The comment associated with this migration, if any.
        /// </param>
        /// <param name="managerUserNames">
        /// An array of strings containing the user names of the managers to reassigned, if any.
        /// </param>
        public void Migrate(BCProjectWorkflowState state, string comment, 
            System.Collections.Generic.IEnumerable<string> managerUserNames)
        {
            // The target state must be given; comment and managers may be null.
            if (state == null)
                throw new System.ArgumentNullException("state");
            Object myManagerUserNames = Utils.ConvertCollectionToArray(managerUserNames);
            // Unlike ExecuteTransition, Migrate targets a state directly instead of a transition.
            this.TheProjectWorkflow.Migrate(state.TheProjectWorkflowState, comment, ref myManagerUserNames);
        }
        /// <summary>
        /// Gets the current status of the specified transition.
        /// </summary>
        /// <value>
        /// The status flags as defined by the enumeration <see cref="FenveTor.IxvoRa.Meridian.Server.ProjectWorkflowFlags"/>.
        ///             
        /// </value>
        public ProjectWorkflowFlags Status
        {
            // Returned directly as the flags enum, with no conversion.
            get { return (ProjectWorkflowFlags)this.TheProjectWorkflow.Status; }
        }
        /// <summary>
        /// Gets the current status display for the status that the project is currently in, 
        ///             if any.
        /// </summary>
        /// <value>
        /// The status text.
        /// </value>
        public string StatusText
        {
            get { return this.TheProjectWorkflow.StatusText; }
        }
        /// <summary>
        /// Gets the additional information that qualifies the current instance status, if any.
        /// </summary>
        /// <value>
        /// The value of data that qualifies the instance status, such as a specific user or, a 
        ///             particular class of users.
        /// </value>
        public string TodoAction
        {
            get { return this.TheProjectWorkflow.TodoAction; }
        }
        /// <summary>
        /// Gets current applicable project workflow that an instance is assigned to.
        /// </summary>
        /// <value>
        /// The name of the workflow that this project has been assigned to.
        /// </value>
        public BCProjectWorkflowDef WorkflowDef
        {
            // Wrapped through the owning project's repository, as with the other object-valued
            // members.
            get { return Project.Repository.GetWrapper<BCProjectWorkflowDef>(this.TheProjectWorkflow.WorkflowDef); }
        }
        /// <summary>
        /// Gets the current workflow state of the project.
        /// </summary>
        /// <value>
        /// The project containing the current project definition associated with the project 
        ///             state currently active.
        /// </value>
        public BCProjectWorkflowState WorkflowState
        {
            get { return Project.Repository.GetWrapper<BCProjectWorkflowState>(this.TheProjectWorkflow.WorkflowState); }
        }
        /// <summary>
        /// Gets the expected transition result.
        /// </summary>
        /// <param name="transition">
        /// The transition that is to be checked.
        /// </param>
        /// <value>
        /// The transition result.
        /// </value>
        public WorkflowTransitionResult ExpectedTransitionResult(BCProjectWorkflowTransition transition)
        {
            // Only the transition is required; the result reflects the project's current state.
            if (transition == null)
                throw new System.ArgumentNullException("transition");
            return
                (WorkflowTransitionResult)this.TheProjectWorkflow.get_ExpectedTransitionResult(
                    transition.TheProjectWorkflowTransition);
        }
        /// <summary>
        /// Reroutes the project to a specified state, after ensuring that the last transition 
        ///             context/event of the project will be bypassed and that the target state is
        ///             in the project workflow. It is recommended that the transition context is
        ///             valid for the state into which the project is rerouted to and the state
        ///             currently assigned to the project.
        /// </summary>
        /// <param name="state">
        /// The state in which the transition will be sent.
        /// </param>
        /// <param name="comment">
        /// The comment that is associated with this state, if any.
        /// </param>
        /// <param name="managerUserNames">
        /// An array of strings containing the user names of the managers to reassigned, if any.
        /// </param>
        public void RerouteToState(BCProjectWorkflowState state, string comment, System.Collections.Generic.IEnumerable<string> managerUserNames)
        {
            if (state == null)
                throw new System.ArgumentNullException("state");
            // Rerouting needs IICProjectWorkflow2; the query is made on each call and throws if
            // the object lacks it.
            FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow2 
                myProjectWorkflow = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow2>(this.TheProjectWorkflow);
            // Managers are converted the same way as in ExecuteTransition and Migrate.
            Object myManagerUserNames = Utils.ConvertCollectionToArray(managerUserNames);
            myProjectWorkflow.RerouteToState(state.TheProjectWorkflowState, comment, ref myManagerUserNames);
        }
        /// <summary>
        /// Reroutes the project to a specified state, after ensuring that the last transition 
        ///             context/event of the project will be bypassed and that the target state is
        ///             in the project workflow. It is recommended that the transition context is
        ///             valid for the state into which the project is rerouted to and the state
        ///             currently assigned to the project.
        /// </summary>
        /// <param name="state">
        /// The state in which the transition will be sent.
        /// </param>
        /// <param name="comment">
        /// The comment that is associated with this state, if any.
        /// </param>
        /// <param name="managerUserNames">
        /// An array of strings containing the user names of the managers to reassigned, if 
        ///             any.
        /// </param>
        /// <param name="ignoreSecurity">
        /// If true, ignores the security settings (ACLs) when executing the transition, and 
        ///             false to take into account the security settings (default behavior).
        /// </param>
        public void RerouteToState(BCProjectWorkflowState state, string comment,
            System.Collections.Generic.IEnumerable<string> managerUserNames, bool ignoreSecurity)
        {
            if (state == null)
                throw new System.ArgumentNullException("state");
            // The security-bypass overload needs IICProjectWorkflow3, a further interface the
            // object must support.
            FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow3
                myProjectWorkflow = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IICProjectWorkflow3>(this.TheProjectWorkflow);
            
            Object myManagerUserNames = Utils.ConvertCollectionToArray(managerUserNames);
            // Passes ignoreSecurity through; false behaves like the three-argument overload.
            myProjectWorkflow.RerouteToState2(state.TheProjectWorkflowState, comment, ref myManagerUserNames, ignoreSecurity);
        }
    }
}
