namespace FenveTor.IxvoRa.Meridian.Server {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using AMEdm = FenveTor.IxvoRa.Interop.AMEdm;
    using AMOm = FenveTor.IxvoRa.Interop.AMOm;
    using Interop = FenveTor.IxvoRa.Interop;
    using Properties = FenveTor.IxvoRa.Meridian.Properties;

    /// <summary>
    ///   Represents a <see cref="BCFolder"/> object.</summary>
    public class BCFolder : BCFSObject {
        /// <summary>
        /// The wrapped folder is held as IAMFolder4, the lowest interface every call here relies
        /// on; newer members are reached by querying IAMFolder5 to IAMFolder8 on demand, so a
        /// folder object that lacks a newer interface only fails on the members that need it.
        /// </summary>
        private Interop.AMEdm.IAMFolder4 _theFolder;
        /// <summary>
        /// Every member goes through this accessor rather than the field, so any use after disposal
        /// throws instead of calling a released COM object.
        /// </summary>
        internal Interop.AMEdm.IAMFolder4 TheFolder { get { ThrowIfDisposed(); return _theFolder; } }

        /// <exclude/>
        [CLSCompliant(false)]
        protected internal BCFolder(Interop.AMEdm.IAMFSObject objectToWrap, BCRepository repository)
            : base(objectToWrap, repository) {
            // The base constructor keeps the generic file system object; this cast is stored once
            // so the common folder calls need no query each time.
            _theFolder = Utils.QueryInterface<Interop.AMEdm.IAMFolder4>(objectToWrap);
        }

        /// <summary>
        ///   Returns the capabilities of the caller to access the <see cref="BCFolder"/> object.</summary>
        /// <remarks>
        ///   Note that this access rights are a combination of all the roles that match both the user
        ///   and the folder as well as the MOT settings for that type.</remarks>
        public override AccessRightFlags AccessRights {
            get { return (AccessRightFlags)TheFolder.AccessRights; }
        }

        /// <exclude/>
        [Obsolete("This property might be removed from future versions. Use the current instance of the BCFolder class.")]
        public BCFolder ConfigurableFolder {
            // Every folder is now treated as configurable, so the instance stands in for itself.
            get { return this; }
        }

        /// <exclude/>
        [Obsolete("This method might be removed from future versions. Use the \"FolderType\" property setter to convert.")]
        public BCFolder ConvertToConfigurableFolder(BCFolderType type) {
            // The setter may replace the wrapped COM object, so the returned instance stays valid
            // afterwards.
            FolderType = type;
            return this;
        }

        /// <exclude/>
        [Obsolete("This method is deprecated. Use the \"BCRepository.ConvertToProject\" method.", true)]
        public BCProject ConvertToProject(BCProjectDefinition definition) {
            // Marked as an error-level obsolete member, so calls fail to compile; this body only
            // runs through late binding or reflection.
            throw new NotSupportedException();
        }

        /// <summary>
        ///   Requests Meridian Server to create a new globally-unique ID for the <see cref="BCFolder"/>.</summary>
        /// <returns>
        ///   The global ID for this folder.</returns>
        /// (<listheader><description>See Also:</description></listheader>
        /// <list type="bullet">
        ///     <item><description><see cref="BCFolder.GlobalID"/></description></item>
        ///     <item><description><see cref="BCRepository.CreateGlobalID"/></description></item>
        ///     <item><description>Setting the <see cref="BCFSObject.ID"/> property forces a sync of the GlobalID with the ID.</description></item>
        /// </list>
        /// 
        public override string CreateGlobalID() {
            Interop.AMEdm.IAMFolder5 folder5 = Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder);
            return folder5.CreateGlobalID();
        }

        /// <summary>
        ///   Gets the folder's default access rights for child documents.</summary>
        ///<remarks>
        ///   This is the default access rights for all documents in this folder.
        ///   The user using this folder might have higher access rights. This default access right are
        ///   copied together with the <see cref="AccessRights"/>, <see cref="DefaultRedliningAccessRights"/>,
        ///   and <see cref="LifeCycle"/> of the folder.</remarks>
        public AccessRightFlags DefaultDocumentAccessRights {
            get { return (AccessRightFlags)TheFolder.DefaultDocumentAccessRights; }
        }

        /// <summary>
        ///   Gets the folder's default access rights for redlines on all documents in the folder.</summary>
        public AccessRightFlags DefaultRedliningAccessRights {
            get { return (AccessRightFlags)TheFolder.DefaultRedliningAccessRights; }
        }

        /// <summary>
        ///   Marks a <see cref="BCFSObject"/> to be deleted from the folder.</summary>
        /// <param name="objectID">
        ///   ID of the <see cref="BCFSObject"/> to be deleted.</param>
        /// <exception cref="T:System.ArgumentException">
        ///   <paramref name="objectID"/> is <see langword="null"/> or an empty <see cref="T:System.String"/>.</exception>
        /// <category> Folder Object </category>
        public void DeleteFSObjectWithID(string objectID) {
            TheFolder.DeleteFSObjectWithID(objectID);
        }

        /// <summary>
        ///   Gets a list of <see cref="BCFSObject"/> objects that are marked for deletion.</summary>
        /// <category> Relationships </category>
        public BCReadOnlyCollection<BCFSObject> DeletedFSObjects {
            get { return new BCReadOnlyCollection<BCFSObject>(TheFolder.DeletedFSObjects, Repository.GetWrapperFactory<BCFSObject>()); }
        }

        /// <summary>
        ///   Gets the display name of the folder's type.</summary>
        /// <remarks>
        ///   If the folder is not configurable the <see cref="P:System.String.Empty"/> String is returned.</remarks>
        public string FolderTypeDisplayName {
            get {
                Interop.AMEdm.IAMFolder5 folder5 = Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder);
                return folder5.FolderTypeDisplayName;
            }
        }

        /// <summary>
        ///   Gets the name of the folder's type.</summary>
        /// <remarks>
        ///   If the folder is not configurable the <see cref="P:System.String.Empty"/> String is returned.</remarks>
        public string FolderTypeName {
            get {
                Interop.AMEdm.IAMFolder5 folder5 = Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder);
                return folder5.FolderTypeName;
            }
        }

        /// <summary>
        ///   Gets a list of the names to assign to an object in a folder.</summary>
        /// <param name="mode">
        ///   A <see cref="PossibleNamesMode"/> specifying what base names should be taken into account.</param>
        /// <returns>
        ///   A one-dimensional <see cref="T:System.String"/> array containing a list of names considering the
        ///   rules for same named objects in the folder.</returns>
        /// <remarks>
        ///   This method is used to show the user a list of choices when she is setting the name of an object or
        ///   renaming it.</remarks>
        /// <category>Folder Object</category>
        public string[] GetChildPossibleNames(PossibleNamesMode mode) {
            // The COM call fills this by reference with a variant array of strings, which is then
            // converted into a managed array.
            object theNames = null;
            TheFolder.GetChildPossibleNames((int)mode, ref theNames);
            return Utils.ConvertObjectStringsToArray(theNames);
        }

        /// <summary>
        ///   Determines the list of <see cref="BCFolderType"/> candidates that can be created in this folder.</summary>
        /// <param name="allowNoType">
        ///   If true, indicates that a folder or project can be created without a type.</param>
        /// <returns>
        ///   A list of the folder types that can be created.</returns>
        /// <remarks>
        ///   The <see cref="GetCreatableFolderTypes(out bool,bool)"/> method allows you to specify whether to
        ///   retrieve the folder types or only the project-type definitions.
        /// </remarks>
        public BCReadOnlyCollection<BCFolderType> GetCreatableFolderTypes(out bool allowNoType) {
            return new BCReadOnlyCollection<BCFolderType>(Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder).GetCreatableFolderTypes(out allowNoType), Repository.GetWrapperFactory<BCFolderType>());
        }

        /// <summary>
        ///   Determines the list of containable project-type definitions in which the current folder can be added.</summary>
        /// <param name="allowNoType">
        ///   If true, indicates that a folder or project can be created without a type.</param>
        /// <param name="projectsOnly">
        ///   If true, only project-type definitions object types are returned; otherwise, the folder types are returned.</param>
        /// <returns>
        ///   A list of the folder types that can be created.</returns>
        public BCReadOnlyCollection<BCFolderType> GetCreatableFolderTypes(out bool allowNoType, bool projectsOnly) {
            Interop.AMEdm.IAMFolder6 folder6 = Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder);
            // Exactly one of the two kinds is requested: projectsOnly true asks for project
            // definitions only, false asks for folder types only.
            return new BCReadOnlyCollection<BCFolderType>(
                folder6.GetCreatableFolderTypesEx(out allowNoType, projectsOnly, !projectsOnly), Repository.GetWrapperFactory<BCFolderType>());
        }

        /// <summary>
        ///   Gets a list of the containable top-level project-type definitions that can be added to the current folder.</summary>
        /// <category>Folder Object</category>
        public BCReadOnlyCollection<BCProjectDefinition> GetCreatableProjects() {
            return new BCReadOnlyCollection<BCProjectDefinition>(Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder).GetCreatableProjects(), Repository.GetWrapperFactory<BCProjectDefinition>());
        }

        /// <summary>
        ///   Gets a list of all of the active top-level project objects (<see cref="BCProject"/> objects) in the folder.</summary>
        public BCReadOnlyCollection<BCProject> GetDepthFirstProjects() {
            return GetDepthFirstProjects(false);
        }

        /// <summary>
        ///   Gets a list of all of the active top-level project objects (<see cref="BCProject"/> objects) in the folder.</summary>
        /// <param name="includeReleased">
        ///   if <see langword="true"/>, then the list of project objects, includes the released projects.</param>
        public BCReadOnlyCollection<BCProject> GetDepthFirstProjects(bool includeReleased) {
            return new BCReadOnlyCollection<BCProject>(Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder).GetDepthFirstProjects(includeReleased), Repository.GetWrapperFactory<BCProject>());
        }

        /// <summary>
        ///   Gets the number of document objects contained in the folder.</summary>
        /// <param name="flags">
        ///   A <see cref="CountFlags"/> specifying the criteria for counting objects in the folder.</param>
        /// <returns>
        ///   The count of <see cref="BCDocumentBase"/> objects</returns>
        public int GetDocumentCount(CountFlags flags) {
            return TheFolder.GetDocumentCount((int) flags);
        }

        /// <summary>
        ///   Gets the number of <see cref="BCFolder"/> objects contained in the folder.</summary>
        /// <param name="flags">
        ///   A <see cref="CountFlags"/> specifying the criteria for counting objects in the folder.</param>
        /// <returns>
        ///   The specified count of <see cref="BCFolder"/> objects.</returns>
        /// <category>Folder Object</category>
        public int GetFolderCount(CountFlags flags) {
            return Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder).GetFolderCount((int) flags);
        }

        /// <summary>
        ///   Gets the parent project containing this folder.</summary>
        ///<remarks>
        ///   This only works on folders residing in a mounted hierarchy. For the archive hierarchy you will need to get
        ///   the mirrored sibling folder residing in the mounted hierarchy using the <see cref="BCFolder.GetMirroredFolder"/>
        ///   method.</remarks>
        public BCProject ParentProject {
            get {
                Interop.AMEdm.IAMFolder6 folder6 = Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder);
                Interop.AMEdm.IAMFolder6 project = folder6.GetParentProject();
                // A folder outside any project gets null instead of a wrapper.
                return project == null ? null : Repository.GetWrapper<BCProject>(project);
            }
        }

        /// <summary>
        ///   Gets the parent project id from the archive.</summary>
        /// <remarks>
        ///   This gets the parent project that the subfolder resides in the archive hierarchy. This is different
        ///   from <see cref="ParentProject"/>, which uses the same behavior as <see cref="TopmostProject"/>.</remarks>
        public string ParentProjectID {
            get { return Utils.QueryInterface<Interop.AMEdm.IAMFolder8>(TheFolder).ParentProjectID; }
        }

        /// <summary>
        ///   Gets the topmost project containing the folder.</summary>
        ///<remarks>
        ///   Trying to call this on the root folder results in an <see cref="T:System.Runtime.InteropServices.COMException"/>.
        ///   This only works on the mounted hierarchy and not on the archive.</remarks>
        public BCProject TopmostProject {
            get {
                AMEdm.IAMFolder6 folder6 = Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder);
                // No null check is made here, unlike ParentProject; on the root folder the COM
                // call itself throws.
                return Repository.GetWrapper<BCProject>(folder6.GetTopmostProject());
            }
        }

        /// <summary>
        ///    Gets the object's global ID.</summary>
        ///<remarks>
        ///   The global ID is marked as guaranteed-unique through time and space.</remarks>
        public override string GlobalID {
            get {
                Interop.AMEdm.IAMFolder5 folder5 = Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder);
                return folder5.GlobalID;
            }
            set {
                Interop.AMEdm.IAMFolder5 folder5 = Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder);
                folder5.GlobalID = value;
            }
        }

        /// <summary>
        ///   Determines if the folder's list of children has an object with <paramref name="displayName"/>.</summary>
        public bool HasChildWithDisplayName(string displayName) {
            return TheFolder.HasChildWithDisplayName(displayName);
        }

        /// <exclude/>
        [Obsolete("This property might be removed from future versions. Use the \"FolderType\" property getter: if it returns null then the folder is not configurable.")]
        public bool IsConfigurable {
            get {
                // The soft cast makes a folder without IAMFolder5 report false rather than raise
                // an invalid cast.
                Interop.AMEdm.IAMFolder5 folder5 = TheFolder as Interop.AMEdm.IAMFolder5;
                return folder5 != null && folder5.IsConfigurable;
            }
        }

        /// <exclude/>
        [Obsolete("This property might be removed from future versions. Check the type of the object using the keyword Is, e.g.: myObject is BCProject in C# and TypeOf myObject Is BCProject in VB.NET.")]
        public bool IsProject {
            get {
                // As with IsConfigurable, a missing IAMFolder6 means the folder is not a project.
                Interop.AMEdm.IAMFolder6 folder6 = TheFolder as Interop.AMEdm.IAMFolder6;
                return folder6 != null && folder6.IsProject;
            }
        }

        /// <summary>
        ///   Creates a new document object.</summary>
        /// <param name="type">
        ///   The document type specifies the behavior of the document to be created and it also determines different
        ///   document and file characteristics during the life of the document, such as which file type the document
        ///   will enclose and whether the document contains paper files or electronic files.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="type"/> is <see langword="null"/>.</exception>
        /// <category>Folder Object</category>
        public BCDocument NewDocument(BCDocumentType type) {
            return NewDocument(type, null);
        }

        /// <summary>
        ///   Creates a new document object.</summary>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="type"/> is <see langword="null"/>.</exception>
        public BCDocument NewDocument(BCDocumentType type, BCDocumentTemplate template) {
            // Nulls are passed straight to the server instead of being checked here, so the server
            // decides how a missing type or template fails.
            Interop.AMEdm.AMDocument document = TheFolder.NewDocument(type != null ? (Interop.AMEdm.AMDocumentType) type.TheDocumentType : null,
                    template != null ? (Interop.AMEdm.AMDocumentTemplate) template.TheDocumentTemplate : null);
            return Repository.GetWrapper<BCDocument>(document);
        }

        /// <summary>
        ///   Creates a new folder with an automatically assigned name.</summary>
        /// <returns>
        ///   A new <see cref="BCFolder"/> instance that represents the new folder.</returns>
        /// <category>Folder Object</category>
        public BCFolder NewFolder() {
            return NewFolder(null, null);
        }

        /// <summary>
        ///   Creates a new folder with the specified <paramref name="name"/>.</summary>
        /// <param name="name">
        ///   The new <see cref="BCFolder"/>'s display name; if <see langword="null"/> or an empty <see cref="String"/>,
        ///   then an automatic name is assigned.</param>
        /// <returns>
        ///   A new <see cref="BCFolder"/> instance that represents the new folder.</returns>
        /// <category>Folder Object</category>
        public BCFolder NewFolder(string name) {
            return NewFolder(name, null);
        }

        /// <summary>
        ///   Creates a new folder with the specified name and type.</summary>
        /// <param name="name">
        ///   The new <see cref="BCFolder"/>'s display name; if <see langword="null"/> or an empty <see cref="String"/>,
        ///   then an automatic name is assigned.</param>
        /// <param name="type">
        ///   A <see cref="BCFolderType"/> specifying that type of folder to create; if <see langword="null"/> then the
        ///   parameterless overload is called instead.</param>
        /// <returns>
        ///   A new <see cref="BCFolder"/> instance that represents the new folder.</returns>
        /// <category>Folder Object</category>
        public BCFolder NewFolder(string name, BCFolderType type) {
            // With no type the plain folder calls are used; an empty name counts as no name, so
            // the server assigns one.
            if (type == null) {
                if (String.IsNullOrEmpty(name)) {
                    return Repository.GetWrapper<BCFolder>(TheFolder.NewFolder());
                } else {
                    return Repository.GetWrapper<BCFolder>(TheFolder.NewFolderWithName(name));
                }
            } else {
                Interop.AMEdm.IAMFolder5 folder5 = Utils.QueryInterface<Interop.AMEdm.IAMFolder5>(TheFolder);
                // With a type, the name goes through as given, null or empty included, and naming
                // is left to the configurable folder call.
                Interop.AMEdm.AMConfigurableFolder folder = folder5.NewConfigurableFolder((Interop.AMEdm.AMFolderType) type.TheFolderType, name);
                return Repository.GetWrapper<BCFolder>(folder);
            }
        }

        /// <exclude/>
        [Obsolete("This method might be removed from future versions. Use one of the \"NewFolder\" overloaded methods.")]
        public BCFolder NewConfigurableFolder(BCFolderType type) {
            return NewFolder(null, type);
        }

        /// <exclude/>
        [Obsolete("This method might be removed from future versions. Use one of the \"NewFolder\" overloaded methods.")]
        public BCFolder NewConfigurableFolder(BCFolderType type, string name) {
            return NewFolder(name, type);
        }

        /// <summary>
        ///   Creates a new project using the specified type definition.</summary>
        /// <param name="definition">
        ///   The specified type definition.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="definition"/> is <see langword="null"/>.</exception>
        public BCProject NewProject(BCProjectDefinition definition) {
            return NewProject(definition, null);
        }

        /// <summary>
        ///   Creates a new child project using the specified project definition and display name.</summary>
        /// <param name="definition">
        ///   The specified project definition.</param>
        /// <param name="name">
        ///   The specified display name.</param>
        /// <exception cref="T:System.ArgumentNullException"><paramref name="definition"/> is <see langword="null"/>.</exception>
        public BCProject NewProject(BCProjectDefinition definition, string name) {
            // The definition is checked here, before querying IAMFolder6, so a null gives
            // ArgumentNullException and not a COM error.
            if (definition == null) {
                throw new ArgumentNullException("definition");
            }
            Interop.AMEdm.IAMFolder6 folder6 = Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder);
            // A null name is passed through unchanged to the server.
            return Repository.GetWrapper<BCProject>(folder6.NewProjectFolder((Interop.AMEdm.ICProjectDefinition) definition.TheProjectDefinition, name));
        }

        /// <summary>
        ///   Unmarks a <see cref="BCFSObject"/> to be deleted from the folder.</summary>
        /// <param name="anObject">
        ///   The specified object to unmark for deletion.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///   <paramref name="anObject"/> is <see langword="null"/>.</exception>
        /// <category> Folder Object </category>
        public void UnDeleteFSObject(BCFSObject anObject) {
            UnDeleteFSObject(anObject, false);
        }

        /// <summary>
        ///   Unmarks a <see cref="BCFSObject"/> to be deleted from the folder.</summary>
        /// <param name="anObject">
        ///   The specified object to unmark for deletion.</param>
        /// <param name="createDraft">
        ///   Determines if this method should create a draft of a released object.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///   <paramref name="anObject"/> is <see langword="null"/>.</exception>
        /// <category> Folder Object </category>
        public void UnDeleteFSObject(BCFSObject anObject, bool createDraft) {
            // The check runs first because the wrapped COM object is read from the argument on the
            // next line.
            if (anObject == null) {
                throw new ArgumentNullException("anObject");
            }
            TheFolder.UnDeleteFSObject(anObject.TheFSObject, createDraft);
        }

        /// <summary>
        ///   Completely removes a <see cref="BCFSObject"/> that is currently
        ///   marked for deletion from the folder.</summary>
        /// <param name="anObject">
        ///   The object to be completely removed.</param>
        /// <remarks>
        ///   This method is applicable only to an object that has the Deleted
        ///   lifecycle state.
        /// 
        ///   This method must be executed by a user whose access rights include
        ///   "Delete" for the object's type and state.</remarks>
        public void PurgeFSObject(BCFSObject anObject) {
            // Guarding null keeps a NullReferenceException from surfacing when TheFSObject is
            // read.
            if (anObject == null) {
                throw new ArgumentNullException("anObject");
            }
            Interop.AMEdm.IAMFolder7 folder7 = Utils.QueryInterface<Interop.AMEdm.IAMFolder7>(TheFolder);
            // The second argument is always passed as null; this overload offers no way to set it.
            folder7.PurgeFSObject(anObject.TheFSObject, null);
        }

        /// <summary>
        ///   Finds all the elements in the folder that match the specified filter settings and sorted
        ///   according to the specified sorting options.</summary>
        /// <returns>
        ///   A collection containing the file system objects that match the filter settings, if there is any</returns>
        /// <remarks>
        ///   If you don't specify the parameters, then the returned <see cref="BCFSObject"/> collection
        ///   meets these criteria: <see cref="FSObjectKind.EFF_ALL"/> objects, no additional extrinsic
        ///   properties, sorted by <see cref="SortKind.SO_DISPLAYNAME"/>.
        ///
        ///   The <see cref="PropertyIDArray"/> property of the collection object is populated with the
        ///   extrinsic properties; their values are stored in the <see cref="BCCollection{T}.TabularObjects"/>
        ///   collection.
        /// </remarks>
        public BCCollection<BCFSObject> Elements() {
            return Elements(FSObjectKind.EFF_ALL, null, SortKind.SO_DISPLAYNAME);
        }

        /// <summary>
        ///   Finds all the elements in the folder that match the specified filter settings and sorted
        ///   according to the specified sorting options.</summary>
        /// <param name="objectType">
        ///   Specifies the types of file system objects to find.</param>
        /// <returns>
        ///   A collection containing the file system objects that match the filter settings, if there is any</returns>
        /// <remarks>
        ///   If you don't specify the parameters, then the returned <see cref="BCFSObject"/> collection
        ///   contains no additional extrinsic properties, sorted by <see cref="SortKind.SO_DISPLAYNAME"/>.
        ///
        ///   The <see cref="PropertyIDArray"/> property of the collection object is populated with the
        ///   extrinsic properties; their values are stored in the <see cref="BCCollection{T}.TabularObjects"/>
        ///   collection.
        /// </remarks>
        public BCCollection<BCFSObject> Elements(FSObjectKind objectType) {
            return Elements(objectType, null, SortKind.SO_DISPLAYNAME);
        }

        /// <overloads>
        ///   Returns a list of all the elements in the folder that match the specified filter settings and sorted according
        ///   to the default sorting options.</overloads>
        /// <summary>
        ///   Returns a list of all the elements in the folder that match the specified filter settings and sorted according
        ///   to the specified sorting options.</summary>
        /// <param name="propertyDefs">
        ///   A <see cref="BCCollectionBase{BCPropertyDef}"/> whose items list extrinsic
        ///   properties to be shown along with each object. </param>
        /// <returns>
        ///   A collection containing the file system objects that match the filter settings.</returns>
        /// <remarks>
        ///   <para>
        ///   If you don't specify the parameters, then the returned <see cref="BCFSObject"/> collection
        ///   meets these criteria: <see cref="FSObjectKind.EFF_ALL"/> objects, no additional extrinsic
        ///   properties, sorted by <see cref="SortKind.SO_DISPLAYNAME"/>.
        ///   </para>
        ///   <para>
        ///   The <see cref="PropertyIDArray"/> property of the collection object is populated with the
        ///   extrinsic properties; their values are stored in the <see cref="BCCollection{T}.TabularObjects"/>
        ///   collection.
        ///   </para>
        /// </remarks>
        public BCCollection<BCFSObject> Elements(FSObjectKind objectType, BCCollectionBase<BCPropertyDef> propertyDefs) {
            return Elements(objectType, propertyDefs, SortKind.SO_DISPLAYNAME);
        }

        /// <summary>
        ///   Returns a list of all the elements in the folder that match the specified filter settings and sorted
        ///   according to the specified sorting options.</summary>
        /// <param name="objectType">
        ///   Specifies the types of file system objects to find.</param>
        /// <param name="propertyDefs">
        ///   A <see cref="BCCollectionBase{BCPropertyDef}"/> whose items list extrinsic
        ///   properties to be shown along with each object. </param>
        /// <param name="sortOn">
        ///   Indicates a <see cref="SortKind"/> to sort the results in the collection.</param>
        /// <returns>
        ///   A collection containing the file system objects that match the filter settings.</returns>
        /// <remarks>
        ///   If you don't specify the parameters, then the returned <see cref="BCFSObject"/> collection
        ///   contains no additional extrinsic properties, sorted by <see cref="SortKind.SO_DISPLAYNAME"/>.
        ///
        ///   The <see cref="PropertyIDArray"/> property of the collection object is populated with the
        ///   extrinsic properties; their values are stored in the <see cref="BCCollection{T}.TabularObjects"/>
        ///   collection.
        /// </remarks>
        public BCCollection<BCFSObject> Elements(FSObjectKind objectType, BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn) {
            AMEdm.IAMFolder4 nativeObject = TheFolder;
            // A null propertyDefs becomes a null COM argument, which asks for no extrinsic
            // properties.
            return new BCCollection<BCFSObject>(nativeObject.get_Elements((int)objectType,
                    (propertyDefs == null ? null : propertyDefs.TheCollectionBase), (int) sortOn), Repository.GetWrapperFactory<BCFSObject>());
        }

        /// <exclude/>
        public BCCollection<BCFSObject> Elements(FSObjectKind objectType, IEnumerable<string> propertyDefFullNames) {
            // By default an unknown property name fails the whole call rather than being skipped.
            return Elements(objectType, propertyDefFullNames, PropertyDefFlags.eFailIfPDNotFound, SortKind.SO_DISPLAYNAME);
        }

        /// <exclude/>
        public BCCollection<BCFSObject> Elements(FSObjectKind objectType, IEnumerable<string> propertyDefIDsOrFullNames, PropertyDefFlags flags) {
            return Elements(objectType, propertyDefIDsOrFullNames, flags, SortKind.SO_DISPLAYNAME);
        }

        /// <exclude/>
        public BCCollection<BCFSObject> Elements(FSObjectKind objectType, IEnumerable<string> propertyDefIDsOrFullNames, PropertyDefFlags flags,
                SortKind sortOn) {
            // Type.Missing stands for an omitted optional COM argument, so a null list means no
            // extra properties instead of an empty array.
            object emptyVar = Type.Missing;
            object propertyIds = propertyDefIDsOrFullNames == null ? emptyVar : Utils.ConvertCollectionToArray(propertyDefIDsOrFullNames);
            // A direct cast is used, so a folder without IAMFolder6 throws InvalidCastException
            // rather than whatever Utils.QueryInterface raises.
            return new BCCollection<BCFSObject>(((Interop.AMEdm.IAMFolder6) TheFolder).get_ElementsEx((int)objectType, ref propertyIds, (int) flags, (int) sortOn), Repository.GetWrapperFactory<BCFSObject>());
        }

        /// <summary>
        ///   Gets the <see cref="BCFSObject"/> with the specified type and display name.</summary>
        /// <category> Folder Object </category>
        public BCFSObject FSObjectWithDisplayName(FSObjectKind objectType, string displayName) {
            AMEdm.IAMFSObject fsObject = TheFolder.get_FSObjectWithDisplayName((int)objectType, displayName);
            return Repository.GetWrapper<BCFSObject>(fsObject);
        }

        /// <summary>
        ///   Gets or sets the description for the folder object.</summary>
        public string Description {
            get {
                // Only configurable folders carry a description; all others read as an empty
                // string and refuse a write.
                Interop.AMEdm.IAMFolder5 folder5 = TheFolder as Interop.AMEdm.IAMFolder5;
                if (folder5 != null && folder5.IsConfigurable) {
                    return ((Interop.AMEdm.IAMConfigurableFolder)folder5.ConfigurableFolder).Description;
                }
                return String.Empty;
            }
            set {
                Interop.AMEdm.IAMFolder5 folder5 = TheFolder as Interop.AMEdm.IAMFolder5;
                if (folder5 != null && folder5.IsConfigurable) {
                    ((Interop.AMEdm.IAMConfigurableFolder)folder5.ConfigurableFolder).Description = value;
                } else {
                    // Setting a description on a folder without a type throws, since there is no
                    // configurable object to hold it.
                    throw new NotSupportedException(Properties.Resources.NotSupported_UndefinedFolderType);
                }
            }
        }

        /// <summary>
        ///   Gets or sets a configurable folder's type definition.</summary>
        /// <remarks>
        ///   If the folder is not configurable, reading this property returns <see langword="null"/>.</remarks>
        /// <exception cref="T:System.ArgumentNullException">
        ///   <paramref name="value"/> is <see langword="null"/>.</exception>
        public BCFolderType FolderType {
            get {
                // A soft cast is used so that a folder without IAMFolder5 reads as unconfigurable
                // and returns null instead of throwing.
                Interop.AMEdm.IAMFolder5 folder5 = TheFolder as Interop.AMEdm.IAMFolder5;
                if (folder5 != null && folder5.IsConfigurable) {
                    Interop.AMEdm.AMConfigurableFolder configurableFolder = folder5.ConfigurableFolder;
                    // The configurable view can still be null even when IsConfigurable is true, so
                    // that case also yields null.
                    return configurableFolder == null ? null : Repository.GetWrapper<BCFolderType>(((Interop.AMEdm.IAMConfigurableFolder)configurableFolder).FolderType);
                }
                return null;
            }
            set {
                // Null is rejected here because neither the type change nor the conversion can
                // take a missing type.
                if (value == null) {
                    throw new ArgumentNullException("value");
                }
                // A folder that is already configurable only changes its type in place; an
                // unconfigurable one must be converted first, which is the else branch.
                Interop.AMEdm.IAMFolder5 folder5 = TheFolder as Interop.AMEdm.IAMFolder5;
                if (folder5 != null && folder5.IsConfigurable) {
                    ((Interop.AMEdm.IAMConfigurableFolder)folder5.ConfigurableFolder).ChangeFolderType((Interop.AMEdm.AMFolderType)value.TheFolderType);
                } else {
                    Interop.AMEdm.IAMFolder6 folder6 = Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(TheFolder);
                    // Converting yields a new COM object, so the field is replaced; without this
                    // reassignment later calls would still go to the unconfigurable folder and
                    // FolderType would keep returning null.
                    _theFolder = (Interop.AMEdm.IAMFolder4)folder6.ConvertToConfigurableFolder((Interop.AMEdm.AMFolderType)value.TheFolderType);
                }
            }
        }

        /// <summary>
        ///   Gets the field path level of the folder object.</summary>
        public BCFieldPathLevel FieldPathLevel {
            get {
                // A folder not under field path control may report no level, and that gives null.
                Interop.AMEdm.AMFieldPathLevel fieldPathLevel = Utils.QueryInterface<Interop.AMEdm.IAMFieldPathControlledFolder>(TheFolder).FieldPathLevel;
                return fieldPathLevel == null ? null : Repository.GetWrapper<BCFieldPathLevel>(fieldPathLevel);
            }
        }

        /// <summary>
        ///   Gets the role-based enclosure inside this folder.</summary>
        public BCRoleBasedEnclosure Enclosure {
            get {
                // The enclosure is queried from the persist object instead of the folder
                // interface, and its wrapper comes from the holdee factory.
                return Repository.GetHoldeeWrapper<BCRoleBasedEnclosure>(Utils.QueryInterface<Interop.AMOm.IAMRoleBasedEnclosure>(ThePersistObject));
            }
        }
    }
}
