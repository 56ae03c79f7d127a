/*
 * Static helpers that work on a Meridian repository opened with BCRepository from a data store and
 * server name. CreateStoredPropertyDefCollection creates or rebuilds a named stored property
 * definition collection, resolving each definition through GetPropertyDef, and commits only when
 * the contents differ; failures are logged and rolled back. GetMeridianVaultConfiguration combines
 * lists from the configuration service with values read through a repository. When AIMS tags are
 * present, it removes the tag document type and tag reference type from the document lists and
 * fills the asset lists from the tag settings. Other helpers test whether a "store@server" vault
 * name opens, and map a "$PRJ" lock id to the parent folder ID of the locking document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Meridian.Readers;

namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    public static class MeridianUtils
    {
        public static void CreateStoredPropertyDefCollection(string dataStore, string server, string collectionName, List<DmsMetaDataDefinition> properties)
        {
            using (var repository = new BCRepository(dataStore, server))
            {
                // Commit is reached only on the path that changes the collection, so the early
                // return for an unchanged collection and the catch both leave without committing.
                repository.RollbackOnDispose = true;
                try
                {
                    BCStoredPropertyDefCollection propertyCollection;
                    // Existence is found by scanning every collection row and comparing column
                    // index 2 to the name, ignoring case, before the indexer below is used.
                    if (repository.Environment.StoredPropertyDefCollections.TableView.GetMultipleRowColumns().Cast<object[]>().Any(p => collectionName.EqualsCi(p[2]?.ToString()))) // case insensitive comparison
                    {
                        propertyCollection = repository.Environment.StoredPropertyDefCollections[collectionName];
                        var propDefTableView = propertyCollection.PropertyDefs.TableView;
                        // Names are compared only when the counts match, and position by position,
                        // so the same names in a different order count as a change and the
                        // collection is rebuilt.
                        if (propDefTableView.RowCount == properties.Count)
                        {
                            // Each row becomes "column7.column2", for example "SetA.Title", which
                            // matches the "set.property" form that GetPropertyDef splits.
                            var rows = propDefTableView.GetMultipleRowColumns().Cast<object[]>().Select(p => (object[]) p).Select(p => string.Format("{0}.{1}", p[7], p[2])).ToList();
                            var areSame = true;
                            for (var i = 0; i < properties.Count; i++)
                                if (!properties[i].Name.EqualsCi(rows[i]))
                                {
                                    areSame = false;
                                    break;
                                }
                            if (areSame)
                            {
                                return;
                            }
                        }
                        // On any difference, all existing definitions are removed and the full
                        // list is added again below, rather than patching individual entries.
                        propertyCollection.PropertyDefs.Clear(); 
                    }
                    else
                    {
                        propertyCollection = repository.Environment.NewStoredPropertyDefCollection(collectionName);
                    }

                    foreach (var prop in properties)
                    {
                        // An unknown name makes GetPropertyDef throw ArgumentException, which
                        // reaches the catch, so the whole collection is left uncommitted.
                        propertyCollection.PropertyDefs.Add(GetPropertyDef(repository, prop));
                    }

                    repository.Commit();
                }
                catch (Exception ex)
                {
                    // The error is logged and swallowed, so the caller gets no sign that nothing
                    // was saved.
                    LogFacade.WriteError(ex.Message, LogCategory.Everything);
                    repository.Rollback();
                }
            }
        }

        /// <summary>
        /// Plain indexer lookup with no existence check, unlike the row scan in
        /// CreateStoredPropertyDefCollection.
        /// </summary>
        public static BCStoredPropertyDefCollection GetStoredPropertyDefCollection(BCRepository repository, string collectionName)
        {
            return repository.Environment.StoredPropertyDefCollections[collectionName];
        }

        public static BCPropertyDef GetPropertyDef(BCRepository repository, DmsMetaDataDefinition property)
        {
            try
            {
                // Only the first dot splits: "SetA.Sub.Prop" looks up property "Sub.Prop" in set
                // "SetA", while a name with no dot is looked up whole in AllDocumentProperties.
                var parts = property.Name.Split(new[] {'.'}, 2);
                return parts.Length == 2 
                    ? repository.Environment.PropertySets[parts[0]].GetPropertyDefWithName(parts[1]) 
                    : repository.Environment.AllDocumentProperties[property.Name];
            }
            catch (Exception)
            {
                // Any lookup failure is replaced by this ArgumentException carrying the name, and
                // the original exception is dropped.
                throw new ArgumentException("BCPropertyDef not found (" + property.Name + ")");
            }
        }

        public static MeridianVaultConfiguration GetMeridianVaultConfiguration(IMeridianConfiguration meridianConfigurationService, MeridianSpecification meridianVault)
        {
            // Read-only document properties are left out; the same filtered list later serves as
            // the asset custom properties.
            var config = new MeridianVaultConfiguration
            {
                DocumentCustomProperties = meridianConfigurationService.GetDocumentPropertyDefinitions(meridianVault).Where(p => !p.ReadOnly).ToList()
            };

            MeridianAimsModuleSettings aimsSettings;
            using (var repository = new BCRepository(meridianVault.DataStore, meridianVault.Server))
            {
                aimsSettings = new MeridianAimsModuleSettings(repository);
                // The reference type of exactly the master project copy type gives the name stored
                // as the master project copy reference type; null when none exists.
                config.MasterProjectCopyRefTypeName = repository.Environment.DocRefTypes.FirstOrDefault(p => p.TypeOfRefType == DocRefTypeFlags.DRT_MASTERPROJECTCOPY)?.Name;
                // Cleared first, so the map holds only this repository's reference types, keyed by
                // their ID.
                config.DocumentReferenceTypesNamesByID.Clear();
                foreach (BCDocRefType refType in repository.Environment.DocRefTypes)
                {
                    config.DocumentReferenceTypesNamesByID.Add(refType.ID, refType.Name);
                }
                
                config.NamedMeridianSettings = NamedVaultSettings.ReadVaultSettings(repository);
            }

            config.DocumentTypes = meridianConfigurationService.GetDocumentTypes(meridianVault);
            config.DocumentReferenceTypes = meridianConfigurationService.GetDocumentReferenceTypes(meridianVault);

            // The asset lists are emptied here and stay empty when AIMS is off, because of the
            // early return below.
            config.AssetCustomProperties.Clear();
            config.AssetTypes.Clear();
            config.AssetReferenceTypes.Clear();

            config.ProjectCustomProperties = meridianConfigurationService.GetAreaPropertyDefinitions(meridianVault).Where(p => !p.ReadOnly).ToList();
            config.ProjectTypes = meridianConfigurationService.GetAreaTypes(meridianVault);
            config.AimsIsEnabled = aimsSettings.TagsPresent;

            if (!config.AimsIsEnabled)
            {
                return config;
            }
            
            config.AimsAssetDocumentTypeName = aimsSettings.TagDocumentType;
            config.AimsAssetReferenceTypeName = aimsSettings.TagReferenceType;
            config.AimsAssetTypePropertyName = aimsSettings.TagIndicationPropertyName;
            // An empty TagReferenceDirection gives From, and any other value gives To.
            config.AimsTagDocReferenceDirection = aimsSettings.TagReferenceDirection.Equals("", StringComparison.OrdinalIgnoreCase)
                ? DmsEntityReferenceDirection.From
                : DmsEntityReferenceDirection.To;

            // Remove the unwanted types from the Documents list and add them to the Assets list.
            config.DocumentTypes.RemoveAll(p => p.Name.Equals(config.AimsAssetDocumentTypeName, StringComparison.OrdinalIgnoreCase));
            // The tag reference type is removed before the remaining document reference types are
            // copied into the asset reference types below.
            config.DocumentReferenceTypes.RemoveAll(p =>
                p.Name.Equals(config.AimsAssetReferenceTypeName, StringComparison.OrdinalIgnoreCase));

            config.AssetCustomProperties = config.DocumentCustomProperties;
            // Null TagTypes adds nothing rather than throwing.
            config.AssetTypes.AddRange(aimsSettings.TagTypes ?? new List<string>());
            config.AssetReferenceTypes.AddRange(config.DocumentReferenceTypes);

            return config;
        }

        /// <summary>Returns true if the vault can be opened. The use of this reduces the number of
        /// exceptions thrown while polling the list of vaults in a domain.</summary>
        public static bool VaultExists(string vaultName)
        {
            // Expects exactly "store@server", for example "Docs@Host1"; "a@b@c" or a name without
            // '@' returns false before any connection is tried.
            var pieces = vaultName.Split('@');
            if (pieces.Length != 2) return false;
            // The repository is opened and disposed at once; any exception while opening or
            // disposing counts as not existing.
            try
            {
                // Try to connect to the vault.
                using (new BCRepository(pieces[0], pieces[1]))
                {
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Final-releases a COM object and ignores any failure; null returns at once.
        /// </summary>
        private static void SafelyReleaseObject(object obj)
        {
            if (obj == null) return;
            try
            {
               Marshal.FinalReleaseComObject(obj);
            }
            catch (Exception)
            {
            }
            finally
            {
                obj = null;
            }
        }
        
        internal static string GetLockedInProjectID(string lockId, BCRepository repository)
        {
            if (string.IsNullOrEmpty(lockId)) return string.Empty;
            // The prefix test is case-sensitive, so "$prj..." yields an empty string.
            if (!lockId.StartsWith("$PRJ")) return string.Empty;

            // Drops the first five characters, the four of "$PRJ" plus the one that follows, for
            // example "$PRJ:abc" gives "abc".
            var amid = lockId.Substring(5);  //  PRJ + GUID + SystemID

            try
            {
                var documentInProject = repository.GetFSObject(amid) as BCDocument;

                // An object that is not a BCDocument, or that is not found, gives an empty string.
                if (documentInProject == null) return string.Empty;  // working in a THIS-document

                return documentInProject.ParentFolder.ID;  // project ID
            }
            catch (Exception)
            {
                // A failing lookup is logged as a warning and falls through to the empty result.
                LogFacade.WriteWarning("$Failed to resolve LockId: " + lockId, LogCategory.Everything);
            }

            return string.Empty;
        }
    }
}
