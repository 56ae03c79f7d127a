namespace FenveTor.IxvoRa.Meridian.Server
{
using System;
using System.Diagnostics.CodeAnalysis;

    
    /// <summary>
    /// Base class for descendants <see cref="FenveTor.IxvoRa.Meridian.Server.BCDocumentWorkflowInterlock"/> and <see cref="FenveTor.IxvoRa.Meridian.Server.BCProjectWorkflowInterlock"/>.
    /// </summary>
    /// <remarks>
    /// You can't instantiate this object, and you must use one of the specific descendants to
    ///             initialize a document or a project interlock, respectively.
    /// </remarks>
    /// <seealso cref="FenveTor.IxvoRa.Meridian.Server.BCDocumentWorkflowInterlock"/>
    /// <seealso cref="FenveTor.IxvoRa.Meridian.Server.BCProjectWorkflowInterlock"/>
    public abstract class BCWorkflowInterlock : BCRepositoryObject
    {
        /// <summary>
        /// Shared by document and project interlocks; each derived class queries its own search
        /// interface from the same COM object.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowInterlock _theWorkflowInterlock;
        internal FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowInterlock TheWorkflowInterlock
        {
            get { ThrowIfDisposed(); return _theWorkflowInterlock; }
        }

        /// <summary>
        /// Accessible to derived types only, as the class is abstract and needs a concrete
        /// interlock kind.
        /// </summary>
        [CLSCompliant(false)]
        protected internal BCWorkflowInterlock(FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowInterlock objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theWorkflowInterlock = objectToWrap;
        }
        
        
        /// <summary>
        /// Gets or sets the description for the workflow interlock.
        /// </summary>
        /// <value>
        /// The description that's associated with the interlock.
        /// </value>
        public string Description
        {
            get { return TheWorkflowInterlock.Description; }
            set { TheWorkflowInterlock.Description = value; }
        }
        
        /// <summary>
        /// Gets or sets the display name for the workflow interlock.
        /// </summary>
        /// <value>
        /// The interlock display name.
        /// </value>
        public string DisplayName
        {
            get { return TheWorkflowInterlock.DisplayName; }
            set { TheWorkflowInterlock.DisplayName = value; }
        }
        
        
        /// <summary>
        /// Gets the unique data identifier.
        /// </summary>
        /// <value>
        /// The interlock unique data identifier.
        /// </value>
        public string ID
        {
            get { return TheWorkflowInterlock.ID; }
        }
        
        [System.Obsolete("This property might be removed from future versions. Check the type of the object using the keyword Is, e.g.: myObject is BCDocumentWorkflowInterlock in C# and TypeOf myObject Is BCDocumentWorkflowInterlock in VB.NET.")]
        public WorkflowInterlockKind InterlockType
        {
            // Kept for compatibility; the runtime type of the wrapper already tells the interlock
            // kind.
            get { return (WorkflowInterlockKind)TheWorkflowInterlock.InterlockType; }
        }
        
        /// <summary>
        /// Gets the logical scope for the workflow interlock.
        /// </summary>
        /// <value>
        /// The index for the interlock left side Source against the right side.
        /// </value>
        public WorkflowInterlockScope LogicalScope
        {
            // Read-only here; the scope is changed only together with the sources through
            // SetSourceObjectsWithLogicalScope.
            get { return (WorkflowInterlockScope)TheWorkflowInterlock.LogicalScope; }
        }
        
        /// <summary>
        /// Gets or sets the name of the workflow interlock.
        /// </summary>
        /// <value>
        /// The interlock name.
        /// </value>
        public string Name
        {
            get { return TheWorkflowInterlock.Name; }
            // The setter writes a different COM member than the getter reads, so a rename goes
            // through ChangeName rather than Name.
            set { TheWorkflowInterlock.ChangeName = value; }
        }
        
        /// <summary>
        /// Gets the current project definition.
        /// </summary>
        /// <value>
        /// The project definition for this workflow interlock.
        /// </value>
        public BCProjectDefinition ProjectDefinition
        {
            get { return Repository.GetWrapper<BCProjectDefinition>(TheWorkflowInterlock.ProjectDefinition); }
        }
        
        /// <summary>
        /// Allows the left (source) side to be defined as an OR or an AND result when evaluated 
        ///             against the right (destination) side of the interlock.
        /// </summary>
        /// <param name="source">
        /// The source for a particular work event.
        /// </param>
        /// <param name="scope">
        /// The value for the scope of the workflow interlock.
        /// </param>
        public void SetSourceObjectsWithLogicalScope(WorkflowInterlockSource source, WorkflowInterlockScope scope)
        {
            // Source flags and scope are set in one call, so the two always change together.
            TheWorkflowInterlock.SetSourceObjectsWithLogicalScope((int)source, (int)scope);
        }
        
        /// <summary>
        /// Gets a disjunction flags of <see cref="FenveTor.IxvoRa.Meridian.Server.WorkflowInterlockSource"/>
        ///             that discloses which sets the event will return.
        /// </summary>
        /// <value>
        /// This property returns a combination of <see cref="FenveTor.IxvoRa.Meridian.Server.WorkflowInterlockSource"/> flags.
        ///             
        /// </value>
        public WorkflowInterlockSource SourceObjects
        {
            // A flags value; several sources may be combined.
            get { return (WorkflowInterlockSource)TheWorkflowInterlock.SourceObjects; }
        }
        
        /// <summary>
        /// Gets the collection of available properties for the workflow interlock.
        /// </summary>
        /// <value>
        /// A collection containing the available properties for this interlock.
        /// </value>
        public BCReadOnlyCollection<BCPropertyDef> AvailableProperties
        {
            get
            {
                // Property listing comes from a separate COM interface that the underlying object
                // must also support.
                FenveTor.IxvoRa.Interop.AMEdm.IAMPropertySource myPropertySource = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMPropertySource>(this.UnderlyingObject);
                // A read-only collection, as the available properties are derived and not edited
                // here.
                return new BCReadOnlyCollection<BCPropertyDef>(myPropertySource.AvailableProperties, Repository.GetWrapperFactory<BCPropertyDef>());
            }
        }
    }
}
