namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing the methods and properties used to process a repository privilege 
    ///             definition.
    /// </summary>
    public class BCPrivilege : BCRepositoryObject
    {
        /// <summary>
        /// Stores IAMPrivilege2, so the wrapped privilege must support that interface or
        /// construction throws.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMOm.IAMPrivilege2 _thePrivilege;
        internal FenveTor.IxvoRa.Interop.AMOm.IAMPrivilege2 ThePrivilege
        {
            get { ThrowIfDisposed(); return _thePrivilege; }
        }
        /// <summary>
        /// Private constructor; wrappers come from the repository's factory.
        /// </summary>
        private BCPrivilege(FenveTor.IxvoRa.Interop.AMOm.IAMPrivilege objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            // The query is made once at construction, not on each access.
            _thePrivilege = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IAMPrivilege2>(objectToWrap);
        }
        
        
        /// <summary>
        /// Gets or sets the category for the privilege.
        /// </summary>
        /// <value>
        /// The privilege category.
        /// </value>
        public string Category
        {
            get { return ThePrivilege.Category; }
            set { ThePrivilege.Category = value; }
        }
        
        /// <summary>
        /// Gets or sets the display name for the privilege.
        /// </summary>
        /// <value>
        /// The privilege display name.
        /// </value>
        public string DisplayName
        {
            get { return ThePrivilege.DisplayName; }
            set { ThePrivilege.DisplayName = value; }
        }
        
        /// <summary>
        /// Gets or sets whether the privilege is DTS aware, or DTS enabled. Refer to the related topic in Content Server Help for more information regarding DTS-enabled privileges.
        /// </summary>
        /// <value>
        /// Check if the privilege is already DTS Aware using the enumeration <see cref="FenveTor.IxvoRa.Meridian.Server.PrivilegeDtsMode"/>
        /// </value>
        public PrivilegeDtsMode IsDTSAware
        {
            // Exposed as the managed enum that the interop property returns directly.
            get { return (PrivilegeDtsMode)ThePrivilege.IsDTSAware; }
            set { ThePrivilege.IsDTSAware = (int)value; }
        }
        
        
        /// <summary>
        /// Gets the internal name for the privilege.
        /// </summary>
        /// <value>
        /// The Repository privilege Name.
        /// </value>
        public string Name
        {
            // Read-only, unlike DisplayName; the internal name cannot be changed through this
            // wrapper.
            get { return ThePrivilege.Name; }
        }
        
        /// <summary>
        /// Gets or sets which group this privilege appropriates to.
        /// </summary>
        /// <value>
        /// The privilege group this privilege is in.
        /// </value>
        public PrivilegeGroupKind PrivilegeGroup
        {
            // Passed straight to and from COM with no validation of the enum value.
            get { return (PrivilegeGroupKind)ThePrivilege.PrivilegeGroup; }
            set { ThePrivilege.PrivilegeGroup = (int)value; }
        }
        
        /// <summary>
        /// Gets or sets the privilege mode.
        /// </summary>
        /// <value>
        /// The privilege mode.
        /// </value>
        public PrivilegeMode PrivilegeMode
        {
            get { return (PrivilegeMode)ThePrivilege.PrivilegeMode; }
            set { ThePrivilege.PrivilegeMode = (int)value; }
        }
        
        /// <summary>
        /// Gets the sub-category for the privilege.
        /// </summary>
        /// <value>
        /// The sub-privilege category.
        /// </value>
        public string SubCategory
        {
            // Read-only, although Category can be set.
            get { return ThePrivilege.SubCategory; }
        }
    }
}
