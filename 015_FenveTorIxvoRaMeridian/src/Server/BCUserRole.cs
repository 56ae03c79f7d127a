namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing the properties and methods that define a user role.
    /// </summary>
    public class BCUserRole : BCRepositoryObject
    {
        private readonly FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2 _theUserRole;
        internal FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2 TheUserRole 
        {
            get { ThrowIfDisposed(); return _theUserRole; }
        }

        private BCUserRole(FenveTor.IxvoRa.Interop.AMOm.IAMUserRole objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            // Stores IAMUserRole2 rather than the base interface the constructor receives, so the
            // wrapped object must support that newer interface.
            _theUserRole = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IAMUserRole2>(objectToWrap);
        }
        
        
        /// <summary>
        /// Gets or sets the display name for the user role.
        /// </summary>
        /// <value>
        /// The user role display name.
        /// </value>
        public string DisplayName
        {
            get { return TheUserRole.DisplayName; }
            set { TheUserRole.DisplayName = value; }
        }
        
        /// <summary>
        /// Gets the user role assignment collection.
        /// </summary>
        /// <value>
        /// A collection containing the user role assignments.
        /// </value>
        public BCReadOnlyCollection<BCUserRoleAssignment> Assignments
        {
            get
            {
                // A new read-only wrapper collection is built on every read; callers that
                // enumerate repeatedly should keep the result.
                return new BCReadOnlyCollection<BCUserRoleAssignment>(
                    TheUserRole.Assignments, Repository.GetWrapperFactory<BCUserRoleAssignment>());
            }
        }
        
        
        /// <summary>
        /// Gets the internal name for the user role.
        /// </summary>
        /// <value>
        /// The user role internal name.
        /// </value>
        public string Name
        {
            get { return TheUserRole.Name; }
        }
        
        /// <summary>
        /// Gets a collection of privileges assigned to a user role.
        /// </summary>
        /// <value>
        /// A collection containing all the privileges assigned to that user role.
        /// </value>
        public BCCollection<BCPrivilege> Privileges
        {
            get
            {
                // Unlike Assignments, this returns a modifiable collection, so privileges can be
                // added to or removed from the role through it.
                return new BCCollection<BCPrivilege>(
                    TheUserRole.Privileges, Repository.GetWrapperFactory<BCPrivilege>());
            }
        }
    }
}
