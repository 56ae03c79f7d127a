/*
 * Wraps the repository server COM object and its later interfaces (IAMServer7, 8, 9 and
 * IAMServerInfo2), exposing data store management, user database connection settings, audit and
 * full-text options, licensing and server time checks. A server created by machine name is taken
 * from a traced repository instance that is disposed right after, and the wrapper keeps that
 * instance's object tracer so disposing the server also calls DisposeObjects on it. GetVaultName
 * resolves a name that may be either a data store or the vault inside one by scanning every
 * installed data store.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;

using FenveTor.IxvoRa.Interop.AMOm;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Interop.AMLicense;
using System.Diagnostics;
using System.Collections.Generic;

namespace FenveTor.IxvoRa.Meridian.Server {

	public class BCServer : DisposableObject {

		private readonly IAMServer7 _theServer;
		private readonly IComTracer _objectTracer;
		static readonly BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance();

		internal IAMServer7 TheServer { get { ThrowIfDisposed(); return _theServer; } }
		IAMServerInfo2 TheServerInfo { get {
			return Utils.QueryInterface<IAMServerInfo2>(TheServer);
		} }

		/// <summary>
		/// A null machine name is handed on to CreateTracedComInstance unchanged.
		/// </summary>
		public BCServer() : this((string) null) {}

		public BCServer(string machineName) : this(createDefaultComInstance(machineName)) {
			// The chained constructor has already stored the COM object as UnderlyingObject; its
			// real proxy is cast to ComInterceptor to reach the tracer. Only this constructor sets
			// _objectTracer, so a server built from an existing IAMServer leaves it null.
			_objectTracer = ((ComInterceptor) System.Runtime.Remoting.RemotingServices.GetRealProxy(UnderlyingObject)).ObjectTracer;
		}

		internal BCServer(IAMServer objectToWrap) : base(objectToWrap) {
			_theServer = Utils.QueryInterface<IAMServer7>(objectToWrap);
		}

		static IAMServer createDefaultComInstance(string machineName) {
			var repository = BCRepository.CreateTracedComInstance(machineName, new ComTracer());
			// The repository wrapper is disposed as soon as its server object has been taken; the
			// returned IAMServer outlives it.
			using((IDisposable) repository){
				return Utils.QueryInterface<IAMServer>(repository.AMServer);
			}
		}

		protected override void OnDispose() {
			// Traced objects are disposed before the base class runs its own disposal.
			if(_objectTracer != null) { _objectTracer.DisposeObjects();	}
			base.OnDispose();
		}

		public string AMFSSharePath { get { return TheServer.AMFSSharePath; } }

		public string AMTaskServerMachine {
			get { return TheServer.AMTaskServerMachine; }
			set { TheServer.AMTaskServerMachine = value; }
		}

		public void AcknowledgeCurrentServerTime() { TheServer.AcknowledgeCurrentServerTime(); }

		public string Address { get { return TheServer.Address; } }

		public void CreateHypertrieveDataStore(string dataStoreName, string streamPath, string dataPath) {
			CreateHypertrieveDataStore(dataStoreName, streamPath, dataPath, null);
		}

		public void CreateHypertrieveDataStore(string dataStoreName, string streamPath, string dataPath, string tracePath) {
			TheServer.CreateHypertrieveDataStore(dataStoreName, streamPath, dataPath, tracePath);
		}

		public string DefaultDataPath {
			get { return TheServer.DefaultDataPath; }
			set { TheServer.DefaultDataPath = value; }
		}

		public string DefaultDataStore {
			get { return TheServer.DefaultDataStore; }
			set { TheServer.DefaultDataStore = value; }
		}

		public void GetUserDBConnectionString(out UserDBConnectionKind type, out string connectionString) {
			ICUDB_OPEN_CONN connectionKind;
			Utils.QueryInterface<IAMServer8>(TheServer).GetUserDBConnectionString(out connectionKind, out connectionString);
			type = (UserDBConnectionKind)connectionKind;
		}

		public void GetUserDBUserIDPassword(out string userID, out string password) {
			Utils.QueryInterface<IAMServer8>(TheServer).GetUserDBUserIDPassword(out userID, out password);
		}

		public string[] InstalledDataStores { get {
			return Utils.ConvertObjectStringsToArray(TheServer.InstalledDataStores);
		} }

		public string LanGroupName { get { return TheServer.LanGroupName; } }

		public BCLicenseServer LicenseServer { get {
			object licenseServer;
			try {
				licenseServer = TheServer.LicenseServer;
			} catch (MeridianException ex1) {
				if (ex1.InnerException is COMException){
                    licenseServer = TheServer.RefreshLicenseServer;
				}else{
					throw;
				}
			}
            return new BCLicenseServer(Utils.QueryInterface<IAMPoolMgr>(licenseServer));
		} }

		public string PatchCode { get { return TheServer.PatchCode; } }

		public void RemoveDataStore(string dataStoreName) { TheServer.RemoveDataStore(dataStoreName); }

		/// <summary>
		/// RestoreBackup2 gets null as its third argument, and the data store password it reports
		/// through its out parameter becomes the return value.
		/// </summary>
		public string RestoreBackup(string location) { string passwordOfDataStore; TheServer.RestoreBackup2(location, out passwordOfDataStore, null); return passwordOfDataStore; }

		public DateTime ServerTime { get { return TheServer.ServerTime; } }

		public void SetUserDBConnectionString(UserDBConnectionKind type, string connectionString) {
			Utils.QueryInterface<IAMServer8>(TheServer).SetUserDBConnectionString((FenveTor.IxvoRa.Interop.AMOm.ICUDB_OPEN_CONN)type, connectionString);
		}

		public void SetUserDBUserIDPassword(string userID, string password) {
			Utils.QueryInterface<IAMServer8>(TheServer).SetUserDBUserIDPassword(userID, password);
		}

		public string SharedFolder {
			get { return TheServer.SharedFolder; }
			set { TheServer.SharedFolder = value; }
		}

		public bool SuspiciousCurrentTime { get { return TheServer.SuspiciousCurrentTime; } }

		public string UNCServerShare { get { return TheServer.UNCServerShare; } }

		public BCUserDB UserDB { get {
			return new BCUserDB(Utils.QueryInterface<IAMServer8>(TheServer).UserDB);
		} }

		public UserDBNamingFlags UserDBNamingOptions {
			get { return (UserDBNamingFlags) Utils.QueryInterface<IAMServer8>(TheServer).UserDBNamingOptions; }
			set { Utils.QueryInterface<IAMServer8>(TheServer).UserDBNamingOptions = (ICUDB_WL_NAMING) value; }
		}

		public bool EnableFullTextSearch(string dataStoreName) {
			return TheServer.get_EnableFullTextSearch(dataStoreName);
		}

		public void ChangeEnableFullTextSearch (string dataStoreName, bool enabled) {
			TheServer.ChangeEnableFullTextSearch(dataStoreName, enabled);
		}

		internal string GetVaultName(string vaultOrDataStoreName, out string dataStoreName) {
			// A null or empty name yields null for both vault and data store without any server
			// call.
			if(string.IsNullOrEmpty(vaultOrDataStoreName)) {
				dataStoreName = null;
				return null;
			}
			// Maps each accepted data store to its vault, case-insensitively, so a single vault
			// match can be resolved after the loop.
			var dataStoreNameToVaultName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			int potentialDataStoreCount = 0;
			string potentialDataStoreName = null;
			foreach(var currentDataStoreName in Utils.ConvertObjectStringsToArray(TheServer.InstalledDataStores)) {
				var sectionArray = (Array) TheServer.ConnectToDataStore(currentDataStoreName).InstalledSections;
				// Only data stores with exactly one installed section are accepted; others are
				// traced as errors and left out of both the match and the map.
				if(sectionArray.GetLength(0) != 1) {
					Trace.WriteLine("ERROR: " + string.Format(CultureInfo.CurrentUICulture, Properties.Resources.NotSupported_InvalidDataStore, currentDataStoreName));
					continue;
				}
				// The vault name is the first string of the section at the array's lower bound.
				var vaultName = Utils.ConvertObjectStringsToArray(sectionArray.GetValue(sectionArray.GetLowerBound(0)))[0];
				// A data store name match returns at once, even after vault matches: with store B
				// holding vault A, then store A holding vault X, input A counts B as a candidate
				// but still returns vault X and store A.
				if(string.Equals(currentDataStoreName, vaultOrDataStoreName, StringComparison.OrdinalIgnoreCase)) {
					dataStoreName = currentDataStoreName;
					return vaultName;
				}
				if(string.Equals(vaultName, vaultOrDataStoreName, StringComparison.OrdinalIgnoreCase)) {
					potentialDataStoreName = currentDataStoreName;
					potentialDataStoreCount++;
				}
				dataStoreNameToVaultName.Add(currentDataStoreName, vaultName);
			}
			// Two or more data stores holding a vault of that name make the input ambiguous, so a
			// data store name is demanded.
			if(potentialDataStoreCount > 1) {
				throw new MeridianException(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.DataStoreNameRequired, vaultOrDataStoreName));
			}
			// With exactly one candidate its store and vault are returned; with none the name ends
			// in VaultNotFound.
			if((potentialDataStoreCount == 1)
			&& !string.IsNullOrEmpty(potentialDataStoreName)) {
				dataStoreName = potentialDataStoreName;
				return dataStoreNameToVaultName[dataStoreName];
			}
			throw new MeridianException(string.Format(CultureInfo.CurrentUICulture, Properties.Resources.VaultNotFound, vaultOrDataStoreName));
		}

		public void ChangeEnableAudit(string dataStoreName, bool enabled, string connectionString, string tableName = null) {
			Utils.QueryInterface<IAMServer9>(TheServer).ChangeEnableAudit(dataStoreName, enabled, connectionString, tableName);
		}

		public string AuditConnectionString(string dataStoreName) {
			return Utils.QueryInterface<IAMServer9>(TheServer).get_AuditConnectionString(dataStoreName);
		}

		public string AuditTableName(string dataStoreName) {
			return Utils.QueryInterface<IAMServer9>(TheServer).get_AuditTableName(dataStoreName);
		}

		public bool EnableAudit(string dataStoreName) {
			return Utils.QueryInterface<IAMServer9>(TheServer).get_EnableAudit(dataStoreName);
		}

		public int BuildNumber {
			get { return TheServerInfo.BuildNumber; }
		}

		public int VersionNumber {
			get { return TheServerInfo.VersionNumber; }
		}

	}

}
