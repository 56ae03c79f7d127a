using FenveTor.IxvoRa.Interop.AMAutoSO;

namespace FenveTor.IxvoRa.Meridian.Scripting {
    /// <summary>
    /// Client object.
    /// </summary>
    public class BCSClient : BCScriptObject {
        /// <summary>
        /// Interoperability object.
        /// </summary>
        readonly IASClient _theClient;
        /// <summary>
        /// Every access goes through this property so that use after disposal throws instead of
        /// reaching the released interop object.
        /// </summary>
        internal IASClient TheClient {
            get {
                ThrowIfDisposed();
                return _theClient;
            }
        }

        /// <summary>
        /// Creates a new object wrapper.
        /// </summary>
        private BCSClient (IASClient objectToWrap, BCSMetadata metadata)
            : base(objectToWrap, metadata) {
            // The raw field is kept because the base constructor receives the object only as its
            // own type; the typed reference avoids a cast on each call.
            _theClient = objectToWrap;
            // Both collections hold this wrapper rather than the interop object, so their indexers
            // still pass through TheClient and its disposal check.
            Arguments = new ClientArgumentCollection(this);
            Confirmations = new ClientConfirmationCollection(this);
        }

        /// <see cref="IASClient.ClientID"/>
        public SClientFlags ClientID {
            // The raw client ID is cast straight to SClientFlags, so a value with no named member
            // still comes back as a numeric flag value.
            get { return (SClientFlags)TheClient.ClientID; }
        }

        /// <see cref="IASClient.ClientProductCode"/>
        public string ClientProductCode {
            get { return TheClient.ClientProductCode; }
        }

        /// <see cref="IASClient.CurrentView"/>
        public string CurrentView {
            get { return TheClient.CurrentView; }
        }

        /// <see cref="IASClient2.CurrentScope"/>
        public string CurrentScope {
            // CurrentScope exists only on IASClient2, so the interface is queried on each access
            // rather than cached.
            get { return Utils.QueryInterface<IASClient2>(TheClient).CurrentScope; }
            set { Utils.QueryInterface<IASClient2>(TheClient).CurrentScope = value; }
        }

        /// <see cref="IASClient.Goto"/>
        public void Goto (string objectID) {
            TheClient.Goto(objectID);
        }

        /// <see cref="IASClient.GotoView"/>
        public void GotoView(string name) {
            TheClient.GotoView(name);
        }
        
        /// <see cref="IASClient.GotoWA"/>
        public void GotoWA (string objectID) {
            TheClient.GotoWA(objectID);
        }

        /// <see cref="IASClient2.ImportDetails"/>
        public SImportDetailsFlags ImportDetails {
            // Like CurrentScope, import details need IASClient2 and are queried on every read.
            get { return (SImportDetailsFlags)Utils.QueryInterface<IASClient2>(TheClient).ImportDetails; }
        }

        /// <see cref="IASClient2.ImportType"/>
        public SImportFlags ImportType {
            get { return (SImportFlags)Utils.QueryInterface<IASClient2>(TheClient).ImportType; }
        }
        
        /// <see cref="IASClient2.NewMailMessage"/>
        public BCSMailMessage NewMailMessage() {
            // The new message comes from IASClient2 and is returned wrapped, so scripts never hold
            // the raw interop message.
            var mail = Utils.QueryInterface<IASClient2>(TheClient).NewMailMessage();
            return Metadata.GetWrapper<BCSMailMessage>(mail);
        }

        /// <see cref="IASClient.OpenInApplication"/>
        public void OpenInApplication (string objectID) {
            TheClient.OpenInApplication(objectID);
        }

        /// <see cref="IASClient.Refresh"/>
        public void Refresh(SRefreshFlags flags) {
            TheClient.Refresh((int)flags);
        }

        /// <see cref="IASClient.Type"/>
        public string Type {
            get { return TheClient.Type; }
        }

        /// <summary>
        /// <see cref="IASClient.Viewer"/>
        /// </summary>
        public BCSViewer Viewer {
            // Wrapping goes through Metadata so the viewer gets the same wrapper handling as every
            // other script object.
            get { return Metadata.GetWrapper<BCSViewer>(TheClient.Viewer); }
        }

        /// <summary>
        /// [Obsolete]
        /// Use the <see cref="Arguments"/> collection instead.
        /// </summary>
        [System.Obsolete("This property is deprecated. Use the \"Arguments\" property.", true)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Argument {
            // The property stays only so old scripts fail with a clear obsolete error; Obsolete
            // with true stops compilation, and late-bound callers still get NotSupportedException.
            get {
                throw new System.NotSupportedException();
            }
            set {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Provides access to the arguments of this object.
        /// </summary>
        /// <seealso cref="IASClient.get_Argument"/>
        /// <seealso cref="IASClient.set_Argument"/>
        public ClientArgumentCollection Arguments { get; private set; }

        /// <summary>
        /// [Obsolete]
        /// Use the <see cref="Confirmations"/> collection instead.
        /// </summary>
        [System.Obsolete("This property is deprecated. Use the \"Confirmations\" property.", true)]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public object Confirmation {
            // As with Argument, both accessors throw so that only the Confirmations collection can
            // be used.
            get {
                throw new System.NotSupportedException();
            }
            set {
                throw new System.NotSupportedException();
            }
        }
        /// <summary>
        /// Provides access to the confirmation flags of this object.
        /// </summary>
        /// <seealso cref="IASClient.get_Confirmation"/>
        /// <seealso cref="IASClient.set_Confirmation"/>
        public ClientConfirmationCollection Confirmations { get; private set; }

        /// <summary>
        /// Provides access to the arguments of the client.
        /// </summary>
        /// <seealso cref="IASClient.get_Argument"/>
        /// <seealso cref="IASClient.set_Argument"/>
        public sealed class ClientArgumentCollection {
            readonly BCSClient _client;

            /// <summary>
            /// A null client would defer the failure to the first indexer access, so it is rejected
            /// here.
            /// </summary>
            internal ClientArgumentCollection(BCSClient client) {
                if (client == null)
                    throw new System.ArgumentNullException("client");

                _client = client;
            }

            /// <summary>
            /// Access the arguments by name.
            /// </summary>
            public object this[string name] {
                get {
                    return _client.TheClient.get_Argument(name);
                }
                set {
                    // The interop setter takes the value by reference, which is why the indexer's
                    // value is passed with ref.
                    _client.TheClient.set_Argument(name, ref value);
                }
            }
        }

        /// <summary>
        /// Provides access to the confirmations of the client.
        /// </summary>
        public sealed class ClientConfirmationCollection {
            readonly BCSClient _client;

            /// <summary>
            /// The client is required up front so each indexer access can reach TheClient and its
            /// disposal check.
            /// </summary>
            internal ClientConfirmationCollection(BCSClient client) {
                if (client == null)
                    throw new System.ArgumentNullException("client");

                _client = client;
            }

            /// <summary>
            /// Access the confirmations by kind.
            /// </summary>
            public bool this[SConfirmActionKind action] {
                get {
                    return _client.TheClient.get_Confirmation((int)action);
                }
                set {
                    _client.TheClient.set_Confirmation((int)action, value);
                }
            }
        }
    }
}
