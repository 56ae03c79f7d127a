/*
 * Base for wrappers of COM objects bound to an HTTP provider. The constructor requires a provider
 * and queries IAMXObject2 from the wrapped object. It then sets that object's Provider to the
 * provider's COM HTTP provider, so derived objects start already attached. TheObject and Provider
 * throw once the object is disposed.
 */
namespace FenveTor.IxvoRa.Meridian.Client {
    using System;
    using System.Diagnostics.CodeAnalysis;

    using FenveTor.IxvoRa.Interop.AMMInetObjects;

    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed", Justification = "This is the base class and it did not make sense.")]
    public abstract class BCXObject : DisposableObject {
        private readonly IAMXObject2 _theObject;
        private readonly BCHttpProvider _provider;

        internal IAMXObject2 TheObject {
            get {
                ThrowIfDisposed();
                return _theObject;
            }
        }

        [CLSCompliant(false)]
        protected internal BCXObject(IAMXObject objectToWrap, BCHttpProvider provider)
            : base(objectToWrap) {

            if(provider == null) {
                throw new ArgumentNullException("provider");
            }

            _provider = provider;
            _theObject = Utils.QueryInterface<IAMXObject2>(objectToWrap);

            // This runs during base construction, before any derived constructor body, and the
            // provider is queried as the AMHttpProvider class type.
            _theObject.Provider = Utils.QueryInterface<AMHttpProvider>(provider.TheHttpProvider);
        }

        public BCHttpProvider Provider {
            get {
                ThrowIfDisposed();
                return _provider;
            }
        }
    }
}
