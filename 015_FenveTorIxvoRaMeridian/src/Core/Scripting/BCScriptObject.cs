using System;
using FenveTor.IxvoRa.Meridian.Factory;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
    /// <summary>
    /// Base of the wrappers of the script objects (the objects the vault's scripts see), made
    /// through the BCSMetadata they belong to.
    /// </summary>
    public abstract class BCScriptObject : DisposableObject
    {
        private readonly BCSMetadata _metadata;

        protected internal BCScriptObject(object objectToWrap, BCSMetadata metadata)
            : base(objectToWrap)
        {
            if (metadata == null)
                throw new ArgumentNullException("metadata");
            _metadata = metadata;
        }

        public BCSMetadata Metadata
        {
            get
            {
                ThrowIfDisposed();
                return _metadata;
            }
        }
    }
}
