using System;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents an abstract base class Hybrid Document.
    /// </summary>
    public abstract class BCHybridDocument : BCDocument
    {
        private readonly IAMHybridDocument3 _theHybridDocument;

        internal IAMHybridDocument3 TheHybridDocument
        {
            get
            {
                ThrowIfDisposed();
                return _theHybridDocument;
            }
        }

        /// <summary>
        /// Wraps the underlying managed BCHybridDocument object.
        /// </summary>
        /// <param name="objectToWrap">AMEdm object to wrap.</param>
        /// <param name="repository">Repository from O_THIS_REPOSITORY.</param>
        [CLSCompliant(false)]
        protected internal BCHybridDocument(IAMFSObject objectToWrap, BCRepository repository) 
            : base(objectToWrap, repository)            
        {
            // The cast runs once at construction, so a document without IAMHybridDocument3 cannot
            // be wrapped as a hybrid document.
            _theHybridDocument = Utils.QueryInterface<IAMHybridDocument3>(objectToWrap);
        }
    }
}
