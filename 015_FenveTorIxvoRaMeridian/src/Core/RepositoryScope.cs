using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// The unit of work of a BCRepository: the open COM repository, the tracer of the objects
    /// reached through it, and what happens to open changes at the end (commit, roll back, or
    /// with RollbackOnDispose a roll back when disposed).
    /// </summary>
    internal sealed class RepositoryScope : IDisposable
    {
        private bool _closed;
        private bool _disposed;

        public RepositoryScope(IAMDocumentRepository repository, IComTracer objectTracer, bool rollbackOnDispose)
        {
            if (repository == null)
                throw new ArgumentNullException("repository");
            if (objectTracer == null)
                throw new ArgumentNullException("objectTracer");
            Repository = repository;
            ObjectTracer = objectTracer;
            RollbackOnDispose = rollbackOnDispose;
        }

        public IAMDocumentRepository Repository { get; private set; }

        public IComTracer ObjectTracer { get; private set; }

        public bool RollbackOnDispose { get; set; }

        /// <summary>
        /// Releases the objects reached in this scope; the repository itself stays open.
        /// </summary>
        public void DisposeScopedObjects()
        {
            ObjectTracer.DisposeObjects();
        }

        /// <summary>
        /// Saves the changes and closes the repository.
        /// </summary>
        public void Commit()
        {
            close(true);
        }

        /// <summary>
        /// Drops the changes and closes the repository.
        /// </summary>
        public void Rollback()
        {
            close(false);
        }

        private void close(bool commit)
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);
            DisposeScopedObjects();
            Repository.CloseRepository(commit);
            _closed = true;
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            try
            {
                if (RollbackOnDispose && !_closed)
                {
                    DisposeScopedObjects();
                    Repository.CloseRepository(false);
                    _closed = true;
                }
            }
            finally
            {
                DisposeScopedObjects();
                _disposed = true;
            }
        }
    }
}
