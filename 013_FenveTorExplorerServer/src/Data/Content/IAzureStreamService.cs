/*
 * Declares a COM interface, imported by GUID as a dual interface, to a stream store. A connection
 * is opened for a datastore, and the streams of an item identified by a Guid can then be sized,
 * read through local files, updated from a source file, copied or deleted. Changes end with Commit
 * or Rollback.
 */
using System;
using System.Runtime.InteropServices;

namespace FenveTor.ExplorerServer.Data.Content
{
    [ComImport, Guid("b9ec6d01-580d-400f-9672-5401df68bf59"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IAzureStreamService
    {
        void OpenConnection(string datastore);
        bool IsOpen { get; }
        string Datastore { get; }

        long GetStreamSize(Guid amItemId, string streamName);
        string GetStreamBlobName(Guid amItemId, string streamName);
        /// <summary>
        /// Returns object rather than a typed collection, so callers must cast the result.
        /// </summary>
        object GetStreamNamesForItem(Guid amItemId);

        string GetReadOnlyFileForStream(Guid amItemId, string streamName);
        string GetReadOnlyFileForBlob(string blobName, long size);

        string GetCopyOfStreamForUpdate(Guid amItemId, string streamName);
        void UpdateStream(Guid amItemId, string streamName, string sourceFile, bool deleteSourceFile);

        void DeleteItem(Guid amItemId);
        void CopyItem(Guid sourceItemId, Guid destinationItemId);

        void Commit();
        void Rollback();
        /// <summary>
        /// Configuration is set in one call with five strings and read back through the separate
        /// read-only properties below.
        /// </summary>
        void UpdateConfiguration(string defaultDatastore, string localFolderPath, string sqlConnectionString, string storageConnectionString, string storageContainerName);
        
        string DefaultDatastore { get; }
        string LocalFolderPath { get; }
        string SqlConnectionString { get; }
        string StorageConnectionString { get; }
        string StorageContainerName { get; }

        int ProcessId { get; }
    }
}
