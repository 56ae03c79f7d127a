/*
 * Exposes one repository environment as a managed object. It holds the environment's version-9
 * interface, obtained once at construction, and every member after the constructor reaches it
 * through TheEnvironment, which checks for disposal first. Members that need interface versions 10
 * to 13 get them from that same object on each call. The role-based security members go through a
 * second interface obtained from it the same way. Single results become managed objects through
 * Repository.GetWrapper, collection results are wrapped in a fresh BCCollection or
 * BCReadOnlyCollection using the repository's wrapper factory for the element type, and setters
 * unwrap managed arguments back to the underlying objects, mapping null to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IPC = FenveTor.IxvoRa.Interop.AMEdm;
using OM = FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    public partial class BCEnvironment : BCRepositoryObject
    {
        /// <summary>
        /// Set once in the constructor and never reassigned. Other members read it only through
        /// TheEnvironment, so the disposal check always runs before the underlying object is
        /// reached.
        /// </summary>
        readonly IPC.IAMEDMEnvironment9 _theEnvironment;
        /// <summary>
        /// Calls ThrowIfDisposed before returning the interface, so every member that goes through
        /// this property, theRBSDefinition included, throws once the object is disposed instead of
        /// reaching the underlying environment.
        /// </summary>
        internal IPC.IAMEDMEnvironment9 TheEnvironment
        {
            get { ThrowIfDisposed(); return _theEnvironment; }
        }

        /// <summary>
        /// Queried from the environment on every access rather than cached. Each privilege, role
        /// and RequiredChangePrivilege member therefore runs its own interface query, after the
        /// disposal check in TheEnvironment.
        /// </summary>
        private OM.IAMRoleBasedSecurityDefinition theRBSDefinition
        {
            get { return Utils.QueryInterface<OM.IAMRoleBasedSecurityDefinition>(TheEnvironment); }
        }

        /// <summary>
        /// Private, so only code inside BCEnvironment can create instances. The base constructor
        /// receives the object as passed, while this class keeps the version-9 interface queried
        /// from it for all later calls.
        /// </summary>
        private BCEnvironment(IPC.IAMEDMEnvironment objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theEnvironment = Utils.QueryInterface<IPC.IAMEDMEnvironment9>(objectToWrap);
        }

        /// <summary>
        /// Each read builds a new read-only wrapper around the collection the environment returns
        /// at that moment, so two reads yield two distinct wrapper objects; the other collection
        /// properties here behave the same way.
        /// </summary>
        public BCReadOnlyCollection<BCPropertyDef> AllDocumentProperties
        {
            get { return new BCReadOnlyCollection<BCPropertyDef>(this.TheEnvironment.AllDocumentProperties, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        public BCReadOnlyCollection<BCPropertyDef> AllFolderProperties
        {
            // Uses a plain cast to the version-10 interface rather than Utils.QueryInterface. A
            // .NET cast throws InvalidCastException if the object does not implement that
            // interface; the next two properties do the same.
            get { return new BCReadOnlyCollection<BCPropertyDef>(((IPC.IAMEDMEnvironment10)(this.TheEnvironment)).AllFolderProperties, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        public BCReadOnlyCollection<BCPropertyDef> AllUnassignedProperties
        {
            get { return new BCReadOnlyCollection<BCPropertyDef>(((IPC.IAMEDMEnvironment10)(this.TheEnvironment)).AllUnassignedProperties, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        public BCReadOnlyCollection<BCPropertyDef> AllowedInFieldPathProperties
        {
            get { return new BCReadOnlyCollection<BCPropertyDef>(((IPC.IAMEDMEnvironment10)(this.TheEnvironment)).AllowedInFieldPathProperties, Repository.GetWrapperFactory<BCPropertyDef>()); }
        }

        /// <summary>
        /// Forwards with no argument or result, and no state is kept on this side.
        /// FieldPathDefinition and TmpFieldPathDefinition reread the environment on every access,
        /// so they show whatever the environment holds afterwards.
        /// </summary>
        public void ApplyTmpFieldPathDefinition()
        {
            this.TheEnvironment.ApplyTmpFieldPathDefinition();
        }

        public BCReadOnlyCollection<BCNavigationView> AvailableNavigationViews
        {
            get { return new BCReadOnlyCollection<BCNavigationView>(this.TheEnvironment.AvailableNavigationViews, Repository.GetWrapperFactory<BCNavigationView>()); }
        }

        public BCReadOnlyCollection<BCPrivilege> AvailableToDoPersonAdditionalPrivileges
        {
            get { return new BCReadOnlyCollection<BCPrivilege>(this.TheEnvironment.AvailableToDoPersonAdditionalPrivileges, Repository.GetWrapperFactory<BCPrivilege>()); }
        }

        /// <summary>
        /// Converts the destination IDs into an object array because the environment takes both
        /// arguments by reference as untyped objects. A null destIDs is passed on as null, while an
        /// empty sequence becomes an empty array; for example, destIDs of "A" and "B" becomes
        /// object[] { "A", "B" }.
        /// </summary>
        public void CopyDocumentTypePrivileges(string srcID, IEnumerable<string> destIDs)
        {
            object dest = null;
            // Copied into an object local because a ref argument needs a variable of exactly the
            // parameter's type.
            object src = srcID;
            if (destIDs != null)
            {
                // A List<object> rather than a List<string>, so ToArray yields an object[] whose
                // elements are the strings themselves.
                var destAsObjects = new List<object>();
                foreach (string item in destIDs)
                {
                    destAsObjects.Add(item);
                }
                dest = destAsObjects.ToArray();
            }

            // Anything the environment writes back through the ref arguments lands in the locals
            // src and dest and is then dropped.
            this.TheEnvironment.CopyDocumentTypePrivileges(ref src, ref dest);
        }

        public void CreateFieldPathDefinition()
        {
            this.TheEnvironment.CreateFieldPathDefinition();
        }

        public void CreateTmpFieldPathDefinition()
        {
            this.TheEnvironment.CreateTmpFieldPathDefinition();
        }

        public BCCollection<BCPrivilege> CustomToDoPersonAdditionalPrivileges
        {
            get { return new BCCollection<BCPrivilege>(this.TheEnvironment.CustomToDoPersonAdditionalPrivileges, Repository.GetWrapperFactory<BCPrivilege>()); }
        }

        public BCDocumentType DefaultDocumentType
        {
            // The environment's value goes straight to GetWrapper with no null check here, unlike
            // FieldPathDefinition. A missing default therefore reaches GetWrapper as null.
            get { return Repository.GetWrapper<BCDocumentType>(this.TheEnvironment.DefaultDocumentType); }
            // Null is passed through as null. Otherwise the wrapper's TheDocumentType is cast to
            // AMDocumentType, which throws InvalidCastException if it is not one.
            set { this.TheEnvironment.DefaultDocumentType = value == null ? null : (IPC.AMDocumentType)value.TheDocumentType; }
        }

        public BCStoredPropertyDefCollection DefaultStoredPropertyDefCollection
        {
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.DefaultStoredPropertyDefCollection); }
            // Same unwrap rule as DefaultDocumentType: null stays null, and otherwise the
            // wrapper's TheCollection is cast to AMStoredPropertyDefCollection.
            set { this.TheEnvironment.DefaultStoredPropertyDefCollection = value == null ? null : (IPC.AMStoredPropertyDefCollection)value.TheCollection; }
        }

        public void DeleteTmpFieldPathDefinition()
        {
            this.TheEnvironment.DeleteTmpFieldPathDefinition();
        }

        public string DisplayName
        {
            get { return this.TheEnvironment.DisplayName; }
            set { this.TheEnvironment.DisplayName = value; }
        }

        /// <summary>
        /// A BCCollection rather than a BCReadOnlyCollection, and as with the others each read
        /// still builds a new wrapper over the environment's current collection.
        /// </summary>
        public BCCollection<BCDocRefType> DocRefTypes
        {
            get { return new BCCollection<BCDocRefType>(this.TheEnvironment.DocRefTypes, Repository.GetWrapperFactory<BCDocRefType>()); }
        }

        public BCCollection<BCDocumentType> DocumentTypes
        {
            get { return new BCCollection<BCDocumentType>(this.TheEnvironment.DocumentTypes, Repository.GetWrapperFactory<BCDocumentType>()); }
        }

        public BCCollection<BCExtensionMapping> ExtensionMappings
        {
            get { return new BCCollection<BCExtensionMapping>(this.TheEnvironment.ExtensionMappings, Repository.GetWrapperFactory<BCExtensionMapping>()); }
        }

        public BCFieldPathDefinition FieldPathDefinition
        {
            get
            {
                var o = this.TheEnvironment.FieldPathDefinition;
                // Returns null itself when the environment has no definition, so GetWrapper is
                // only ever called with a non-null object here.
                if (o == null)
                    return null;
                return Repository.GetWrapper<BCFieldPathDefinition>(o);
            }
        }

        public BCCollection<BCFolderType> FolderTypes
        {
            // Obtains the version-10 interface through Utils.QueryInterface on every read, whereas
            // AllFolderProperties and the two properties after it use a direct cast.
            get { return new BCCollection<BCFolderType>(Utils.QueryInterface<IPC.IAMEDMEnvironment10>(this.TheEnvironment).FolderTypes, Repository.GetWrapperFactory<BCFolderType>()); }
        }

        public BCReadOnlyCollection<BCDocumentType> GetCreatableDocumentTypes(string userName, string extension, string enclosureID)
        {
            // The literal 0 converts implicitly to DocumentTypeFlags, so this overload asks with
            // no flags set.
            return this.GetCreatableDocumentTypes(userName, extension, enclosureID, 0);
        }

        public BCReadOnlyCollection<BCDocumentType> GetCreatableDocumentTypes(string userName, string extension, string enclosureID, DocumentTypeFlags flags)
        {
            // Copied into an object local because the environment takes the enclosure ID by
            // reference; a null enclosureID is passed as a null object. The flags go across as
            // their int value.
            object enclosureIDAsObject = enclosureID;
            return new BCReadOnlyCollection<BCDocumentType>(this.TheEnvironment.GetCreatableDocumentTypes(userName, extension, ref enclosureIDAsObject, (int)flags), Repository.GetWrapperFactory<BCDocumentType>());
        }

        public BCDocRefType GetDocRefType(string objectID)
        {
            // objectID is passed unchanged and the result is wrapped without a null check. Every
            // Get lookup by objectID in this class follows this pattern.
            return Repository.GetWrapper<BCDocRefType>(this.TheEnvironment.GetDocRefType(objectID));
        }

        public BCDocumentType GetDocumentType(string objectID)
        {
            return Repository.GetWrapper<BCDocumentType>(this.TheEnvironment.GetDocumentType(objectID));
        }

        public BCExtensionMapping GetExtensionMapping(string objectID)
        {
            return Repository.GetWrapper<BCExtensionMapping>(this.TheEnvironment.GetExtensionMapping(objectID));
        }

        public BCFieldPathDefinition GetFieldPathDefinition(BCPropertyDef propertyDef)
        {
            // The argument check runs before TheEnvironment is touched, so a null propertyDef
            // gives ArgumentNullException even on a disposed object.
            if (propertyDef == null)
                throw new ArgumentNullException("propertyDef");

            // Unwraps the wrapper's ThePropertyDef to AMPropertyDef. A null result from the
            // environment becomes null without calling GetWrapper, exactly as in GetFieldPathLevel
            // below.
            var o = this.TheEnvironment.GetFieldPathDefinition((OM.AMPropertyDef)propertyDef.ThePropertyDef);
            if (o == null)
                return null;
            return Repository.GetWrapper<BCFieldPathDefinition>(o);
        }

        public BCFieldPathLevel GetFieldPathLevel(BCPropertyDef propertyDef)
        {
            if (propertyDef == null)
                throw new ArgumentNullException("propertyDef");

            var o = this.TheEnvironment.GetFieldPathLevel((OM.AMPropertyDef)propertyDef.ThePropertyDef);
            if (o == null)
                return null;
            return Repository.GetWrapper<BCFieldPathLevel>(o);
        }

        public BCFolderType GetFolderType(string objectID)
        {
            // Folder type lookup needs the version-10 interface, which is queried afresh on each
            // call.
            var iEnv10 = Utils.QueryInterface<IPC.IAMEDMEnvironment10>(this.TheEnvironment);
            return Repository.GetWrapper<BCFolderType>(iEnv10.GetFolderType(objectID));
        }

        public BCGlobalSearchQuery GetGlobalSearchQuery(string objectID)
        {
            return Repository.GetWrapper<BCGlobalSearchQuery>(this.TheEnvironment.GetGlobalSearchQuery(objectID));
        }

        public BCProjectDefinition GetProjectDefinition(string objectID)
        {
            // Project definitions come from the version-11 interface, whose members carry an IC
            // prefix that the managed names here leave out.
            var iEnv11 = Utils.QueryInterface<IPC.IAMEDMEnvironment11>(this.TheEnvironment);
            return Repository.GetWrapper<BCProjectDefinition>(iEnv11.GetICProjectDefinition(objectID));
        }

        public BCLookupList GetLookupListWithID(string objectID)
        {
            return Repository.GetWrapper<BCLookupList>(this.TheEnvironment.GetLookupListWithID(objectID));
        }

        public BCLookupList GetLookupListWithName(string name)
        {
            return Repository.GetWrapper<BCLookupList>(this.TheEnvironment.GetLookupListWithName(name));
        }

        /// <summary>
        /// The extension string goes to the environment unchanged, so any matching rules for it are
        /// applied there, not here.
        /// </summary>
        public BCReadOnlyCollection<BCDocumentType> GetMappedDocumentTypes(string extension)
        {
            return new BCReadOnlyCollection<BCDocumentType>(this.TheEnvironment.GetMappedDocumentTypes(extension), Repository.GetWrapperFactory<BCDocumentType>());
        }

        [Obsolete("This method might be removed from future versions. Use the \"ModificationDate\" property.")]
        public DateTime GetModificationDate()
        {
            // Only forwards to ModificationDate, so both return the same value.
            return ModificationDate;
        }

        public DateTime ModificationDate
        {
            // Not cached: every read calls GetModificationDate on the environment.
            get { return this.TheEnvironment.GetModificationDate(); }
        }

        public BCNavigationView GetNavigationView(string objectID)
        {
            return Repository.GetWrapper<BCNavigationView>(this.TheEnvironment.GetNavigationView(objectID));
        }

        public BCPropertySet GetPropertySet(string objectID)
        {
            return Repository.GetWrapper<BCPropertySet>(this.TheEnvironment.GetPropertySet(objectID));
        }

        public BCReport GetReport(string objectID)
        {
            return Repository.GetWrapper<BCReport>(this.TheEnvironment.GetReport(objectID));
        }

        public BCStoredPropertyDefCollection GetStoredPropertyDefCollection(string objectID)
        {
            return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.GetStoredPropertyDefCollection(objectID));
        }

        public BCStoredSearchQuery GetStoredSearchQuery(string objectID)
        {
            return Repository.GetWrapper<BCStoredSearchQuery>(this.TheEnvironment.GetStoredSearchQuery(objectID));
        }

        public BCComRef	GetUIExtensionRef(string objectID)
        {
            return Repository.GetWrapper<BCComRef>(this.TheEnvironment.GetUIExtensionRef(objectID));
        }

        public BCReadOnlyCollection<BCComRef> GetUIExtensionRefsWithTypeID(string typeID)
        {
            return new BCReadOnlyCollection<BCComRef>(this.TheEnvironment.GetUIExtensionRefsWithTypeID(typeID), Repository.GetWrapperFactory<BCComRef>());
        }

        public BCWorkPackageTemplate GetWorkPackageTemplate(string objectID)
        {
            return Repository.GetWrapper<BCWorkPackageTemplate>(this.TheEnvironment.GetWorkPackageTemplate(objectID));
        }

        public BCWorkflowDef GetWorkflowDefinition(string objectID)
        {
            return Repository.GetWrapper<BCWorkflowDef>(this.TheEnvironment.GetWorkflowDefinition(objectID));
        }

        public BCCollection<BCGlobalSearchQuery> GlobalSearchQueries
        {
            get { return new BCCollection<BCGlobalSearchQuery>(this.TheEnvironment.GlobalSearchQueries, Repository.GetWrapperFactory<BCGlobalSearchQuery>()); }
        }

        public BCCollection<BCProjectDefinition> ProjectDefinitions
        {
            get { return new BCCollection<BCProjectDefinition>(Utils.QueryInterface<IPC.IAMEDMEnvironment11>(this.TheEnvironment).ICProjectDefinitions, Repository.GetWrapperFactory<BCProjectDefinition>()); }
        }

        public DateTime LastChanged
        {
            // Read from the environment's LastChanged property, which is separate from
            // ModificationDate; that one comes from a method call.
            get { return this.TheEnvironment.LastChanged; }
        }

        public BCCollection<BCLookupList> LookupLists
        {
            get { return new BCCollection<BCLookupList>(this.TheEnvironment.LookupLists, Repository.GetWrapperFactory<BCLookupList>()); }
        }

        public string Name
        {
            get { return this.TheEnvironment.Name; }
        }

        public BCCollection<BCNavigationView> NavigationViews
        {
            get { return new BCCollection<BCNavigationView>(this.TheEnvironment.NavigationViews, Repository.GetWrapperFactory<BCNavigationView>()); }
        }

        /// <summary>
        /// Each parameterless New overload in this class forwards a null name to its named
        /// counterpart. What a null name produces is decided by the environment.
        /// </summary>
        public BCDocRefType	NewDocRefType()
        {
            return this.NewDocRefType(null);
        }

        public BCDocRefType	NewDocRefType(string name)
        {
            // The newly created object is wrapped through Repository.GetWrapper just like a
            // fetched one, with no null check.
            return Repository.GetWrapper<BCDocRefType>(this.TheEnvironment.NewDocRefType(name));
        }

        public BCDocumentType NewDocumentType()
        {
            return this.NewDocumentType(null);
        }

        public BCDocumentType NewDocumentType(string name)
        {
            return Repository.GetWrapper<BCDocumentType>(this.TheEnvironment.NewDocumentType(name));
        }

        public BCExtensionMapping NewExtensionMapping()
        {
            return this.NewExtensionMapping(null);
        }

        public BCExtensionMapping NewExtensionMapping(string name)
        {
            return Repository.GetWrapper<BCExtensionMapping>(this.TheEnvironment.NewExtensionMapping(name));
        }

        public BCFolderType	NewFolderType()
        {
            return this.NewFolderType(null);
        }

        public BCFolderType	NewFolderType(string name)
        {
            // Creation needs the version-10 interface, which is queried afresh on each call.
            var iEnv10 = Utils.QueryInterface<IPC.IAMEDMEnvironment10>(this.TheEnvironment);
            return Repository.GetWrapper<BCFolderType>(iEnv10.NewFolderType(name));
        }

        public BCGlobalSearchQuery NewGlobalSearchQuery()
        {
            return this.NewGlobalSearchQuery(null);
        }

        public BCGlobalSearchQuery NewGlobalSearchQuery(string name)
        {
            return Repository.GetWrapper<BCGlobalSearchQuery>(this.TheEnvironment.NewGlobalSearchQuery(name));
        }

        public BCProjectDefinition NewProjectDefinition()
        {
            return this.NewProjectDefinition(null);
        }

        public BCProjectDefinition NewProjectDefinition(string name)
        {
            var iEnv11 = Utils.QueryInterface<IPC.IAMEDMEnvironment11>(this.TheEnvironment);
            // Uses the version-11 interface's IC-prefixed creation method, as GetProjectDefinition
            // does for lookup.
            return Repository.GetWrapper<BCProjectDefinition>(iEnv11.NewICProjectDefinition(name));
        }

        public BCLookupList NewLookupList()
        {
            return this.NewLookupList(null);
        }

        public BCLookupList NewLookupList(string name)
        {
            return Repository.GetWrapper<BCLookupList>(this.TheEnvironment.NewLookupList(name));
        }

        public BCNavigationView NewNavigationView()
        {
            return this.NewNavigationView(null);
        }

        public BCNavigationView NewNavigationView(string name)
        {
            return Repository.GetWrapper<BCNavigationView>(this.TheEnvironment.NewNavigationView(name));
        }

        public BCPropertySet NewPropertySet()
        {
            return this.NewPropertySet(null);
        }

        public BCPropertySet NewPropertySet(string name)
        {
            return Repository.GetWrapper<BCPropertySet>(this.TheEnvironment.NewPropertySet(name));
        }

        public BCReport	NewReport()
        {
            return this.NewReport(null);
        }

        public BCReport	NewReport(string name)
        {
            return Repository.GetWrapper<BCReport>(this.TheEnvironment.NewReport(name));
        }

        public BCStoredPropertyDefCollection NewStoredPropertyDefCollection()
        {
            return this.NewStoredPropertyDefCollection(null);
        }

        public BCStoredPropertyDefCollection NewStoredPropertyDefCollection(string name)
        {
            return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.NewStoredPropertyDefCollection(name));
        }

        public BCStoredSearchQuery NewStoredSearchQuery()
        {
            return this.NewStoredSearchQuery(null);
        }

        public BCStoredSearchQuery NewStoredSearchQuery(string name)
        {
            return Repository.GetWrapper<BCStoredSearchQuery>(this.TheEnvironment.NewStoredSearchQuery(name));
        }

        public BCComRef	NewUIExtensionRef()
        {
            return this.NewUIExtensionRef(null);
        }

        public BCComRef NewUIExtensionRef(string name)
        {
            return Repository.GetWrapper<BCComRef>(this.TheEnvironment.NewUIExtensionRef(name));
        }

        public BCWorkPackageTemplate NewWorkPackageTemplate()
        {
            return this.NewWorkPackageTemplate(null);
        }

        public BCWorkPackageTemplate NewWorkPackageTemplate(string name)
        {
            return Repository.GetWrapper<BCWorkPackageTemplate>(this.TheEnvironment.NewWorkPackageTemplate(name));
        }

        public BCWorkflowDef NewWorkflowDefinition()
        {
            return this.NewWorkflowDefinition(null);
        }

        public BCWorkflowDef NewWorkflowDefinition(string name)
        {
            return Repository.GetWrapper<BCWorkflowDef>(this.TheEnvironment.NewWorkflowDefinition(name));
        }

        public BCStoredPropertyDefCollection PreferredForSearchPropertyDefCollection
        {
            // Read-only here, whereas DefaultStoredPropertyDefCollection and
            // UserPropertyDefCollection also have setters.
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.PreferredForSearchPropertyDefCollection); }
        }

        public BCCollection<BCPropertySet> PropertySets
        {
            get { return new BCCollection<BCPropertySet>(this.TheEnvironment.PropertySets, Repository.GetWrapperFactory<BCPropertySet>()); }
        }

        public BCCollection<BCReport> Reports
        {
            get { return new BCCollection<BCReport>(this.TheEnvironment.Reports, Repository.GetWrapperFactory<BCReport>()); }
        }

        public BCStoredPropertyDefCollection SearchPropertyDefCollection
        {
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.SearchPropertyDefCollection); }
        }

        public void SetUserRolePrivileges(string roleNameOrID, IEnumerable<string> privilegeNamesToDelete, IEnumerable<string> privilegeNamesToAdd, RolePrivilegesFlags flags)
        {
            // All three values are copied into object locals because the environment takes them by
            // reference. The privilege name sequences first go through
            // Utils.ConvertCollectionToArray, and flags are passed as their int value.
            object roleNameOrIDAsObject = roleNameOrID;
            object privilegeNamesToDeleteAsObject = Utils.ConvertCollectionToArray(privilegeNamesToDelete);
            object privilegeNamesToAddAsObject = Utils.ConvertCollectionToArray(privilegeNamesToAdd);
            this.TheEnvironment.SetUserRolePrivileges(ref roleNameOrIDAsObject, ref privilegeNamesToDeleteAsObject, ref privilegeNamesToAddAsObject, (int)flags);
        }

        public BCCollection<BCStoredPropertyDefCollection> StoredPropertyDefCollections
        {
            get { return new BCCollection<BCStoredPropertyDefCollection>(this.TheEnvironment.StoredPropertyDefCollections, Repository.GetWrapperFactory<BCStoredPropertyDefCollection>()); }
        }

        public BCCollection<BCStoredSearchQuery> StoredSearchQueries
        {
            get { return new BCCollection<BCStoredSearchQuery>(this.TheEnvironment.StoredSearchQueries, Repository.GetWrapperFactory<BCStoredSearchQuery>()); }
        }

        public BCFieldPathDefinition TmpFieldPathDefinition
        {
            get
            {
                var o = this.TheEnvironment.TmpFieldPathDefinition;
                // Null-checked before wrapping, the same way FieldPathDefinition is.
                if (o == null)
                    return null;
                return Repository.GetWrapper<BCFieldPathDefinition>(o);
            }
        }

        public BCCollection<BCComRef> UIExtensionRefs
        {
            get { return new BCCollection<BCComRef>(this.TheEnvironment.UIExtensionRefs, Repository.GetWrapperFactory<BCComRef>()); }
        }

        public void UpdateModificationDate()
        {
            // Forwards only. ModificationDate rereads the environment on each access, so there is
            // no local value to refresh.
            this.TheEnvironment.UpdateModificationDate();
        }

        public bool UseDTSecurity
        {
            // Reads and writes the environment directly with no local copy; UseRoleBasedSecurity
            // below does the same.
            get { return this.TheEnvironment.UseDTSecurity; }
            set { this.TheEnvironment.UseDTSecurity = value; }
        }

        public bool UseRoleBasedSecurity
        {
            get { return this.TheEnvironment.UseRoleBasedSecurity; }
            set { this.TheEnvironment.UseRoleBasedSecurity = value; }
        }

        public BCStoredPropertyDefCollection UserPropertyDefCollection
        {
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.UserPropertyDefCollection); }
            // Same unwrap rule as the other setters: null stays null, and otherwise the wrapper's
            // TheCollection is cast to AMStoredPropertyDefCollection.
            set { this.TheEnvironment.UserPropertyDefCollection = value == null ? null : (IPC.AMStoredPropertyDefCollection)value.TheCollection; }
        }

        public int VersionNumber
        {
            get { return this.TheEnvironment.VersionNumber; }
        }

        public BCStoredPropertyDefCollection WorkListColumnPropertyDefCollection
        {
            get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(this.TheEnvironment.WorkListColumnPropertyDefCollection); }
        }

        public BCCollection<BCWorkPackageTemplate> WorkPackageTemplates
        {
            get { return new BCCollection<BCWorkPackageTemplate>(this.TheEnvironment.WorkPackageTemplates, Repository.GetWrapperFactory<BCWorkPackageTemplate>()); }
        }

        public BCCollection<BCWorkflowDef> WorkflowDefinitions
        {
            get { return new BCCollection<BCWorkflowDef>(this.TheEnvironment.WorkflowDefinitions, Repository.GetWrapperFactory<BCWorkflowDef>()); }
        }

        public BCPrivilege GetPrivilegeWithName(string name)
        {
            // Each role-based security member starts from theRBSDefinition, so it checks disposal
            // and queries the security interface anew on every call.
            return Repository.GetWrapper<BCPrivilege>(theRBSDefinition.GetPrivilegeWithName(name));
        }

        public BCUserRole GetUserRoleWithName(string name)
        {
            return Repository.GetWrapper<BCUserRole>(theRBSDefinition.GetUserRoleWithName(name));
        }

        public BCPrivilege NewPrivilege(string name, string displayName)
        {
            // name and displayName go to the environment unchanged; no validation of either
            // happens here.
            return Repository.GetWrapper<BCPrivilege>((theRBSDefinition.NewPrivilege(name, displayName)));
        }

        public BCUserRole NewUserRole(string name, string displayName)
        {
            return Repository.GetWrapper<BCUserRole>((theRBSDefinition.NewUserRole(name, displayName)));
        }

        public BCCollection<BCPrivilege> Privileges
        {
            get { return new BCCollection<BCPrivilege>(theRBSDefinition.Privileges, Repository.GetWrapperFactory<BCPrivilege>()); }
        }

        public BCPrivilege RequiredChangePrivilege
        {
            get 
            {
                // Read once into a local so the null test and the wrap use the same value, instead
                // of querying the security interface and its property twice.
                var o = this.theRBSDefinition.RequiredChangePrivilege;
                if (o == null)
                    return null;
                return Repository.GetWrapper<BCPrivilege>(o);
            }
            // Null is passed as null; otherwise the wrapper's ThePrivilege is cast to AMPrivilege.
            // The setter runs its own interface query, just as the getter does.
            set { this.theRBSDefinition.RequiredChangePrivilege = value == null ? null : (OM.AMPrivilege)value.ThePrivilege; }
        }

        public BCCollection<BCUserRole> UserRoles
        {
            get { return new BCCollection<BCUserRole>(theRBSDefinition.UserRoles, Repository.GetWrapperFactory<BCUserRole>()); }
        }

        public bool EnableRenditions
        {
            // Renditions need the version-12 interface, and the getter and setter each query it
            // separately.
            get { return Utils.QueryInterface<IPC.IAMEDMEnvironment12>(this.TheEnvironment).EnableRenditions; }
            set { Utils.QueryInterface<IPC.IAMEDMEnvironment12>(this.TheEnvironment).EnableRenditions = value; }
        }

        public BCStoredPropertyDefCollection FolderSearchPropertyDefCollection
        {
            // The version-13 interface supplies this and the following folder-search members, and
            // it is queried on each call.
            get { var iEnv13 = Utils.QueryInterface<IPC.IAMEDMEnvironment13>(this.TheEnvironment); return Repository.GetWrapper<BCStoredPropertyDefCollection>(iEnv13.FolderSearchPropertyDefCollection); }
        }

        public BCCollection<BCStoredFolderSearchQuery> StoredFolderSearchQueries
        {
            get { return new BCCollection<BCStoredFolderSearchQuery>(Utils.QueryInterface<IPC.IAMEDMEnvironment13>(this.TheEnvironment).StoredFolderSearchQueries, Repository.GetWrapperFactory<BCStoredFolderSearchQuery>()); }
        }

        public BCStoredFolderSearchQuery NewStoredFolderSearchQuery()
        {
            // The cast fixes the null argument's type as string, matching the single-parameter
            // overload.
            return this.NewStoredFolderSearchQuery((string)null);
        }

        public BCStoredFolderSearchQuery NewStoredFolderSearchQuery(string name)
        {
            // Queries and wraps in one statement. The result goes to GetWrapper without a null
            // check, as in the other New and Get members.
            var iEnv13 = Utils.QueryInterface<IPC.IAMEDMEnvironment13>(this.TheEnvironment); return Repository.GetWrapper<BCStoredFolderSearchQuery>(iEnv13.NewStoredFolderSearchQuery(name));
        }

        public BCStoredFolderSearchQuery GetStoredFolderSearchQuery(string objectID)
        {
            // Reaches the version-13 interface the same way and passes objectID through unchanged.
            var iEnv13 = Utils.QueryInterface<IPC.IAMEDMEnvironment13>(this.TheEnvironment); return Repository.GetWrapper<BCStoredFolderSearchQuery>(iEnv13.GetStoredFolderSearchQuery(objectID));
        }
    }
}
