namespace FenveTor.IxvoRa.Meridian.Server
{
    using System.Runtime.InteropServices;

    
    /// <summary>
    /// Class containing the definition of a list of values that can be associated with 
    ///             a property.
    /// </summary>
    public class BCLookupList : BCRepositoryObject
    {
        private readonly FenveTor.IxvoRa.Interop.AMOm.IAMLookupList2 _theLookupList;
        internal FenveTor.IxvoRa.Interop.AMOm.IAMLookupList2 TheLookupList
        {
            get { ThrowIfDisposed(); return _theLookupList; }
        }

        private BCLookupList(FenveTor.IxvoRa.Interop.AMOm.IAMLookupList objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            // The wrapper is handed the base lookup list interface but stores IAMLookupList2,
            // which carries the permission queries used by CanEdit and CanEnterUnlistedValue.
            _theLookupList = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMOm.IAMLookupList2>(objectToWrap);
        }
        
        
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName
        {
            get { return TheLookupList.DisplayName; }
            set { TheLookupList.DisplayName = value; }
        }
        
        
        /// <summary>
        /// Gets or sets the name of the lookup list.
        /// </summary>
        /// <value>
        /// The name of the lookup list.
        /// </value>
        public string Name
        {
            get { return TheLookupList.Name; }
            set { TheLookupList.Name = value; }
        }
        
        
        /// <summary>
        /// Gets the unique data identifier.
        /// </summary>
        /// <value>
        /// The unique data identifier
        /// </value>
        public string ID
        {
            get { return TheLookupList.ID; }
        }
        
        
        /// <summary>
        /// Adds a value to a lookup list.
        /// </summary>
        /// <param name="value">
        /// The value to add.
        /// </param>
        public void AddValue(string value)
        {
            // The COM method takes a by-reference VARIANT, so the string is boxed into an object
            // local before the call.
            object valueMarshaled = value;
            TheLookupList.AddValue(ref valueMarshaled);
        }
        
        
        /// <summary>
        /// Clears the values in a lookup list.
        /// </summary>
        public void ClearLookupList()
        {
            TheLookupList.ClearLookupList();
        }
        
        
        /// <summary>
        /// Removes a value from a lookup list.
        /// </summary>
        /// <param name="value">
        /// The value to remove.
        /// </param>
        public void RemoveValue(string value)
        {
            // Boxed for the same by-reference VARIANT parameter as AddValue.
            object valueMarshaled = value;
            TheLookupList.RemoveValue(ref valueMarshaled);
        }
        
        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// An array of the values from a lookup list.
        /// </value>
        public string[] Values
        {
            // The COM property returns a variant array, which is converted to a managed string
            // array on each read.
            get { return Utils.ConvertObjectStringsToArray(TheLookupList.Values); }
        }

        
                // Custom extended operations (not DAM extensions)
        /// <summary>
        /// Determines if the current user can edit the lookup list
        /// </summary>
        /// <param name="anObject">Optional. make it null if does not apply
        /// </param>
        public bool CanEdit(BCRoleBasedSecuredObject anObject)
        {
            // A null argument is passed through as null so the check runs without a secured-object
            // context.
            return TheLookupList.get_CanEdit(anObject == null ? null : anObject.TheSecuredObject);
        }
        /// <summary>
        /// Determines if the current user can enter an unlisted value when creating or 
        ///             editing the list
        /// </summary>
        /// <param name="anObject">Optional. Make it null if does not apply
        /// </param>
        public bool CanEnterUnlistedValue(BCRoleBasedSecuredObject anObject)
        {
            // Same null handling as CanEdit: no object means the check is made without a
            // secured-object context.
            return TheLookupList.get_CanEnterUnlistedValue(anObject == null ? null : anObject.TheSecuredObject);
        }
    }
}
