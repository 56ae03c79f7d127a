/*
 * Adapts the domain content callback to the Explorer callback interface by forwarding each Write
 * call, with the same buffer, offset and count, to the wrapped callback.
 */
using System;

using FenveTor.Explorer.Common.BusinessObjects.Callbacks;

namespace IXMEFEN.MeridianEdm.Domain.Streams
{
    /// <summary>
    /// Translates our own implementation of content read callback to an Explorer content read callback.
    /// </summary>
    public class ContentStreamExplorerCallback : FenveTor.Explorer.Common.BusinessObjects.Callbacks.IContentStreamCallback
    {
        private readonly IXMEFEN.MeridianEdm.Domain.Streams.IContentStreamCallback _callback;

        /// <summary>
        /// Rejects a null callback at construction, so Write can forward without checking.
        /// </summary>
        public ContentStreamExplorerCallback(IXMEFEN.MeridianEdm.Domain.Streams.IContentStreamCallback callback)
        {
            if (callback == null)
                throw new ArgumentNullException(nameof(callback));

            _callback = callback;
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            _callback.Write(buffer, offset, count);
        }
    }
}
