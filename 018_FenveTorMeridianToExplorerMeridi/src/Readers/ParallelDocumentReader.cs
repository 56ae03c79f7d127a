/*
 * Exports a list of documents in parallel and then merges the results into the sync data. Each
 * worker uses its own CombinedDocumentReader, while all workers share one
 * DocumentVersionedPropertiesReader and DocumentContentReader and write into the shared
 * DocumentOutput and AssetOutput. Each document's outcome is logged in a WorkItemLogTable and
 * counted, and progress is reported after every document. Merging runs only after the parallel
 * loop returns; it applies type-name and property mappings, removes duplicate references and
 * merges duplicate project relations.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Data.PersistentQueue;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.Support;
using FenveTor.MeridianToExplorer.Meridian.Support;
using FenveTor.Logging;

namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    public class ParallelDocumentReader
    {
        private CancellationTokenSource CancellationTokenSource { get; }
        private WorkerInput Input { get; }
        private WorkerOutput DocumentOutput { get; }
        private WorkerOutput AssetOutput { get; }
        private Action<int, int, int, string> UpdateProgress { get; }
        private int MaxThreadCount { get; }
        /// <summary>
        /// Static, so it is shared by every instance and reset by each constructor. It counts
        /// documents currently inside ProcessDocument and is reported with progress.
        /// </summary>
        private static int InstanceCount;

        public ParallelDocumentReader(WorkerInput workerInput, Action<int, int,int, string> updateProgress, CancellationTokenSource cts, int maxThreadCount)
        {
            Input = workerInput;
            UpdateProgress = updateProgress;
            DocumentOutput = new WorkerOutput();
            AssetOutput = new WorkerOutput();
            CancellationTokenSource = cts;
            MaxThreadCount = maxThreadCount;
            InstanceCount = 0;
        }

        /// <summary>
        /// Documents and assets are merged into separate targets from their own outputs. A
        /// cancellation or a failure that escapes the loop throws before any merge happens.
        /// </summary>
        public WorkItemLogTable ReadDocuments(List<string> documentIds, ExplorerSyncData data)
        {
            var workItems = new WorkItemLogTable();
            ParallelProcessDocuments(documentIds, workItems, CancellationTokenSource);
            CollectResults(data.DocumentData, DocumentOutput, BusinessObjectCategory.Document, data.Settings, data.Source);
            CollectResults(data.AssetData, AssetOutput, BusinessObjectCategory.Asset, data.Settings, data.Source);
            return workItems;
        }

        private void ParallelProcessDocuments(IEnumerable<string> documentIds, WorkItemLogTable workItems, CancellationTokenSource cts)
        {
            var succeededItemCount = 0;
            var failedItemCount = 0;

            var documentContentReader = new DocumentContentReader(Input.MeridianVault.StreamRoot, Input.Settings.IgnoreMissingStreams);
            var versionedPropertiesReader = new DocumentVersionedPropertiesReader(Input, documentContentReader);

            var po = new ParallelOptions()
            {
                CancellationToken = cts.Token,
                MaxDegreeOfParallelism = MaxThreadCount < 1 ? -1 : MaxThreadCount,
            };

            try
            {
                // The localInit creates one CombinedDocumentReader per worker task, the body
                // returns it for that task's next document, and localFinally disposes it.
                Parallel.ForEach(
                    documentIds,
                    po,
                    () => new CombinedDocumentReader(Input, versionedPropertiesReader),
                    (documentId, loop, reader) =>
                    {
                        // Checked per document, so cancellation stops the loop between documents.
                        po.CancellationToken.ThrowIfCancellationRequested();
                        return ProcessDocument(workItems, documentId, reader, ref succeededItemCount, ref failedItemCount);
                    },
                    cb => { cb?.Dispose(); });
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (AggregateException ae)
            {
                foreach (var ex in ae.InnerExceptions)
                {
                    LogFacade.WriteError("Document export failed: " + ex.Message, LogCategory.Publishing);
                }

                if (ae.InnerExceptions.Count == 1)
                {
                    throw ae.InnerExceptions[0];
                }

                throw ae.Flatten();
            }
        }

        /// <summary>
        /// documentName starts as the id and the reader may replace it through ref, so the log row
        /// shows the best name known even on failure. A failure is recorded as a failed row with
        /// its exception and does not stop other documents. The counters use Interlocked because
        /// all workers share them.
        /// </summary>
        private CombinedDocumentReader ProcessDocument(WorkItemLogTable workItems, string documentId, CombinedDocumentReader reader, ref int succeededItemCount, ref int failedItemCount)
        {
            BCTracePerDocument.Start("Export " + documentId);
            string documentName = documentId;
            try
            {
                Interlocked.Increment(ref InstanceCount);
                BCTracePerDocument.TraceAction("ProcessDocument", () =>
                {
                    reader.ProcessDocument(documentId, ref documentName, DocumentOutput, AssetOutput, Input.Settings);
                });
                Interlocked.Increment(ref succeededItemCount);
                BCTracePerDocument.TraceAction("FinalizeDocument", () =>
                {
                    workItems.AddDocumentRow(Input.RequestId, documentId, documentName, true, string.Empty);
                });
            }
            catch (Exception e)
            {
                workItems.AddDocumentRow(Input.RequestId, documentId, documentName, false, string.Empty, e);
                Interlocked.Increment(ref failedItemCount);
            }
            finally
            {
                Interlocked.Decrement(ref InstanceCount);
            }
            // Progress is reported after every document, whether it succeeded or failed.
            SetProgress(succeededItemCount, failedItemCount);
            BCTracePerDocument.Stop();
            // Returning the reader hands it to the same worker's next document.
            return reader;
        }

        /// <summary>
        /// Does nothing when no document produced properties. Otherwise it appends per-document
        /// properties, system properties mapped by type name at the category's column, mapped
        /// custom properties, deduplicated references, content items and merged project relations.
        /// </summary>
        private static void CollectResults(DocumentData output, WorkerOutput input, BusinessObjectCategory category, ExplorerSyncSettings syncSettings, ExplorerSyncSource syncSource)
        {
            if (input.PropertiesPerDocument.Count == 0)
                return;

            output.PropertiesPerDocument.AppendRecords(input.PropertiesPerDocument);

            var typeNameIndex = category == BusinessObjectCategory.Asset
                ? DocumentVersionedPropertiesReader.ColumnIndexOfAssetTypeName
                : DocumentVersionedPropertiesReader.ColumnIndexOfDocumentTypeName;

            var systemPropsPerRevisionMapped = PropertyMapping.ApplyTypeNameMapping(
                category,
                syncSettings.Mappings,
                input.SystemPropertiesPerRevision.ToList(),
                typeNameIndex);

            output.SystemPropertiesPerRevision.AppendRecords(systemPropsPerRevisionMapped);

            var customPropsPerRevisionMapped = PropertyMapping.ApplyPropertyMapping(
                category,
                syncSource.Configuration,
                syncSettings,
                input.CustomPropertiesPerRevision,
                output.CustomPropertiesPerRevision.Columns);

            output.CustomPropertiesPerRevision.AppendRecords(customPropsPerRevisionMapped);
            output.ReferencesPerRevision.AppendRecords(DocumentReferenceReader.RemoveDuplicates(input.ReferencesPerRevision));
            output.ContentItemsPerRevision.AppendRecords(input.ContentItemsPerRevision);

            var projectRelations = MasterProjectCopyRelation.MergeDuplicateRelations(input.ProjectCopyRelationsPerRevision);

            output.ProjectCopyRelationsPerRevision.AppendRecords(projectRelations);
        }

        /// <summary>
        /// Errors thrown by the progress callback are logged as warnings, so they do not escape
        /// into the parallel loop.
        /// </summary>
        public void SetProgress(int succeededItemCount, int failedItemCount, string message = null)
        {
            try
            {
                UpdateProgress?.Invoke(succeededItemCount, failedItemCount, InstanceCount, null);
            }
            catch (Exception ex)
            {
                LogFacade.WriteWarning(ex.Message, LogCategory.Publishing);
            }
        }
    }
}
