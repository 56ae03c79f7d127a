namespace FenveTor.IxvoRa.Interop.AMOm
{
    /// <summary>
    /// The runtime routes every extern member of this class to the COM object that is created from
    /// this CLSID. No member can have a managed body. Constructing this class with new creates the
    /// COM object through this GUID, so changing the GUID makes construction bind to a different
    /// COM class.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.Guid("67CB6C80-B4AD-11D0-A75C-002018345407")]
    public partial class AMObjectClass : DAMObject, AMObject, DAMObject2, IAMObject, IAMObject2, IAMRoleBasedEnclosure, IAMRoleBasedSecuredObject, IAMRoleBasedSecuredObject2, IAMRoleBasedSecuredObject3, IAMExtendedObject
    {

        /// <summary>
        /// Queries load actually requested properties to server This implementation is for the data transaction server,
        /// a hint to perform bulk loading on the server is accepted by each non abstract object
        /// Each logic uses this information to upload relevant data from the database. The logic can, but need not to check
        /// the requested property sets for matches, the general guidline is that additional unneccessary properties
        /// increase performance, it is even allowed to ignore the hints at all.
        /// It is mandatory to utilize this function for versioned objects within tansactional logic, since versioning
        /// relies data reloading which requires the "bulk loading hint".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [global::System.Runtime.InteropServices.DispId(1610743811)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMPropertyCollection LoadProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertySet PropertySet);

        /// <summary>
        /// Saves loaded properties. All properties that come with the collection are checked for changes (dirty ones are saved), all
        /// new member get added to the internal property set.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743812)]
        public virtual extern void SaveProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertyCollection PropertyCollection);

        /// <summary>
        /// Maintanance function for setting relations
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743813)]
        public virtual extern void AddRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject ChildObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.In()] bool Owning = true);

        /// <summary>
        /// Maintanance function for setting relations
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743814)]
        public virtual extern void DeleteRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject ChildObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Create an enumerator for child objects of one link object
        /// Note: The enumerator, received, must be released by the monikers Release method.
        /// If the Role is NULL or Null, the enumerator enumerates all child objects of the current object
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743815)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMEnumerator GetChildObjectEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Create an enumerator for parent objects of one link object
        /// Note: The enumerator, received, must be released by the monikers Release method.
        /// If the Role is NULL or Null, the enumerator enumerates all parent objects of the current object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743816)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMEnumerator GetParentObjectEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Create an enumeratorfor child links of one link object
        /// Note: The enumerator, received, must be released by the monikers Release method.
        /// If the Role is NULL or Null, the enumerator enumerates all child links of the current object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743817)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMEnumerator GetChildLinkEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Create an enumeratorfor parent links of one link object
        /// Note: The enumerator, received, must be released by the monikers Release method.
        /// If the Role is NULL or Null, the enumerator enumerates all parent links of the current object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743818)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMEnumerator GetParentLinkEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        ///  An universal query function for iterating through the current object
        ///  tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743820)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetUniqueParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743821)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetUniqueChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743822)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetUniqueParentLink([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743823)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetUniqueChildLink([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Universal query function for going up the specified link
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743824)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetLinkParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Universal query function for going down the specified link
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743825)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetLinkChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743826)]
        public virtual extern int GetParentCount([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743827)]
        public virtual extern int GetChildCount([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743828)]
        public virtual extern bool IsLinkObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// In addition to GetStorage, this method creates a new IStream like object.
        /// not neccessary, must fail within ecmpu only servers, must be implemented
        /// within database and proxy servers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743829)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] int grfMode);

        /// <summary>
        /// Creates a copy of the object with all non owning links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743834)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject CreateCopy([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string CopyLinkWithParentProperty = "");

        /// <summary>
        /// Creates a copy of the current object and all non owning objects (recursivly).
        /// All copied objects will be located in themselve and ancestors are linked with
        /// non owning links to the given section. When the call fails, the copied tree will
        /// not be removed, thats the responsability of the called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743835)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject CreateCopyInSection([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMSection Section);

        /// <summary>
        /// Indicates that this object will be linked with another object so that changes on one object
        /// will not influence another.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743836)]
        public virtual extern void CreateNewVersion();

        /// <summary>
        /// Freezes an object – means that no changes are allowed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743837)]
        public virtual extern void FreezeVersion();

        /// <summary>
        /// When a new version has been launched the creator might want to modify some of its properties,
        /// this must be done before changes are possible. Therefore and to allow the user not to lost current
        /// changes, the new version not directly becomes effective. To make it effective
        /// at the server and to all clients this function should be called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743838)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string BeginNewVersion();

        /// <summary>
        /// The opposite call of begin new version, equal to commit/abort transtaction.
        /// If the call does not abort versioning will continue with the cloned object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743839)]
        public virtual extern void EndNewVersion([global::System.Runtime.InteropServices.In()] bool fAbort);

        /// <summary>
        /// After versioning the version control system is operated on the version object. Reverting to another
        /// version is accomplished by copying all properties, contents, and links of the selected version
        /// object to this object and make the transition to the old version.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743841)]
        public virtual extern void RestoreVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject VersionObject);

        /// <summary>
        /// saveas Operation..
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743843)]
        public virtual extern void CopyDataOf([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject Object);

        /// <summary>
        /// Universal query function for going down the specified link until one is found
        /// that holds a value that equals the given one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743848)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetChildWithAttribute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object Value);

        /// <summary>
        /// Convenience function for getting a child object with a certain Name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743849)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetChildWithName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// Convenience function for getting a child object with a certain DisplayName.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743850)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetChildWithDisplayName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743851)]
        public virtual extern bool HasChildWithAttribute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object Value, [global::System.Runtime.InteropServices.In()] bool ContextIndependent);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743852)]
        public virtual extern bool HasChildWithName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name, [global::System.Runtime.InteropServices.In()] bool ContextIndependent);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743853)]
        public virtual extern bool HasChildWithDisplayName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName, [global::System.Runtime.InteropServices.In()] bool ContextIndependent);

        /// <summary>
        /// Convenience function that tests if the passed object is a child.
        /// Contextindependent search is assumed, so the method locks the child during search.
        /// If role parameter is NULL the function has to evaluate all links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743854)]
        public virtual extern bool IsChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject Object, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Convenience function that determines an unique childName. Appends "(n)" behind the passed name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743856)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetUniqueChildName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// Convenience function that determines an unique childDisplayName. Appends "(n)" behind the passed name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743857)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetUniqueChildDisplayName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string FullDisplayName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PartialDisplayName = "");

        /// <summary>
        /// Creates an enumerator that enumerates all child links with the specified role
        /// that have been deleted (versioning is actual implemented using this functionality, so it seems to
        /// to be required)
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743858)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMEnumerator GetDeletedChildrenEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Returns an object that was referenced via the specified link. This links host object only holds
        /// links marked as deleted.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743859)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMObject GetDeletedChildObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMLinkInfo DeletedChildLink);

        /// <summary>
        /// Removes the deleted link, not the object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743860)]
        public virtual extern void UnDeleteChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject DeletedChildObject);

        /// <summary>
        /// This is the public DBLock for the dispatch interface. The explicit DAMObject2.DBLock and
        /// IAMObject.DBLock further down cover the other interfaces. Every variant takes no
        /// timeout, so any waiting is up to the server; use DBLockWithTimeOut when a limit is
        /// needed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743862)]
        public virtual extern void DBLock();

        /// <summary>
        /// Preliminary functionality to update streams
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743865)]
        public virtual extern void BeginNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage);

        /// <summary>
        /// Preliminary functionality to update streams
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743866)]
        public virtual extern void EndNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] bool Abort);

        /// <summary>
        /// Maintanance function for setting relations
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743867)]
        public virtual extern void DeleteLinkRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject ChildObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Handle to internally call storages compression functions
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743868)]
        public virtual extern void CompressStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage, [global::System.Runtime.InteropServices.In()] bool Compress);

        /// <summary>
        /// Handle to internally call storages compression functions
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743869)]
        public virtual extern bool IsStreamCompressed([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage);

        /// <summary>
        /// Deletes a unique child by unlinking its unlinking object
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743870)]
        public virtual extern void RemoveUniqueChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Deletes the current object by removing it from its parent, which must be a container type. This allows remove
        /// from parent React on application of Privileges on the object itsel. If the container does not support
        /// remove from parent by security settings, this command will not work.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.DispId(1610743871)]
        public virtual extern void DisconnectFromUniqueParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// From here on, most members are explicit interface implementations. Several interfaces
        /// declare the same names with different signatures: a string role on the dispatch
        /// interfaces, a GUIDVB role on the vtable ones, and bool on some where others use int.
        /// Only one of each can be public, so callers reach the others only after casting to the
        /// interface.
        /// </summary>
        extern string DAMObject2.ObjectID
        {
            // The ID comes back as a BSTR and is marshalled into a new managed string on each
            // read. Cache it locally if it is compared often.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This is the same class object that IAMObject.Class and IAMExtendedObject.Class expose.
        /// Three getters exist only because each interface declares the property separately.
        /// </summary>
        extern AMClass DAMObject2.Class
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The result is marshalled as IDispatch, so callers must bind late or cast it themselves.
        /// No static type is known here.
        /// </summary>
        extern object DAMObject2.LaunchedLogicExtensions
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// FSource is copied from the type library and does not change how the call is marshalled.
        /// The public LoadProperties above serves the dispatch interface. This one is reached
        /// through a cast to DAMObject2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMPropertyCollection DAMObject2.LoadProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertySet PropertySet);

        /// <summary>
        /// Only properties carried in the passed collection are looked at. Properties loaded
        /// elsewhere but missing from it are not saved by this call.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.SaveProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertyCollection PropertyCollection);

        /// <summary>
        /// Owning defaults to true here. The GUIDVB overload expresses the same default as the
        /// integer 1, so both interfaces create owning links unless told otherwise.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.AddRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject ChildObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.In()] bool Owning = true);

        /// <summary>
        /// This removes the relation by child and role. The link object is not passed; use
        /// DeleteLinkRelation when a specific link object must be named.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.DeleteRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject ChildObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// A null Role is marshalled as a null BSTR, which by the contract on the public method
        /// enumerates all children. An empty string is a different BSTR from null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMEnumerator DAMObject2.GetChildObjectEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The same null-role rule applies: null enumerates parents of every role.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMEnumerator DAMObject2.GetParentObjectEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The same null-role rule applies to child links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMEnumerator DAMObject2.GetChildLinkEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The same null-role rule applies to parent links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMEnumerator DAMObject2.GetParentLinkEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The dispatch interface returns AMObjectQuery, while IAMObject.NewQuery returns
        /// IAMObjectQuery. They are separate getters even though the name is shared.
        /// </summary>
        extern AMObjectQuery DAMObject2.NewQuery
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The role is a string here and a GUIDVB on IAMObject. Callers holding a role GUID must
        /// use the IAMObject overload or convert the GUID to a string first.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetUniqueParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Same as GetUniqueParent but downward; the role is passed as a string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetUniqueChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Returns the link object rather than the parent object at the far end.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetUniqueParentLink([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Returns the link object rather than the child object at the far end.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetUniqueChildLink([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The role is a string here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetLinkParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The role is a string here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetLinkChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The count is a signed int on this interface and a uint on IAMObject, so a caller
        /// switching interfaces must change the type of the variable that holds the result.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int DAMObject2.GetParentCount([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Signed here and unsigned on IAMObject, as with GetParentCount.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int DAMObject2.GetChildCount([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Returns bool here, while IAMObject.IsLinkObject returns a 32-bit int for the same
        /// question.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool DAMObject2.IsLinkObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// grfMode is an int here and a uint on IAMObject.GetStream, which also takes a stream
        /// interface ID. The object is returned as IUnknown and must be cast to the stream
        /// interface the caller needs.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        extern object DAMObject2.GetStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] int grfMode);

        /// <summary>
        /// Each get and set crosses the COM boundary as a BSTR. A null string sets a null BSTR,
        /// which is not the same as an empty name.
        /// </summary>
        extern string DAMObject2.Name
        {
            // The getter allocates a new managed string on each call.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled in only, so the object never writes the string back.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The display name is separate from Name; the GetChildWith and HasChildWith helpers take
        /// them as separate arguments.
        /// </summary>
        extern string DAMObject2.DisplayName
        {
            // The getter allocates a new managed string on each call.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled in only.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The default empty string is passed as an empty BSTR, not as null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.CreateCopy([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string CopyLinkWithParentProperty = "");

        /// <summary>
        /// The section is passed as AMSection here and as IAMSection on IAMObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.CreateCopyInSection([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMSection Section);

        /// <summary>
        /// Returns void here, while IAMObject.CreateNewVersion returns the new GUIDVB. Use that
        /// overload when the identifier is needed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.CreateNewVersion();

        /// <summary>
        /// Freezing has no inverse in this class.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.FreezeVersion();

        /// <summary>
        /// Returns the version identifier as a string here, and as a GUIDVB on IAMObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string DAMObject2.BeginNewVersion();

        /// <summary>
        /// This must follow BeginNewVersion. fAbort is a bool here and an int on IAMObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.EndNewVersion([global::System.Runtime.InteropServices.In()] bool fAbort);

        /// <summary>
        /// The dispatch interface exposes versions as an AMEnumerator, while
        /// IAMExtendedObject.Versions returns an IEnumAMLINK.
        /// </summary>
        extern AMEnumerator DAMObject2.VersionEnumerator
        {
            // Each read crosses COM and may return a new enumerator.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The version object is passed as AMObject here and as IAMObject on the other interfaces.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.RestoreVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject VersionObject);

        /// <summary>
        /// AMOBJECTFLAGS is returned by value as an enum; no marshalling attribute is needed.
        /// </summary>
        extern AMOBJECTFLAGS DAMObject2.Flags
        {
            // Zero means no flags, according to the contract on IAMObject.Flags.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The source object is passed as AMObject here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.CopyDataOf([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject Object);

        /// <summary>
        /// The effectivity dates are returned as COM DATE values converted to System.DateTime.
        /// </summary>
        extern System.DateTime DAMObject2.EffectivityStartDate
        {
            // The getter has no setter, so the dates are read-only through this class.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Read-only, like EffectivityStartDate.
        /// </summary>
        extern System.DateTime DAMObject2.EffectivityEndDate
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The dispatch interface returns AMSection, and IAMObject returns IAMSection.
        /// </summary>
        extern AMSection DAMObject2.AMSection
        {
            // The section is returned as an interface pointer.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The object is returned as IDispatch, so it is late-bound.
        /// </summary>
        extern object DAMObject2.LaunchedObject
        {
            // Callers must bind late or cast; no static type is known here.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Value is a ref VARIANT marked In. The object is passed by reference for marshalling, but
        /// is not expected to come back changed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetChildWithAttribute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object Value);

        /// <summary>
        /// A string-role lookup by Name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetChildWithName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// A string-role lookup by DisplayName.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetChildWithDisplayName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName);

        /// <summary>
        /// ContextIndependent is required on this interface. On IAMObject it is optional with a
        /// default of 0.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool DAMObject2.HasChildWithAttribute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object Value, [global::System.Runtime.InteropServices.In()] bool ContextIndependent);

        /// <summary>
        /// Same as HasChildWithAttribute: the flag is required here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool DAMObject2.HasChildWithName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name, [global::System.Runtime.InteropServices.In()] bool ContextIndependent);

        /// <summary>
        /// Same as HasChildWithAttribute: the flag is required here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool DAMObject2.HasChildWithDisplayName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName, [global::System.Runtime.InteropServices.In()] bool ContextIndependent);

        /// <summary>
        /// Returns bool here and int on IAMObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool DAMObject2.IsChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject Object, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Returns a string here and a GUIDVB on IAMObject.VersionID.
        /// </summary>
        extern string DAMObject2.VersionID
        {
            // Marshalled as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The suffix pattern is described on the public overload.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string DAMObject2.GetUniqueChildName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// PartialDisplayName defaults to an empty BSTR, not to null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string DAMObject2.GetUniqueChildDisplayName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string FullDisplayName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PartialDisplayName = "");

        /// <summary>
        /// Returns AMEnumerator here and IEnumAMLINK on IAMObject.GetDeletedChildren.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMEnumerator DAMObject2.GetDeletedChildrenEnumerator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Takes AMLinkInfo here, while the IAMObject overload takes a ref AMLINK struct.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMObject DAMObject2.GetDeletedChildObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMLinkInfo DeletedChildLink);

        /// <summary>
        /// The deleted child is passed as AMObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.UnDeleteChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject DeletedChildObject);

        /// <summary>
        /// Read-only count, returned as a signed int.
        /// </summary>
        extern int DAMObject2.VersionCount
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes no timeout; see DBLockWithTimeOut.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.DBLock();

        /// <summary>
        /// Returns bool here and int on IAMObject.
        /// </summary>
        extern bool DAMObject2.ExistsInParentContext
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Check this before BeginNewVersion, since the getter lets a caller test first instead of
        /// handling a failure.
        /// </summary>
        extern bool DAMObject2.CanBeginNewVersion
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Pair this with EndNewStorageVersion on the same storage.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.BeginNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage);

        /// <summary>
        /// Abort is a bool here and an int on IAMObject.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.EndNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] bool Abort);

        /// <summary>
        /// Unlike DeleteRelation, this names the link object explicitly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.DeleteLinkRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMObject ChildObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Compress is a bool on every interface that declares it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.CompressStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage, [global::System.Runtime.InteropServices.In()] bool Compress);

        /// <summary>
        /// Returns bool on every interface that declares it.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool DAMObject2.IsStreamCompressed([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage);

        /// <summary>
        /// The role is a string here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.RemoveUniqueChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// The role is a string here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void DAMObject2.DisconnectFromUniqueParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// This is the public form for the class's own interface; IAMObject2 has its explicit twin
        /// below. The unit of TimeOut is not stated here.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DBLockWithTimeOut([global::System.Runtime.InteropServices.In()] int TimeOut);

        /// <summary>
        /// This returns the same data as DAMObject2.Class, through the vtable interface.
        /// </summary>
        extern AMClass IAMObject.Class
        {
            // The class is returned as an interface pointer.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The result is IDispatch, as on DAMObject2.
        /// </summary>
        extern object IAMObject.LaunchedLogicExtensions
        {
            // Late-bound.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// This is the IAMObject route to LoadProperties.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMPropertyCollection IAMObject.LoadProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertySet PropertySet);

        /// <summary>
        /// This is the IAMObject route to SaveProperties.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMObject.SaveProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertyCollection PropertyCollection);

        /// <summary>
        /// fOwning is an int where the dispatch overload uses a bool. The default of 1 means
        /// owning, and Role is a GUIDVB passed by reference.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ChildObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] int fOwning = 1);

        /// <summary>
        /// Takes IDs instead of objects, so the caller does not need live instances of the link and
        /// child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddRelationByID([global::System.Runtime.InteropServices.In()] ref GUIDVB LinkObjectID, [global::System.Runtime.InteropServices.In()] ref GUIDVB ChildObjectID, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] int fOwning = 1);

        /// <summary>
        /// The GUIDVB-role counterpart of DeleteRelation(AMObject, string).
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DeleteRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ChildObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// An ID-only form of DeleteRelation.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DeleteRelationByID([global::System.Runtime.InteropServices.In()] ref GUIDVB ChildObjectID, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Returns a raw link enumerator (IEnumAMLINK) rather than an AMEnumerator.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IEnumAMLINK GetChildren([global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Returns a raw link enumerator (IEnumAMLINK) for parents.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IEnumAMLINK GetParents([global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// In addition to GetStorage, this method creates a new IStream like object.
        /// not neccessary, must fail within ecmpu only servers, must be implemented
        /// within database and proxy servers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] uint grfMode, [global::System.Runtime.InteropServices.In()] ref System.Guid riidStream);

        /// <summary>
        /// Returns the object query interface for querying other objects.
        /// </summary>
        extern IAMObjectQuery IAMObject.NewQuery
        {
            // Returns IAMObjectQuery; DAMObject2.NewQuery returns AMObjectQuery.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetUniqueParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetUniqueChild([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetUniqueParentLink([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetUniqueChildLink([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Universal query function for going up the specified link
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetLinkParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Universal query function for going down the specified link
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetLinkChild([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern uint GetParentCount([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern uint GetChildCount([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int IsLinkObject([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// The same Name property as on DAMObject2, declared again by IAMObject.
        /// </summary>
        extern string IAMObject.Name
        {
            // Marshalled as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled in only.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The same DisplayName property, declared again by IAMObject.
        /// </summary>
        extern string IAMObject.DisplayName
        {
            // Marshalled as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled in only.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The default empty string becomes an empty BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMObject.CreateCopy([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string CopyLinkWithParentProperty = "");

        /// <summary>
        /// Creates a copy of the current object and all non owning objects (recursivly).
        /// All copied objects will be located in themselve and ancestors are linked with
        /// non owning links to the given section. When the call fails, the copied tree will
        /// not be removed, thats the responsability of the called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject CreateCopyInSection([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMSection lpAMSection);

        /// <summary>
        /// Indicates that this object will be linked with another object so that changes on one object
        /// will not influence another.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern GUIDVB IAMObject.CreateNewVersion();

        /// <summary>
        /// Freezes an object – means that no changes are allowed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMObject.FreezeVersion();

        /// <summary>
        /// When a new version has been launched the creator might want to modify some of its properties,
        /// this must be done before changes are possible. Therefore and to allow the user not to lost current
        /// changes, the new version not directly becomes effective. To make it effective
        /// at the server and to all clients this function should be called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern GUIDVB IAMObject.BeginNewVersion();

        /// <summary>
        /// The opposite call of begin new version, equal to commit/abort transtaction.
        /// If the call does not abort versioning will continue with the cloned object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EndNewVersion([global::System.Runtime.InteropServices.In()] int fAbort);

        /// <summary>
        /// After versioning the version control system is operated on the version object. Reverting to another
        /// version is accomplished by copying all properties, contents, and links of the selected version
        /// object to this object and make the transition to the old version.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RestoreVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpVersionObject);

        /// <summary>
        /// Returns flags of the object. The flags only operate in the scope of the client. Zero will be returned when no flags are supported or set.
        /// </summary>
        extern AMOBJECTFLAGS IAMObject.Flags
        {
            // Zero means no flags.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// saveas Operation..
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CopyDataOf([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMObject);

        /// <summary>
        /// Effectivity Period..
        /// </summary>
        extern System.DateTime IAMObject.EffectivityStartDate
        {
            // Returns a DateTime; there is no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Effectivity Period..
        /// </summary>
        extern System.DateTime IAMObject.EffectivityEndDate
        {
            // Returns a DateTime; there is no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Gibt die Section Instanz des Objektes an<BR>
        /// </summary>
        extern IAMSection IAMObject.AMSection
        {
            // Returns IAMSection.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the Launched Object (.NET)<BR>
        /// </summary>
        extern object IAMObject.LaunchedObject
        {
            // Late-bound IDispatch.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Universal query function for going down the specified link until one is found
        /// that holds a value that equals the given one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetChildWithAttribute([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrAttrName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object lpValue);

        /// <summary>
        /// Convenience function for getting a child object with a certain Name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetChildWithName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// Convenience function for getting a child object with a certain DisplayName.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetChildWithDisplayName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int HasChildWithAttribute([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrAttrName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object lpValue, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(0)] int fContextIndependent, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()] ref GUIDVB lpIgnoreChildID);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int HasChildWithName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(0)] int fContextIndependent, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()] ref GUIDVB lpIgnoreChildID);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int HasChildWithDisplayName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(0)] int fContextIndependent, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()] ref GUIDVB lpIgnoreChildID);

        /// <summary>
        /// Convenience function that tests if the passed object is a child.
        /// Contextindependent search is assumed, so the method locks the child during search.
        /// If role parameter is NULL the function has to evaluate all links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int IsChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewCollection GetChildCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetChildCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewROCollection GetChildROCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewCollection GetParentCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetParentCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewROCollection GetParentROCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewCollection GetCombinedChildrenCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetChildCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewROCollection GetCombinedChildrenROCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewCollection GetCombinedParentsCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetParentCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMTableViewROCollection GetCombinedParentsROCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Returns the version id of this object<BR>
        /// </summary>
        extern GUIDVB IAMObject.VersionID
        {
            // A GUIDVB by value, unlike the string form on DAMObject2.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Convenience function that determines an unique childName. Appends "(n)" behind the passed name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetUniqueChildName([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// Convenience function that determines an unique childDisplayName. Appends "(n)" behind the passed name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetUniqueChildDisplayName([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrFullDisplayName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrPartialDisplayName = "");

        /// <summary>
        /// Creates an enumerator that enumerates all child links with the specified role
        /// that have been deleted (versioning is actual implemented using this functionality, so it seems to
        /// to be required)
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IEnumAMLINK GetDeletedChildren([global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Returns an object that was referenced via the specified link. This links host object only holds
        /// links marked as deleted.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetDeletedChildObject([global::System.Runtime.InteropServices.In()] ref AMLINK lpamDeletedLink);

        /// <summary>
        /// Removes the deleted link, not the object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void UnDeleteChild([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMDeletedChildObject);

        /// <summary>
        /// A signed int count.
        /// </summary>
        extern int IAMObject.VersionCount
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes no timeout.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMObject.DBLock();

        /// <summary>
        /// Returns an int here, while DAMObject2 returns bool.
        /// </summary>
        extern int IAMObject.ExistsInParentContext
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns bool on both interfaces.
        /// </summary>
        extern bool IAMObject.CanBeginNewVersion
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Preliminary functionality to update streams
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMObject.BeginNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage);

        /// <summary>
        /// Preliminary functionality to update streams
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EndNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage, [global::System.Runtime.InteropServices.In()] int fAbort);

        /// <summary>
        /// Maintanance function for setting relations
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DeleteLinkRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ChildObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Handle to internally call storages compression functions
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMObject.CompressStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage, [global::System.Runtime.InteropServices.In()] bool Compress);

        /// <summary>
        /// Handle to internally call storages compression functions
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMObject.IsStreamCompressed([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage);

        /// <summary>
        /// Deletes a unique child by unlinking its unlinking object
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveUniqueChild([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Deletes the current object by removing it from its parent, which must be a container type. This allows remove
        /// from parent React on application of Privileges on the object itsel. If the container does not support
        /// remove from parent by security settings, this command will not work.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DisconnectFromUniqueParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// The explicit twin of the public DBLockWithTimeOut, reached only through IAMObject2.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMObject2.DBLockWithTimeOut([global::System.Runtime.InteropServices.In()] int TimeOut);

        /// <summary>
        /// Returns a unique UserId of the process that holds a lock on the object (DBLock).<br></br>This only implies a securityobject. Internally the method DBLock still is in use. So objects are locked even of they are not implemented as securityobjetcs. <BR>
        /// </summary>
        extern object IAMObject2.LockedBy
        {
            // LockedBy is returned as a VARIANT, so the managed type depends on what the server
            // puts in it. Check the type before casting.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Creates a copy of the object with all non owning links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject CreateCopyWithNonOwningLinks();

        /// <summary>
        /// Returns the first object of a given role.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject GetFirstParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Convenience class that can be used on versioned or unversioned objects.
        /// On versioned objects this means that on the last version only. If no new version exists, it changes the class of all objects
        /// that belong to the current version (all objects produced using IAMObject.CreateNewVersion).
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ChangeClass([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMClass lpNewClass);

        /// <summary>
        /// In addition to GetStorage, this method creates a new IStream like object.
        /// not neccessary, must fail within ecmpu only servers, must be implemented
        /// within database and proxy servers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetWritableStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] ref System.Guid riidStream, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrPassWord);

        /// <summary>
        /// Returns true if object has never been changed
        /// </summary>
        extern int IAMObject2.IsSaved
        {
            // This is an int, not a bool, so compare it with zero rather than casting it.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// This adds fIsolate to EndNewVersion; both flags are ints.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void EndNewVersionEx([global::System.Runtime.InteropServices.In()] int fAbort, [global::System.Runtime.InteropServices.In()] int fIsolate);

        /// <summary>
        /// Check if user (GetUserName()) has read and or write access to svestem-storage
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CheckStorageSecurity([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage, [global::System.Runtime.InteropServices.In()] int fNeedWriteAccess);

        /// <summary>
        /// Returns a retrieved sequence number from object<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialName()]
        public virtual extern int get_NextSequenceNumber([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string SequenceName);

        /// <summary>
        /// Set the latest number for the sequence, that is read<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ResetSequence([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string SequenceName, [global::System.Runtime.InteropServices.In()] int lNewSequenceNumber);

        /// <summary>
        /// Delegates to logic of Object. Assignment is created, but not stored yet Object has to access database storage
        /// in the end.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMUserRoleAssignment NewAssignment([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserOrUsergroup, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMUserRole UserRole);

        /// <summary>
        /// Implements algorithm, assignments that have not yet been propagated are taken
        /// to create new sub assignments for all childs of enclosure. Enclosure has to do remote access
        /// for old assingments. The function acts as a replacement of replace assignments for
        /// links. Both functionality must coexist and were gradually use the new one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceAssignments([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMRoleBasedEnclosure Enclosure);

        /// <summary>
        /// When an older rle implementation does not support general SetRoleAssignments functionality, this
        /// function must do everythingto establish SetRoleAssignments. This definitelly means to copy
        /// all local sub assignments to assignments of all objects that are inaccessible for us really.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void PropagateAssignments();

        /// <summary>
        /// Checks of logged on user (ela when executed without impersonation anyway user will
        /// serve as guest account) has the privilege PrivilegeName.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool HasPrivilege([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName);

        /// <summary>
        /// Checks of logged on user (ela when executed without impersonation anyway user will
        /// serve as guest account) has the privilege PrivilegeName.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool UserHasPrivilege([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName);

        /// <summary>
        /// The public form reports errors through COM. The IAMRoleBasedSecuredObject2 and 3
        /// versions are documented as giving no error info.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool UserHasRole([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string RoleName);

        /// <summary>
        /// Same as HasPrivilege, but is early bound (enhanced performance) and
        /// provides no error info in order to make it usable from scripting clients
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMRoleBasedSecuredObject2.HasPrivilege([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName);

        /// <summary>
        /// Enumerate all privileges of this object<br></br>Multiple privileges with the same name are possible<br></br>Supports streaming above 100.000 records
        /// </summary>
        extern AMTableViewROCollection IAMRoleBasedSecuredObject2.Privileges
        {
            // Each read returns a read-only collection; the summary says it can stream large
            // result sets.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Same as UserHasPrivilege, but is early bound (enhanced performance) and
        /// provides no error info in order to make it usable from scripting clients
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMRoleBasedSecuredObject2.UserHasPrivilege([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName);

        /// <summary>
        /// Same as UserHasRole, but is early bound (enhanced performance) and
        /// provides no error info in order to make it usable from scripting clients
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMRoleBasedSecuredObject2.UserHasRole([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string RoleName);

        /// <summary>
        /// Same as HasPrivilege, but is early bound (enhanced performance) and
        /// provides no error info in order to make it usable from scripting clients
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMRoleBasedSecuredObject3.HasPrivilege([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName);

        /// <summary>
        /// Enumerate all privileges of this object<br></br>Multiple privileges with the same name are possible<br></br>Supports streaming above 100.000 records
        /// </summary>
        extern AMTableViewROCollection IAMRoleBasedSecuredObject3.Privileges
        {
            // Same as the IAMRoleBasedSecuredObject2 Privileges getter, declared again on
            // interface 3.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Same as UserHasPrivilege, but is early bound (enhanced performance) and
        /// provides no error info in order to make it usable from scripting clients
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMRoleBasedSecuredObject3.UserHasPrivilege([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName);

        /// <summary>
        /// Same as UserHasRole, but is early bound (enhanced performance) and
        /// provides no error info in order to make it usable from scripting clients
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMRoleBasedSecuredObject3.UserHasRole([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string RoleName);

        /// <summary>
        /// In case we are working with an RLE protected object, it might be, that the object itself is not protected at all but its enclosure
        /// When doing roebac security cheks, this function can be used to use the methods on the enclosure instead on the object itself.<BR>
        /// </summary>
        extern IAMObject IAMRoleBasedSecuredObject3.EnclosureObject
        {
            // Returns the enclosure to run security checks on when the object itself is not
            // protected.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Particular addon function to resolve indirect privileges granted to security classes or users<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsPrivilegeGrantedToUser([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PrivilegeName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string UserName = "", [global::System.Runtime.InteropServices.In()] int lFlags = 0);

        /// <summary>
        /// Long id with heirarchy
        /// </summary>
        extern string IAMExtendedObject.LongID
        {
            // The long ID is returned as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Short Id
        /// </summary>
        extern GUIDVB IAMExtendedObject.ShortID
        {
            // The short ID is a GUIDVB by value, unlike the string LongID.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// ObjectClass object that represents Class of object
        /// </summary>
        extern AMClass IAMExtendedObject.Class
        {
            // The same class object as on the other interfaces.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Pointer to the launched Logic project extension
        /// </summary>
        extern object IAMExtendedObject.LaunchedLogicExtensions
        {
            // Late-bound IDispatch.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Queries load actually requested properties to server This implementation is for the data transaction server,
        /// a hint to perform bulk loading on the server is accepted by each non abstract object
        /// Each logic uses this information to upload relevant data from the database. The logic can, but need not to check
        /// the requested property sets for matches, the general guidline is that additional unneccessary properties
        /// increase performance, it is even allowed to ignore the hints at all.
        /// It is mandatory to utilize this function for versioned objects within tansactional logic, since versioning
        /// relies data reloading which requires the "bulk loading hint".
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMPropertyCollection IAMExtendedObject.LoadProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertySet PropertySet);

        /// <summary>
        /// Saves loaded properties. All properties that come with the collection are checked for changes (dirty ones are saved), all
        /// new member get added to the internal property set.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.SaveProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMPropertyCollection PropertyCollection);

        /// <summary>
        /// The explicit IAMExtendedObject form; it has the same signature as the public IAMObject
        /// AddRelation.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.AddRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ChildObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] int fOwning = 1);

        /// <summary>
        /// This is the ID-based form; fOwning defaults to 1.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.AddRelationByID([global::System.Runtime.InteropServices.In()] ref GUIDVB LinkObjectID, [global::System.Runtime.InteropServices.In()] ref GUIDVB ChildObjectID, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] int fOwning = 1);

        /// <summary>
        /// This is the GUIDVB-role delete.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.DeleteRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ChildObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// This is the ID-only delete.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.DeleteRelationByID([global::System.Runtime.InteropServices.In()] ref GUIDVB ChildObjectID, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Returns IEnumAMLINK.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IEnumAMLINK IAMExtendedObject.GetChildren([global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Returns IEnumAMLINK.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IEnumAMLINK IAMExtendedObject.GetParents([global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// In addition to GetStorage, this method creates a new IStream like object.
        /// not neccessary, must fail within ecmpu only servers, must be implemented
        /// within database and proxy servers.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        extern object IAMExtendedObject.GetStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage AMStorage, [global::System.Runtime.InteropServices.In()] uint grfMode, [global::System.Runtime.InteropServices.In()] ref System.Guid riidStream);

        /// <summary>
        /// Returns the object query interface for querying other objects.
        /// </summary>
        extern IAMObjectQuery IAMExtendedObject.NewQuery
        {
            // Returns IAMObjectQuery.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetUniqueParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetUniqueChild([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetUniqueParentLink([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetUniqueChildLink([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Universal query function for going up the specified link
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetLinkParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Universal query function for going down the specified link
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetLinkChild([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern uint IAMExtendedObject.GetParentCount([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern uint IAMExtendedObject.GetChildCount([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// An universal query function for iterating through the current object
        /// tree. 
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int IAMExtendedObject.IsLinkObject([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Name is declared again by IAMExtendedObject.
        /// </summary>
        extern string IAMExtendedObject.Name
        {
            // Marshalled as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled in only.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// DisplayName is declared again by IAMExtendedObject.
        /// </summary>
        extern string IAMExtendedObject.DisplayName
        {
            // Marshalled as a BSTR.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The value is marshalled in only.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.In()]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The default empty string becomes an empty BSTR.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.CreateCopy([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string CopyLinkWithParentProperty = "");

        /// <summary>
        /// Creates a copy of the current object and all non owning objects (recursivly).
        /// All copied objects will be located in themselve and ancestors are linked with
        /// non owning links to the given section. When the call fails, the copied tree will
        /// not be removed, thats the responsability of the called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.CreateCopyInSection([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMSection lpAMSection);

        /// <summary>
        /// Indicates that this object will be linked with another object so that changes on one object
        /// will not influence another.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern GUIDVB IAMExtendedObject.CreateNewVersion();

        /// <summary>
        /// Freezes an object – means that no changes are allowed.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.FreezeVersion();

        /// <summary>
        /// When a new version has been launched the creator might want to modify some of its properties,
        /// this must be done before changes are possible. Therefore and to allow the user not to lost current
        /// changes, the new version not directly becomes effective. To make it effective
        /// at the server and to all clients this function should be called.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern GUIDVB IAMExtendedObject.BeginNewVersion();

        /// <summary>
        /// The opposite call of begin new version, equal to commit/abort transtaction.
        /// If the call does not abort versioning will continue with the cloned object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.EndNewVersion([global::System.Runtime.InteropServices.In()] int fAbort);

        /// <summary>
        /// An enumerator that uses the IAMVersion interface to provide all versions.
        /// </summary>
        extern IEnumAMLINK IAMExtendedObject.Versions
        {
            // Returns IEnumAMLINK, unlike DAMObject2.VersionEnumerator.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// After versioning the version control system is operated on the version object. Reverting to another
        /// version is accomplished by copying all properties, contents, and links of the selected version
        /// object to this object and make the transition to the old version.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.RestoreVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpVersionObject);

        /// <summary>
        /// Returns flags of the object. The flags only operate in the scope of the client. Zero will be returned when no flags are supported or set.
        /// </summary>
        extern AMOBJECTFLAGS IAMExtendedObject.Flags
        {
            // Zero means no flags.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// saveas Operation..
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.CopyDataOf([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMObject);

        /// <summary>
        /// Effectivity Period..
        /// </summary>
        extern System.DateTime IAMExtendedObject.EffectivityStartDate
        {
            // Returns a DateTime; there is no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Effectivity Period..
        /// </summary>
        extern System.DateTime IAMExtendedObject.EffectivityEndDate
        {
            // Returns a DateTime; there is no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Gibt die Section Instanz des Objektes an<BR>
        /// </summary>
        extern IAMSection IAMExtendedObject.AMSection
        {
            // Returns IAMSection.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns the Launched Object (.NET)<BR>
        /// </summary>
        extern object IAMExtendedObject.LaunchedObject
        {
            // Late-bound IDispatch.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// Universal query function for going down the specified link until one is found
        /// that holds a value that equals the given one.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetChildWithAttribute([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrAttrName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object lpValue);

        /// <summary>
        /// Convenience function for getting a child object with a certain Name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetChildWithName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// Convenience function for getting a child object with a certain DisplayName.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetChildWithDisplayName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int IAMExtendedObject.HasChildWithAttribute([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrAttrName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object lpValue, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(0)] int fContextIndependent, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()] ref GUIDVB lpIgnoreChildID);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int IAMExtendedObject.HasChildWithName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(0)] int fContextIndependent, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()] ref GUIDVB lpIgnoreChildID);

        /// <summary>
        /// Convenience function that test if specified carrier object has a specified child.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int IAMExtendedObject.HasChildWithDisplayName([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string DisplayName, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(0)] int fContextIndependent, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()] ref GUIDVB lpIgnoreChildID);

        /// <summary>
        /// Convenience function that tests if the passed object is a child.
        /// Contextindependent search is assumed, so the method locks the child during search.
        /// If role parameter is NULL the function has to evaluate all links.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern int IAMExtendedObject.IsChild([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewCollection IAMExtendedObject.GetChildCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetChildCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewROCollection IAMExtendedObject.GetChildROCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewCollection IAMExtendedObject.GetParentCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetParentCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewROCollection IAMExtendedObject.GetParentROCollection([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewCollection IAMExtendedObject.GetCombinedChildrenCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetChildCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewROCollection IAMExtendedObject.GetCombinedChildrenROCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Creates a collection with child objects<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewCollection IAMExtendedObject.GetCombinedParentsCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Same as GetParentCollection but returns a read only collection that allows streaming.<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern AMTableViewROCollection IAMExtendedObject.GetCombinedParentsROCollection([global::System.Runtime.InteropServices.In()] uint ulNumCollections, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref System.Guid iid, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional(), global::System.Runtime.InteropServices.DefaultParameterValue(1)] int fOwning, [global::System.Runtime.InteropServices.In(), global::System.Runtime.InteropServices.Optional()][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)][global::System.Runtime.CompilerServices.IDispatchConstant]  object PropertyDefCollection, [global::System.Runtime.InteropServices.In()] int SortOn = -1);

        /// <summary>
        /// Returns the version id of this object<BR>
        /// </summary>
        extern GUIDVB IAMExtendedObject.VersionID
        {
            // A GUIDVB by value.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Convenience function that determines an unique childName. Appends "(n)" behind the passed name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string IAMExtendedObject.GetUniqueChildName([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Name);

        /// <summary>
        /// Convenience function that determines an unique childDisplayName. Appends "(n)" behind the passed name.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        extern string IAMExtendedObject.GetUniqueChildDisplayName([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrFullDisplayName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string bstrPartialDisplayName = "");

        /// <summary>
        /// Creates an enumerator that enumerates all child links with the specified role
        /// that have been deleted (versioning is actual implemented using this functionality, so it seems to
        /// to be required)
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IEnumAMLINK IAMExtendedObject.GetDeletedChildren([global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Returns an object that was referenced via the specified link. This links host object only holds
        /// links marked as deleted.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        extern IAMObject IAMExtendedObject.GetDeletedChildObject([global::System.Runtime.InteropServices.In()] ref AMLINK lpamDeletedLink);

        /// <summary>
        /// Removes the deleted link, not the object.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.UnDeleteChild([global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMDeletedChildObject);

        /// <summary>
        /// A signed int count.
        /// </summary>
        extern int IAMExtendedObject.VersionCount
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Takes no timeout.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.DBLock();

        /// <summary>
        /// Returns an int.
        /// </summary>
        extern int IAMExtendedObject.ExistsInParentContext
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Returns bool.
        /// </summary>
        extern bool IAMExtendedObject.CanBeginNewVersion
        {
            // The getter has no setter.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Preliminary functionality to update streams
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.BeginNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage);

        /// <summary>
        /// Preliminary functionality to update streams
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.EndNewStorageVersion([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage lpAMStorage, [global::System.Runtime.InteropServices.In()] int fAbort);

        /// <summary>
        /// Maintanance function for setting relations
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.DeleteLinkRelation([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ChildObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role);

        /// <summary>
        /// Handle to internally call storages compression functions
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.CompressStream([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage, [global::System.Runtime.InteropServices.In()] bool Compress);

        /// <summary>
        /// Handle to internally call storages compression functions
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool IAMExtendedObject.IsStreamCompressed([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMStorage Storage);

        /// <summary>
        /// Deletes a unique child by unlinking its unlinking object
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.RemoveUniqueChild([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Deletes the current object by removing it from its parent, which must be a container type. This allows remove
        /// from parent React on application of Privileges on the object itsel. If the container does not support
        /// remove from parent by security settings, this command will not work.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern void IAMExtendedObject.DisconnectFromUniqueParent([global::System.Runtime.InteropServices.In()] ref GUIDVB rroleid);

        /// <summary>
        /// Allows to link a remote parent without moving any data (server only)<br></br><br></br>
        ///User must provide a valid Storage
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void CreateRemoteParent([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject ParentObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject LinkObject, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string Role);

        /// <summary>
        /// Implements the sequenece by zooming to IAMSimpleObject and names a property<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object GetAttribute([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName);

        /// <summary>
        /// Value is a ref VARIANT marked In. Location and effectivity type select where the
        /// attribute is written, so the same name can land in different places.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetAttribute([global::System.Runtime.InteropServices.In()] AMPROPERTYLOCATION PropertyLocation, [global::System.Runtime.InteropServices.In()] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In()] ref object Value);

        /// <summary>
        /// This must name the same location and effectivity type that were used to set the
        /// attribute.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DeleteAttribute([global::System.Runtime.InteropServices.In()] AMPROPERTYLOCATION PropertyLocation, [global::System.Runtime.InteropServices.In()] AMPROPERTYEFFECTIVITYTYPES PropertyEffectivityType, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string AttributeName);

        /// <summary>
        /// Looks properties up by set name and returns an AMPropertyCollection.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.InteropServices.TypeLibFunc(global::System.Runtime.InteropServices.TypeLibFuncFlags.FSource)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern AMPropertyCollection GetLoadedProperties([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PropertySetName);

        /// <summary>
        /// Pair this with Unlock; IsLocked reports the state as an int.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Lock();

        /// <summary>
        /// Releases what Lock took.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Unlock();

        /// <summary>
        /// Returns an int, so compare it with zero.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int IsLocked();

        /// <summary>
        /// The result is IUnknown and must be cast. fChildren and fReadOnly are int flags, and
        /// PropertyDefCollection here is required, with no optional default.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IUnknown)]
        public virtual extern object GetRunningCollection([global::System.Runtime.InteropServices.In()] int fChildren, [global::System.Runtime.InteropServices.In()] int fReadOnly, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] ref GUIDVB SortingRole, [global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]  object PropertyDefCollection);

        /// <summary>
        /// Both roles are GUIDVB values passed by reference.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string GetPropertyPath([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PropertyName, [global::System.Runtime.InteropServices.In()] ref GUIDVB InitialRole, [global::System.Runtime.InteropServices.In()] ref GUIDVB SubsequentRole);

        /// <summary>
        /// This takes one more subsequent role than GetPropertyPath.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string PropertyPathToID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PropertyName, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr), global::System.Runtime.InteropServices.In()] string PropertyPath, [global::System.Runtime.InteropServices.In()] ref GUIDVB InitialRole, [global::System.Runtime.InteropServices.In()] ref GUIDVB SubsequentRole1, [global::System.Runtime.InteropServices.In()] ref GUIDVB SubsequentRole2);

        /// <summary>
        /// A more performant and secure way of setting relations<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LinkedTo([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] IAMObject lpAMParentObject, [global::System.Runtime.InteropServices.In()] ref GUIDVB Role, [global::System.Runtime.InteropServices.In()] int fOwning);

        /// <summary>
        /// Applies security intellgence<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ReEvaluateSecurity();

        /// <summary>
        /// Determines if any property has changed compared to a reference date<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ChangedProperty([global::System.Runtime.InteropServices.In()] System.DateTime dtSince, out bool Changed);

        /// <summary>
        /// Determines if any incomming link ahs changed compared to a referencedate<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ChangedIncommingLink([global::System.Runtime.InteropServices.In()] System.DateTime dtSince, out bool Changed);

        /// <summary>
        /// Determines if an outgoing link has changed compared to a reference date<BR>
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ChangedOutGoingLink([global::System.Runtime.InteropServices.In()] System.DateTime dtSince, out bool Changed);

        /// <summary>
        /// Creates a Subobject with the specified class that is invisible for all Clients expect
        /// for complex classes which must support also remote access to its subclasses in order
        /// to support intelligence that lies in the service module. Do not use this call outside Logic modules!
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern IAMObject NewSubObject([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface), global::System.Runtime.InteropServices.In()] AMClass Class);
    }
}
