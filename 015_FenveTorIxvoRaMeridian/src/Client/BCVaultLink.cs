/*
 * Wraps a COM vault link. The link holds a machine name, vault and data store names, an optional
 * moment, and work package or baseline settings. It can be filled from an existing repository,
 * saved to or loaded from a file, and used to create the repository it names. Every constructor
 * path ends in the internal one, which gives the link its own tracer. Disposal releases what that
 * tracer recorded. Properties go through TheVaultLink, which throws after disposal.
 */
namespace FenveTor.IxvoRa.Meridian.Client {
    using System;
    using System.Runtime.Remoting;

    using FenveTor.IxvoRa.Interop.AMEdm;
    using FenveTor.IxvoRa.Interop.AMVault;
    using FenveTor.IxvoRa.Meridian.Server;

    public class BCVaultLink : DisposableObject {
        private readonly IAmVaultLink _theVaultLink;
        private readonly IComTracer _objectTracer;

        internal IAmVaultLink TheVaultLink {
            get {
                ThrowIfDisposed();
                return _theVaultLink;
            }
        }

        public BCVaultLink()
            : this(new AmVaultLinkClass()) {
        }

        /// <summary>
        /// Copies the repository's context in order: the moment and the current work package ID
        /// only when present, then the server address, vault name and data store name. The BCServer
        /// wrapper is disposed as soon as its address is read.
        /// </summary>
        public BCVaultLink(BCRepository repository)
            : this(new AmVaultLinkClass()) {
            if(repository == null) {
                throw new ArgumentNullException("repository");
            }

            if(repository.Moment != null) {
                this.DateTimeUTC = repository.Moment;
            }
            if(repository.CurrentWorkPackage != null) {
                this.WorkPackageID = repository.CurrentWorkPackage.ID;
            }
            using(BCServer server = repository.AMServer) {
                this.MachineName = server.Address;
            }
            this.VaultName = repository.Name;
            this.DataStoreName = repository.DataStoreName;
        }

        /// <summary>
        /// The base class keeps the object passed in, while _theVaultLink holds the traced version
        /// returned by createTracedComInstance.
        /// </summary>
        internal BCVaultLink(IAmVaultLink objectToWrap)
            : base(objectToWrap) {
            _objectTracer = new ComTracer();
            _theVaultLink = createTracedComInstance(objectToWrap, _objectTracer);
        }

        private static IAmVaultLink createTracedComInstance(IAmVaultLink objectToWrap, IComTracer objectTracer) {
            if(objectToWrap == null) {
                throw new ArgumentNullException("objectToWrap");
            }
            if(objectTracer == null) {
                throw new ArgumentNullException("objectTracer");
            }

            // An object already wrapped by ComInterceptor is reused as is, but its tracer is
            // replaced with this instance's tracer. That way OnDispose here releases what it
            // records. Any other object gets a new wrapper.
            if(RemotingServices.IsTransparentProxy(objectToWrap)) {
                ((ComInterceptor)(object)RemotingServices.GetRealProxy(objectToWrap)).ObjectTracer = objectTracer;
                return objectToWrap;
            }
            return (IAmVaultLink)ComInterceptor.GetWrapper(objectToWrap, typeof(IAmVaultLink), objectTracer, false);
        }

        protected override void OnDispose() {
            _objectTracer.DisposeObjects();
            base.OnDispose();
        }

        public string BaseLineDisplayName {
            get { return TheVaultLink.BaseLineDisplayName; }
            set { TheVaultLink.BaseLineDisplayName = value; }
        }

        public string BaseLineID {
            get { return TheVaultLink.BaseLineID; }
            set { TheVaultLink.BaseLineID = value; }
        }

        public BCRepository CreateVault() {
            // CreateVault is called with null, and its result is cast to IAMDocumentRepository
            // before it is wrapped.
            return new BCRepository((IAMDocumentRepository)TheVaultLink.CreateVault(null));
        }

        public string DataStoreName {
            get { return TheVaultLink.DataStoreName; }
            set { TheVaultLink.DataStoreName = value; }
        }

        public DateTime? DateTimeUTC {
            // The COM value is cast to a nullable DateTime. The repository constructor sets this
            // property only when the repository has a moment, so an unset link keeps whatever the
            // COM object holds by default.
            get { return (DateTime?)TheVaultLink.DateTimeUTC; }
            set { TheVaultLink.DateTimeUTC = value; }
        }

        public bool IsBaseline {
            get { return TheVaultLink.IsBaseline; }
        }

        public bool IsWorkMode {
            get { return TheVaultLink.IsWorkMode; }
        }

        public bool IsWorkPackage {
            get { return TheVaultLink.IsWorkPackage; }
        }

        public void LoadFromFile(string fileName) {
            TheVaultLink.LoadFromFile(fileName);
        }

        public string MachineName {
            get { return TheVaultLink.MachineName; }
            set { TheVaultLink.MachineName = value; }
        }

        public void SaveToFile(string fileName) {
            TheVaultLink.SaveToFile(fileName);
        }

        public string SectionAddress {
            get { return TheVaultLink.SectionAddress; }
            set { TheVaultLink.SectionAddress = value; }
        }

        public string VaultDisplayName {
            get { return TheVaultLink.VaultDisplayName; }
            set { TheVaultLink.VaultDisplayName = value; }
        }

        public string VaultName {
            get { return TheVaultLink.VaultName; }
            set { TheVaultLink.VaultName = value; }
        }

        public bool WorkMode {
            get { return TheVaultLink.WorkMode; }
            set { TheVaultLink.WorkMode = value; }
        }

        public string WorkPackageDisplayName {
            get { return TheVaultLink.WorkPackageDisplayName; }
            set { TheVaultLink.WorkPackageDisplayName = value; }
        }

        public string WorkPackageID {
            get { return TheVaultLink.WorkPackageID; }
            set { TheVaultLink.WorkPackageID = value; }
        }

        public string DateTimeAsText(bool f4CmdLine) {
            return TheVaultLink.get_DateTimeAsText(f4CmdLine);
        }

        public string DateTimeAsText() {
            // The parameterless overload passes false for f4CmdLine.
            return this.DateTimeAsText(false);
        }
    }
}
