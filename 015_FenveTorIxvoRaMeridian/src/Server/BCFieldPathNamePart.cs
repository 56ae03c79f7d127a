namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    
    /// <summary>
    /// Provides access to the folder and/or document naming capabilities.
    /// </summary> 
    public class BCFieldPathNamePart : BCRepositoryObject
    {
        /// <summary>
        /// The wrapped COM interface is kept in its own field so every access can pass through the
        /// disposal check in the property below.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IAMFieldPathNamePart _theFieldPathNamePart;
        internal FenveTor.IxvoRa.Interop.AMEdm.IAMFieldPathNamePart TheFieldPathNamePart
        {
            // Throws ObjectDisposedException once the wrapper is disposed, so no member reaches
            // the COM object after release.
            get { ThrowIfDisposed(); return _theFieldPathNamePart; }
        }

        /// <summary>
        /// Private constructor; instances are only created through the repository's wrapper
        /// factory, which supplies the COM object and owning repository.
        /// </summary>
        private BCFieldPathNamePart(FenveTor.IxvoRa.Interop.AMEdm.IAMFieldPathNamePart objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theFieldPathNamePart = objectToWrap;
        }
        
        
        /// <summary>
        /// Gets or sets the display name for the field.
        /// </summary>
        /// <value>
        /// The value for the field name.
        /// </value>
        public string DisplayName
        {
            get { return TheFieldPathNamePart.DisplayName; }
            set { TheFieldPathNamePart.DisplayName = value; }
        }
        
        
        /// <summary>
        /// Gets or sets the character(s) used to pad the field.
        /// </summary>
        /// <value>
        /// The value of the character(s) used to pad the field.
        /// </value>
        public string FillCharacter
        {
            get { return TheFieldPathNamePart.FillCharacter; }
            set { TheFieldPathNamePart.FillCharacter = value; }
        }
        
        
        /// <summary>
        /// Gets the unique data identifier.
        /// </summary>
        /// <value>
        /// The identifier of the field.
        /// </value>
        public string ID
        {
            get { return TheFieldPathNamePart.ID; }
        }
        
        
        /// <summary>
        /// Gets or sets the maximum characters allowed in the field.
        /// </summary>
        /// <value>
        /// The value for the maximum characters allowed in the field.
        /// </value>
        public int MaxChars
        {
            get { return TheFieldPathNamePart.MaxChars; }
            set { TheFieldPathNamePart.MaxChars = value; }
        }
        
        
        /// <summary>
        /// Gets or sets the minimum number of characters required in the field; to be more
        ///             specific, it is the width of the field.
        /// </summary>
        /// <value>
        /// The value for the minimum characters required of the field.
        /// </value>
        public int MinChars
        {
            get { return TheFieldPathNamePart.MinChars; }
            set { TheFieldPathNamePart.MinChars = value; }
        }
        
        
        /// <summary>
        /// Gets the internal name of the path name part.
        /// </summary>
        /// <value>
        /// The value for the internal name.
        /// </value>
        public string Name
        {
            get { return TheFieldPathNamePart.Name; }
        }
        
        
        /// <summary>
        /// Gets or sets the property definition used to populate the field.
        /// </summary>
        /// <remarks>
        /// One of the properties for the field must be set explicitly.
        /// </remarks>
        /// <value>
        /// The property definition that is set.
        /// </value>
        public BCPropertyDef Property
        {
            // Wraps whatever the COM object returns through the repository, so the same property
            // definition maps to the repository's wrapper for it.
            get { return Repository.GetWrapper<BCPropertyDef>(TheFieldPathNamePart.Property); }
            set
            {
                // Null is rejected here because the field must always be bound to a property
                // definition; clearing it is not offered.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value");
                }
                // The COM setter expects the concrete AMPropertyDef coclass type, so the wrapped
                // definition is cast before assignment.
                TheFieldPathNamePart.Property 
                    = ( (FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef)(value.ThePropertyDef));
            }
        }
        
        
        /// <summary>
        /// Gets or sets the separator to use with the field.
        /// </summary>
        /// <value>
        /// The value of the separator
        /// </value>
        public string Separator
        {
            get { return TheFieldPathNamePart.Separator; }
            set { TheFieldPathNamePart.Separator = value; }
        }
        
        
        /// <summary>
        /// Enables the use of the sequence number if the folders or documents contained in 
        ///             this path share a common name.
        /// </summary>
        /// <value>
        /// true if use sequence number, false otherwise.
        /// </value>
        public bool SequenceNumber
        {
            get { return TheFieldPathNamePart.SequenceNumber; }
            set { TheFieldPathNamePart.SequenceNumber = value; }
        }
    }
}
