namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing the properties and methods that define a 3rd party extension 
    ///             mapping.
    /// </summary>
    public class BCExtensionMapping : BCRepositoryObject
    {
        /// <summary>
        /// Stored as given; no newer interface is queried for extension mappings.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IAMExtensionMapping _theExtensionMapping;
        internal FenveTor.IxvoRa.Interop.AMEdm.IAMExtensionMapping TheExtensionMapping
        {
            get { ThrowIfDisposed(); return _theExtensionMapping; }
        }

        private BCExtensionMapping(FenveTor.IxvoRa.Interop.AMEdm.IAMExtensionMapping objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            // Private constructor; wrappers come from the repository's factory.
            _theExtensionMapping = objectToWrap;
        }
        
        
        /// <summary>
        /// Gets or sets the extension mapping display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName
        {
            get { return TheExtensionMapping.DisplayName; }
            set { TheExtensionMapping.DisplayName = value; }
        }
        
        /// <summary>
        /// Gets a collection of document types which are associated with a specified 3rd 
        ///             Party extension.
        /// </summary>
        /// <value>
        /// An array of document types assigned to a particular 3rd Party extension.
        /// </value>
        public BCCollection<BCDocumentType> DocumentTypes
        {
            get
            {
                // Returns a modifiable collection, so document types can be associated or removed
                // through it.
                return new BCCollection<BCDocumentType>(
                    TheExtensionMapping.DocumentTypes, Repository.GetWrapperFactory<BCDocumentType>());
            }
        }
        
        /// <summary>
        /// Gets the unique data identifier.
        /// </summary>
        /// <value>
        /// The ID for this extension mapping.
        /// </value>
        public string ID
        {
            // Read-only identifier, unlike DisplayName.
            get { return TheExtensionMapping.ID; }
        }
        
        /// <summary>
        /// Gets the extension mapped object internal name.
        /// </summary>
        /// <value>
        /// The internal name of the 3rd Part extension mapping.
        /// </value>
        public string Name
        {
            // Read-only internal name; only DisplayName can be changed.
            get { return TheExtensionMapping.Name; }
        }
    }
}
