namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a condition on a <see cref="BCWorkflowInterlock"/> instance, determining the processing that takes place when the interlock is invoked.
    /// </summary>
    public class BCWorkflowInterlockCondition : BCRepositoryObject
    {
        /// <summary>
        /// Holds the typed COM interface; the base class holds the same object untyped.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IICWorkflowInterlockCondition _theWorkflowInterlockCondition;
        internal FenveTor.IxvoRa.Interop.AMEdm.IICWorkflowInterlockCondition TheWorkflowInterlockCondition
        {
            get
            {
                // Guards every property below, so each one throws once this wrapper is disposed.
                ThrowIfDisposed();
                return _theWorkflowInterlockCondition;
            }
        }
        /// <summary>
        /// Private; instances are created through the repository's wrapper factory.
        /// </summary>
        private BCWorkflowInterlockCondition(FenveTor.IxvoRa.Interop.AMEdm.IICWorkflowInterlockCondition objectToWrap, BCRepository repository) : base(objectToWrap, repository)
        {
            _theWorkflowInterlockCondition = objectToWrap;
        }

        /// <summary>
        /// Gets or sets the default result of a call to the Interlock method.
        /// </summary>
        public bool DefaultResult
        {
            get
            {
                return TheWorkflowInterlockCondition.DefaultResult;
            }
            set
            {
                // Goes straight to the COM object, so the change follows whatever persistence
                // rules the server applies to interlock conditions.
                TheWorkflowInterlockCondition.DefaultResult = value;
            }
        }

        /// <summary>
        /// Gets or sets the interlock location.
        /// </summary>
        public WorkflowInterlockLocation InterlockLocation
        {
            get
            {
                return (WorkflowInterlockLocation)TheWorkflowInterlockCondition.InterlockLocation;
            }
            set
            {
                TheWorkflowInterlockCondition.InterlockLocation = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets the interlock name.
        /// </summary>
        public string InterlockName
        {
            get
            {
                return TheWorkflowInterlockCondition.InterlockName;
            }
            set
            {
                TheWorkflowInterlockCondition.InterlockName = value;
            }
        }

        /// <summary>
        /// Gets the workflow name.
        /// </summary>
        public string Name
        {
            get
            {
                return TheWorkflowInterlockCondition.Name;
            }
        }

        /// <summary>
        /// Gets the next interlock condition.
        /// </summary>
        public BCWorkflowInterlockCondition NextWorkflowInterlockCondition
        {
            get
            {
                // Conditions form a chain; a null next condition marks the end of it.
                var workflowInterlockCondition = TheWorkflowInterlockCondition.NextWorkflowInterlockCondition;
                // Returns null at the end of the chain rather than handing null to GetWrapper.
                if (workflowInterlockCondition == null)
                    return null;
                // Each call asks the repository for a wrapper, so walking the chain does not keep
                // references on this object.
                return Repository.GetWrapper<BCWorkflowInterlockCondition>(workflowInterlockCondition);
            }
        }

        /// <summary>
        /// Gets the index of the interlock condition.
        /// </summary>
        public int WorkflowInterlockConditionIndex
        {
            get
            {
                return TheWorkflowInterlockCondition.WorkflowInterlockConditionIndex;
            }
        }
    }
}
