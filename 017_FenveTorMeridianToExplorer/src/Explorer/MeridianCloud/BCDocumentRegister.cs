// Left out: no part holds this namespace and nothing here uses it. using FenveTor.EnterpriseService.Contracts.DataContracts.V10;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers;
using Platform.Web.Api.Client.Models;
using Platform.Web.Api.Client.Models.Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud
{
    /// <summary>
    /// Sends the document changes in an ExplorerSyncData snapshot to Meridian Cloud through the
    /// platform web API, with deletions first and then imports, each in batches of 50. For imports,
    /// each row of PropertiesPerDocument becomes a DocumentItem. Its external id is recorded in the
    /// global id mapping, and its root folder decides whether it is archived, which scope it gets
    /// or whether it is skipped. Each of its revisions is built from system properties, mapped
    /// custom properties, references and content rows, and content files are uploaded to the
    /// content service on the way. Deletions turn obsolete object ids into document external ids
    /// through the same mapping provider. Custom property column mappings are cached per document
    /// type for the life of the instance.
    /// </summary>
    public class BCDocumentRegister
    {
        /// <summary>
        /// Document data
        /// </summary>
        private readonly ExplorerSyncData _data;

        /// <summary>
        /// Ids mapping between Explorer and Meridian Cloud objects
        /// </summary>
        private readonly IGlobalIdMappingProvider _globalIdMapping;

        /// <summary>
        /// Portal user id search services
        /// </summary>
        private readonly IPortalUserProvider _portalUsers;

        /// <summary>
        /// Portal property search services
        /// </summary>
        private readonly IPortalPropertyProvider _portalProperties;

        /// <summary>
        /// Portal document type search services
        /// </summary>
        private readonly IPortalDocumentTypeProvider _portalDocumentTypes;

        /// <summary>
        /// MC content services
        /// </summary>
        private readonly ICloudContentProvider _content;

        /// <summary>
        /// Meridian Portal data services
        /// </summary>
        private readonly IPlatformWebApiProvider _platformWebApi;

        /// <summary>
        /// Explorer folder data services
        /// </summary>
        private readonly IFolderDataProvider _folderData;

        /// <summary>
        /// Facility lookup services
        /// </summary>
        private readonly IFacilityLookupProvider _facilityLookup;

        /// <summary>
        /// Cached document property column mappings
        /// </summary>
        private Dictionary<Guid, Dictionary<int, MappedPortalProperty>> _mappedCustomPropertiesPerRevisionColumns = null;

        /// <summary>
        /// These shortcuts read through _data on every access, so the fill methods always see the
        /// tables of the snapshot passed to the constructor.
        /// </summary>
        private DocumentData DocumentData { get { return _data.DocumentData;  } }
        private DTable PropertiesPerDocument { get { return DocumentData.PropertiesPerDocument; } }
        private DTable SystemPropertiesPerRevision { get { return DocumentData.SystemPropertiesPerRevision; } }
        private DTable CustomPropertiesPerRevision { get { return DocumentData.CustomPropertiesPerRevision; } }
        private DTable ReferencesPerRevision { get { return DocumentData.ReferencesPerRevision; } }
        private DTable ContentItemsPerRevision { get { return DocumentData.ContentItemsPerRevision; } }

        /// <summary>
        /// Only stores the snapshot and providers; nothing is read or sent until a sync method
        /// runs.
        /// </summary>
        public BCDocumentRegister(ExplorerSyncData data, 
            IGlobalIdMappingProvider globalIdMapping, 
            IPortalUserProvider portalUsers, 
            IPortalPropertyProvider portalProperties, 
            ICloudContentProvider content, 
            IPortalDocumentTypeProvider portalDocumentTypes,
            IPlatformWebApiProvider platformWebApi,
            IFolderDataProvider folderData,
            IFacilityLookupProvider facilityLookup)
        {
            this._data = data;
            this._globalIdMapping = globalIdMapping;
            this._portalUsers = portalUsers;
            this._portalProperties = portalProperties;
            this._content = content;
            this._portalDocumentTypes = portalDocumentTypes;
            this._data = data;
            this._platformWebApi = platformWebApi;
            this._folderData = folderData;
            this._facilityLookup = facilityLookup;
        }

        /// <summary>
        /// Blocks the calling thread on each task in turn, so every delete request has completed
        /// before the first import request is built.
        /// </summary>
        public void SyncDocuments()
        {
            SyncDeletedDocuments().GetAwaiter().GetResult();
            SyncUpdatedDocuments().GetAwaiter().GetResult();
        }

        public async Task SyncUpdatedDocuments()
        {
            // Batches advance by row position, not by sent documents. For example, 120 rows give
            // batchIndex 0, 50 and 100, so the batches hold 50, 50 and 20 rows. Skipped documents
            // shrink a batch but do not shift the next one.
            int batchSize = 50;
            int total = PropertiesPerDocument.RowCount;
            int netTotal = 0;

            LogFacade.WriteInformation(string.Format("SyncUpdatedDocuments (Total {0})", total), Logging.LogCategory.Sync);

            if (total > 0)
            {
                int batchIndex = 0;
                while (batchIndex < total)
                {
                    // The remaining figure counts raw rows, including rows that will later be
                    // skipped.
                    LogFacade.WriteInformation(string.Format("Importing documents to Meridian Cloud ({0} of {1} remaining)", (total - batchIndex), total), Logging.LogCategory.Sync);

                    var importRequest = await this.CreateImportRequestData(DocumentData, batchIndex, batchSize);
                    // A batch whose documents were all skipped sends no request. netTotal
                    // therefore counts only documents actually sent.
                    if(importRequest.Documents.Count > 0)
                    {
                        netTotal += importRequest.Documents.Count;
                        await _platformWebApi.SyncDocumentsAsync(importRequest);
                    }

                    batchIndex += batchSize;
                }
                LogFacade.WriteInformation(string.Format("Importing documents to Meridian Cloud (Total: {0})", netTotal), Logging.LogCategory.Sync);
            }
        }

        public async Task SyncDeletedDocuments()
        {
            // With a null list the null-conditional gives null, the comparison is false, and
            // nothing is sent or logged.
            if(_data.ObsoleteFsObjects?.Count > 0)
            {
                var allFsObjects = new List<string>();
                if (_data.ObsoleteFsObjects?.Count > 0) { allFsObjects.AddRange(_data.ObsoleteFsObjects); }

                int batchSize = 50;
                int total = allFsObjects.Count;
                int batchIndex = 0;

                while (batchIndex < total)
                {
                    LogFacade.WriteInformation(string.Format("Notify Meridian Cloud of deleted documents ({0} of {1} remaining", (total - batchIndex), total), Logging.LogCategory.Sync);

                    // The request may hold fewer ids than the batch size, because blank or
                    // unmapped entries are dropped while it is built.
                    var deleteRequest = this.CreateDeletedObjectRequestData(allFsObjects, batchIndex, batchSize);
                    if (deleteRequest.ExternalIds.Count > 0)
                    {
                        await _platformWebApi.DeleteDocumentsAsync(deleteRequest);
                    }

                    batchIndex += batchSize;
                }
                // The total is the number of list entries, which may exceed the number of ids
                // actually sent for deletion.
                LogFacade.WriteInformation(string.Format("Notify Meridian Cloud of deleted documents (Total: {0})", total), Logging.LogCategory.Sync);
            }
        }

        private async Task<PostDocumentImportRequest> CreateImportRequestData(DocumentData data, int batchIndex, int batchSize)
        {
            var documents = new List<DocumentItem>();

            // The batch is taken by position from the full record list, in the table's order, so
            // consecutive calls cover disjoint rows.
            var documentList = PropertiesPerDocument.DataRecords.ToList().Skip(batchIndex).Take(batchSize).ToList();
            foreach (var document in documentList)
            {
                // Documents are built one after another, each awaited, so content uploads for a
                // batch happen sequentially.
                var documentItem = await this.FillDocumentData(document);
                // A null result means the document was skipped because of its scope or because it
                // had no revisions.
                if(documentItem != null)
                {
                    documents.Add(documentItem);
                }
            }

            var postDocumentImportRequest = new PostDocumentImportRequest
            {
                Documents = documents,
            };

            return postDocumentImportRequest;
        }


        /// <summary>
        /// 1) Load all revisions for the document.
        /// 2) Load each rev
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        private async Task<DocumentItem> FillDocumentData(DRecord document)
        {
            var documentId = PropertiesPerDocument.GetGuidValue(document, "AMID");
            var globalId = PropertiesPerDocument.GetStringValue(document, "AMDocumentPropertySet._GLOBALID");
            // The global id is preferred. When it is blank, the AMID GUID in "D" format
            // (hyphenated, no braces) becomes the external id.
            var externalId = string.IsNullOrWhiteSpace(globalId) ? documentId.ToString("D") : globalId;
            var documentModifiedOn = PropertiesPerDocument.GetInt64Value(document, "_FTUPDATED");
            // The mapping is recorded before the scope and revision checks, so documents that are
            // later skipped are still registered.
            _globalIdMapping.AddDocument(documentId, externalId, documentModifiedOn);

            // Document type
            var internalDocType = PropertiesPerDocument.GetStringValue(document, "AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME");
            // The portal type's M360DocumentTypeId is used for the document, for each revision and
            // as the key for custom property mappings.
            var portalDocType = _portalDocumentTypes.GetPortalDocumentType(internalDocType);
            var docNumber = PropertiesPerDocument.GetStringValue(document, "DocumentNumber");
            var displayName = PropertiesPerDocument.GetStringValue(document, "CommonPropertySet._DISPLAYNAME");

            var folderForDoc = PropertiesPerDocument.GetGuidValue(document, "AMDocumentPropertySet.*XC4800881716f11d1b47b000000000000%");
            // The name of the document's root folder, trimmed and compared without regard to case,
            // decides how the document is sent.
            var scope = _folderData.GetRootFolderNameForDocument(folderForDoc).Trim();
            bool isArchived = false;
            // Masters is the default, so an archived document keeps scope Masters and is only
            // flagged as archived.
            var docScope = DocumentScope.Masters;
            if (scope.Equals("Archive", StringComparison.OrdinalIgnoreCase))
            {
                isArchived = true;
            }
            else if (scope.Equals("Masters", StringComparison.OrdinalIgnoreCase))
            {
                docScope = DocumentScope.Masters;
            }
            else if (scope.Equals("Documentation", StringComparison.OrdinalIgnoreCase))
            {
                docScope = DocumentScope.Documentation;
            }
            else
            {
                // Projects documents are dropped silently. Any other root name is dropped with a
                // warning naming the document number and scope.
                if (!scope.Equals("Projects", StringComparison.OrdinalIgnoreCase))
                {
                    LogFacade.WriteWarning("Skip document '" + docNumber + "' from scope '" + scope + "'", FenveTor.Logging.LogCategory.Sync);
                }
                // Skipping target project documents and unknown scopes
                return null;
            }

            // Revisions
            int revAmoidIndex = SystemPropertiesPerRevision.GetSourcePropertyIndex("AMID");
            int revDateIndex = SystemPropertiesPerRevision.GetSourcePropertyIndex("EffectivityStart");
            // Each document scans the whole revision table and keeps rows whose AMID matches. They
            // are ordered by EffectivityStart ascending, so revisions are sent oldest first.
            var revisionDataList = SystemPropertiesPerRevision.DataRecords.Where(r => r.GetGuidValue(revAmoidIndex) == documentId).OrderBy(r => r.GetDateValue(revDateIndex)).ToList();
            var documentRevisions = new List<DocumentRevisionItem>();
            // A document with no revision rows is logged as an error and not sent at all.
            if(revisionDataList.Count == 0)
            {
                LogFacade.WriteError($"No revisions found for document ({documentId}, {docNumber}).", Logging.LogCategory.Sync);
                return null;
            }
            foreach (var revision in revisionDataList)
            {
                // The revision's own id comes from the versionable property set. It becomes the
                // revision external id and the key for its custom properties, references and
                // content.
                var revisionId = SystemPropertiesPerRevision.GetGuidValue(revision, "AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*");
                // Each revision is built and awaited in order, and may upload content before the
                // next one starts.
                var documentRevision = await this.FillRevisionData(revisionId, portalDocType.M360DocumentTypeId, document, revision);
                documentRevisions.Add(documentRevision);
            }

            var returnDocument = new DocumentItem
            {
                ExternalId = externalId,
                DocumentTypeId = portalDocType.M360DocumentTypeId,
                Archived = isArchived,
                DocumentScope = docScope,
                DocumentNumber = docNumber,
                DocumentRevisions = documentRevisions
            };
            return returnDocument;
        }


        /// <summary>
        /// Combines a revision's system row, its parent document's rendition settings, its mapped
        /// custom properties, its references and its uploaded content into one
        /// DocumentRevisionItem.
        /// </summary>
        private async Task<DocumentRevisionItem> FillRevisionData(Guid revisionId, Guid docTypeId, DRecord documentProperties, DRecord revisionProperties)
        {
            // Filled by FillContentData with every content item flagged as a hybrid part.
            var hybridParts = new List<RevisionContentItem>();

            var userCreatedBy = SystemPropertiesPerRevision.GetStringValue(revisionProperties, "AMFSObjectPropertySet._CREATEDBY");
            var userModifiedBy = SystemPropertiesPerRevision.GetStringValue(revisionProperties, "AMFSObjectPropertySet._MODIFIEDBY");

            // Custom properties are built first because the region and plant values below are read
            // from them.
            var propertyList = FillCustomProperties(revisionId, docTypeId);
            var content = await this.FillContentData(revisionId, hybridParts);
            // Both lists are filled in place by FillReferenceData: tag references go to
            // relatedAssets and all other references to outgoingRefs.
            var outgoingRefs = new List<DocumentReferenceItem>();
            var relatedAssets = new List<RelatedAssetsItem>();
            this.FillReferenceData(revisionId, outgoingRefs, relatedAssets);


            // "_" is the placeholder used for both label and code when a location property is
            // missing, blank or already "_".
            var defaultRegionLabel = "_";
            var defaultPlantLabel = "_";

            var defaultRegionCode = "_";
            var defaultPlantCode = "_";
            
            // Country
            var locationLevel0 = propertyList.FirstOrDefault(p => p.PropertyId == PortalProperties.LocationLevel0);
            // Region
            var locationLevel1 = propertyList.FirstOrDefault(p => p.PropertyId == PortalProperties.LocationLevel1);

            // For example, a LocationLevel0 value of "Germany" becomes the region label, and its
            // code comes from the facility lookup. A value of "_" leaves both label and code as
            // "_".
            if (locationLevel0 != null 
                && !string.IsNullOrWhiteSpace(locationLevel0?.StringValue) 
                && !locationLevel0.StringValue.Equals("_"))
            {
                defaultRegionLabel = locationLevel0.StringValue;
                defaultRegionCode = _facilityLookup.GetCodeForRegion(defaultRegionLabel);
            }

            // Same rule for LocationLevel1, which fills the plant label and plant code.
            if (locationLevel1 != null 
                && !string.IsNullOrWhiteSpace(locationLevel1?.StringValue) 
                && !locationLevel1.StringValue.Equals("_"))
            {
                defaultPlantLabel = locationLevel1.StringValue;
                defaultPlantCode = _facilityLookup.GetCodeForPlant(defaultPlantLabel);
            }

            // CreatedOn uses EffectivityStart, the same value the revisions were ordered by. The
            // rendition settings are read from the parent document's row, so every revision of one
            // document carries the same rendition values.
            var revision = new DocumentRevisionItem
            {
                ExternalId = revisionId.ToString("D"),
                RevisionNumber = SystemPropertiesPerRevision.GetStringValue(revisionProperties, "AMVersionablePropertySet._VERSIONNUMBER"),
                CreatedBy = _portalUsers.GetMeridian360UserId(userCreatedBy),
                CreatedOn = SystemPropertiesPerRevision.GetDateValue(revisionProperties, "EffectivityStart"),
                ModifiedBy = _portalUsers.GetMeridian360UserId(userModifiedBy),
                ModifiedOn = SystemPropertiesPerRevision.GetDateValue(revisionProperties, "AMFSObjectPropertySet._MODIFIED"),

                // Renditions (stored as document properties in the source document model)
                RenditionPenSettingsFile = PropertiesPerDocument.GetStringValue(documentProperties, "BCRenditionPropertySet._PENSETTINGSFILE", "acad"),
                RenditionPageOrientation = PropertiesPerDocument.GetStringValue(documentProperties, "BCRenditionPropertySet._PAGEORIENTATION", "Landscape"),
                RenditionPageSize = PropertiesPerDocument.GetStringValue(documentProperties, "BCRenditionPropertySet._PAGESIZE", "A0"),
                RenditionRenderColor = PropertiesPerDocument.GetStringValue(documentProperties, "BCRenditionPropertySet._RENDERCOLOR", "Color"),
                RenditionXodResolution = PropertiesPerDocument.GetInt16Value(documentProperties, "BCRenditionPropertySet._XOD_RESOLUTION"),

                RegionCode = defaultRegionCode,
                PlantCode = defaultPlantCode,
                RegionLabel = defaultRegionLabel,
                PlantLabel = defaultPlantLabel,

                // Properties
                Properties = propertyList,
                HybridParts = hybridParts,
                OutgoingReferences = outgoingRefs,
                RelatedAssets = relatedAssets,
                RevisionContent = content
            };

            return revision;
        }

        private List<PropertyItem> FillCustomProperties(Guid revisionId, Guid docTypeId)
        {
            var returnList = new List<PropertyItem>();

            // The mapping is keyed by CustomPropertiesPerRevision column index, so only columns
            // present in that table can produce properties.
            var mappedPropertyColumns = this.FindMappedCustomPropertyColumns(docTypeId);

            // A revision with no custom-property row gets no properties, and when it has several
            // rows the first one is used. Column 0 has to hold the revision id.
            var customProperties = CustomPropertiesPerRevision.DataRecords.FirstOrDefault(c => c.GetGuidValue(0).Equals(revisionId));
            if (customProperties != null)
            {
                foreach (int columnIndex in mappedPropertyColumns.Keys)
                {
                    // Values are read by position, using the column indices resolved against this
                    // same table.
                    object value = customProperties.Values[columnIndex];
                    Guid portalPropertyId = mappedPropertyColumns[columnIndex].M360PropertyId;

                    // The as-casts fill only the field matching the value's runtime type. A string
                    // "Plant A" sets StringValue and leaves the rest null, while a value of
                    // another type, such as an int, leaves all four null.
                    PropertyItem item = new PropertyItem
                    {
                        PropertyId = portalPropertyId,
                        StringValue = value as string,
                        BoolValue = value as bool?,
                        DateTimeValue = value as DateTime?,
                        GuidValue = value as Guid?
                    };

                    returnList.Add(item);
                }
            }
            return returnList;
        }

        private void FillReferenceData(Guid revisionId, List<DocumentReferenceItem> outgoingRefs, List<RelatedAssetsItem> relatedAssets)
        {
            int indexOfReferenceName = this.ReferencesPerRevision.GetSourcePropertyIndex("DocRefName");
            int indexOfReferenceTypeName = this.ReferencesPerRevision.GetSourcePropertyIndex("DocRefTypeName");
            int indexOfDestinationId = this.ReferencesPerRevision.GetSourcePropertyIndex("DestinationID");
            int indexOfDestinationVersionId = this.ReferencesPerRevision.GetSourcePropertyIndex("DestinationVersionID");

            // Column 1 has to hold the source revision id; rows are matched against it by fixed
            // position, not by name.
            var refs = this.ReferencesPerRevision.DataRecords.Where(p => p.GetGuidValue(1).Equals(revisionId)).ToList();
            refs.ForEach(r =>
            {
                // A missing type name becomes empty and so falls into the document-reference
                // branch below.
                var docRefTypeName = r.GetStringValue(indexOfReferenceTypeName)?.Trim() ?? string.Empty;
                // A reference of type TagObjectReference, in any case, points at an asset rather
                // than at a document revision.
                if (docRefTypeName.Equals("TagObjectReference", StringComparison.InvariantCultureIgnoreCase))
                {
                    var destinationId = (Guid)r.GetGuidValue(indexOfDestinationId);
                    // When no asset mapping exists, the destination object id in "D" format is
                    // sent as the asset external id.
                    var assetExternalId = this._globalIdMapping.GetAssetExternalIdFromAmObjectId(destinationId) ?? destinationId.ToString("D");
                    if (!string.IsNullOrWhiteSpace(assetExternalId))
                    {
                        relatedAssets.Add(new RelatedAssetsItem
                        {
                            AssetExternalID = assetExternalId,
                        });
                    }
                }
                else
                {
                    // Any other reference points at a specific destination revision, whose id is
                    // sent in "D" format as the referenced revision external id.
                    var destinationRevisionId = (Guid)r.GetGuidValue(indexOfDestinationVersionId);
                    outgoingRefs.Add(new DocumentReferenceItem
                    {
                        ReferenceName = r.GetStringValue(indexOfReferenceName)?.Trim() ?? string.Empty,
                        ReferenceTypeName = docRefTypeName,
                        ReferencedRevisionExternalId = destinationRevisionId.ToString("D"),
                    });
                }
            });
        }

        /// <summary>
        /// Uploads each "Content" stream of the revision. Hybrid parts are added to hybridParts,
        /// and the one non-hybrid item is returned as the main content.
        /// </summary>
        private async Task<RevisionContentItem> FillContentData(Guid revisionId, List<RevisionContentItem> hybridParts)
        {
            var indexOfRevisionId = ContentItemsPerRevision.GetSourcePropertyIndex("AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*");
            var indexOfDisplayName = ContentItemsPerRevision.GetSourcePropertyIndex("CommonPropertySet._DISPLAYNAME");
            var indexOfFileSize = ContentItemsPerRevision.GetSourcePropertyIndex("AMFSObjectPropertySet._SIZE");
            var indexOfRelativeStreamPath = ContentItemsPerRevision.GetSourcePropertyIndex("RelativeStreamPath");
            var indexOfStreamKind = ContentItemsPerRevision.GetSourcePropertyIndex("StreamKind");
            var indexIsHybridPart = ContentItemsPerRevision.GetSourcePropertyIndex("IsHybridPart");
            RevisionContentItem revisionContent = null;

            // Content rows are matched by the versionable-property-set revision id column, the
            // same id FillDocumentData read from the system table.
            var rawRows = this.ContentItemsPerRevision.DataRecords.Where(p => p.GetGuidValue(indexOfRevisionId).Equals(revisionId)).ToList();
            foreach (DRecord dataRow in rawRows)
            {

                var fileName = dataRow.GetStringValue(indexOfDisplayName);
                var fileSize = dataRow.GetInt64Value(indexOfFileSize, 0L);
                var relativeStreamPath = dataRow.GetStringValue(indexOfRelativeStreamPath);
                // Only rows whose stream kind is "Content", in any case, are uploaded; rows of
                // other kinds are ignored.
                var contentStreamKind = dataRow.GetStringValue(indexOfStreamKind).Equals("Content", StringComparison.OrdinalIgnoreCase);
                bool isHybridPart = dataRow.GetBooleanValue(indexIsHybridPart);

                if (contentStreamKind)
                {
                    // The blob key returned by the content service is stored as
                    // ContentServerFileId, linking the revision to its uploaded file.
                    var blobKey = await this._content.UploadRevisionContentToContentService(revisionId, relativeStreamPath, fileName, fileSize);
                    var revisionContentItem = new RevisionContentItem
                    {
                        ContentServerFileId = blobKey,
                        FileName = fileName,
                        FileSize = fileSize
                    };
                    
                    // If several non-hybrid content rows exist, the last one processed wins. If
                    // there are none, the revision content is null.
                    if (isHybridPart)
                    {
                        hybridParts.Add(revisionContentItem);
                    }
                    else
                    {
                        revisionContent = revisionContentItem;
                    }
                }
            }
            return revisionContent;
        }

        private PostDocumentDeleteRequest CreateDeletedObjectRequestData(List<string> obsoleteFsObjects, int batchIndex, int batchSize)
        {
            List<string> externalIds = new List<string>();
            // Blank entries are removed after Skip/Take, so they still use up batch slots. Every
            // remaining entry must parse as a GUID, since the Guid constructor throws a
            // FormatException otherwise.
            var idList = obsoleteFsObjects.Skip(batchIndex).Take(batchSize).Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => new Guid(p)).ToList();
            foreach (Guid amoid in idList)
            {
                // Objects with no known document external id are left out of the request.
                var externalId = _globalIdMapping.GetDocumentExternalIdFromAmObjectId(amoid);
                if(!string.IsNullOrWhiteSpace(externalId))
                {
                    externalIds.Add(externalId);
                }
            }

            var postDocumentDeleteRequest = new PostDocumentDeleteRequest
            {
                ExternalIds = externalIds,
            };

            return postDocumentDeleteRequest;
        }

        /// <summary>
        /// Resolves which CustomPropertiesPerRevision columns map to portal properties for one
        /// document type. It builds the mapping once per type and logs how each mapped property was
        /// handled.
        /// </summary>
        private Dictionary<int, MappedPortalProperty> FindMappedCustomPropertyColumns(Guid docTypeId)
        {
            if (_mappedCustomPropertiesPerRevisionColumns == null)
            {
                _mappedCustomPropertiesPerRevisionColumns = new Dictionary<Guid, Dictionary<int, MappedPortalProperty>>();
            }
            // Cached for lifetime of instance
            if (_mappedCustomPropertiesPerRevisionColumns.ContainsKey(docTypeId))
            {
                return _mappedCustomPropertiesPerRevisionColumns[docTypeId];
            }

            // The entry is added before it is filled, so a type with no usable mappings still
            // caches an empty map and is not looked up again.
            _mappedCustomPropertiesPerRevisionColumns.Add(docTypeId, new Dictionary<int, MappedPortalProperty>());

            StringBuilder log = new StringBuilder();
            log.AppendLine(string.Format("FindMappedCustomPropertyColumns for type {0}", docTypeId));
            var allMappedProperties = _portalProperties.GetMappedPortalProperties(docTypeId);
            log.AppendLine(string.Format("Count: {0}", allMappedProperties.Count));
            foreach (var mappedProperty in allMappedProperties)
            {
                var columnName = mappedProperty.ExplorerPropertyName;
                // A negative index means the property's column is not in the table; that property
                // is logged as skipped.
                var columnIndex = CustomPropertiesPerRevision.GetSourcePropertyIndexIfAvailable(columnName);
                if (columnIndex >= 0)
                {
                    // When two mapped properties resolve to the same column, the first one kept
                    // wins and later ones are only logged as duplicates.
                    if (_mappedCustomPropertiesPerRevisionColumns[docTypeId].ContainsKey(columnIndex))
                    {
                        log.AppendLine("Duplicate: " + columnName + " ");
                    }
                    else
                    {
                        _mappedCustomPropertiesPerRevisionColumns[docTypeId].Add(columnIndex, mappedProperty);
                        log.AppendLine(string.Format("Add: {0} : {1}", columnName, mappedProperty.M360PropertyId));
                    }
                }
                else
                {
                    log.AppendLine("Skip: " + columnName + " ");
                }
            }

            // The log is written once per document type, on the first call only, because later
            // calls return from the cache above.
            LogFacade.WriteInformation(log, FenveTor.Logging.LogCategory.Sync);
            return _mappedCustomPropertiesPerRevisionColumns[docTypeId];
        }
    }
}
