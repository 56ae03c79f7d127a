/*
 * Defines a COM-visible stream storage service interface and a proxy that forwards each call to
 * whatever server object implements it. AzureStreamServiceProxy.Create resolves a type from a
 * ProgID, instantiates it with Activator.CreateInstance, casts the result to the interface and
 * wraps it. Every member of the proxy delegates directly to that held instance with no added
 * logic.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Nebula.StreamService.Client
{
	/// <summary>
	/// The Guid is the interface identifier COM clients bind to, and the dual type lets them call
	/// through either IDispatch or the vtable, so changing either affects registered clients.
	/// </summary>
	[Guid("b9ec6d01-580d-400f-9672-5401df68bf59")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IAzureStreamService
	{ 
		void OpenConnection(string datastore);
		bool IsOpen { get; }
		string Datastore { get;}

		long GetStreamSize(Guid amItemId, string streamName);
		string GetStreamBlobName(Guid amItemId, string streamName);
		/// <summary>
		/// Returned as object rather than a typed collection, so callers must cast the value to
		/// whatever the server actually returns.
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

		void UpdateConfiguration(string defaultDatastore, string localFolderPath, string sqlConnectionString, string storageConnectionString, string storageContainerName);
		string DefaultDatastore { get; }
		string LocalFolderPath { get; }
		string SqlConnectionString { get; }
		string StorageConnectionString { get; }
		string StorageContainerName { get; }

		int ProcessId { get; }
	}

	/// <summary>
	/// Delegates without caching, so each property read reaches the target object again.
	/// </summary>
	public class AzureStreamServiceProxy : IAzureStreamService
	{
		#region Private Members
		/// <summary>
		/// Assigned only by the private constructor and never reassigned, so one proxy always
		/// forwards to the same target.
		/// </summary>
		private readonly IAzureStreamService _target;
		/// <summary>
		/// Private, so Create is the only way to obtain a proxy.
		/// </summary>
		private AzureStreamServiceProxy(IAzureStreamService target) { _target = target; }
		#endregion	

		#region Public Members
		public static IAzureStreamService Create(string progId = "Nebula.AzureStreamService")
		{
			// If the created object does not implement the interface, the as cast yields null and
			// the proxy holds null; if no type is found, Activator.CreateInstance receives null
			// and throws ArgumentNullException.
			return new AzureStreamServiceProxy(Activator.CreateInstance(GetTypeFromProgID(progId)) as IAzureStreamService);
		}

		/// <summary>
		/// The registered COM server; where the runtime has no COM activation (Mono), the managed
		/// class carrying that [ProgId] in the assembly named like it. Null when neither is found.
		/// </summary>
		private static Type GetTypeFromProgID(string progId)
		{
			// A null result here, such as an unregistered ProgID on Windows, is returned directly;
			// the assembly fallback runs only when NotImplementedException is thrown.
			try { return Type.GetTypeFromProgID(progId); }
			catch (NotImplementedException) { }
			try
			{
				// The ProgID is used both as the assembly name and as the attribute value to
				// match, and the first type carrying that ProgIdAttribute wins.
				return System.Reflection.Assembly.Load(progId).GetTypes().FirstOrDefault(t =>
					t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(a => a.Value == progId));
			}
			catch (System.IO.FileNotFoundException) { return null; }
		}

		/// <summary>
		/// Exceptions raised by the target pass through unchanged, since none of these members
		/// catch anything.
		/// </summary>
		public void OpenConnection(string datastore) { _target.OpenConnection(datastore); }
		public bool IsOpen { get { return _target.IsOpen; } }
		public string Datastore { get { return _target.Datastore; } }
		public long GetStreamSize(Guid amItemId, string streamName) { return _target.GetStreamSize(amItemId, streamName); }
		public string GetStreamBlobName(Guid amItemId, string streamName) { return _target.GetStreamBlobName(amItemId, streamName); }
		public object GetStreamNamesForItem(Guid amItemId) { return _target.GetStreamNamesForItem(amItemId); }

		public string GetReadOnlyFileForStream(Guid amItemId, string streamName) { return _target.GetReadOnlyFileForStream(amItemId, streamName); }
		public string GetReadOnlyFileForBlob(string blobName, long size) { return _target.GetReadOnlyFileForBlob(blobName, size); }
		public string GetCopyOfStreamForUpdate(Guid itemId, string streamName) { return _target.GetCopyOfStreamForUpdate(itemId, streamName); }
		public void UpdateStream(Guid amItemId, string streamName, string sourceFile, bool deleteSourceFile) { _target.UpdateStream(amItemId, streamName, sourceFile, deleteSourceFile); }
		public void DeleteItem(Guid amItemId) { _target.DeleteItem(amItemId); }
		public void CopyItem(Guid sourceItemId, Guid destinationItemId) { _target.CopyItem(sourceItemId, destinationItemId); }

		public void Commit() { _target.Commit(); }
		public void Rollback() { _target.Rollback(); }

		public void UpdateConfiguration(string defaultDatastore, string localFolderPath, string sqlConnectionString, string storageConnectionString, string storageContainerName)
		{ _target.UpdateConfiguration(defaultDatastore, localFolderPath, sqlConnectionString, storageConnectionString, storageContainerName); }
		public string DefaultDatastore { get { return _target.DefaultDatastore; } }
		public string LocalFolderPath { get { return _target.LocalFolderPath; } }
		public string SqlConnectionString { get { return _target.SqlConnectionString; } }
		public string StorageConnectionString { get { return _target.StorageConnectionString; } }
		public string StorageContainerName { get { return _target.StorageContainerName; } }
		public int ProcessId { get { return _target.ProcessId; } }
		#endregion
	}
}
