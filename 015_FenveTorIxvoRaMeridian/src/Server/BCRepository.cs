using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace FenveTor.IxvoRa.Meridian.Server
{
	using Interop = FenveTor.IxvoRa.Interop;

	public partial class BCRepository : DisposableObject
	{
		readonly Interop.AMEdm.IAMDocumentRepository14 _theRepository;
		internal Interop.AMEdm.IAMDocumentRepository14 TheRepository
		{
			get
			{
				// Every public member goes through this getter, so any use after Dispose throws
				// instead of reaching a released COM object.
				ThrowIfDisposed();
				return _theRepository;
			}
		}

		/// <summary>
		/// Queried again from the repository on every access; nothing is cached, so each property
		/// read or write on work isolation mode runs a fresh interface query.
		/// </summary>
		private Interop.AMEdm.IAMWorkIsolationMode2 theIsolationMode
		{
			get
			{
				return Utils.QueryInterface<
					Interop.AMEdm.IAMWorkIsolationMode2
					>(TheRepository);
			}
		}
        /// <summary>
        /// Queried again from the repository on every access, like the isolation mode interface
        /// above.
        /// </summary>
        private Interop.AMEdm.IAMBFAManagement theLWSManagement
        {
            get
            {
                return Utils.QueryInterface<
                    Interop.AMEdm.IAMBFAManagement
                    >(TheRepository);
            }
        }

		#region Constructors & factories

		/// <summary>
		/// Passes no moment, so userMode alone decides how the vault is opened: true omits the
		/// moment argument, false passes null.
		/// </summary>
		public BCRepository(
			string vaultOrDataStoreName,
			string machineName,
			bool userMode, 
			string workAreaID
			)
			: this(createAndOpenComInstance(
				vaultOrDataStoreName,
				machineName,
				null,
				userMode,
				workAreaID,
				Interop.AMOm.TRANSACTIONMODE.eTransactionModeS2C
				))
		{
		}

		/// <summary>
		/// Always opens in user mode. A null or empty baseline ID therefore opens the current state
		/// with the moment argument omitted.
		/// </summary>
		public BCRepository(
			string vaultOrDataStoreName,
			string machineName, 
			string baselineID,
			string workAreaID
			)
			: this(createAndOpenComInstance(
				vaultOrDataStoreName,
				machineName,
				baselineID,
				true,
				workAreaID,
				Interop.AMOm.TRANSACTIONMODE.eTransactionModeS2C
				))
		{ }

		public BCRepository(
			string vaultOrDataStoreName,
			string machineName, 
			DateTime moment,
			string workAreaID
			)
			: this(createAndOpenComInstance(
				vaultOrDataStoreName,
				machineName,
				moment,
				true,
				workAreaID,
				Interop.AMOm.TRANSACTIONMODE.eTransactionModeS2C
				))
		{ }

        public BCRepository(
            string vaultOrDataStoreName,
            string machineName,
            DateTime moment
            )
            : this( vaultOrDataStoreName, machineName, moment, null )
        {
        }

        public BCRepository(
			string vaultOrDataStoreName,
			string machineName, 
			bool userMode
			)
			: this( vaultOrDataStoreName, machineName, userMode, null )
		{
		}

		/// <summary>
		/// The (string) casts select the baseline overload, so this opens in user mode with no
		/// baseline and no work area.
		/// </summary>
		public BCRepository(string vaultOrDataStoreName, string machineName)
			: this(vaultOrDataStoreName, machineName, (string)null, (string)null)
		{
		}

		public BCRepository(string vaultOrDataStoreName)
			: this(vaultOrDataStoreName, null, (string)null, (string)null )
		{
		}

		/// <summary>
		/// Uses the baseline overload with all nulls: default machine, default vault, user mode, no
		/// moment and no work area.
		/// </summary>
		public BCRepository()
			: this((string)null, (string)null, (string)null, (string)null )
		{
		}

		#region Factory caches
		/// <summary>
		/// Cached repository object factories
		/// </summary>
		readonly Dictionary<Type,
			Factory.BCRepositoryObjectFactory
			> _repositoryFactoryCache
			= new Dictionary<Type, FenveTor.IxvoRa.Meridian.Factory.BCRepositoryObjectFactory>();

		/// <summary>
		/// Cached holdee object factories
		/// </summary>
		readonly Dictionary<Type,
			Factory.BCHoldeeObjectFactory
			> _holdeeFactoryCache
			= new Dictionary<Type, FenveTor.IxvoRa.Meridian.Factory.BCHoldeeObjectFactory>();
		#endregion

		/// <summary>
		/// Private constructor for the repository holdee objects
		/// </summary>
		/// <param name="scope">repository scope</param>
		private BCRepository(RepositoryScope scope)
			: base(scope.Repository)
		{
			// The base class is given the raw scope repository, while all calls here go through
			// the IAMDocumentRepository14 view of it.
			_theRepository = Utils.QueryInterface<
				Interop.AMEdm.IAMDocumentRepository14
				>(scope.Repository);
			_scope = scope;
		}

		/// <summary>
		/// The scope owns the COM repository and the tracer; rollbackOnDispose tells it whether
		/// open changes are rolled back when this wrapper is disposed.
		/// </summary>
		internal BCRepository(
			Interop.AMEdm.IAMDocumentRepository repository,
			IComTracer objectTracer,
			bool rollbackOnDispose
			)
			: this(new RepositoryScope(
				repository,
				objectTracer,
				rollbackOnDispose))
		{
		}

		/// <summary>
		/// Objects built from a bare COM repository roll back on dispose unless RollbackOnDispose
		/// is cleared later.
		/// </summary>
		internal BCRepository(Interop.AMEdm.IAMDocumentRepository repository)
			: this(repository, new ComTracer(), true)
		{ }

		// A machine name that names this machine.
		private static bool IsThisMachine(string machineName)
		{
			return machineName == "." || machineName == "127.0.0.1" ||
				String.Equals(machineName, "localhost", StringComparison.OrdinalIgnoreCase) ||
				String.Equals(machineName, System.Environment.MachineName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Creates a COM instance of the AMDocumentRepository CoClass
		/// </summary>
		/// <param name="machineName">where to create</param>
		/// <param name="objectTracer">object that traces the access</param>
		/// <returns>object instance</returns>
		internal static Interop.AMEdm.IAMDocumentRepository CreateTracedComInstance
			(string machineName, IComTracer objectTracer)
		{
			Interop.AMEdm.IAMDocumentRepository theRepository;

			try
			{

				// A null or empty machine name creates the class in the local process; any other
				// name is activated remotely by CLSID, and GetTypeFromCLSID is told to throw if
				// the type cannot be resolved. This machine named by name or loopback address is
				// activated in the local process too (there is no DCOM here).
				if (String.IsNullOrEmpty(machineName) || IsThisMachine(machineName))
					theRepository = new Interop.AMEdm.AMDocumentRepositoryClass();
				else
				{
					Type repositoryType = Type.GetTypeFromCLSID(
						typeof(Interop.AMEdm.AMDocumentRepositoryClass).GUID,
						machineName,
						true);

					theRepository = (Interop.AMEdm.IAMDocumentRepository)Activator.CreateInstance(
						repositoryType
						);
				}
			}
			catch (Exception ex)
			{
				// Any creation failure, local or remote, reaches the caller as a MeridianException
				// with the original as inner exception.
				throw new MeridianException(String.Format(
					Properties.Resources.CreateRepositoryError, ex.Message
					),
					ex);
			}
			// Callers get the tracing proxy, not the raw COM object, so every later call on the
			// repository passes through objectTracer.
			return (Interop.AMEdm.IAMDocumentRepository)ComInterceptor.GetWrapper(
				theRepository,
				typeof(Interop.AMEdm.IAMDocumentRepository),
				objectTracer);
		}

		static void openComInstance(
			Interop.AMEdm.IAMDocumentRepository repository,
			string dataStoreName,
			string vaultName,
			object momentOrBaselineID /* can be missing */,
			bool userMode,
			string workAreaID,
			Interop.AMOm.TRANSACTIONMODE transactionMode
			)
		{
			// Checked before the moment is computed, so a null repository never reaches
			// OpenRepositoryEx.
			if (repository == null) throw new ArgumentNullException("repository");

			object moment;
			// A non-null value whose text is not empty is used as the moment or baseline ID.
			// Otherwise user mode passes Missing.Value, so the optional argument counts as
			// omitted, and non-user mode passes null. For example, an empty baseline ID with
			// userMode true is sent as Missing.Value.
			if (momentOrBaselineID != null && momentOrBaselineID.ToString() != String.Empty)
				moment = momentOrBaselineID;
			else if (userMode)
				moment = Missing.Value;
			else
				moment = null;

			// OpenRepositoryEx takes the work area by reference as an object, so the string is
			// boxed here; null means no work area.
			object workAreaIDAsObject = workAreaID;

			try
			{
				// Only a COMException is wrapped in a MeridianException; any other exception from
				// the open call passes through unchanged.
				Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository2>(
					repository).OpenRepositoryEx(
						dataStoreName,
						vaultName,
						ref moment,
						ref workAreaIDAsObject, 
						false,
						null,
						transactionMode,
						null);
			}
			catch (COMException ex)
			{
				throw new MeridianException(String.Format(
					Properties.Resources.OpenRepositoryError, ex.Message
					),
					ex);
			}
		}

		static Interop.AMEdm.IAMDocumentRepository createAndOpenComInstance(
			string vaultOrDataStoreName,
			string machineName,
			object momentOrBaselineID,
			bool userMode,
			string workAreaID,
			Interop.AMOm.TRANSACTIONMODE transactionMode)
		{
			string vaultName;
			string dataStoreName;

			// The server object is only used to resolve the vault name and its data store, and it
			// is disposed before the repository instance is created.
			using (BCServer server = new BCServer(machineName))
			{
				vaultName = server.GetVaultName(vaultOrDataStoreName, out dataStoreName);
			}

			// The repository is created on the same machine that resolved the names, so both refer
			// to one server.
			Interop.AMEdm.IAMDocumentRepository repository = CreateTracedComInstance(
				machineName,
				new ComTracer());
			openComInstance(
				repository,
				dataStoreName,
				vaultName,
				momentOrBaselineID,
				userMode,
				workAreaID,
				transactionMode);

			return repository;
		}
		#endregion

		/// <summary>
		/// The scope is disposed first, so its rollback or commit and its scoped objects are
		/// handled before the base class releases the repository.
		/// </summary>
		protected override void OnDispose()
		{
			_scope.Dispose();
			base.OnDispose();
		}

		#region Private helper methods

		internal Factory.BCRepositoryObjectFactory<T>
			GetWrapperFactory<T>()
			where T : BCRepositoryObject
		{
			Factory.BCRepositoryObjectFactory factory;
			
			// There is one factory per wrapper type, kept in a plain Dictionary without locking,
			// so it must not be filled from several threads at once.
			if (!_repositoryFactoryCache.TryGetValue(typeof(T), out factory))
			{
				factory = new Factory.BCRepositoryObjectFactory<T>(this);
				_repositoryFactoryCache[typeof(T)] = factory;
			}

			return (Factory.BCRepositoryObjectFactory<T>)factory;
		}

		internal Factory.BCHoldeeObjectFactory<T>
			GetHoldeeFactory<T>()
			where T : DisposableObject
		{
			Factory.BCHoldeeObjectFactory factory;

			// Holdee factories are cached per type in the same way and carry the same
			// single-thread rule.
			if (!_holdeeFactoryCache.TryGetValue(typeof(T), out factory))
			{
				factory = new Factory.BCHoldeeObjectFactory<T>(
					this, typeof(T));
				_holdeeFactoryCache[typeof(T)] = factory;
			}

			return (Factory.BCHoldeeObjectFactory<T>)factory;
		}

		internal T GetWrapper<T>(object objectToWrap)
			where T : BCRepositoryObject
		{
			return GetWrapper<T>(objectToWrap, true);
		}

		/// <summary>
		/// Gets the FenveTor.IxvoRa.Meridian wrapper object of the given COM object by using the factory cache
		/// </summary>
		/// <typeparam name="T">type of the wrapper FenveTor.IxvoRa.Meridian type</typeparam>
		/// <param name="objectToWrap">object to find a wrapper for</param>
		/// <param name="throwIfNull">Specify if should throws an exception when the input object is null or return a null wrapper object</param>
		/// <returns>wrapper object</returns>
		internal T GetWrapper<T>(object objectToWrap, bool throwIfNull)
			where T : BCRepositoryObject
		{
			// With throwIfNull true a null object throws; with false a null object returns null.
			// Both checks must stay in this order.
			if (objectToWrap == null & throwIfNull)
				throw new ArgumentNullException("objectToWrap");

			if (objectToWrap == null)
				return default(T);

            // A raw COM object is wrapped in a tracing proxy. An object that is already a proxy
            // has its tracer switched to this repository's tracer, so its calls are traced under
            // this repository.
            if (!RemotingServices.IsTransparentProxy(objectToWrap))
            {
                objectToWrap = ComInterceptor.GetWrapper(
                   objectToWrap, objectToWrap.GetType(), ObjectTracer, true);
            }
            else
                ((ComInterceptor)RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer = ObjectTracer;

			Factory.BCRepositoryObjectFactory<T> objFactory =
				GetWrapperFactory<T>();

			return objFactory.CreateInstance(new object[] { objectToWrap });
		}

        internal T GetHoldeeWrapper<T>(object objectToWrap)
			where T : DisposableObject
		{
			// Unlike GetWrapper, there is no option to return null here; a null result from the
			// server always throws.
			if (objectToWrap == null)
				throw new ArgumentNullException("objectToWrap");

            // Same proxy handling as in GetWrapper, so holdee objects are traced by this
            // repository too.
            if (!RemotingServices.IsTransparentProxy(objectToWrap))
            {
                objectToWrap = ComInterceptor.GetWrapper(
                   objectToWrap, objectToWrap.GetType(), ObjectTracer, true);
            }
            else
                ((ComInterceptor)RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer = ObjectTracer;

			Factory.BCHoldeeObjectFactory<T> objFactory =
				GetHoldeeFactory<T>();

			return objFactory.CreateInstance(new object[] { objectToWrap });
		}

        readonly RepositoryScope _scope;
        internal IComTracer ObjectTracer
        {
            get { return _scope.ObjectTracer; }
        }

        /// <summary>
        /// Forwarded to the scope, so a change made here decides what happens at Dispose even if
        /// the change comes after work has been done.
        /// </summary>
        public bool RollbackOnDispose
        {
            get { return _scope.RollbackOnDispose; }
            set { _scope.RollbackOnDispose = value; }
        }

        #endregion

		public string IDToPath(string objectID)
		{
			return TheRepository.IDToPath(objectID);
		}

		public BCFSObject GetFSObject(string objectPathOrID)
		{
            Guid id;
            string objectID;

            // Text that parses as a GUID is used directly as the ID; anything else is resolved as
            // a path first, which costs an extra server call.
            if (Utils.GuidTryParse(objectPathOrID, out id))
                objectID = objectPathOrID;
            else
                objectID = PathToID(objectPathOrID);


			Interop.AMEdm.IAMFSObject amFSObject = TheRepository.GetFSObject(objectID);

			return GetWrapper<BCFSObject>(amFSObject);
		}
        /// <summary>
        /// Returns null on any failure, including an unknown share or a shared object that is not a
        /// document. The caller gets no exception.
        /// </summary>
        public static BCFSObject GetSharedFSObject(string shareID)
        {
            BCFSObject bcFSObject = null;
            FenveTor.IxvoRa.Interop.AMEdm.AMDocument sharedDocument = null;
            FenveTor.IxvoRa.Interop.AMBot.AMShareTaker spBot = null;
            FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository amDocumentRepository = null;
            try
            {
                spBot = new FenveTor.IxvoRa.Interop.AMBot.AMShareTakerClass();
                sharedDocument = spBot.GetSharedObject(shareID) as FenveTor.IxvoRa.Interop.AMEdm.AMDocument;
                // If the shared object is not an AMDocument, the "as" cast yields null, the next
                // member access throws, and the catch turns the result into null.
                amDocumentRepository = sharedDocument.Repository as FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository;
                // The temporary wrapper does not roll back on dispose, because the repository it
                // wraps was opened by the share taker and not by this code.
                FenveTor.IxvoRa.Meridian.Server.BCRepository bcRepository = new Server.BCRepository(amDocumentRepository, new ComTracer(), false);
                bcFSObject = bcRepository.GetFSObject(sharedDocument.ID);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The share taker, the document and the repository references are released in the
                // finally block on both success and failure, even though the returned object came
                // from them.
                Utils.DisposeOrRelease(null, spBot);
                Utils.DisposeOrRelease(null, sharedDocument);
                Utils.DisposeOrRelease(null, amDocumentRepository);
            }
            return bcFSObject;
        }

        public void Commit()
        {
            _scope.Commit();
        }

        [Obsolete("This method might be removed from future versions. Use the \"Rollback\" method."
            )]
        public void CloseRepository()
        {
            // Scoped objects are disposed before the close, so no wrapper is still holding objects
            // from a closed repository.
            _scope.DisposeScopedObjects();
            TheRepository.CloseRepository(false);
        }

        [Obsolete(
            "This method might be removed from future versions. Use the \"Rollback\" or the \"Commit\" methods."
            )]
        public void CloseRepository(bool commit)
        {
            // Same order as above; commit decides whether changes are saved when the repository
            // closes.
            _scope.DisposeScopedObjects();
            TheRepository.CloseRepository(commit);
        }

        public void Rollback()
        {
            _scope.Rollback();
        }

		#region IAMDocumentRepository implementation

        public BCLicense AMLicense
        {
            get { return new BCLicense( Utils.QueryInterface<
                Interop.AMLicense.IAMLicense
                >(TheRepository.AMLicense)); }
        }

        public BCServer AMServer
        {
            get { return new BCServer( Utils.QueryInterface<
                Interop.AMOm.IAMServer
                >(TheRepository.AMServer)); }
        }

		public BCCollection<BCBaseline> Baselines
		{
			get { return new BCCollection<BCBaseline>(
				TheRepository.Baselines,
				GetWrapperFactory<BCBaseline>()); }
		}

		public BCRepository Clone()
		{
			// The clone gets its own tracer but copies the current rollback setting, and the
			// caller owns and disposes it.
			return new BCRepository((Interop.AMEdm.IAMDocumentRepository)TheRepository.Clone(), new ComTracer(), RollbackOnDispose);
		}

		public string ContextPath
		{
			get { return TheRepository.ContextPath; }
		}

        public string AMFSSharePath
        {
            get { return TheRepository.AMFSSharePath; }
        }

		public string Path(bool amfsPath)
		{
			return TheRepository.get_Path(amfsPath);
		}

		public DateTime CreationDate
		{
			get { return TheRepository.CreationDate; }
		}

		public BCWorkList CurrentWorkList
		{
			get
			{
				Interop.AMEdm.AMWorkList amWL = TheRepository.CurrentWorkList;

				// When there is no current work list, the null is returned before GetWrapper,
				// which would throw on null.
				if (amWL == null)
					return null;

				return GetWrapper<BCWorkList>(amWL);
			}
		}

		public BCWorkPackage CurrentWorkPackage
		{
			get
			{
				Interop.AMEdm.AMWorkPackage amWP = TheRepository.CurrentWorkPackage;

				// When there is no current work package, the null is returned before GetWrapper,
				// which would throw on null.
				if (amWP == null)
					return null;

				return GetWrapper<BCWorkPackage>(amWP);
			}
		}

		public string DisplayName
		{
			get { return TheRepository.DisplayName; }
			set { TheRepository.DisplayName = value; }
		}

		public int DocumentCount
		{
			get { return TheRepository.DocumentCount; }
		}

		public string EDMServerVersion
		{
			get { return TheRepository.EDMServerVersion; }
		}

		public BCEnvironment Environment
		{
			get
			{
				// Every read builds a new wrapper that the caller must dispose; use
				// SharedEnvironment for a reused one.
				return GetWrapper<BCEnvironment>(TheRepository.Environment);
			}
		}

        BCEnvironment _environment;
        public BCEnvironment SharedEnvironment
        {
            get
            {
                // The cached wrapper is reused until someone disposes it; after that the next read
                // builds a new one.
                if( _environment != null && !_environment.IsDisposed )
                    return _environment;

                _environment = GetWrapper<BCEnvironment>(TheRepository.Environment);
                return _environment;
            }
        }

		public BCMultiContextQueryResult ExecuteMultiContextQuery(BCSearchQuery searchQuery)
		{
			return ExecuteMultiContextQuery(searchQuery, null, SortKind.SO_DISPLAYNAME, null, OperatorKind.OP_STARTSWITH, true);
		}

		public BCMultiContextQueryResult ExecuteMultiContextQuery(BCSearchQuery searchQuery, BCCollectionBase<BCPropertyDef> propertyDefs)
		{
			return ExecuteMultiContextQuery(searchQuery, propertyDefs, SortKind.SO_DISPLAYNAME);
		}

		public BCMultiContextQueryResult ExecuteMultiContextQuery(BCSearchQuery searchQuery, BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn)
		{
			if (searchQuery == null)
				throw new ArgumentNullException("searchQuery");

			// This overload calls the older query entry point without a work area name filter. The
			// overloads that take a filter use ExecuteMultiContextQuery2.
			Interop.AMEdm.IAMMultiContextQueryResult result =
				TheRepository.ExecuteMultiContextQuery(
					searchQuery.TheSearchQuery,
					propertyDefs == null ? null : propertyDefs.TheCollectionBase,
					(int)sortOn);

			return GetHoldeeWrapper<BCMultiContextQueryResult>(result);
		}

        public BCMultiContextQueryResult ExecuteMultiContextQuery(BCSearchQuery searchQuery, BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn, string waNameFilter)
        {
            // By default the filter matches work area names that start with the given text, and
            // all work lists are included.
            return ExecuteMultiContextQuery(searchQuery, propertyDefs, sortOn, waNameFilter, OperatorKind.OP_STARTSWITH, true);
        }

        public BCMultiContextQueryResult ExecuteMultiContextQuery(BCSearchQuery searchQuery, BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn, string waNameFilter, OperatorKind waNameFilterOperator)
        {
            return ExecuteMultiContextQuery(searchQuery, propertyDefs, sortOn, waNameFilter, waNameFilterOperator, true);
        }

        public BCMultiContextQueryResult ExecuteMultiContextQuery(BCSearchQuery searchQuery, BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn, string waNameFilter, OperatorKind waNameFilterOperator, bool includeAllWorkLists)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");

            Interop.AMEdm.IAMMultiContextQueryResult result =
                TheRepository.ExecuteMultiContextQuery2(
                    searchQuery.TheSearchQuery,
                    waNameFilter,
                    (int)waNameFilterOperator,
                    includeAllWorkLists,
                    propertyDefs == null ? null : propertyDefs.TheCollectionBase,
                    (int)sortOn);

            return GetHoldeeWrapper<BCMultiContextQueryResult>(result);
        }

		public BCReadOnlyCollection<BCDocument> ExecuteQuery(BCSearchQuery searchQuery)
		{
			return ExecuteQuery(
				searchQuery, null, SortKind.SO_DISPLAYNAME, (BCSelection)null);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteQuery(
			BCSearchQuery searchQuery,
			BCCollectionBase<BCPropertyDef> propertyDefs)
		{
			return ExecuteQuery(
				searchQuery, propertyDefs, SortKind.SO_DISPLAYNAME, (BCSelection)null);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteQuery(
			BCSearchQuery searchQuery,
			BCCollectionBase<BCPropertyDef> propertyDefs,
			SortKind sortOn)
		{
			return ExecuteQuery(
				searchQuery, propertyDefs, sortOn, (BCSelection)null);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteQuery(
			BCSearchQuery searchQuery,
			BCCollectionBase<BCPropertyDef> propertyDefs,
			SortKind sortOn,
			BCSelection scope)
		{
			if (searchQuery == null)
				throw new ArgumentNullException("searchQuery");

			return doExecuteQuery(
				searchQuery.TheSearchQuery,
				propertyDefs == null ? null : propertyDefs.TheCollectionBase,
				(int)sortOn,
				scope == null ? null : scope.TheSelection);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteQuery(
			BCSearchQuery searchQuery, 
			BCCollectionBase<BCPropertyDef> propertyDefs, 
			SortKind sortOn, 
			BCSearchQuery scope)
		{
			if (searchQuery == null)
				throw new ArgumentNullException("searchQuery");

			return doExecuteQuery(
				searchQuery.TheSearchQuery, 
				propertyDefs == null ? null : propertyDefs.TheCollectionBase, 
				(int)sortOn, 
				scope == null ? null : scope.TheSearchQuery);
		}

		/// <summary>
		/// The scope is a selection, a search query or null, depending on the public overload that
		/// called this.
		/// </summary>
		private BCReadOnlyCollection<BCDocument> doExecuteQuery(
			Interop.AMEdm.IAMSearchQuery searchQuery,
			object propertyDefs,
			int sortOn,
			object scope)
		{
			return new BCReadOnlyCollection<BCDocument>(
				TheRepository.ExecuteQuery(
				searchQuery,
				propertyDefs,
				sortOn,
				scope),
				GetWrapperFactory<BCDocument>());
		}

		public BCReadOnlyCollection<BCDocument> ExecuteReport(string objectID)
		{
			return doExecuteReport(objectID, null, false);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteReport(string objectID, string scopeID)
		{
			return doExecuteReport(objectID, scopeID, false);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteReport(string objectID, string scopeID, bool recursive)
		{
			return doExecuteReport(objectID, scopeID, recursive);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteReport(string objectID, IEnumerable<string> scopeDocumentIDs)
		{
			return ExecuteReport(objectID, scopeDocumentIDs, false);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteReport(string objectID, IEnumerable<string> scopeDocumentIDs, bool recursive)
		{
			return doExecuteReport(objectID, Utils.ConvertCollectionToArray(scopeDocumentIDs), recursive);
		}

		private BCReadOnlyCollection<BCDocument> doExecuteReport(string objectID, object scope, bool recursive)
		{
			// The COM call takes the ID by reference as an object, so it is boxed into a local
			// first.
			object objectIDObj = objectID;
			return new BCReadOnlyCollection<BCDocument>(TheRepository.ExecuteReport(
				ref objectIDObj,
				ref scope,
				recursive),
				GetWrapperFactory<BCDocument>());
		}

		public BCWorkPackage GetAnyWorkPackage(string objectID)
		{
			return GetWrapper<BCWorkPackage>(TheRepository.GetAnyWorkPackage(objectID));
		}

		public BCBaseline GetBaseline(string objectID)
		{
			return GetWrapper<BCBaseline>(TheRepository.GetBaseline(objectID));
		}

		public bool TryGetBaselineByMoment(DateTime moment, out BCBaseline baseline)
		{
			baseline = null;
			Interop.AMOm.IAMTableView baselinesTable = (Interop.AMOm.IAMTableView)TheRepository.Baselines;

			int rowCount = baselinesTable.RowCount;

			for (int i = 0; i < rowCount; i++)
			{
				// The value in column 2 of the baselines table is read as the baseline date. Both
				// dates are compared in universal time, so local and UTC values for the same
				// instant match. The first matching row is used.
				DateTime baselineDate = (DateTime)baselinesTable.GetRowColumn(i, 2);

				if (Utils.ToUniversalTime(moment) == Utils.ToUniversalTime(baselineDate))
				{
					object row = i;
					Interop.AMEdm.IAMBaseline amBaseline = (Interop.AMEdm.IAMBaseline)((Interop.AMOm.IAMTableViewCollection)baselinesTable).Item(
						ref row);
					baseline = GetWrapper<BCBaseline>(amBaseline);
					return true;
				}
			}
			// Returns false with baseline left null when no row matches, and also when the table
			// is empty.
			return false;
		}

		public BCBaseline GetBaselineByMoment(DateTime moment)
		{
			BCBaseline baseline;
			// Turns the false result of TryGetBaselineByMoment into an ArgumentException that
			// contains the moment.
			if (!TryGetBaselineByMoment(moment, out baseline))
				throw new ArgumentException(
					String.Format(Properties.Resources.BaselineNotFound, moment)
					);
			return baseline;
		}

		public BCReadOnlyCollection<BCFolderType> GetCreatableFolderTypes(
			BCFolder folder,
			out bool allowNoType)
		{
			if (folder == null) throw new ArgumentNullException("folder");

			return new BCReadOnlyCollection<BCFolderType>(
				Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository15>(
					TheRepository).GetCreatableFolderTypes(
							(Interop.AMEdm.IAMFolder)folder.TheFolder,
							out allowNoType),
                GetWrapperFactory<BCFolderType>());
		}

		public BCReadOnlyCollection<BCProjectDefinition> GetCreatableProjects(
			BCFolder folder)
		{
			if (folder == null) throw new ArgumentNullException("folder");

			return new BCReadOnlyCollection<BCProjectDefinition>(
				Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository16>(
					TheRepository).GetCreatableProjects(
							(Interop.AMEdm.IAMFolder)folder.TheFolder),
                GetWrapperFactory<BCProjectDefinition>());
		}

		public void GetDBDriverVersionInfo(out string fileName, out string version, out string description)
		{
			string fileNameTemp;
			string versionTemp;
			string descriptionTemp;
			TheRepository.GetDBDriverVersionInfo(out fileNameTemp, out versionTemp, out descriptionTemp);
			fileName = fileNameTemp;
			version = versionTemp;
			description = descriptionTemp;
		}

		public Array GetDistinctValues(BCPropertyDef propertyDef)
		{
			if (propertyDef == null) throw new ArgumentNullException("propertyDef");
			// maxValues is fixed at 0 for the server call, and a null result becomes an empty
			// array, so callers never receive null.
			int maxValues = 0;
			return (Array)TheRepository.GetDistinctValues(
                (Interop.AMOm.AMPropertyDef)propertyDef.ThePropertyDef,
				maxValues)
				?? new object[0];
		}

		[Obsolete("This method is deprecated. Use the \"GetDistinctValues\" method with a single parameter.", true)]
		public Array GetDistinctValues(BCPropertyDef propertyDef, int maxValues)
		{
			return GetDistinctValues(propertyDef);
		}

		public string GetDocumentIDWithGlobalID(string globalID)
		{
			// A null or empty global ID returns an empty string without a server call.
			if (String.IsNullOrEmpty(globalID)) return String.Empty;
			return TheRepository.GetDocumentIDWithGlobalID(globalID);
		}

		public string GetFSObjectIDWithVersionID(string versionID)
		{
			return TheRepository.GetFSObjectIDWithVersionID(versionID);
		}

		public string GetFullUserName(string userName, bool longFormat)
		{
			return TheRepository.GetFullUserName(userName, longFormat);
		}

		public BCTableView GetNavigationItems(BCNavigationView navigationView)
		{
			return GetNavigationItems(navigationView, null);
		}

		public BCTableView GetNavigationItems(BCNavigationView navigationView, object[] navigationPath)
		{
			return GetNavigationItems(navigationView, navigationPath, null);
		}

		public BCTableView GetNavigationItems(BCNavigationView navigationView, object[] navigationPath, BCCollectionBase<BCPropertyDef> propertyDefs)
		{
			return GetNavigationItems(navigationView, navigationPath, propertyDefs, SortKind.SO_DISPLAYNAME);
		}

		public BCTableView GetNavigationItems(
			BCNavigationView navigationView,
			object[] navigationPath,
			BCCollectionBase<BCPropertyDef> propertyDefs,
			SortKind sortOn)
		{
			if (navigationView == null)
				throw new ArgumentNullException("navigationView");

			// The navigation path is passed by reference as an object; null means no path.
			object objNavigationPath = navigationPath;

			return new BCTableView(
				TheRepository.GetNavigationItems(
				(Interop.AMEdm.AMNavigationView)navigationView.TheNavigationView,
					ref objNavigationPath,
					propertyDefs == null ? null : propertyDefs.TheCollectionBase,
				(int)sortOn),true
				);
		}

		public BCSelection GetSelection(string objectID)
		{
			return GetWrapper<BCSelection>(TheRepository.GetSelection(objectID));
		}

		public BCWorkPackage GetSubWorkPackage(string objectID)
		{
			return GetWrapper<BCWorkPackage>(TheRepository.GetSubWorkPackage(objectID));
		}

		public BCTableView GetUserPrivileges(string userName, string enclosureID)
		{
			return GetUserPrivileges(userName, enclosureID, false);
		}

		public BCTableView GetUserPrivileges(string userName, string enclosureID, bool includeDocType)
		{
			// With includeDocType false no flags are set; true adds only
			// INCLUDE_DOCTYPE_PRIVILEGES.
			PrivilegeInfoFlags flags = default(PrivilegeInfoFlags);
			if (includeDocType)
				flags |= PrivilegeInfoFlags.INCLUDE_DOCTYPE_PRIVILEGES;
			return GetUserPrivileges(userName, enclosureID, flags);
		}

		public BCTableView GetUserPrivileges(string userName, string enclosureID, PrivilegeInfoFlags flags)
		{
			object enclosureIDObj = enclosureID;
			return new BCTableView(TheRepository.GetUserPrivileges(
				userName, ref enclosureIDObj, (int)flags), true);
		}

		public bool HasPrivilege(string userName, string enclosureID, string privilegeName)
		{
			// By default the enclosure is treated as an object enclosure and the privilege is
			// looked up by name.
			PrivilegeInfoFlags flags = PrivilegeInfoFlags.USE_OBJECT_ENCLOSURE |
					PrivilegeInfoFlags.USE_PRIVILEGE_NAME;
			return HasPrivilege(userName, enclosureID, privilegeName, flags);
		}

		public bool HasPrivilege(string userName, string enclosureID, string privilegeName, PrivilegeInfoFlags flags)
		{
			object enclosureIDObj = enclosureID;
			// Only one of privilege ID, name or name list is supplied; the others are passed as
			// null references.
			object privilegeIDObj = null;
			object privilegeNameObj = privilegeName;
			object privilegeNameListObj = null;
			return TheRepository.HasPrivilege(userName, ref enclosureIDObj,
				ref privilegeIDObj, ref privilegeNameObj, ref privilegeNameListObj,
				(int)flags);
		}

		public BCWorkList GetWorkList(string objectID)
		{
			return GetWrapper<BCWorkList>(TheRepository.GetWorkList(objectID));
		}

		public BCReadOnlyCollection<BCWorkList> GetWorkListFromMainArea()
		{
			return new BCReadOnlyCollection<BCWorkList>(
				TheRepository.GetWorklistFromMainArea(),
				GetWrapperFactory<BCWorkList>());
		}

		public BCDocument ImportDocument(BCFolder parentFolder,
			BCDocumentType type,
			DocumentWorkflowFlags initialState,
			BCDocumentTemplate template)
		{
			return
				GetWrapper<BCDocument>(
					TheRepository.ImportDocument(
						(parentFolder == null) ? null : (Interop.AMEdm.IAMFolder)parentFolder.TheFolder,
						(type == null) ? null : (Interop.AMEdm.AMDocumentType)type.TheDocumentType,
						(FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)initialState,
						(template == null) ? null : (Interop.AMEdm.AMDocumentTemplate)template.TheDocumentTemplate)
					);
		}

		public void Invalidate()
		{
			TheRepository.Invalidate();
		}

		[Obsolete("This property might be removed from future versions. Use the \"IsDisposed\" property.")]
		public bool IsOpen
		{
			// IsDisposed is checked first, so a disposed wrapper reports false instead of throwing
			// from TheRepository.
			get { return !IsDisposed && TheRepository.IsOpen; }
		}

		public bool IsRevoked
		{
			get { return TheRepository.IsRevoked; }
		}

		public bool IsUserMode
		{
			get { return TheRepository.IsUserMode; }
		}

		[Obsolete("This property might be removed from future versions. Use the \"WorkIsolationMode\" property.")]
		public bool IsWorkIsolationMode
		{
			get { return TheRepository.IsWorkIsolationMode; }
		}

		public object[] LoadPropertyValues(BCRepositoryObject anObject,
			string propertySetID)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");

			object propertySetIDobj = propertySetID;
			// The error index the server writes back is not returned from this overload.
			int errorIndex = 0;

			return (object[])
				TheRepository.LoadPropertyValues(
				anObject.UnderlyingObject,
				ref propertySetIDobj,
				ref errorIndex);
		}

		public object[] LoadPropertyValues(BCRepositoryObject anObject, 
            BCCollectionBase<BCPropertyDef> propertyDefs)
		{
			int errorIndex;
			return LoadPropertyValues(anObject, propertyDefs, out errorIndex);
		}

		public object[] LoadPropertyValues(BCRepositoryObject anObject,
            BCCollectionBase<BCPropertyDef> propertyDefs, out int errorIndex)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");
			if (propertyDefs == null) throw new ArgumentNullException("propertyDefs");

			// Starts at 0; after the call it holds whatever index the server wrote back.
			errorIndex = 0;
			object propertyDefsObj =  propertyDefs.TheCollectionBase;

			return (object[])
				TheRepository.LoadPropertyValues(
				anObject.UnderlyingObject,
				ref propertyDefsObj,
				ref errorIndex);
		}

		public object[] LoadPropertyValues(
            BCRepositoryObject anObject, 
            BCCollectionBase<BCPropertyDef> propertyDefs, 
            PropertyDefFlags flags)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");
			if (propertyDefs == null) throw new ArgumentNullException("propertyDefs");

			object propIDsOrNames = propertyDefs.TheCollectionBase;

			return (object[])TheRepository.LoadPropertyValuesEx(
				anObject.UnderlyingObject, ref propIDsOrNames, (int)flags);
		}

		public object[] LoadPropertyValues(BCRepositoryObject anObject, IEnumerable<string> propertyDefFullNames)
		{
			// A name that is not found makes the call fail, because eFailIfPDNotFound is the
			// default flag.
			return LoadPropertyValues(anObject, propertyDefFullNames, PropertyDefFlags.eFailIfPDNotFound);
		}

		public object[] LoadPropertyValues(
            BCRepositoryObject anObject, 
            IEnumerable<string> propertyDefIDsOrFullNames, 
            PropertyDefFlags flags)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");
			if (propertyDefIDsOrFullNames == null) throw new ArgumentNullException("propertyDefIDsOrFullNames");

			object propIDsOrNamesObj = Utils.ConvertCollectionToArray(propertyDefIDsOrFullNames);

			return (object[])TheRepository.LoadPropertyValuesEx(
				anObject.UnderlyingObject, ref propIDsOrNamesObj, (int)flags);
		}

		public object LoadPropertyValue(BCRepositoryObject anObject, string propertyDefFullName)
		{
			return LoadPropertyValue(anObject, propertyDefFullName, PropertyDefFlags.eFailIfPDNotFound);
		}

		public object LoadPropertyValue(BCRepositoryObject anObject, string propertyDefIDOrFullName, PropertyDefFlags flags)
		{
			if (anObject == null)
				throw new ArgumentNullException("anObject");

			// Wraps the name in a one-element array and returns element 0 of the result, so it
			// follows the same flag rules as the array overload.
			return LoadPropertyValues(anObject, new string[] { propertyDefIDOrFullName }, flags)[0];
		}

		public BCReadOnlyCollection<BCWorkPackage> MainWorkPackages
		{
			get
			{
				return new BCReadOnlyCollection<BCWorkPackage>(
					TheRepository.MainWorkPackages,
					GetWrapperFactory<BCWorkPackage>());
			}
		}

		public BCSelection MakeSelection(BCReadOnlyCollection<BCDocument> documents)
		{
			if (documents == null) throw new ArgumentNullException("documents");

			return GetWrapper<BCSelection>(TheRepository.MakeSelection((Interop.AMOm.AMTableViewROCollection)documents.TheReadOnlyCollection));
		}

		public DateTime? Moment
		{
			get { return (DateTime?)TheRepository.Moment; }
		}

		public DateTime MomentDate
		{
			get { return TheRepository.MomentDate; }
		}

		public string Name
		{
			get { return TheRepository.Name; }
		}

		public BCBaseline NewBaseline()
		{
			return GetWrapper<BCBaseline>(TheRepository.NewBaseline());
		}

		public BCDocument NewDocument(BCFolder parent, BCDocumentType type)
		{
			return NewDocument(parent, type, null);
		}

		public BCDocument NewDocument(BCFolder parent, BCDocumentType type, BCDocumentTemplate template)
		{
			Interop.AMEdm.AMDocument theDoc = TheRepository.NewDocument(
				(parent == null) ? null : (Interop.AMEdm.IAMFolder)parent.TheFolder, 
				(type == null) ? null : (Interop.AMEdm.AMDocumentType)type.TheDocumentType,
				(template == null) ? null : (Interop.AMEdm.AMDocumentTemplate)template.TheDocumentTemplate);

			return GetWrapper<BCDocument>(theDoc);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewFolder\" method of the parent folder.")]
		public BCFolder NewConfigurableFolder(BCFolder parent, BCFolderType type)
		{
			return NewFolder(parent, type);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewFolder\" method of the parent folder.")]
		public BCFolder NewConfigurableFolder(BCFolder parent, BCFolderType type, string name)
		{
			return NewFolder(parent, type, name);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewFolder\" method of the parent folder.")]
		public BCFolder NewFolder(BCFolder parent)
		{
			if (parent == null) throw new ArgumentNullException("parent");
			Interop.AMEdm.IAMFolder theFolder = TheRepository.NewFolder(
				(Interop.AMEdm.IAMFolder)parent.TheFolder);

			return GetWrapper<BCFolder>(theFolder);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewFolder\" method of the parent folder.")]
		public BCFolder NewFolder(BCFolder parent, BCFolderType type)
		{
			return NewFolder(parent, type, null);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewFolder\" method of the parent folder.")]
		public BCFolder NewFolder(BCFolder parent, BCFolderType type, string name)
		{
			if (parent == null) throw new ArgumentNullException("parent");
			return parent.NewFolder(name, type);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewProject\" method of the parent folder.")]
		public BCProject NewProject(BCFolder parent, BCProjectDefinition definition)
		{
			return NewProject(parent, definition, null);
		}

		[Obsolete("This method might be removed from future versions. Use the \"NewProject\" method of the parent folder.")]
		public BCProject NewProject(BCFolder parent, BCProjectDefinition definition, string name)
		{
			if (parent == null) throw new ArgumentNullException("parent");
			if (definition == null) throw new ArgumentNullException("definition");

			Interop.AMEdm.IAMDocumentRepository16 repo =
				Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository16>(TheRepository);

			return GetWrapper<BCProject>(repo.NewProjectFolder((Interop.AMEdm.IAMFolder)parent.TheFolder,
				(Interop.AMEdm.ICProjectDefinition)definition.TheProjectDefinition,
				name));
		}

		public BCHybridMainDocument ConvertToHybrid(BCDocument document)
		{
			if (document == null)
				throw new ArgumentNullException("document");

			Interop.AMEdm.IAMHybridDocument3 theDoc = Utils.QueryInterface<
				Interop.AMEdm.IAMHybridDocument3
				>(
				document.TheDocument);

			// The document is converted in place, and the same COM object is then wrapped as the
			// main part.
			theDoc.ConvertToMainPart();
			return GetWrapper<BCHybridMainDocument>(theDoc);
		}

		public BCProject ConvertToProject(BCFolder folder, BCProjectDefinition definition)
		{
			if (folder == null)
				throw new ArgumentNullException("folder");
			if (definition == null)
				throw new ArgumentNullException("definition");
			
			// The project is made from the folder's IAMFolder6 interface, so the result refers to
			// the same folder object after conversion.
			Interop.AMEdm.IAMFolder6 iProject = Utils.QueryInterface<Interop.AMEdm.IAMFolder6>(
				folder.TheFolder);

			return GetWrapper<BCProject>(
				iProject.ConvertToProjectFolder((Interop.AMEdm.ICProjectDefinition)definition.TheProjectDefinition));
		}

		public BCSearchQuery NewSearchQuery()
		{
			return GetWrapper<BCSearchQuery>(TheRepository.NewSearchQuery());
		}

		public BCSelection NewSelection()
		{
			return GetWrapper<BCSelection>(TheRepository.NewSelection());
		}

		public BCWorkPackage NewSubWorkPackage(BCWorkPackageTemplate template)
		{
			if (template == null)
				throw new ArgumentNullException("template");

			return GetWrapper<BCWorkPackage>(TheRepository.NewSubWorkPackage((Interop.AMEdm.AMWorkPackageTemplate)template.TheWorkPackageTemplate));
		}

		public AccessRightFlags OtherWLAccessRights
		{
			get { return (AccessRightFlags)TheRepository.OtherWLAccessRights; }
		}

        public string PatchCode
        {
            get
            {
                return TheRepository.PatchCode;
            }
        }

		public string PathToID(string objectPath)
		{
			return TheRepository.PathToID(objectPath);
		}

		public void PurgeDocumentWithID(string objectID)
		{
			TheRepository.PurgeDocumentWithID(objectID);
		}

		[Obsolete("This method might be removed from future versions. Use the \"Commit\" method.")]
		public void ReOpen()
		{
			ReOpen(true);
		}

		[Obsolete("This method might be removed from future versions. Use the \"Rollback\" or the \"Commit\" methods.")]
		public void ReOpen(bool commit)
		{
			// Commit and Rollback both go through the scope, so scoped objects are handled the
			// same way as the direct calls.
			if (commit)
				this.Commit();
			else
				this.Rollback();
		}

		public void ReOpen(bool commit, DateTime? moment)
		{
			// Keeps the current work package, if any, as the work area for the reopened
			// repository.
			BCWorkPackage wp = CurrentWorkPackage;
			ReOpen(commit, moment, wp != null ? wp.ID : null);
		}

		public void ReOpen(bool commit, DateTime? moment, string workAreaID)
		{
			// Keeps the current user mode and changes only the moment and the work area.
			doReOpen(commit, moment, TheRepository.IsUserMode, workAreaID);
		}

		public void ReOpen(bool commit, bool userMode)
		{
			BCWorkPackage wp = CurrentWorkPackage;
			ReOpen(commit, userMode, wp != null ? wp.ID : null);
		}

		public void ReOpen(bool commit, bool userMode, string workAreaID)
		{
			// No moment is passed, so userMode decides between an omitted moment and null, as in
			// openComInstance.
			doReOpen(commit, null, userMode, workAreaID);
		}

		private void doReOpen(bool commit, DateTime? moment, bool userMode, string workAreaID)
		{
			// The data store name, vault name and transaction mode are all read from the open
			// repository, so they must be captured before CloseRepository.
			string dataStoreName = this.DataStoreName;
			string vaultName = this.Name;

			var persist = Utils.QueryInterface<
				Interop.AMOm.IPersistAMSection
				>(TheRepository);
			Interop.AMOm.TRANSACTIONMODE trMode =
				persist.AMSection.TRANSACTIONMODE;

            // Scoped objects are released before the close and before the same COM object is
            // opened again; wrappers made before a reopen are not valid afterwards.
            _scope.DisposeScopedObjects();
			TheRepository.CloseRepository(commit);

			// Reopens the same COM instance with the original transaction mode, not the S2C
			// default used by the constructors.
			openComInstance(TheRepository, dataStoreName, vaultName, 
				moment, userMode, workAreaID, trMode);
		}

		public BCRepository NewTransaction()
		{
			// Uses this repository's moment; when there is no moment, the new transaction is
			// opened in this repository's user mode.
			return NewTransaction(Moment);
		}

		public BCRepository NewTransaction(DateTime? moment)
		{
			BCWorkPackage wp = CurrentWorkPackage;
			return NewTransaction(moment, wp != null ? wp.ID : null);
		}

		public BCRepository NewTransaction(DateTime? moment, string workAreaID)
		{
			// A null moment falls back to the user mode overload with the current IsUserMode.
			if (!moment.HasValue)
				return NewTransaction(IsUserMode, workAreaID);

			// Opens an independent repository on the same data store and server address. The
			// caller owns it and must dispose it.
			return new BCRepository(DataStoreName, AMServer.Address, moment.Value, workAreaID );
		}

		public BCRepository NewTransaction(bool userMode)
		{
			BCWorkPackage wp = CurrentWorkPackage;
			return NewTransaction(userMode, wp != null ? wp.ID : null);
		}

		public BCRepository NewTransaction(bool userMode, string workAreaID)
		{
			return new BCRepository(DataStoreName, AMServer.Address, userMode, workAreaID);
		}

		public void Refresh()
		{
			TheRepository.Refresh();
		}

		public void RemoveSubWorkPackage(BCWorkPackage workPackage)
		{
			if (workPackage == null)
				throw new ArgumentNullException("workPackage");

			TheRepository.RemoveSubWorkPackage(
				(Interop.AMEdm.AMWorkPackage)workPackage.TheWorkPackage);
		}

		public bool RequireChangeThroughSubWP
		{
			get { return TheRepository.RequireChangeThroughSubWP; }
			set { TheRepository.RequireChangeThroughSubWP = value; }
		}

		public void ResetSequence(string name, int newNumber)
		{
			TheRepository.ResetSequence(name, newNumber);
		}

		public BCFolder Root
		{
			get { return GetWrapper<BCFolder>(TheRepository.Root); }
		}

		public void SavePropertyValues(BCRepositoryObject anObject,
			string propertySetID, IEnumerable<object> propertyValues)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");
			if (propertyValues == null) throw new ArgumentNullException("propertyValues");

			// The values are converted to an array in enumeration order, so they must match the
			// order of the property set.
			object propValues = Utils.ConvertCollectionToArray(propertyValues);
			object propertySetIDobj = propertySetID;

			TheRepository.SavePropertyValues(
				anObject.UnderlyingObject,
				ref propertySetIDobj,
				ref propValues);
		}

		public void SavePropertyValues(
			BCRepositoryObject anObject,
			BCCollectionBase<BCPropertyDef> propertyDefs,
			IEnumerable<object> propertyValues)
		{
			SavePropertyValues(anObject, propertyDefs,
				propertyValues, PropertyDefFlags.eFailIfPDNotFound);
		}

		public void SavePropertyValues(
			BCRepositoryObject anObject,
			BCCollectionBase<BCPropertyDef> propertyDefs,
			IEnumerable<object> propertyValues, 
			PropertyDefFlags flags)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");
			if (propertyValues == null) throw new ArgumentNullException("propertyValues");
			if (propertyDefs == null) throw new ArgumentNullException("propertyDefs");

			// Values and definitions are matched by position, so both sequences must have the same
			// order and length.
			object propValues = Utils.ConvertCollectionToArray(propertyValues);
			object propDefs = propertyDefs.TheCollectionBase;

			TheRepository.SavePropertyValuesEx(
				anObject.UnderlyingObject,
				ref propDefs,
				(int)flags,
				ref propValues);
		}

		public void SavePropertyValues(
			BCRepositoryObject anObject,
			IEnumerable<string> propertyDefFullNames,
			IEnumerable<object> propertyValues)
		{
			SavePropertyValues(anObject, propertyDefFullNames, propertyValues,
				PropertyDefFlags.eFailIfPDNotFound);
		}

		public void SavePropertyValues(
			BCRepositoryObject anObject,
			IEnumerable<string> propertyDefIDsOrFullNames,
			IEnumerable<object> propertyValues,
			PropertyDefFlags flags)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");
			if (propertyValues == null) throw new ArgumentNullException("propertyValues");
			if (propertyDefIDsOrFullNames == null) throw new ArgumentNullException("propertyDefIDsOrFullNames");

			object propValues = Utils.ConvertCollectionToArray(propertyValues);
			// Names and values are matched by position after conversion to arrays.
			object propIDsOrNames = Utils.ConvertCollectionToArray(propertyDefIDsOrFullNames);

			TheRepository.SavePropertyValuesEx(
				anObject.UnderlyingObject,
				ref propIDsOrNames,
				(int)flags,
				ref propValues);
		}

		public void SavePropertyValue(BCRepositoryObject anObject, string propertyDefFullName, object propertyValue)
		{
			SavePropertyValue(anObject, propertyDefFullName, propertyValue, PropertyDefFlags.eFailIfPDNotFound);
		}

		public void SavePropertyValue(BCRepositoryObject anObject, string propertyDefIDOrFullName, object propertyValue, PropertyDefFlags flags)
		{
			// Sends one name and one value as one-element arrays, so it follows the same flag
			// rules as the bulk save.
			SavePropertyValues(anObject, new string[] { propertyDefIDOrFullName }, new object[] { propertyValue }, flags);
		}

		public BCCollection<BCSelection> Selections
		{
			get { return new BCCollection<BCSelection>(
                TheRepository.Selections,
				GetWrapperFactory<BCSelection>()); }
		}

		public DateTime ServerTime
		{
			get { return TheRepository.ServerTime; }
		}

		public string SessionIdentification
		{
			get { return TheRepository.SessionIdentification; }
			set { TheRepository.SessionIdentification = value; }
		}

		public BCReadOnlyCollection<BCWorkPackage> SubWorkPackages
		{
			get
			{
				return new BCReadOnlyCollection<BCWorkPackage>(
					TheRepository.SubWorkPackages,
					GetWrapperFactory<BCWorkPackage>());
			}
		}

		public bool UseObjectContext
		{
			get { return TheRepository.UseObjectContext; }
			set { TheRepository.UseObjectContext = value; }
		}

		public string User
		{
			get { return TheRepository.User; }
		}

		public bool UsesExternalEnvironment
		{
			get { return TheRepository.UsesExternalEnvironment; }
		}

		public string WebAccessLocationID
		{
			get { return TheRepository.WebAccessLocationID; }
			set { TheRepository.WebAccessLocationID = value; }
		}

		public string WebAccessLocationName
		{
			get { return TheRepository.WebAccessLocationName; }
			set { TheRepository.WebAccessLocationName = value; }
		}

		public string WebAccessVirtualDirectory
		{
			get { return TheRepository.WebAccessVirtualDirectory; }
			set { TheRepository.WebAccessVirtualDirectory = value; }
		}

		public BCReadOnlyCollection<BCWorkList> WorkLists
		{
			get { return new BCReadOnlyCollection<BCWorkList>(
				TheRepository.WorkLists,
				GetWrapperFactory<BCWorkList>()); }
		}

		public bool IsUniqueValue(string propertyDefFullName, object value)
		{
			return IsUniqueValue(propertyDefFullName, value, null);
		}

		public bool IsUniqueValue(
			string propertyDefFullName, object value, BCDocument documentToExclude)
		{
			// The COM property takes the name and the value by reference as objects; value is
			// passed through the method parameter itself.
			object propNameObj = propertyDefFullName;

			return TheRepository.get_IsUniqueValue(
				ref propNameObj, ref value, (documentToExclude == null) ? null
					: documentToExclude.TheDocument);

		}

		public int NextSequenceNumber(string name)
		{
			return TheRepository.get_NextSequenceNumber(name);
		}

		public int SequenceNumber(string name)
		{
			return TheRepository.get_SequenceNumber(name);
		}

		public BCSequence[] GetSequenceList()
		{
			return GetSequenceList(null, null);
		}

		public BCSequence[] GetSequenceList(string objectID, string name)
		{
			List<BCSequence> sequences = new List<BCSequence>();

			using (var section = Utils.QueryInterface<Interop.AMOm.IPersistAMSection>(TheRepository).AMSection)
			using (var compoundItemService = Utils.QueryInterface<Meridian.Interop._IAMCompoundItemService>(
				Utils.QueryInterface<Interop.AMOm.IAMExtendedSection>(section).CompoundItemService))
			{
				IntPtr seqList = IntPtr.Zero;
				try
				{
					// An empty object ID sends a default GUIDVB, so the list is not tied to an
					// object; otherwise the long ID is converted to a short ID through the
					// section.
					Interop.AMOm.GUIDVB objectGUID = String.IsNullOrEmpty(objectID) ? new Interop.AMOm.GUIDVB() : section.GetShortIDFromLongID(objectID);
					int seqCount;
					compoundItemService.GetSequenceList(ref objectGUID, name, out seqCount, out seqList);

					// The server returns seqCount structures stored one after another in a single
					// block. A zero pointer means there is nothing to read.
					if (seqList != IntPtr.Zero)
					{
						IntPtr currPtr = seqList;
						for (int i = 0; i < seqCount; i++)
						{
							Meridian.Interop._AMSEQUENCE seq =
								(Meridian.Interop._AMSEQUENCE)
								Marshal.PtrToStructure(currPtr, typeof(Meridian.Interop._AMSEQUENCE));
							// Moves to the next structure by the marshalled size of one structure.
							currPtr += Marshal.SizeOf(typeof(Meridian.Interop._AMSEQUENCE));
							string seqName = Marshal.PtrToStringBSTR(seq.SequenceName);
							// The ID is formatted with "B", meaning braces and hyphens, for
							// example {00000000-0000-0000-0000-000000000000} in layout.
							sequences.Add(new BCSequence(this, seq.SequenceID.ToString("B"), seqName));

							// Each name BSTR is freed right after it is copied into a managed
							// string; the block itself is freed once, in the finally below.
							Marshal.FreeBSTR(seq.SequenceName);
						}
					}
				}
				finally
				{
					// The block is released with CoTaskMem even if reading the structures throws
					// part way through.
					if (seqList != IntPtr.Zero)
						Marshal.FreeCoTaskMem(seqList);
				}
			}
			return sequences.ToArray();
		}

		public BCSequence GetObjectSequence(string objectID, string name)
		{
			BCSequence seq = new BCSequence(this, objectID, name);
			// Reading Value makes the server look up the sequence now, so an unknown sequence
			// fails here instead of at first use.
			int dummy = seq.Value;
			return seq;
		}

		#endregion

		#region Interop.AMEdm.IAMWorkIsolationMode2 members
		public DocumentImportWorkflowKind OnImportDocument
		{
			get { return (DocumentImportWorkflowKind)theIsolationMode.OnImportDocument; }
			set { theIsolationMode.OnImportDocument = (int)value; }
		}

		public bool WorkIsolationMode
		{
			get { return theIsolationMode.WorkIsolationMode; }
			set { theIsolationMode.WorkIsolationMode = value; }
		}
		#endregion

		#region Interop.AMEdm.IAMBFAManagement members

        public string IgnoreDocumentLockID
        {
            get { return theLWSManagement.IgnoreDocumentLockID; }
            set { theLWSManagement.IgnoreDocumentLockID = value; }
        }

        public string ImportFilter
		{
            get { return theLWSManagement.ImportFilter; }
		}

        public bool UseAMFS
        {
            get { return theLWSManagement.UseAMFS; }
            set { theLWSManagement.UseAMFS = value; }
        }
		#endregion

        /// <summary>
        /// Removes and purges the selection.
        /// </summary>
        /// <param name="selectionID">The selection ID to remove</param>
        public void RemoveAndPurgeSelection(string selectionID)
        {
            // Needs IAMDocumentRepository17. The ID is passed by reference as an object.
            Interop.AMEdm.IAMDocumentRepository17 repo17 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository17>(TheRepository);
            object id = selectionID;
            repo17.RemoveAndPurgeSelection(ref id);
        }

        /// <summary>
        /// Create a new folder search query
        /// </summary>
        public BCFolderSearchQuery NewFolderSearchQuery()
        {
            Interop.AMEdm.IAMDocumentRepository18 repo18 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository18>(TheRepository);

            return GetWrapper<BCFolderSearchQuery>(repo18.NewFolderSearchQuery());
        }

        /// <summary>
        /// Executes a folder query and returns a collection of resulting folder objects.
        /// </summary>
        /// <param name="searchQuery">The query to execute.</param>
        /// <returns>A collection of folder objects that match the specification of the specified folder search query object.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteFolderQuery(BCFolderSearchQuery searchQuery)
        {
            // Collection-based folder queries sort by display name by default.
            return ExecuteFolderQuery(
                searchQuery, null, SortKind.SO_DISPLAYNAME);
        }

        /// <summary>
        /// Executes a folder query and returns a collection of resulting folder objects.
        /// </summary>
        /// <param name="searchQuery">The query to execute.</param>
        /// <param name="propertyDefs">A collection of property definition objects. 
        /// The folder objects returned by the search operation will have their <e>CachedValues</e> collection built using the list of property definitions specified by this parameter. 
        /// If no property definitions are specified, whatever cached property values may already exist on the folder objects returned from the search will remain intact.</param>
        /// <returns>A collection of folder objects that match the specification of the specified folder search query object.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteFolderQuery(BCFolderSearchQuery searchQuery, BCCollectionBase<BCPropertyDef> propertyDefs)
        {
            return ExecuteFolderQuery(
                searchQuery, propertyDefs, SortKind.SO_DISPLAYNAME);

        }

        /// <summary>
        /// Executes a folder query and returns a collection of resulting folder objects.
        /// </summary>
        /// <param name="searchQuery">The query to execute.</param>
        /// <param name="propertyDefs">A collection of property definition objects. 
        /// The folder objects returned by the search operation will have their <e>CachedValues</e> collection built using the list of property definitions specified by this parameter. 
        /// If no property definitions are specified, whatever cached property values may already exist on the folder objects returned from the search will remain intact.</param>
        /// <param name="sortOn">Indicates whether the results should be sorted.</param>
        /// <returns>A collection of folder objects that match the specification of the specified folder search query object.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteFolderQuery(
            BCFolderSearchQuery searchQuery,
            BCCollectionBase<BCPropertyDef> propertyDefs,
            SortKind sortOn)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");

            // Folder queries always pass a null scope.
            return doExecuteFolderQuery(
                searchQuery.TheFolderSearchQuery,
                propertyDefs == null ? null : propertyDefs.TheCollectionBase,
                (int)sortOn,
                null);
        }

        private BCReadOnlyCollection<BCFolder> doExecuteFolderQuery(
            FenveTor.IxvoRa.Interop.AMEdm.IAMFolderSearchQuery searchQuery,
            object propertyDefs,
            int sortOn,
            object scope)
        {
            Interop.AMEdm.IAMDocumentRepository18 repo18 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository18>(TheRepository);

            return new BCReadOnlyCollection<BCFolder>(
                repo18.ExecuteFolderQuery(
                searchQuery,
                propertyDefs,
                sortOn,
                scope),
                GetWrapperFactory<BCFolder>());
        }

        /// <summary>
        /// Gets or sets whether the repository should automatically detect changes 
        /// being made to the documents and left-side items accessed in a repository.
        /// </summary>
        public bool DetectChangedDocuments
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository19>(
                    TheRepository).DetectChangedDocuments;
            }
            set
            {
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository19>(
                    TheRepository).DetectChangedDocuments = value;
            }
        }

        /// <summary>
        /// Gets the audit trailer.
        /// </summary>
        public BCAuditTrailer AuditTrail
        {
            get
            {
                return new BCAuditTrailer(
                    Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.BCEnterpriseServicesPS.IBCAuditTrailer>(
                    Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                    TheRepository
                    ).AuditTrail));
            }
        }

        /// <summary>
        /// Gets or sets whether the "disable work areas" option should be used when opening the repository
        /// </summary>
        public bool DisableWorkAreas
        {
            get { return Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).DisableWorkAreas; }
            set { Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).DisableWorkAreas= value; }
        }

        /// <summary>
        /// Gets or sets whether the repository is using the APWF framework to navigate documents or not.
        /// </summary>
        public bool APWFEnabled
        {
            get { return Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).APWFEnabled; }
            set { Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).APWFEnabled= value; }
        }

        /// <summary>
        /// Gets or sets whether the repository performs security credentials verification on commit operation
        /// </summary>
        public bool CheckCredentials
        {
            get { return Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).CheckCredentials; }
            set { Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).CheckCredentials = value; }
        }

        /// <summary>
        /// Gets or sets whether the repository performs e-signature on all transitions
        /// </summary>
        public bool UseESignOnTransitions
        {
            get { return Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).UseESignOnTransitions; }
            set { Meridian.Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository20>(
                TheRepository).UseESignOnTransitions = value; }
        }

        /// <summary>
        /// Determines whether the value is unique in repository.
        /// </summary>
        /// <param name="propertyDefFullName">Fullname of the property definition.</param>
        /// <param name="value">Property value.</param>
        public bool IsUniqueValueForFolders(
            string propertyDefFullName, object value)
        {
            return IsUniqueValueForFolders(propertyDefFullName, value, null);
        }

        /// <summary>
        /// Determines whether the value is unique in repository.
        /// </summary>
        /// <param name="propertyDefFullName">Fullname of the property definition.</param>
        /// <param name="value">Property value.</param>
        /// <param name="folderToExclude">The folder to exclude from result.</param>
        public bool IsUniqueValueForFolders(
            string propertyDefFullName, object value, BCFolder folderToExclude)
        {
            Interop.AMEdm.IAMDocumentRepository21 repo =
                Meridian.Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository21>(TheRepository);

            object propNameObj = propertyDefFullName;

            return repo.get_IsUniqueValueForFolders(
                ref propNameObj, ref value, (folderToExclude == null) ? null
                    : folderToExclude.TheFolder);
        }

        /// <summary>
        /// Checks whether the repository occur over a FQDNS protected vault (Security Enhanced Vaults).
        /// </summary>
        public bool IsFQDNSSupported
        {
            get
            {
                return Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository22>(
                    TheRepository).IsFQDNSSupported();
            }
        }

        /// <summary>
        /// Executes a search against the document objects in the repository. 
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="propertyDefFullNames">Contains the full names of property definitions representing the attributes to be cached for the result documents and returned as a result of the operation. If no property definition full names are specified, the returning documents will not have their cached values set (use the 'FETCH' phase of a LWS for that, for example). An exception will be raised if a full name passed is not correct.</param>
        /// <returns>The result documents</returns>
        public BCReadOnlyCollection<BCDocument> ExecuteQuery(
            BCSearchQuery searchQuery,
            IEnumerable<string> propertyDefFullNames)
        {
            // A name that is not found fails the query, because eFailIfPDNotFound is the default
            // flag.
            return ExecuteQuery(
                searchQuery, propertyDefFullNames,
                PropertyDefFlags.eFailIfPDNotFound,
                SortKind.SO_DISPLAYNAME,
                (BCSelection)null);
        }

        /// <summary>
        /// Executes a search against the document objects in the repository. 
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="propertyDefIDsOrFullNames">A collection of property definition's IDs and/or (inclusive) full names</param>
        /// <param name="flags">The propertyDefIDsOrFullNames parameter may contain IDs and/or full names. This flag indicates what to do if a IDs/full names is not found. This fag controls what happens if one of the specified IDs/full names could not be found in the repository. The default value if eFailIfPDNotFound.</param>
        /// <returns>The result documents</returns>
        public BCReadOnlyCollection<BCDocument> ExecuteQuery(
            BCSearchQuery searchQuery,
            IEnumerable<string> propertyDefIDsOrFullNames,
            PropertyDefFlags flags)
        {
            return ExecuteQuery(
                searchQuery, propertyDefIDsOrFullNames,
                flags,
                SortKind.SO_DISPLAYNAME,
                (BCSelection)null);
        }


        /// <summary>
        /// Executes a search against the document objects in the repository. 
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="propertyDefIDsOrFullNames">A collection of property definition's IDs and/or (inclusive) full names</param>
        /// <param name="flags">The propertyDefIDsOrFullNames parameter may contain IDs and/or full names. This flag indicates what to do if a IDs/full names is not found. This fag controls what happens if one of the specified IDs/full names could not be found in the repository. The default value if eFailIfPDNotFound.</param>
        /// <param name="sortOn">Defines how to sort the results. This parameter is actually a mask. Refer to FenveTor.IxvoRa.Interop.AMEdm.SortKind</param>
        /// <returns>The result documents</returns>
        public BCReadOnlyCollection<BCDocument> ExecuteQuery(
            BCSearchQuery searchQuery,
            IEnumerable<string> propertyDefIDsOrFullNames,
            PropertyDefFlags flags,
            SortKind sortOn)
        {
            return ExecuteQuery(
                searchQuery, propertyDefIDsOrFullNames,
                flags,
                sortOn,
                (BCSelection)null);
        }

        /// <summary>
        /// Executes a search against the document objects in the repository. 
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="propertyDefIDsOrFullNames">A collection of property definition's IDs and/or (inclusive) full names</param>
        /// <param name="flags">The propertyDefIDsOrFullNames parameter may contain IDs and/or full names. This flag indicates what to do if a IDs/full names is not found. This fag controls what happens if one of the specified IDs/full names could not be found in the repository. The default value if eFailIfPDNotFound.</param>
        /// <param name="sortOn">Defines how to sort the results. This parameter is actually a mask. Refer to FenveTor.IxvoRa.Interop.AMEdm.SortKind</param>
        /// <param name="scope">An optional parameter. It provides the search query, selection or SearchScopeX object that defines a set of documents to be the search scope</param>
        /// <returns>The result documents</returns>
        public BCReadOnlyCollection<BCDocument> ExecuteQuery(
            BCSearchQuery searchQuery,
            IEnumerable<string> propertyDefIDsOrFullNames,
            PropertyDefFlags flags,
            SortKind sortOn,
            BCSelection scope)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");
            if (propertyDefIDsOrFullNames == null)
                throw new ArgumentNullException("propertyDefIDsOrFullNames");

            return doExecuteQuery2(
                searchQuery.TheSearchQuery,
                propertyDefIDsOrFullNames,
                (int)flags,
                (int)sortOn,
                scope == null ? null : scope.TheSelection);
        }

        /// <summary>
        /// Executes a search against the document objects in the repository. 
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="propertyDefIDsOrFullNames">A collection of property definition's IDs and/or (inclusive) full names</param>
        /// <param name="flags">The propertyDefIDsOrFullNames parameter may contain IDs and/or full names. This flag indicates what to do if a IDs/full names is not found. This fag controls what happens if one of the specified IDs/full names could not be found in the repository. The default value if eFailIfPDNotFound.</param>
        /// <param name="sortOn">Defines how to sort the results. This parameter is actually a mask. Refer to FenveTor.IxvoRa.Interop.AMEdm.SortKind</param>
        /// <param name="scope">An optional parameter. It provides the search query, selection or SearchScopeX object that defines a set of documents to be the search scope</param>
        /// <returns>The result documents</returns>
        public BCReadOnlyCollection<BCDocument> ExecuteQuery(
            BCSearchQuery searchQuery,
            IEnumerable<string> propertyDefIDsOrFullNames,
            PropertyDefFlags flags,
            SortKind sortOn,
            BCSearchQuery scope)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");
            if (propertyDefIDsOrFullNames == null)
                throw new ArgumentNullException("propertyDefIDsOrFullNames");

            return doExecuteQuery2(
                searchQuery.TheSearchQuery,
                propertyDefIDsOrFullNames,
                (int)flags,
                (int)sortOn,
                scope == null ? null : scope.TheSearchQuery);
        }

        private BCReadOnlyCollection<BCDocument> doExecuteQuery2(
            Interop.AMEdm.IAMSearchQuery searchQuery,
            IEnumerable<string> propertyDefs,
            int flags,
            int sortOn,
            object scope)
        {
            Interop.AMEdm.IAMDocumentRepository22 repo22 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository22>(TheRepository);

            // Names are converted to an array in enumeration order before they are passed by
            // reference.
            object propDefs = Utils.ConvertCollectionToArray(propertyDefs);

            return new BCReadOnlyCollection<BCDocument>(
                repo22.ExecuteQuery2(
                searchQuery,
                ref propDefs,
                flags,
                sortOn,
                scope),
                GetWrapperFactory<BCDocument>());
        }

        /// <summary>
        /// Executes a folder query and returns a collection of resulting folder objects.
        /// </summary>
        /// <param name="searchQuery">The query to execute.</param>
        /// <param name="propertyDefFullNames">A collection of property definition descriptions. 
        /// The folder objects returned by the search operation will have their <e>CachedValues</e> collection built using the list of property definitions specified by this parameter. 
        /// If no property definitions are specified, whatever cached property values may already exist on the folder objects returned from the search will remain intact.</param>
        /// <returns>A collection of folder objects that match the specification of the specified folder search query object.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteFolderQuery(
            BCFolderSearchQuery searchQuery,
            IEnumerable<string> propertyDefFullNames)
        {
            // Name-based folder queries default to descending display name, unlike the
            // collection-based overloads, which use ascending order.
            return ExecuteFolderQuery(
                searchQuery,
                propertyDefFullNames,
                PropertyDefFlags.eFailIfPDNotFound,
                SortKind.SO_DESC_DISPLAYNAME);
        }

        /// <summary>
        /// Executes a folder query and returns a collection of resulting folder objects.
        /// </summary>
        /// <param name="searchQuery">The query to execute.</param>
        /// <param name="propertyDefIDsOrFullNames">A collection of property definition descriptions. This collection may contain IDs and/or full names.
        /// The folder objects returned by the search operation will have their <e>CachedValues</e> collection built using the list of property definitions specified by this parameter. 
        /// If no property definitions are specified, whatever cached property values may already exist on the folder objects returned from the search will remain intact.</param>
        /// <param name="flags">The propertyDefIDsOrFullNames parameter may contain IDs and/or full names. This flag indicates what to do if a IDs/full names is not found. This fag controls what happens if one of the specified IDs/full names could not be found in the repository. The default value if eFailIfPDNotFound.</param>
        /// <returns>A collection of folder objects that match the specification of the specified folder search query object.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteFolderQuery(
            BCFolderSearchQuery searchQuery,
            IEnumerable<string> propertyDefIDsOrFullNames,
            PropertyDefFlags flags)
        {
            return ExecuteFolderQuery(
                searchQuery,
                propertyDefIDsOrFullNames,
                flags,
                SortKind.SO_DESC_DISPLAYNAME);
        }

        /// <summary>
        /// Executes a folder query and returns a collection of resulting folder objects.
        /// </summary>
        /// <param name="searchQuery">The query to execute.</param>
        /// <param name="propertyDefIDsOrFullNames">A collection of property definition descriptions. 
        /// The folder objects returned by the search operation will have their <e>CachedValues</e> collection built using the list of property definitions specified by this parameter. 
        /// If no property definitions are specified, whatever cached property values may already exist on the folder objects returned from the search will remain intact.</param>
        /// <param name="flags">The propertyDefIDsOrFullNames parameter may contain IDs and/or full names. This flag indicates what to do if a IDs/full names is not found. This fag controls what happens if one of the specified IDs/full names could not be found in the repository. The default value if eFailIfPDNotFound.</param>
        /// <param name="sortOn">Defines how to sort the results. This parameter is actually a mask. Refer to FenveTor.IxvoRa.Interop.AMEdm.SortKind</param>
        /// <returns>A collection of folder objects that match the specification of the specified folder search query object.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteFolderQuery(
            BCFolderSearchQuery searchQuery,
            IEnumerable<string> propertyDefIDsOrFullNames,
            PropertyDefFlags flags,
            SortKind sortOn)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");
            if (propertyDefIDsOrFullNames == null)
                throw new ArgumentNullException("propertyDefIDsOrFullNames");

            return doExecuteFolderQuery2(
                searchQuery.TheFolderSearchQuery,
                propertyDefIDsOrFullNames,
                (int)flags,
                (int)sortOn,
                null);
        }

        private BCReadOnlyCollection<BCFolder> doExecuteFolderQuery2(
            Interop.AMEdm.IAMFolderSearchQuery searchQuery,
            IEnumerable<string> propertyDefs,
            int flags,
            int sortOn,
            object scope)
        {
            Interop.AMEdm.IAMDocumentRepository22 repo22 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository22>(TheRepository);

            object propertyDefsObj = Utils.ConvertCollectionToArray(propertyDefs);

            return new BCReadOnlyCollection<BCFolder>(
                repo22.ExecuteFolderQuery2(
                searchQuery,
                ref propertyDefsObj,
                flags,
                sortOn,
                scope),
                GetWrapperFactory<BCFolder>());
        }

        /// <summary>
        /// Fetches a collection of deleted objects by occupation time and eventually date and time (this is not the technological time)
        /// </summary>
        /// <param name="fromDate">Indicates if should fetch the deleted item from(include) a specific datetime</param>
        /// <param name="toDate">Indicates if should fetch the deleted item to(include) a specific datetime</param>
        /// <returns>A COM resultset of deleted objects. The following fields should be available: Creation date, Modified date/time, Deletion date/time, ID, Display Name, Creation Time</returns>
        public BCTableView GetDeletedObjects(DateTime? fromDate, DateTime? toDate)
        {
            // A null date is sent as OLE Automation date 0 rather than leaving the bound open;
            // other dates are converted with ToOADate.
            FenveTor.IxvoRa.Interop.AMOm.IAMObjectQuery qDeleted =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository22>(TheRepository).GetDeletedObjects(
                fromDate == null ? 0 : ((DateTime)fromDate).ToOADate(),
                toDate == null ? 0 : ((DateTime)toDate).ToOADate());
            using (qDeleted)
            {
                FenveTor.IxvoRa.Interop.AMOm.IAMSection section =
                    Utils.QueryInterface<Interop.AMOm.IPersistAMSection>(TheRepository).AMSection;
                using (section)
                {
                    FenveTor.IxvoRa.Interop.AMOm.IAMTableView qResult =
                        Utils.QueryInterface<Interop.AMOm.IAMTableView>(
                        section.GetTableViewCollection(1)
                        );

                    using (var environment = Environment)
                    using (var propertySets = environment.PropertySets)
                    {
                        // The query is run against the property set named "CommonPropertySet",
                        // which is looked up by name in the environment.
                        int index = propertySets.IndexOf("CommonPropertySet");

                        using (var propertySet = environment.GetPropertySet(propertySets.GetRowAMID(index)))
                        {
                            // The results are written into qResult, which is the table view
                            // returned below.
                            qDeleted.DoQuery(qResult, propertySet.UnderlyingObject, -1, true);
                        }
                    }
                    return new BCTableView(qResult, true);
                }
            }
        }

        /// <summary>
        /// Performs a search in the current repository, using the query and scope specified, and fetching in one operation the attributes specified. This method was created for performance purposes.
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="attributeNames">A collection of attributes to retrieve.</param>
        /// <param name="sortOn">Defines how to sort the results. This parameter is actually a mask. Refer to FenveTor.IxvoRa.Interop.AMEdm.SortKind</param>
        /// <param name="scope">An optional parameter. It provides the search query (SimpleSearchScope), selection or SearchScopeX object that defines a set of documents to be the search scope</param>
        /// <returns>Collection of documents for which the attribute values were retrieved.</returns>
        public BCReadOnlyCollection<BCDocument> ExecuteSimpleQuery(BCSearchQuery searchQuery, IEnumerable<string> attributeNames, int sortOn = 0, object scope = null)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");
            if (attributeNames == null)
                throw new ArgumentNullException("attributeNames");

            Interop.AMEdm.IAMDocumentRepository27 repo27 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository27>(TheRepository);

            object attribNames = Utils.ConvertCollectionToArray(attributeNames);

            return new BCReadOnlyCollection<BCDocument>(
                repo27.ExecuteSimpleQuery(searchQuery.TheSearchQuery, ref attribNames, sortOn, scope),
                GetWrapperFactory<BCDocument>());
        }

        /// <summary>
        /// Performs a folder search in the current repository, using the query and scope specified, and fetching in one operation the attributes specified. 
        /// </summary>
        /// <param name="searchQuery">Defines the query to be performed, the attributes to be retrieved, and the ordering of the results.</param>
        /// <param name="attributeNames">A collection of attributes to retrieve.</param>
        /// <param name="sortOn">Defines how to sort the results. This parameter is actually a mask. Refer to FenveTor.IxvoRa.Interop.AMEdm.SortKind</param>
        /// <param name="scope">An optional parameter. It provides the search query (SimpleSearchScope), selection or SearchScopeX object that defines a set of documents to be the search scope</param>
        /// <returns>Collection of documents for which the attribute values were retrieved.</returns>
        public BCReadOnlyCollection<BCFolder> ExecuteSimpleFolderQuery(BCFolderSearchQuery searchQuery, IEnumerable<string> attributeNames, int sortOn = 0, object scope = null)
        {
            if (searchQuery == null)
                throw new ArgumentNullException("searchQuery");
            if (attributeNames == null)
                throw new ArgumentNullException("attributeNames");

            Interop.AMEdm.IAMDocumentRepository27 repo27 =
                Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository27>(TheRepository);

            object attribNames = Utils.ConvertCollectionToArray(attributeNames);

            return new BCReadOnlyCollection<BCFolder>(
                repo27.ExecuteSimpleFolderQuery((Interop.AMEdm.IAMFolderSearchQuery)searchQuery.TheFolderSearchQuery, ref attribNames, sortOn, scope),
                GetWrapperFactory<BCFolder>());
        }

        /// <summary>
        /// Gets all distinct values for a specified property definition. This function doesn't use cache.
        /// </summary>
        /// <param name="propertyDef">Property Definition to get values from.</param>
        /// <param name="useEffectivity">Default value is True. Indicates whether or not you want to use effectiviy when retriving from folders.</param>
        /// <returns>An array containing all distinct values</returns>
        public Array GetDistinctValues2(BCPropertyDef propertyDef, bool useEffectivity = true)
        {
            if (propertyDef == null)
                throw new ArgumentNullException("propertyDef");
            return (Array)Utils.QueryInterface<Interop.AMEdm.IAMDocumentRepository29>(
                TheRepository).GetDistinctValues2(
                (Interop.AMOm.AMPropertyDef)propertyDef.ThePropertyDef,
                useEffectivity,
                -1)
                ?? new object[0];
        }

        /// <summary>
        /// Gets the work package ID from the document ID passed as parameter.
        /// </summary>
        public string GetWorkPackageIDFromDocumentID(string documentID)
        {
            var section = Utils.QueryInterface<Interop.AMOm.IAMExtendedSection>(
                Utils.QueryInterface<Interop.AMOm.IPersistAMSection>(TheRepository).AMSection);
            // Maps the document to its containing context: long ID to short ID, then to the
            // context's short ID, then back to a long ID.
            var documentShortID = section.GetShortIDFromLongID(documentID);
            var contextShortID = section.GetContextOfObject(ref documentShortID);

            string result = section.GetLongIDFromShortID(ref contextShortID);

            var resultShortID = section.GetShortIDFromLongID(result);
            var context = Utils.QueryInterface<Interop.AMOm.IAMContext>(
                section.GetObject(ref resultShortID).LaunchedObject);
            // If the context is a user context, its parent context's ID is returned instead, so
            // the result is the work package and not the user area.
            if (context.IsUserContext)
                result = ((Interop.AMOm.IAMContext)(context.ParentContext)).ID;

            return result;
        }

        /// <summary>
        /// Checks if FSOject exists.
        /// </summary>
        /// <param name="objectPathOrID">the ID/path of the FSObject</param>
        public bool FSObjectExists(string objectPathOrID)
        {
            var repoEx = Utils.QueryInterface<Meridian.Interop._IAMDocumentRepository>(TheRepository, false);

            Guid id;
            if (repoEx == null)
            {
                // A repository without the raw interface (the in-memory stand-in of the vault
                // server): the wrapped calls throw for a missing object, and an empty
                // path or ID names none.
                if (String.IsNullOrEmpty(objectPathOrID))
                    return false;
                try
                {
                    if (Utils.GuidTryParse(objectPathOrID, out id))
                        GetFSObject(objectPathOrID).Dispose();
                    else
                        PathToID(objectPathOrID);
                    return true;
                }
                catch (MeridianException)
                {
                    return false;
                }
            }

            // Text that is not a GUID is checked as a path. An HRESULT of 0 means it exists, and
            // no exception is raised for a missing path.
            if (!Utils.GuidTryParse(objectPathOrID, out id))
            {
                string objectID;
                return repoEx.PathToID(objectPathOrID, out objectID) == 0;
            }

            // If is an ID, checks wheter the FSObject exists or not
            Interop.AMEdm.IAMFSObject amFSObject = null;
            try
            {
                // The result comes from the HRESULT and not an exception; any object returned is
                // disposed in the finally block.
                return repoEx.GetFSObject(objectPathOrID, out amFSObject) == 0;
            }
            finally { if (amFSObject != null)amFSObject.Dispose(); }
        }

        /// <summary>
        /// Gets the name of the datastore.
        /// </summary>
        public string DataStoreName
        {
            get
            {
                using (var section = Utils.QueryInterface<Interop.AMOm.IPersistAMSection>(TheRepository).AMSection)
                using (var ds = section.DataStore)
                { return ds.Name; }
            }
        }

        /// <summary>
        /// Gets the root object ID in AMSection.
        /// </summary>
        public string RootObjectID
        {
            get
            {
                using (var section = Utils.QueryInterface<Interop.AMOm.IPersistAMSection>(TheRepository).AMSection)
                using (var o = section.RootObject)
                { return o.LongID; }
            }
        }

        /// <summary>
        /// Based on UnLock all Documents from the connected vault.
        /// </summary>
        public int UnlockDocuments(string userName, bool checkOnly)
        {
            int count = 0;
            // Every intermediate COM object is collected here so the finally block can dispose
            // each one, whichever step fails.
            ArrayList disposable = new ArrayList();
            try
            {
                // We're getting all the documents
                var section = Utils.QueryInterface<Interop.AMOm.IPersistAMSection>(TheRepository).AMSection;
                disposable.Add(section);
                var q = section.get_NewQuery(0, 1);
                disposable.Add(q);
                Interop.AMOm.GUIDVB guid = new Interop.AMOm.GUIDVB
                {
                    Data1 = unchecked((int)0xC4800881),
                    Data2 = 0x716F,
                    Data3 = 0x11D1,
                    Data4 = new byte[8] { 180, 123, 0, 0, 0, 0, 0, 0 }
                };
                var childrenQuery = q.GetChildren(ref guid, 1);
                disposable.Add(childrenQuery);
                var compoundItemQuery = childrenQuery.CompoundItemQuery;
                disposable.Add(compoundItemQuery);
                var amSection = Utils.QueryInterface<Interop.AMOm.IAMExtendedSection>(section);
                disposable.Add(amSection);

                string attributeName = "AMDocumentPropertySet._DOCLOCKID";
                Interop.AMOm.AMOPERATOR restrictionOperator = Interop.AMOm.AMOPERATOR.eOPNN;
                object value = 0;
                if (!String.IsNullOrEmpty(userName))
                {
                    value = String.Format(@"{0}\{1}", "*", userName);
                    restrictionOperator = Interop.AMOm.AMOPERATOR.eOPLIKE;
                }

                Interop.AMOm.GUIDVB emptyGuid = new Interop.AMOm.GUIDVB();
                var lockedDocuments = compoundItemQuery.GetRestrictedSet(0, 1, ref attributeName, ref restrictionOperator, ref value, 0, ref emptyGuid, 0);
                disposable.Add(lockedDocuments);

                // The count is taken before any unlock, so it is the number found, not the number
                // actually unlocked.
                count = lockedDocuments.Count;
                if (!checkOnly)
                {
                    var csvc = Utils.QueryInterface<Meridian.Interop._IAMCompoundItemService>(amSection.CompoundItemService);
                    disposable.Add(csvc);
                    for (int i = 0; i < count; i++)
                    {
                        var gidvb = lockedDocuments[i];
                        var item = csvc.GetItem(ref gidvb);
                        using (item)
                        {
                            // A document is unlocked by deleting its lock attribute.
                            item.DeleteAttribute(attributeName);
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // The objects are disposed in the order they were added.
                foreach (IDisposable d in disposable)
                    d.Dispose();
            }
            return count;
        }

        private static readonly BooleanSwitch TraceSwitch = Factory.BCTraceSwitchFactory.CreateInstance();
    }
}
