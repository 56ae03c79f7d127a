/*
 * Maps portal document-type properties to Explorer property names, grouped by portal document type
 * id. On the first request it loads all document-type properties through the lookup-list DAO. It
 * merges field mappings from an optional JSON file in the app data folder with the configured
 * defaults. It then keeps each property whose name matches a mapped portal field name, ignoring
 * case and surrounding spaces. The result is cached per instance and reused by later calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using FenveTor.Afx.Extensions.AppConfiguration;
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;
using FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.EnterpriseService.Data.Conversion;
using FenveTor.EnterpriseService.Data.LookupLists;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers {
    internal class PortalPropertyProvider: IPortalPropertyProvider {
        /// <summary>
        /// An empty dictionary means the cache has not been built yet.
        /// </summary>
        private readonly Dictionary<Guid, List<MappedPortalProperty>> _portalMappedPortalPropsPerDocType;

        public PortalPropertyProvider() {
            _portalMappedPortalPropsPerDocType = new Dictionary<Guid, List<MappedPortalProperty>>();
        }

        /// <summary>
        /// A docTypeId with no mapped properties throws KeyNotFoundException from the dictionary
        /// indexer.
        /// </summary>
        public List<MappedPortalProperty> GetMappedPortalProperties(Guid docTypeId) {
            BuildList();
            return _portalMappedPortalPropsPerDocType[docTypeId];
        }

        private void BuildList() {
            // A non-empty cache is returned as is and is never reloaded.
            if (_portalMappedPortalPropsPerDocType.Count > 0)
                return;
            try {
                var allPortalDocTypeProperties = PersistanceHelper.GetDao<DbLookupListsDao>().GetDocumentTypeProperties();
                List<DocumentFieldMapping> configFldMapping = GetPortalPropertyMapping();

                var dictMapping = new Dictionary<string, string>();
                configFldMapping.ForEach(p=>{
                    string portalName = p.PortalFieldName;
                    string key        = portalName.Trim().ToLowerInvariant();
                    // The Explorer name falls back to the Meridian field name when
                    // ExplorerFieldName is blank. For duplicate normalized portal names, the first
                    // mapping wins.
                    string explorerName = string.IsNullOrWhiteSpace(p.ExplorerFieldName) ? p.MeridianFieldName : p.ExplorerFieldName;
                    if(!dictMapping.ContainsKey(key))
                        dictMapping.Add(portalName.Trim().ToLowerInvariant(), explorerName);
                });

                // Properties with an empty id are skipped. A portal property " Title " normalizes
                // to "title". If a mapping has "TITLE" to "DocTitle", an entry with that property
                // id and "DocTitle" is added under the property's document type.
                allPortalDocTypeProperties.Where(p=>p.M360PropertyId != Guid.Empty).ToList().ForEach(p=>{
                    var key = p.M360PropertyName.Trim().ToLowerInvariant();
                    if(dictMapping.ContainsKey(key)){
                        string explorerPropertyName = dictMapping[key];
                        if(!_portalMappedPortalPropsPerDocType.ContainsKey(p.M360DocumentTypeId)){
                            _portalMappedPortalPropsPerDocType.Add(p.M360DocumentTypeId, new List<MappedPortalProperty>());
                        }
                        _portalMappedPortalPropsPerDocType[p.M360DocumentTypeId].Add(new MappedPortalProperty() {M360PropertyId = p.M360PropertyId, ExplorerPropertyName = explorerPropertyName});
                    }
                });
            }
            catch(Exception ex) {
                // Load errors are logged and then rethrown unchanged.
                LogFacade.WriteError(ex);
                throw;
            }
            // An empty result after loading means no property matched, which the message
            // attributes to document types not having been synchronized yet.
            if(_portalMappedPortalPropsPerDocType.Count == 0)
                throw new Exception("Failed to get PortalDocumentProperties. DocumentType synchronization must run first.");
        }

        /// <summary>
        /// File entries are added before configuration entries, so a file entry wins for a portal
        /// field name, compared without case. A later duplicate only fills ExplorerFieldName when
        /// the kept entry's value is blank.
        /// </summary>
        private List<DocumentFieldMapping> GetPortalPropertyMapping() {
            var ret              = new List<DocumentFieldMapping>();
            var meridianDefaults = AppConfigManager.GetConfigurationOrDefault<Meridian360PortalMap>();
            var file             = GetSystemPropMappingFile();

            var allFields = new List<DocumentFieldMapping>();
            // add prop mapping from file
            if(file != null)
                allFields.AddRange(file.DocumentFieldMappings);
            // add prop mapping from config
            allFields.AddRange(meridianDefaults.DocumentFieldMappings);

            foreach (var fmap in allFields){
                var foundMap = ret.FirstOrDefault(p=>p.PortalFieldName.Equals(fmap.PortalFieldName, StringComparison.OrdinalIgnoreCase));
                if(foundMap != null){
                    foundMap.ExplorerFieldName = string.IsNullOrWhiteSpace(foundMap.ExplorerFieldName) ? fmap.ExplorerFieldName : foundMap.ExplorerFieldName;
                }
                else{
                    ret.Add(fmap);
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Returns null and logs a warning when the file is absent or deserializes to null. The
        /// file is parsed as JSON, and parse errors propagate.
        /// </summary>
        private static Meridian360PortalMap GetSystemPropMappingFile() {
            var fileName = Path.Combine(ExecutionEnvironment.AppDataPath, "MeridianPortalSystemPropertiesMap.dat");
            Meridian360PortalMap retFile = null;
            if(File.Exists(fileName))
                retFile = new JavaScriptSerializer().Deserialize<Meridian360PortalMap>(File.ReadAllText(fileName));

            if(retFile == null)
                LogFacade.WriteWarning("Meridian360PortalMap not found: " + fileName);

            return retFile;
        }
    }

    /// <summary>
    /// Pairs a portal property id with the Explorer property name it maps to.
    /// </summary>
    public class MappedPortalProperty {
        public Guid M360PropertyId;
        public string ExplorerPropertyName;
    }
}
