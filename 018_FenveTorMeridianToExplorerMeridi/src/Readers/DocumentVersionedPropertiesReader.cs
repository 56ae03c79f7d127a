/*
 * Turns one Meridian document revision's raw row into the per-revision records the export
 * collects: a system-properties record and a custom-properties record, plus reference and content
 * rows added through the reference and content readers. The row it receives holds four leading
 * values: the document id at 0, a fallback name at 2 and the display name at 3. These are followed
 * by the table-view columns in ColumnsReadFromTableView order, then by custom properties.
 * SetColumnPropertyNames must run before Read for asset handling to apply, because until then the
 * asset-type index stays -1. The static column lists and indexes are shared by every instance and
 * by the static helpers for workflow state and size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.Logging;
using FenveTor.MeridianProxy.Supports;
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.Support;
using FenveTor.MeridianToExplorer.Meridian.Support;
using DataType = FenveTor.MeridianToExplorer.Common.DataObjects.DataType;


namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    public class DocumentVersionedPropertiesReader
    {
        /// <summary>
        /// Position of the document type name within AllColumns, as resolved by
        /// GetSourcePropertyIndex. The parallel reader uses it as the type-name column when mapping
        /// document system properties.
        /// </summary>
        public static int ColumnIndexOfDocumentTypeName { get; }
        /// <summary>
        /// Same as above for the asset type name, used when mapping asset system properties.
        /// </summary>
        public static int ColumnIndexOfAssetTypeName { get; }
        /// <summary>
        /// This and the next two are positions inside ColumnsReadFromTableView only, so reading
        /// them from a revision row needs the +4 offset for the leading values.
        /// </summary>
        private static int TabelViewColumnIndexOfDocumentTypeName { get; }
        private static int TabelViewColumnIndexOfRenditionUpdated { get; }
        private static int TabelViewColumnIndexOfFileSize { get; }

        /// <summary>
        /// Order matters: these values sit in the revision row from offset 4 in exactly this order,
        /// and Read copies them in the same order after the BCDocument values.
        /// </summary>
        public static List<DColumn> ColumnsReadFromTableView = new List<DColumn>()
        {
            new DColumn("AMDocumentPropertySet._GLOBALID",                               DataType.Text, 0),
            new DColumn("AMVersionablePropertySet._VERSIONNUMBER",                       DataType.Text, 0),
            new DColumn("AMFSObjectPropertySet._SIZE",                                   DataType.Number, 0),
            new DColumn("AMFSObjectPropertySet._CREATEDBY",                              DataType.Text, 0),
            new DColumn("AMFSObjectPropertySet._CREATED",                                DataType.Date, 0),
            new DColumn("AMFSObjectPropertySet._MODIFIEDBY",                             DataType.Text, 0),
            new DColumn("AMFSObjectPropertySet._MODIFIED",                               DataType.Date, 0),
            new DColumn("AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME", DataType.Text, 0),
            new DColumn("BCRenditionPropertySet._FORMAT",                                DataType.Text, 0),
            new DColumn("AMDocumentWorkFlowPropertySet._STATUS",                         DataType.Text, 0),
            new DColumn("AMDocumentPropertySet._RENDITION_UPDATED",                      DataType.Date, 0),
        };

        /// <summary>
        /// These values are not read from the row by position. Read fills each one by name from its
        /// arguments or derived values, so an entry added here without a matching branch gets null.
        /// </summary>
        public static List<DColumn> ColumnsReadFromBcDocument = new List<DColumn>()
        {
            new DColumn("AMID",                                                         DataType.Text, 0),
            new DColumn("AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*", DataType.Text, 0),
            new DColumn("CommonPropertySet._DISPLAYNAME",                               DataType.Text, 0),
            new DColumn("EffectivityStart",                                             DataType.Date, 0),
            new DColumn("EffectivityEnd",                                               DataType.Date, 0),
            new DColumn("IsLatestRevision",                                             DataType.Boolean, 0),
            new DColumn("RevisionState",                                                DataType.Integer, 0),
            new DColumn("AssetTypeName",                                                DataType.Text, 0),
        };

        /// <summary>
        /// BCDocument columns come first, then table-view columns, which is the order of each
        /// system-properties record Read produces.
        /// </summary>
        public static List<DColumn> AllColumns { get; private set; }

        private WorkerInput WorkerInput { get; }
        /// <summary>
        /// Position of the configured asset type property among the names passed to
        /// SetColumnPropertyNames. A value of -1 means not resolved, which turns off asset handling
        /// in GetAssetDisplayAndTypeName.
        /// </summary>
        private int ColumnIndexOfAssetTypeProperty { get; set; }
        private DocumentContentReader DocumentContentReader { get; }

        public DocumentVersionedPropertiesReader(WorkerInput workerInput, DocumentContentReader documentContentReader)
        {
            WorkerInput = workerInput;
            ColumnIndexOfAssetTypeProperty = -1;
            DocumentContentReader = documentContentReader;
        }

        /// <summary>
        /// Runs once before the type is first used, so AllColumns and every cached index are ready
        /// before any instance or static helper reads them.
        /// </summary>
        static DocumentVersionedPropertiesReader()
        {
            AllColumns = new List<DColumn>(ColumnsReadFromBcDocument);
            AllColumns.AddRange(ColumnsReadFromTableView);
            ColumnIndexOfDocumentTypeName = AllColumns.GetSourcePropertyIndex("AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME");
            ColumnIndexOfAssetTypeName = AllColumns.GetSourcePropertyIndex("AssetTypeName");
            TabelViewColumnIndexOfDocumentTypeName = ColumnsReadFromTableView.GetSourcePropertyIndex("AMDocumentPropertySet.*class%.CommonPropertySet._INTERNALNAME");
            TabelViewColumnIndexOfRenditionUpdated = ColumnsReadFromTableView.GetSourcePropertyIndex("AMDocumentPropertySet._RENDITION_UPDATED");
            TabelViewColumnIndexOfFileSize = ColumnsReadFromTableView.GetSourcePropertyIndex("AMFSObjectPropertySet._SIZE");
        }

        /// <summary>
        /// Resolves the asset type column once; after a successful lookup, later calls return at
        /// once. With AIMS disabled the index stays -1 and each call returns without searching.
        /// When AIMS is enabled and no name matches under EqualsCi, it throws a PublishingException
        /// rather than leaving asset typing off.
        /// </summary>
        public void SetColumnPropertyNames(List<string> propNames)
        {
            if (ColumnIndexOfAssetTypeProperty >= 0)
            {
                return;
            }

            if (!WorkerInput.Configuration.AimsIsEnabled)
            {
                return;
            }

            // Find the index of Asset Type property
            ColumnIndexOfAssetTypeProperty = propNames.FindIndex(p => p.EqualsCi(WorkerInput.Configuration.AimsAssetTypePropertyName));
            if (ColumnIndexOfAssetTypeProperty < 0)
            {
                throw new PublishingException("Could not find Asset Type property: " + WorkerInput.Configuration.AimsAssetTypePropertyName);
            }
        }

        /// <summary>
        /// Appends one record to systemPropertiesPerRevision and one to
        /// customPropertiesPerRevision, then lets the reference and content readers append their
        /// rows for the same revision. It changes revisionData (rendition date, size) before
        /// slicing it, so those changes reach the system record and the caller's array.
        /// </summary>
        public void Read(BCDocument revision, object[] revisionData, string revisionId, int revisionState, BCVersionable revisionVersionable, object effectivityStart, object effectivityEnd, bool isLatestRevision, List<DRecord> systemPropertiesPerRevision, List<DRecord> customPropertiesPerRevision, List<DRecord> referencesPerRevision, List<DRecord> contentPerRevision, ExplorerSyncSettings settings)
        {
            var columns = ColumnsReadFromTableView;

            var documentId = revisionData[0].ToString();
            GetAssetDisplayAndTypeName(revisionData, out var displayName, out var assetTypeName);
            // Only non-latest revisions fall back to the value at index 2; a blank name on the
            // latest revision is kept as is.
            if (string.IsNullOrWhiteSpace(displayName) && !isLatestRevision)
            {
                displayName = revisionData[2].ToString();
                LogFacade.WriteWarning("Empty display name for document (" + documentId + ") revision (" + revisionId + ") replaced by '" + displayName + "'", LogCategory.Publishing);
            }

            var format = revisionData[4 + columns.GetSourcePropertyIndex("BCRenditionPropertySet._FORMAT")]?.ToString();
            // The extension falls back to pdf when the format is blank. For example, display name
            // Plan.dwg with no format gives Plan.pdf, and with format tif gives Plan.tif.
            var fileNameForRendition = Path.ChangeExtension(displayName, string.IsNullOrWhiteSpace(format) ? "pdf" : format);

            var renditionStatus = DocumentContentReader.GetRenditionStatus(revision);
            // && binds tighter than ||, so this reads as: up to date, or outdated when outdated
            // renditions are allowed.
            bool includeRendition = renditionStatus == RenditionStatusKind.UpToDate || renditionStatus == RenditionStatusKind.Outdated && settings.PublishOutdatedRenditions;
            if (includeRendition)
            {
                // The revision takes the rendition file name only when the rendition alone is
                // published under its own extension. That name then flows into the system record
                // and the content reader.
                if (settings.UseRenditionFileExt && settings.RenditionStreamOnly)
                {
                    displayName = fileNameForRendition;
                }
            }
            else
            {
                // Clearing the rendition date here means the slice taken below carries no
                // rendition timestamp for a revision whose rendition is left out.
                revisionData[TabelViewColumnIndexOfRenditionUpdated + 4] = null;
            }

            if (revisionData[TabelViewColumnIndexOfFileSize + 4] is DBNull)
            {
                // A missing size becomes 0 so the record holds a number; GetRevisionSize applies
                // the same rule.
                revisionData[TabelViewColumnIndexOfFileSize + 4] = 0;
            }

            var systemProperties = new List<object>();

            // Adds one value per BCDocument column in list order, matched by name, so the record
            // lines up with the first part of AllColumns.
            ColumnsReadFromBcDocument.ForEach(p =>
            {
                if (p.ColumnName.EqualsCi("AMID"))
                {
                    systemProperties.Add(documentId);
                }
                else if (p.ColumnName.EqualsCi("AMVersionablePropertySet.%X14DD99E1520311D10000000000000000*"))
                {
                    systemProperties.Add(revisionId);
                }
                else if (p.ColumnName.EqualsCi("CommonPropertySet._DISPLAYNAME"))
                {
                    systemProperties.Add(displayName);
                }
                else if (p.ColumnName.EqualsCi("EffectivityStart"))
                {
                    systemProperties.Add(effectivityStart);
                }
                else if (p.ColumnName.EqualsCi("EffectivityEnd"))
                {
                    systemProperties.Add(effectivityEnd);
                }
                else if (p.ColumnName.EqualsCi("IsLatestRevision"))
                {
                    systemProperties.Add(isLatestRevision);
                }
                else if (p.ColumnName.EqualsCi("RevisionState"))
                {
                    systemProperties.Add(revisionState);
                }
                else if (p.ColumnName.EqualsCi("AssetTypeName"))
                {
                    systemProperties.Add(assetTypeName);
                }
                else
                {
                    systemProperties.Add(null);
                }
            }
            );

            // With 11 table-view columns, entries 4 to 14 are table-view values and entries from
            // 15 onward are custom properties.
            var tableViewProperties = revisionData.Skip(4).Take(ColumnsReadFromTableView.Count).ToArray();
            var customProperties = revisionData.Skip(4 + ColumnsReadFromTableView.Count).ToArray();
            systemProperties.AddRange(tableViewProperties);

            systemPropertiesPerRevision.Add(new DRecord(systemProperties.ToArray()));

            // The custom record starts with the revision id, followed by the custom values in row
            // order.
            var rev = new DRecord();
            rev.AddValue(revisionId);
            rev.AddValueRange(customProperties);
            customPropertiesPerRevision.Add(rev);

            BCTracePerDocument.TraceAction("DocumentReferenceReader", () =>
            {
                new DocumentReferenceReader(WorkerInput.Configuration).Read(documentId, revisionId, revision, referencesPerRevision);
            });

            BCTracePerDocument.TraceAction("ReadAllDocumentContent", () =>
            {
                DocumentContentReader.ReadAllDocumentContent(revision, documentId, revisionId, contentPerRevision, displayName, fileNameForRendition, settings.RenditionStreamOnly, includeRendition, settings.PublishRedlineData);
            });
            // Hybrid parts are read only when output is not limited to the rendition stream.
            if (!settings.RenditionStreamOnly)
            {
                BCTracePerDocument.TraceAction("ReadHybridParts", () =>
                {
                    DocumentContentReader.ReadHybridParts(revision, documentId, revisionId, contentPerRevision);
                });
            }
        }

        /// <summary>
        /// Asset handling applies only when the asset-type column was resolved and the document's
        /// type name matches the configured asset document type. In that case the display name is
        /// adjusted and a non-blank string asset type is required, or a PublishingException is
        /// thrown. For other documents the asset type name stays empty.
        /// </summary>
        private void GetAssetDisplayAndTypeName(object[] revisionData, out string displayName, out string assetTypeName)
        {
            displayName = revisionData[3].ToString();
            assetTypeName = string.Empty;

            var documentTypeName = (string)revisionData[TabelViewColumnIndexOfDocumentTypeName + 4];
            // A negative index, such as -1, is treated as not found.
            if (ColumnIndexOfAssetTypeProperty >= 0 && documentTypeName.EqualsCi(WorkerInput.Configuration.AimsAssetDocumentTypeName))
            {
                displayName = CombinedDocumentReader.AdjustAssetDisplayName(displayName);

                // Indexes the row with the same +4 offset used for the table-view columns.
                var assetTypeNameProp = revisionData[ColumnIndexOfAssetTypeProperty + 4];
                // A non-string value such as DBNull leaves the name empty and leads to the
                // exception below.
                if (assetTypeNameProp is string)
                {
                    assetTypeName = assetTypeNameProp.ToString();
                }
                if (string.IsNullOrWhiteSpace(assetTypeName))
                {
                    throw new PublishingException(
                        "No type defined for asset. A value is required for the '" +
                        WorkerInput.Configuration.AimsAssetTypePropertyName + "' property");
                }
            }
        }

        /// <summary>
        /// Reads the workflow flags from the status column; null or DBNull gives NoSpecific.
        /// Otherwise the flags are turned into a state and narrowed to the four states passed
        /// through below.
        /// </summary>
        public static DocumentWorkflowState GetRevisionState(object[] revisionData)
        {
            var obj = revisionData[4 + ColumnsReadFromTableView.GetSourcePropertyIndex("AMDocumentWorkFlowPropertySet._STATUS")];
            if (obj == null || obj is DBNull)
            {
                return DocumentWorkflowState.NoSpecific;
            }
            var flags = (DocumentWorkflowFlags)obj;
            return GetExplorerDocumentWorkflowStatus(DocumentWorkflow.GetDocumentWorkflowState(flags));
        }

        private static DocumentWorkflowState GetExplorerDocumentWorkflowStatus(DocumentWorkflowState state)
        {
            switch (state)
            {
                case DocumentWorkflowState.NoSpecific:
                case DocumentWorkflowState.WorkInProgress:
                case DocumentWorkflowState.Released:
                case DocumentWorkflowState.Obsolete:
                    return state;
            }
            // Any other state is reported as WorkInProgress.
            return DocumentWorkflowState.WorkInProgress;
        }

        /// <summary>
        /// Returns the table-view size value unboxed as int, with DBNull read as 0.
        /// </summary>
        internal static int GetRevisionSize(object[] revisionData)
        {
            var obj = revisionData[TabelViewColumnIndexOfFileSize + 4];
            if (obj is DBNull) obj = 0;
            return (int)obj;
        }
    }
}
