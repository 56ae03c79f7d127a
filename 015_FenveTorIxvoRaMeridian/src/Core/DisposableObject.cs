using System;

namespace FenveTor.IxvoRa.Meridian
{
    /// <summary>
    /// Base of the wrappers: holds the wrapped COM object and releases it once on Dispose.
    /// Subclasses add their own release work in OnDispose and call the base to release the object.
    /// </summary>
    public abstract class DisposableObject : IDisposable
    {
        private readonly object _underlyingObject;
        private bool _isDisposed;

        protected DisposableObject(object objectToWrap)
        {
            _underlyingObject = objectToWrap;
        }

        ~DisposableObject()
        {
            Dispose(false);
        }

        /// <summary>
        /// The wrapped object (usually a tracing proxy of the COM object).
        /// </summary>
        public object UnderlyingObject
        {
            get { return _underlyingObject; }
        }

        public virtual bool IsDisposed
        {
            get { return _isDisposed; }
        }

        protected void ThrowIfDisposed()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;
            // OnDispose runs while IsDisposed is still false, so overrides can reach their members.
            if (disposing)
                OnDispose();
            _isDisposed = true;
        }

        /// <summary>
        /// Releases the wrapped object.
        /// </summary>
        protected virtual void OnDispose()
        {
            Utils.DisposeOrRelease(null, _underlyingObject);
        }
    }
}
