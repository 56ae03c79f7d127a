/*
 * Implements this assembly's stream-service interface by forwarding every member, with its
 * arguments unchanged, to a client server object made when the wrapper is constructed. The wrapper
 * holds no state of its own beyond that object. Connection, stream, commit and configuration calls
 * all reach the same server object, so what one call sets up is what later calls on the same
 * wrapper see.
 */
using System;
using Nebula.StreamService.Client;

namespace FenveTor.ExplorerServer.Data.Content
{
    /// <summary>
    /// The stream-storage server as this assembly creates it: each instance is a new server
    /// object created by ProgID through the stream service client.
    /// </summary>
    public class AzureStreamService : IAzureStreamService
    {
        /// <summary>
        /// Made once per wrapper and never replaced, since the field is readonly; two wrappers
        /// therefore talk to two separate server objects.
        /// </summary>
        private readonly Nebula.StreamService.Client.IAzureStreamService _server = AzureStreamServiceProxy.Create();

        /// <summary>
        /// IsOpen and Datastore below are read back from this same server object.
        /// </summary>
        public void OpenConnection(string datastore) { _server.OpenConnection(datastore); }
        public bool IsOpen { get { return _server.IsOpen; } }
        public string Datastore { get { return _server.Datastore; } }
        public long GetStreamSize(Guid amItemId, string streamName) { return _server.GetStreamSize(amItemId, streamName); }
        public string GetStreamBlobName(Guid amItemId, string streamName) { return _server.GetStreamBlobName(amItemId, streamName); }
        public object GetStreamNamesForItem(Guid amItemId) { return _server.GetStreamNamesForItem(amItemId); }
        public string GetReadOnlyFileForStream(Guid amItemId, string streamName) { return _server.GetReadOnlyFileForStream(amItemId, streamName); }
        public string GetReadOnlyFileForBlob(string blobName, long size) { return _server.GetReadOnlyFileForBlob(blobName, size); }
        public string GetCopyOfStreamForUpdate(Guid amItemId, string streamName) { return _server.GetCopyOfStreamForUpdate(amItemId, streamName); }
        /// <summary>
        /// The source file and the delete flag are passed through as given; whether and when the
        /// file is removed is up to the server object.
        /// </summary>
        public void UpdateStream(Guid amItemId, string streamName, string sourceFile, bool deleteSourceFile) { _server.UpdateStream(amItemId, streamName, sourceFile, deleteSourceFile); }
        public void DeleteItem(Guid amItemId) { _server.DeleteItem(amItemId); }
        public void CopyItem(Guid sourceItemId, Guid destinationItemId) { _server.CopyItem(sourceItemId, destinationItemId); }
        /// <summary>
        /// Commit and Rollback act on whatever the server object has pending; the wrapper keeps no
        /// list of changes itself.
        /// </summary>
        public void Commit() { _server.Commit(); }
        public void Rollback() { _server.Rollback(); }
        /// <summary>
        /// The five settings go to the server object in this order, and the read-only properties
        /// below return its current values.
        /// </summary>
        public void UpdateConfiguration(string defaultDatastore, string localFolderPath, string sqlConnectionString, string storageConnectionString, string storageContainerName)
        {
            _server.UpdateConfiguration(defaultDatastore, localFolderPath, sqlConnectionString, storageConnectionString, storageContainerName);
        }
        public string DefaultDatastore { get { return _server.DefaultDatastore; } }
        public string LocalFolderPath { get { return _server.LocalFolderPath; } }
        public string SqlConnectionString { get { return _server.SqlConnectionString; } }
        public string StorageConnectionString { get { return _server.StorageConnectionString; } }
        public string StorageContainerName { get { return _server.StorageContainerName; } }
        /// <summary>
        /// Read from the server object rather than taken from the process running this code.
        /// </summary>
        public int ProcessId { get { return _server.ProcessId; } }
    }
}
