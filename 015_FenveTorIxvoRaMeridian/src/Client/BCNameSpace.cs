/*
 * Exposes the COM namespace object to .NET callers. It converts between dates and context strings,
 * resolves file paths to documents and their repositories, opens repositories, and reads or sets
 * AMFS and workspace settings. The public constructor builds a traced COM instance; the private
 * one queries IAMNameSpace4 from it and takes the interceptor's tracer. Every member goes through
 * TheNameSpace, which throws once the object is disposed. Disposal releases the objects the tracer
 * recorded before the base cleanup.
 */
namespace FenveTor.IxvoRa.Meridian.Client {
    using System;

    using FenveTor.IxvoRa.Interop.AMEdmUI;
    using FenveTor.IxvoRa.Meridian.Server;

    public class BCNameSpace : DisposableObject {
        private readonly IAMNameSpace4 _theNameSpace;
        private readonly IComTracer _objectTracer;

        internal IAMNameSpace4 TheNameSpace {
            get {
                ThrowIfDisposed();
                return _theNameSpace;
            }
        }

        public BCNameSpace()
            : this((IAMNameSpace)createTracedComInstance()) {
        }

        private BCNameSpace(IAMNameSpace objectToWrap)
            : base(objectToWrap) {
            _theNameSpace = Utils.QueryInterface<IAMNameSpace4>(this.UnderlyingObject);
            // This cast holds only because the wrapped object is the ComInterceptor proxy built by
            // createTracedComInstance, whose real proxy carries the tracer.
            _objectTracer = ((ComInterceptor)(object)System.Runtime.Remoting.RemotingServices.GetRealProxy(this.UnderlyingObject)).ObjectTracer;
        }

        private static IAMNameSpace4 createTracedComInstance() {
            return (IAMNameSpace4)ComInterceptor.GetWrapper(new AMNameSpaceClass(), typeof(IAMNameSpace4), new ComTracer(), false);
        }

        protected override void OnDispose() {
            _objectTracer.DisposeObjects();
            base.OnDispose();
        }

        public DateTime ContextToDate(string context) {
            return TheNameSpace.ContextToDate(context);
        }

        public string DateToContext(DateTime date) {
            return TheNameSpace.DateToContext(date);
        }

        [Obsolete("This method might be removed from future versions. Use the constructor of the \"BCRepository\" class.")]
        public BCRepository CreateRepository(string address) {
            return this.CreateRepository(address, null, null);
        }

        [Obsolete("This method might be removed from future versions. Use the constructor of the \"BCRepository\" class.")]
        public BCRepository CreateRepository(string address, string workAreaID) {
            return this.CreateRepository(address, workAreaID, null);
        }

        [Obsolete("This method might be removed from future versions. Use the constructor of the \"BCRepository\" class.")]
        public BCRepository CreateRepository(string address, string workAreaID, DateTime? moment) {
            // With no moment, Utils.OLEBaseTime is passed and the last flag is true. With a
            // moment, that value is passed and the flag is false, so a null moment and a given
            // moment reach the server in different forms.
            return
                new BCRepository(
                    Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository>(
                        TheNameSpace.CreateRepository(
                            address, moment.HasValue ? moment.Value : Utils.OLEBaseTime, workAreaID,
                            !moment.HasValue)));
        }

        public BCDocument DocumentFromPath(string filePath, ref BCRepository repository) {
            FenveTor.IxvoRa.Interop.AMEdm.IAMDocument theDoc;

            // When the caller has no repository, DocumentFromPath2 reports the document's
            // repository; it is wrapped and handed back through the ref parameter. Otherwise the
            // given repository is passed to DocumentFromPath3. In both branches the document
            // wrapper comes from the repository's GetWrapper.
            if (repository == null) {
                object theRepository;
                theDoc =
                    Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocument>(
                        TheNameSpace.DocumentFromPath2(filePath, out theRepository));
                repository =
                    new BCRepository(
                        Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocumentRepository>(theRepository));
                return repository.GetWrapper<BCDocument>(theDoc);
            } else {
                theDoc =
                    Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdm.IAMDocument>(
                        TheNameSpace.DocumentFromPath3(filePath, repository.TheRepository));
                return repository.GetWrapper<BCDocument>(theDoc);
            }
        }

        public bool GetUseAMFS() {
            return this.GetUseAMFS(null);
        }

        public bool GetUseAMFS(BCRepository repository) {
            // A null repository reaches the COM call as null. Otherwise the repository's COM
            // object is cast to the AMDocumentRepository class type.
            return
                TheNameSpace.GetUseAMFS(
                    repository != null ? (FenveTor.IxvoRa.Interop.AMEdm.AMDocumentRepository)repository.TheRepository : null);
        }

        public bool IsAmfsEnabled {
            get { return TheNameSpace.IsAmfsEnabled; }
        }

        public BCVaultLink LinkFromPath(string filePath) {
            return new BCVaultLink((FenveTor.IxvoRa.Interop.AMVault.IAmVaultLink)TheNameSpace.LinkFromPath(filePath));
        }

        public void UpdateDocumentFromPath(string filePath) {
            // The one-argument overload uses the default cache synchronization kind.
            this.UpdateDocumentFromPath(filePath, CacheSyncKind.AMUICACHE_DEFAULT);
        }

        public void UpdateDocumentFromPath(string filePath, CacheSyncKind syncType) {
            TheNameSpace.UpdateDocumentFromPath(filePath, (FenveTor.IxvoRa.Interop.AMEdmUI.AMUICACHESYNCTYPES)syncType);
        }

        public string WorkspaceRoot {
            get { return TheNameSpace.WorkspaceRoot; }
            set { TheNameSpace.WorkspaceRoot = value; }
        }
    }
}
