/*
 * Reads document-management metadata from a vault repository: sub-folder names and folder IDs by
 * path, plus lists of reference types, item types and property definitions for each
 * business-object category. The wrappers that take datastore and machine strings pass a lambda to
 * the shared CacheHelper. CacheHelper first loads module settings, reusing them for up to about 20
 * seconds. It then opens a repository and calls the repository-based overload only when no list is
 * cached yet for that category, vault, environment timestamp and request type. ResetMetadataCache
 * clears both the settings cache and the metadata cache, so the next request reads the vault
 * again.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Dms.Meridian.Publishing;
using FenveTor.EnterpriseService.Dms.Meridian.Tasks.AssetManagement;
using FenveTor.IxvoRa.Meridian.Server;
using System;
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Dms.Meridian.Supports
{
    /// <summary>
    /// All state is static and is set up once by the static constructor, so the metadata cache is
    /// shared by every caller in the process.
    /// </summary>
    public static class IcmConfigurationHelper
    {
        /// <summary>
        /// Workflow property set names
        /// </summary>
        public const string MeridianWorkflowLogPropertyName = "AMDocumentWorkFlowPropertySet.WorkflowLog";

        #region static

        /// <summary>
        /// property sets to ignore for all current Meridian versions
        /// </summary>
        private static List<string> _propertySetIgnoreList;

        /// <summary>
        /// Property def translation from meridian versions
        /// </summary>
        private static Dictionary<string, string> _propertyDefNameTranslate;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs before the class is first used. The collections are created before
        /// BuildPropertLists runs, and the cache is created here, so every wrapper finds it
        /// non-null.
        /// </summary>
        static IcmConfigurationHelper()
        {
            _propertySetIgnoreList = new List<string>();
            _propertyDefNameTranslate = new Dictionary<string, string>();
            _metadataCache = new CacheHelper();
            BuildPropertLists();
        }

        #endregion static

        #region Sub/Ref Folders

        /// <summary>
        /// Retrieve the sub-folders names.
        /// </summary>
        /// <param name="datastore"></param>
        /// <param name="server"></param>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        internal static List<string> GetSubFolderNames(string datastore, string server, string folderPath)
        {
            // Errors are split into two layers. If the repository cannot be constructed, the outer
            // catch throws InvalidOperationException naming the datastore and server. Any failure
            // after the repository opens, such as an unresolvable path or a failed enumeration,
            // returns an empty list instead.
            try
            {
                // The using block disposes the repository on both the success path and the
                // inner-catch path.
                using (BCRepository repos = new BCRepository(datastore, server))
                {
                    try
                    {
                        string folderID = "";

                        // A null, empty or whitespace-only path means the vault root. For example,
                        // "  " lists the root's child folders.
                        if (String.IsNullOrWhiteSpace(folderPath))
                            folderID = repos.Root.ID;
                        else
                            folderID = repos.PathToID(folderPath);

                        // If the ID does not name a folder, the as-cast yields null and the
                        // following Elements call throws. The inner catch then returns an empty
                        // list.
                        BCFolder parentFolder = repos.GetFSObject(folderID) as BCFolder;

                        List<string> folderNames = new List<string>();

                        // Only children of folder kind are enumerated. Their display names, not
                        // their IDs, are collected in the order Elements yields them, and repeated
                        // display names are kept.
                        foreach (BCFSObject subfolder in parentFolder.Elements(FSObjectKind.FSOBJECT_FOLDER))
                        {
                            folderNames.Add(subfolder.DisplayName);
                        }

                        return folderNames;
                    }
                    catch (Exception)
                    {
                        return new List<string>();
                    }

                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(string.Format("Failed to Open Meridian Vault. Data Store = {0} and Server = {1}", datastore, server), e);
            }
        }


        /// <summary>
        /// Retrieve the folder ID.
        /// </summary>
        /// <param name="datastore"></param>
        /// <param name="server"></param>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        internal static string GetFolderIDFromPath(string datastore, string server, string folderPath)
        {
            // Uses the same error split as GetSubFolderNames. A failure to open the repository
            // throws InvalidOperationException, while a path that PathToID cannot resolve returns
            // an empty string, so callers must treat an empty result as not found.
            try
            {
                using (BCRepository repos = new BCRepository(datastore, server))
                {
                    try
                    {
                        string folderID = string.Empty;

                        if (String.IsNullOrWhiteSpace(folderPath))
                            folderID = repos.Root.ID;
                        else
                            folderID = repos.PathToID(folderPath);

                        return folderID;
                    }
                    catch (Exception)
                    {
                        return string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(string.Format("Failed to Open Meridian Vault. Data Store = {0} and Server = {1}", datastore, server), e);
            }
        }
        #endregion

        #region Meta data

        #region Caching

        /// <summary>
        /// Created in the static constructor and shared by all threads. CacheHelper guards its own
        /// dictionaries with its own locks.
        /// </summary>
        internal static CacheHelper _metadataCache;

        #endregion Caching


        internal static List<DmsMetaDataDefinition> GetAllReferenceTypes(BusinessObjectCategory category, string datastore, string machine, bool includeSystemTypes)
        {
            // The delegate runs only when the cache has no entry for this category, vault and
            // environment timestamp. includeSystemTypes is not part of the key, so only results
            // without system types are cached; with system types the vault is read directly.
            if (includeSystemTypes)
            {
                // On this uncached path, the repository is opened and disposed here, and the
                // module settings are built fresh from it instead of being taken from the
                // 20-second settings cache.
                using (BCRepository repository = new BCRepository(datastore, machine))
                {
                    return GetAllReferenceTypes(category, repository, new BCAimsModuleSettings(repository), true);
                }
            }

            // The lambda captures category and includeSystemTypes, which is always false at this
            // point. CacheHelper can then call the repository-based overload with the repository
            // and settings it supplies.
            Func<BCRepository /*repository*/, BCAimsModuleSettings /*aims*/, List<DmsMetaDataDefinition>> d = null;

            d = (repository, aims) =>
            {
                return GetAllReferenceTypes(category, repository, aims, includeSystemTypes);
            };

            // The request type string that CacheHelper adds to the key keeps this list apart from
            // item types and properties cached for the same category and vault.
            return _metadataCache.GetAllReferenceTypes(category, datastore, machine, d);
        }


        #region Item types/Document types
        /// <summary>
        /// Item types for a category, read from the vault at most once per cache key. The
        /// repository-based overload below shows how each category is filled.
        /// </summary>
        internal static List<DmsMetaDataDefinition> GetAllItemTypes(BusinessObjectCategory category, string datastore, string machine)
        {
            Func<BCRepository /*repository*/, BCAimsModuleSettings /*aims*/, List<DmsMetaDataDefinition>> d = null;

            d = (repository, aims) =>
            {
                return GetAllItemTypes(category, repository, aims);
            };

            return _metadataCache.GetAllItemTypes(category, datastore, machine, d);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Property definitions for a category, cached the same way as item types. The lambda runs
        /// only on a cache miss.
        /// </summary>
        internal static List<DmsMetaDataDefinition> GetAllProperties(BusinessObjectCategory category, string datastore, string machine)
        {
            Func<BCRepository /*repository*/, BCAimsModuleSettings /*aims*/, List<DmsMetaDataDefinition>> d = null;

            d = (repository, aims) =>
            {
                return GetAllProperties(category, repository, aims);
            };

            return _metadataCache.GetAllProperties(category, datastore, machine, d);
        }
        #endregion

        /// <summary>
        /// Force reset of the metadata cache
        /// </summary>
        internal static void ResetMetadataCache()
        {
            // Clears both the settings and the metadata entries, so the next request reads the
            // vault again even if the environment timestamp has not changed.
            _metadataCache.Reset();
        }
        /// <summary>
        /// Workspace reference types
        /// </summary>
        /// <param name="repos"></param>
        /// <param name="category"></param>
        internal static List<DmsMetaDataDefinition> GetAllReferenceTypes(BusinessObjectCategory category, BCRepository repos, BCAimsModuleSettings aims, bool includeSystemTypes)
        {
            // Each reference type is classified by whether its source and destination ends are tag
            // document types or ordinary document types. Content keeps only document-to-document
            // types and Folder keeps only tag-to-tag types; any other category gets an empty list.
            var list = new List<DmsMetaDataDefinition>();
            foreach (BCDocRefType refDef in repos.Environment.DocRefTypes)
            {
                // Tag reference types only allowed for folders
                if (!includeSystemTypes && aims.IsTagReferenceTypeByID(refDef.ID) && category != BusinessObjectCategory.Folder)
                    continue;
                // When includeSystemTypes is true, both filters above are skipped, so system and
                // tag reference types go on to classification.
                if (!includeSystemTypes && refDef.TypeOfRefType == RefType.REF_TYPE_SYSTEM)
                    continue;

                // These are the defaults for an end with no document type. An unrestricted end
                // counts as a document type, and also as a tag type unless the reference is a part
                // reference. For example, a non-part reference with both ends null qualifies for
                // Content and Folder, while a part reference with null ends qualifies only for
                // Content.
                bool srcIsDocType = true;
                bool srcIsTagType = !refDef.IsPart;
                bool dstIsDocType = true;
                bool dstIsTagType = !refDef.IsPart;

                // A typed end is exactly one of the two kinds: a tag if the settings mark its
                // document type as a tag type, otherwise a document type.
                if (refDef.SourceDocumentType != null)
                {
                    srcIsTagType = aims.IsTagDocumentType(refDef.SourceDocumentType.ID);
                    srcIsDocType = !srcIsTagType;
                }
                if (refDef.DestinationDocumentType != null)
                {
                    dstIsTagType = aims.IsTagDocumentType(refDef.DestinationDocumentType.ID);
                    dstIsDocType = !dstIsTagType;
                }


                var refType = new DmsMetaDataDefinition()
                {
                    Name = refDef.Name,
                    DisplayName = refDef.DisplayName,
                    IsPart = refDef.IsPart
                };

                // Mixed ends, such as a document-to-tag reference, match neither branch and are
                // dropped for every category.
                if ((category == BusinessObjectCategory.Content) && srcIsDocType && dstIsDocType)
                {
                    list.Add(refType);
                }

                else if ((category == BusinessObjectCategory.Folder) && srcIsTagType && dstIsTagType)
                {
                    list.Add(refType);
                }

            }

            return list;
        }

        /// <summary>
        /// Document and Folder Types
        /// Used for filters & default types
        /// </summary>
        internal static List<DmsMetaDataDefinition> GetAllItemTypes(BusinessObjectCategory category, BCRepository repos, BCAimsModuleSettings aims)
        {
            // Content reads document types, Folder reads tag type names from the module settings,
            // and every other category falls through to project definitions.
            List<DmsMetaDataDefinition> objectDefinitions = new List<DmsMetaDataDefinition>();

            if (category == BusinessObjectCategory.Content)
            {
                // Each row is an object array: index 0 holds the ID, index 2 the name and index 3
                // the display name.
                foreach (object documentType in repos.Environment.DocumentTypes.GetMultipleRowColumns())
                {
                    object[] documentTypeProps = documentType as object[];
                    var name = documentTypeProps[2].ToString();
                    var id = documentTypeProps[0].ToString();
                    var displayName = documentTypeProps[3].ToString();

                    // hidden type e.g _TEST_DOCTYPE_
                    if (name.StartsWith("_"))
                        continue;

                    // Tag document types are not content types
                    if (aims.IsTagDocumentType(id))
                        continue;

                    var docType = new DmsMetaDataDefinition()
                    {
                        Name = name,
                        DisplayName = displayName
                    };

                    // Only document types that pass both skips above are added, in table order.
                    objectDefinitions.Add(docType);
                }
            }
            else if (category == BusinessObjectCategory.Folder)
            {
                // Without tags, Folder returns an empty list. With tags, each tag type name is
                // used as both Name and DisplayName.
                if (aims.TagsPresent)
                {
                    foreach (string tag in aims.TagTypes)
                    {
                        var folder = new DmsMetaDataDefinition();
                        folder.DisplayName = tag;
                        folder.Name = tag;
                        objectDefinitions.Add(folder);
                    }
                }
            }
            else
            {
                // Replaces the empty list with the one built from project definitions. This branch
                // covers RefFolder and any other category.
                objectDefinitions = GetFolderTypesCore(repos);
            }
            return objectDefinitions;
        }

        private static List<DmsMetaDataDefinition> GetFolderTypesCore(BCRepository repos)
        {
            List<DmsMetaDataDefinition> objectDefinitions = new List<DmsMetaDataDefinition>();
            // A null table gives an empty list. The rows use the same column layout as document
            // types: index 2 for the name and index 3 for the display name.
            Array types = repos.Environment.ProjectDefinitions.GetMultipleRowColumns();

            if (types != null)
            {
                foreach (object o in types)
                {
                    object[] o2 = o as object[];
                    var name = o2[2].ToString();
                    var displayName = o2[3].ToString();
                    var jobType = new DmsMetaDataDefinition();
                    jobType.DisplayName = displayName;
                    jobType.Name = name;
                    // Every project definition is marked as a Job folder type, whatever its name.
                    jobType.FolderType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.FolderType.Job;
                    objectDefinitions.Add(jobType);
                }
            }
            return objectDefinitions;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property definitions for the given category
        /// </summary>
        /// <param name="category"></param>
        /// <param name="repos"></param>
        /// <param name="aims"></param>
        /// <returns></returns>
        public static List<DmsMetaDataDefinition> GetAllProperties(
            BusinessObjectCategory category,
            BCRepository repos,
            BCAimsModuleSettings aims)
        {
            // Folder properties exist only when tags are present, so an untagged vault returns an
            // empty list before any environment read.
            if (category == BusinessObjectCategory.Folder && !aims.TagsPresent)
            {
                return new List<DmsMetaDataDefinition>();
            }

            BCReadOnlyCollection<BCPropertyDef> allProps = null;

            // Content and Folder both read the document property definitions, while RefFolder
            // reads the folder property definitions.
            if (category == BusinessObjectCategory.Content || category == BusinessObjectCategory.Folder)
            {
                allProps = repos.Environment.AllDocumentProperties;
            }
            else if (category == BusinessObjectCategory.RefFolder)
            {
                allProps = repos.Environment.AllFolderProperties;
            }

            // Vault properties come first. For Content, drawing layout properties are then
            // appended after them.
            List<DmsMetaDataDefinition> metadataList = GetPropertiesCore(aims, repos, allProps);

            // Add DrawingFormatter properties for documents only
            if (category == BusinessObjectCategory.Content)
            {
                metadataList.AddRange(Utils.GetDrawingLayoutProperties(repos));
            }

            return metadataList;
        }

        private static List<DmsMetaDataDefinition> GetPropertiesCore(BCAimsModuleSettings aims, BCRepository repository, BCReadOnlyCollection<BCPropertyDef> allProperties)
        {
            // First builds a map from property set name to display name. It then walks every
            // property row, skipping excluded sets, translating names, deriving read-only status
            // and mapping the value kind to a data type.
            List<DmsMetaDataDefinition> metadataList = new List<DmsMetaDataDefinition>();
            Array propertySetArray = repository.Environment.PropertySets.GetMultipleRowColumns();
            Dictionary<string, string> propertySetDisplayNames = new Dictionary<string, string>();

            foreach (object propertySetObj in propertySetArray)
            {
                object[] propertySetProps = propertySetObj as object[];
                // Dictionary.Add throws on a repeated key, so set names at index 2 of the property
                // set table must be unique.
                propertySetDisplayNames.Add(propertySetProps[2].ToString(), propertySetProps[3].ToString());
            }

            foreach (object propertyObj in allProperties.GetMultipleRowColumns())
            {
                object[] propertyProps = propertyObj as object[];

                // Property rows hold the name at index 2, the display name at index 3, the value
                // kind at index 4 and the owning set name at index 7.
                var propertySet = propertyProps[7].ToString();

                // Ignore custom web pages, all generic properties will still be fetched via other meta data properties lists. Only web page specific properties will be ignored
                if (propertySet.Equals("ExplorerSynchronization", StringComparison.OrdinalIgnoreCase))
                {
                    // This set is matched case-insensitively, before the ignore list is checked.
                    continue;
                }

                // The set name is upper-cased before the lookup, so ignore-list entries must be
                // stored in upper case.
                if (_propertySetIgnoreList.Contains(propertySet.ToUpper()))
                    continue;

                var propertyName = propertyProps[2].ToString();
                var propertyDefName = propertyName;

                // The full name has the form 'Set.Property'. For example, set 'Custom' with
                // property 'Title' gives 'Custom.Title', which is looked up as 'CUSTOM.TITLE' in
                // the translation map.
                var fullpropertyDefName = string.Format("{0}.{1}", propertySet, propertyDefName);
                var fullPropertyDefNameLower = fullpropertyDefName.ToUpper();

                #region Property Def Name Translation
                // Check for Meridian version changes in names
                if (_propertyDefNameTranslate.ContainsKey(fullPropertyDefNameLower))
                {
                    // Translation changes only Name. The read-only test below still uses the
                    // untranslated property name and set.
                    fullpropertyDefName = _propertyDefNameTranslate[fullPropertyDefNameLower];
                    // Remove unsupported Ads/Props
                    if (String.IsNullOrEmpty(fullpropertyDefName))
                    {
                        continue;
                    }
                }

                #endregion


                var displayName = propertyProps[3].ToString();
                // The indexer throws KeyNotFoundException if a property names a set that is not in
                // the property set table.
                var propertySetDisplayName = propertySetDisplayNames[propertySet];
                // This is an unboxing cast, so the column must hold the enum or its underlying
                // integer type; otherwise it throws InvalidCastException.
                var valueKind = (PropertyValueKind)propertyProps[4];

                // A property is read-only when its raw name contains '.', '*' or '%', or starts
                // with '_' in a set whose name ends with 'PropertySet' in any case. For example,
                // '_Status' in 'DocumentPropertySet' is read-only and typed System, while
                // '_Status' in 'Custom' stays User.
                bool isReadOnly = (propertyDefName.Contains(".")
                                || propertyDefName.Contains("*")
                                || propertyDefName.Contains("%")
                                || (propertyDefName.StartsWith("_") && propertySet.EndsWith("PropertySet", StringComparison.OrdinalIgnoreCase)));

                // PropertyType is fixed here from the initial isReadOnly, so the later ReadOnly
                // override for rendition result properties leaves it as System.
                var prop = new DmsMetaDataDefinition()
                {

                    Name = fullpropertyDefName,
                    DisplayName = displayName,
                    Length = 0,
                    PropertySetName = propertySet,
                    PropertySetDisplayName = propertySetDisplayName,
                    ReadOnly = isReadOnly,
                    PropertyType = isReadOnly ? FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.System : FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.PropertyType.User,
                };

                // Force ReadOnly to false
                if (FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DmsMetaDataDefinition.IsMeridianRenditionResultPropertyName(fullpropertyDefName))
                    prop.ReadOnly = false;

                // Runs after ReadOnly is final. An unmapped value kind throws and abandons the
                // whole list, so nothing is cached for that key.
                UpdateDataType(prop, valueKind);

                metadataList.Add(prop);
            }

            return metadataList;
        }

        #endregion

        #region construct lists

        private static void BuildPropertLists()
        {
        }

        #endregion static

        #region methods

        /// <summary>
        /// Sets DataType from the vault value kind. Only Character also sets Length, to 255; every
        /// other kind keeps the 0 set by the caller. Float, Double and Short all map to Double.
        /// </summary>
        private static void UpdateDataType(DmsMetaDataDefinition prop, PropertyValueKind propertyValueKind)
        {
            switch (propertyValueKind)
            {
                case PropertyValueKind.PropertyValueKind_Character:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Character;
                    prop.Length = 255; //DMSMaximumCharPropertyLength
                    break;
                case PropertyValueKind.PropertyValueKind_DateTime:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Date;
                    break;
                case PropertyValueKind.PropertyValueKind_Float:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Double;
                    break;
                case PropertyValueKind.PropertyValueKind_Integer:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Integer;
                    break;
                case PropertyValueKind.PropertyValueKind_LargeBinary:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.LargeBinary;
                    break;
                case PropertyValueKind.PropertyValueKind_LargeCharacter:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.LargeText;
                    break;
                case PropertyValueKind.PropertyValueKind_Long:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Long;
                    break;
                case PropertyValueKind.PropertyValueKind_Picture:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Picture;
                    break;
                case PropertyValueKind.PropertyValueKind_Double:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Double;
                    break;
                case PropertyValueKind.PropertyValueKind_Short:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Double;
                    break;
                case PropertyValueKind.PropertyValueKind_Empty:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Empty;
                    break;
                case PropertyValueKind.PropertyValueKind_Null:
                    prop.DataType = FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.DataType.Null;
                    break;
                default:
                    // Any value kind not listed above throws InvalidOperationException.
                    throw new InvalidOperationException("Unkown AMPROPERTYTYPES");
            }
        }

        #endregion

        #region cache

        /// <summary>
        /// Holds two dictionaries, each with its own lock. One keeps module settings keyed by
        /// server and datastore; the other keeps metadata lists keyed by category, vault,
        /// environment timestamp and request type. The lock objects are static while the
        /// dictionaries belong to each instance, so all instances serialize on the same two locks.
        /// </summary>
        public class CacheHelper
        {
            private static object __syncObject = new object();

            /// <summary>
            /// Entries are removed only by Reset. When the environment timestamp changes, the old
            /// entries stay in place and new keys are added beside them.
            /// </summary>
            private Dictionary<string, List<DmsMetaDataDefinition>> _cache;

            /// <summary>
            /// Dirty hack for settings
            /// </summary>
            private static object __syncObjectAims = new object();

            /// <summary>
            /// Settings are keyed by 'AIMS_server_#datastore' and reused while their LoadedAt time
            /// is within 20 seconds.
            /// </summary>
            private Dictionary<string, BCAimsModuleSettings> _cacheAims;

            internal CacheHelper()
            {
                this._cache = new Dictionary<string, List<DmsMetaDataDefinition>>();
                this._cacheAims = new Dictionary<string, BCAimsModuleSettings>();
            }

            #region public methods

            public List<DmsMetaDataDefinition> GetAllProperties(BusinessObjectCategory category, string datastore, string server,
                Func<BCRepository /*repository*/, BCAimsModuleSettings /*aims*/, List<DmsMetaDataDefinition>> reader
                )
            {
                // The type string becomes part of the cache key, so the lists for the same
                // category and vault do not collide.
                return Get("GetAllProperties", category, datastore, server, reader);
            }

            public List<DmsMetaDataDefinition> GetAllItemTypes(BusinessObjectCategory category, string datastore, string server,
                Func<BCRepository, BCAimsModuleSettings, List<DmsMetaDataDefinition>> reader
                )
            {
                return Get("GetAllItemTypes", category, datastore, server, reader);
            }

            public List<DmsMetaDataDefinition> GetAllReferenceTypes(BusinessObjectCategory category, string datastore, string server,
                Func<BCRepository, BCAimsModuleSettings, List<DmsMetaDataDefinition>> reader
                )
            {
                return Get("GetAllReferenceTypes", category, datastore, server, reader);
            }

            public List<DmsMetaDataDefinition> GetFolderTypesCore(BusinessObjectCategory category, string datastore, string server,
                Func<BCRepository, BCAimsModuleSettings, List<DmsMetaDataDefinition>> reader
                )
            {
                return Get("GetFolderTypesCore", category, datastore, server, reader);
            }

            /// <summary>
            /// Force reset of the cache
            /// </summary>
            public void Reset()
            {
                // The two locks are taken one after the other, never nested. Get also takes them
                // separately, so Reset and Get never wait on each other in opposite order.
                lock (__syncObjectAims)
                {
                    this._cacheAims.Clear();
                }

                lock (__syncObject)
                {
                    this._cache.Clear();
                }
            }
            #endregion

            #region non-public implementation


            private BCAimsModuleSettings GetBCAimsModuleSettings(string datastore, string server)
            {
                // For example, server 'srv1' and datastore 'Main' give the key 'AIMS_srv1_#Main'.
                var key = string.Format("AIMS_{0}_#{1}", server, datastore);

                BCAimsModuleSettings aims = null;

                lock (__syncObjectAims)
                {
                    // The lookup and read happen under the lock, but the age check below runs
                    // outside it.
                    if (this._cacheAims.ContainsKey(key))
                    {
                        aims = this._cacheAims[key];
                    }
                }

                if (aims != null)
                {
                    // Entries older than 20 seconds by LoadedAt are dropped. For example, settings
                    // loaded at 10:00:00 UTC are reloaded by a call at 10:00:21 but reused by a
                    // call at 10:00:15. LoadedAt is compared with UtcNow, so it is treated as a
                    // UTC time.
                    if (aims.LoadedAt < DateTime.UtcNow.AddSeconds(-20))   // 20 seconds cache
                    {
                        lock (__syncObjectAims)
                        {
                            this._cacheAims.Remove(key);
                            aims = null;
                        }
                    }
                }

                if (aims == null)
                {
                    // Settings are loaded outside any lock, so concurrent callers may each load
                    // their own copy, and the last one stored replaces the others.
                    using (BCRepository repos = new BCRepository(datastore, server))
                    {
                        // The settings object is kept after this repository is disposed. Get later
                        // passes it to readers together with a different, newly opened repository.
                        aims = new BCAimsModuleSettings(repos);
                    }

                    if (aims != null)
                    {
                        lock (__syncObjectAims)
                        {
                            // Removing before adding replaces any copy another thread stored in
                            // the meantime, because Add alone would throw on a duplicate key.
                            if (this._cacheAims.ContainsKey(key))
                                this._cacheAims.Remove(key);

                            this._cacheAims.Add(key, aims);
                        }
                    }
                }
                return aims;
            }

            /// <summary>
            /// all metadata requests via here
            /// </summary>
            /// <param name="type"></param>
            /// <param name="category"></param>
            /// <param name="datastore"></param>
            /// <param name="server"></param>
            /// <param name="reader"></param>
            /// <returns></returns>
            private List<DmsMetaDataDefinition> Get(string type, BusinessObjectCategory category, string datastore, string server,
                Func<BCRepository /*repository*/, BCAimsModuleSettings /*aims*/, List<DmsMetaDataDefinition>> reader
                )
            {

                // Settings are loaded first because their EnvironmentLastChanged is part of the
                // key. When the vault environment changes, the next settings reload, within about
                // 20 seconds, produces a new key and a fresh read.
                var aims = GetBCAimsModuleSettings(datastore, server);

                var key = CreateKey(category, datastore, server, type, aims.EnvironmentLastChanged);

                // The check, read and insert all run under one lock, so each key is read from the
                // vault once. While any reader runs, every other metadata request waits, including
                // requests for other vaults.
                lock (__syncObject)
                {
                    if (!_cache.ContainsKey(key))
                    {
                        // The repository is opened only on a cache miss and is disposed as soon as
                        // the reader returns. OpenRepository turns open failures into
                        // InvalidOperationException.
                        using (var repository = OpenRepository(datastore, server))
                        {
                            List<DmsMetaDataDefinition> list = reader(repository, aims);
                            if (list != null)
                                _cache.Add(key, list);
                        }
                    }

                    // This lookup runs inside the lock. If the reader returned null, nothing was
                    // cached and this throws KeyNotFoundException, so readers must return a list,
                    // possibly empty.
                    return _cache[key];
                }
            }

            private string CreateKey(BusinessObjectCategory category, string datastore, string server, string type, DateTime lastChanged)
            {
                // For example, Content with server 'srv1', datastore 'Main', timestamp ticks T and
                // type GetAllItemTypes gives 'Content_#srv1_#Main_#T_#GetAllItemTypes'.
                return string.Format("{0}_#{1}_#{2}_#{3}_#{4}", category.ToString(), server, datastore, lastChanged.Ticks.ToString(), type);
            }

            private static BCRepository OpenRepository(string datastore, string server)
            {
                try
                {
                    // Wraps any constructor failure in InvalidOperationException with the
                    // datastore and server in the message, using the same text as the folder
                    // helpers.
                    return new BCRepository(datastore, server);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(string.Format("Failed to Open Meridian Vault. Data Store = {0} and Server = {1}", datastore, server), ex);
                }
            }

            #endregion

        }

        #endregion
    }
}
