namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing the various properties and methods that exemplify a user role 
    ///             assignment.
    /// </summary>
    public class BCUserRoleAssignment : BCRepositoryObject
    {
        private readonly FenveTor.IxvoRa.Interop.AMOm.IAMUserRoleAssignment _theUserRoleAssignment;
        internal FenveTor.IxvoRa.Interop.AMOm.IAMUserRoleAssignment TheUserRoleAssignment
        {
            // Throws once the wrapper is disposed, like the other wrapper accessors.
            get { ThrowIfDisposed(); return _theUserRoleAssignment; }
        }

        private BCUserRoleAssignment(FenveTor.IxvoRa.Interop.AMOm.IAMUserRoleAssignment objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theUserRoleAssignment = objectToWrap;
        }
        
        
        /// <summary>
        /// Gets the enclosure.
        /// </summary>
        /// <value>
        /// The enclosure of the user role assignment.
        /// </value>
        public BCRepositoryObject Enclosure
        {
            get
            {
                // An assignment may have no enclosure; null is returned then instead of a wrapper.
                FenveTor.IxvoRa.Interop.AMOm.IAMRoleBasedEnclosure anEnclosure = this.TheUserRoleAssignment.Enclosure;
                if (anEnclosure == null)
                {
                    return null;
                }

                // The enclosure interface does not expose the launched object, so the generic
                // object interface is queried for it.
                FenveTor.IxvoRa.Interop.AMOm.AMObject anObject 
                    = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.AMObject>(anEnclosure);
                // Wraps the launched object as the general repository object type; callers must
                // test for the concrete type.
                return Repository.GetWrapper<BCRepositoryObject>(anObject.LaunchedObject);                
            }
        }
        
        /// <summary>
        /// Gets the name for the user role assignment.
        /// </summary>
        /// <value>
        /// The internal name for this assignment.
        /// </value>
        public string Name
        {
            get { return this.TheUserRoleAssignment.Name; }
        }
        
        /// <summary>
        /// Gets the associated user role.
        /// </summary>
        /// <value>
        /// The user role assoaciated with a user role assignment.
        /// </value>
        public BCUserRole UserRole
        {
            // The role is wrapped through the repository on every read.
            get { return Repository.GetWrapper<BCUserRole>(this.TheUserRoleAssignment.UserRole); }
        }
    }
}
