using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a Project.
    /// </summary>
    public class BCProject : BCFolder
    {
        /// <summary>
        /// Obtained by casting the wrapped file-system object in the constructor, so a folder
        /// lacking IAMFolder6 fails at construction, not on first use.
        /// </summary>
        private readonly IAMFolder6 _theProject;
        /// <summary>
        /// Built lazily and kept for the life of this wrapper; every read of Workflow returns the
        /// same instance.
        /// </summary>
        private BCProjectWorkflow _workflow;

        internal IAMFolder6 TheProject
        {
            get
            {
                ThrowIfDisposed();
                return _theProject;
            }
        }

        private BCProject(IAMFSObject objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theProject = Utils.QueryInterface<IAMFolder6>(objectToWrap);
        }

        /// <summary>
        /// Checks if all Workflow Interlock conditions are met.
        /// </summary>
        /// <param name="name">Name of the Workflow Interlock being queried.</param>
        /// <returns><see langword="true" /> if all Workflow Interlock conditions are met, <see langword="false" /> otherwise.</returns>
        public bool CheckWorkflowInterlock(string name)
        {
            // Same defaults as the transition's interlock overloads: parent project location and
            // false when no result can be decided.
            return CheckWorkflowInterlock(
                name, 
                WorkflowInterlockLocation.WFILOCK_LOCATION_PARENT_PROJECT,
                false);
        }

        /// <summary>
        /// Checks if all Workflow Interlock conditions are met.
        /// </summary>
        /// <param name="name">Name of the Workflow Interlock being queried.</param>
        /// <param name="location">Location of conditions.</param>
        /// <returns><see langword="true" /> if all Workflow Interlock conditions are met, <see langword="false" /> otherwise.</returns>
        public bool CheckWorkflowInterlock(string name, WorkflowInterlockLocation location)
        {
            return CheckWorkflowInterlock(
                name, 
                location,
                false);
        }

        /// <summary>
        /// Checks if all Workflow Interlock conditions are met.
        /// </summary>
        /// <param name="name">Name of the Workflow Interlock being queried.</param>
        /// <param name="location">Location of conditions.</param> 
        /// <param name="defaultValue">Default return value.</param>
        /// <returns><see langword="true" /> if all Workflow Interlock conditions are met, <see langword="false" /> otherwise.</returns>
        public bool CheckWorkflowInterlock(
            string name, 
            WorkflowInterlockLocation location, 
            bool defaultValue)
        {
            // All overloads end here; defaultValue is handed to the server and is not applied by
            // this wrapper.
            return TheProject.CheckWorkflowInterlock(
                name, 
                (int)location, 
                defaultValue);
        }

        /// <summary>
        /// Gets Master Project Scope's ID.
        /// </summary>
        public string MasterProjectScopeID
        {
            // Returns the server's scope ID string as is; it is not wrapped in an object.
            get { return TheProject.GetMasterProjectScope(); }
        }

        /// <summary>
        /// Gets Project's Definition.
        /// </summary>
        public BCProjectDefinition ProjectDefinition
        {
            get { return Repository.GetWrapper<BCProjectDefinition>(TheProject.ProjectDefinition); }
        }

        /// <summary>
        /// Gets Workflow assigned to the Project.
        /// </summary>
        public BCProjectWorkflow Workflow
        {
            get
            {
                // Lazy creation without locking; two threads reading at once could each build a
                // workflow object.
                if (_workflow == null)
                {
                    _workflow = new BCProjectWorkflow(this);
                }

                return _workflow;
            }
        }
    }
}
