using System.Collections.Generic;
using FenveTor.Afx.Extensions.Caching.GarveTia;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.Logging;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Security;

namespace FenveTor.ExplorerServer.Data.Core
{
    /// <summary>
    /// The base class for implementations of data access interfaces.
    /// </summary>
    public abstract class BaseDao
    {
        /// <summary>
        /// May be null; every write goes through the private WriteLog, which skips logging when no
        /// logger is set.
        /// </summary>
        private ILogger _logger;
        
        /// <summary>
        /// Shared by callers that use Cache, so InvalidateCache affects every entry held by this
        /// provider.
        /// </summary>
        private CacheProvider _cacheProvider;

        private IDaoFacade _facade;

        /// <summary>
        /// Creates an instance of the <see cref="BaseDao"/> class.
        /// </summary>
        /// <param name="facade">The <see cref="IDaoFacade"/> of the calling implementation. This provides access to all other Dao objects.</param>
        /// <param name="logger">The <see cref="ILogger"/> which to use for log messages from the implementation.</param>
        /// <param name="cacheProvider">The <see cref="CacheProvider"/> for session cache.</param>
        protected BaseDao(IDaoFacade facade, ILogger logger, CacheProvider cacheProvider)
        {
            _facade = facade;
            _logger = logger;
            _cacheProvider = cacheProvider;
        }
       
        /// <summary>
        /// Gets an instance of the <see cref="IDaoFacade"/> available to this implementation instance.
        /// </summary>
        public IDaoFacade DaoFacade
        {
            get { return _facade; }
        }

        /// <summary>
        /// Read from ExplorerContext.Current on each access instead of being stored, so it follows
        /// whatever context is current at the time of the call.
        /// </summary>
        internal ExplorerContext Context
        {
            get { return ExplorerContext.Current; }
        }

        /// <summary>
        /// Gets the caching provider instance.
        /// </summary>
        public CacheProvider Cache
        {
            get { return _cacheProvider; }
        }

        /// <summary>
        /// Invalidate all keys stored in the cache.
        /// </summary>
        public void InvalidateCache()
        {
            // Removes every entry, not only those this DAO stored.
            Cache.RemoveAll();
        }

        /// <summary>
        /// Invalidates the cache by key.
        /// </summary>
        /// <param name="key"></param>
        public void InvalidateCache(string key)
        {
            // Removes a single entry by its key and leaves the rest in place.
            Cache.Remove(key);
        }

        /// <summary>
        /// Gets a reference to the <see cref="ILogger"/> object used by this implementation instance.
        /// </summary>
        public ILogger Logger
        {
            get { return _logger; }
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void WriteLog(object message, LogCategory category, LogPriority priority)
        {
            // A missing logger makes logging a silent no-op rather than an error.
            if (null != Logger)
            {
                Logger.WriteLog(message, category, priority);
            }
        }

        /// <summary>
        /// Writes a log message.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="priority"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteLog(object message, LogPriority priority)
        {
            // All public logging helpers use the Generic category; only the priority changes.
            this.WriteLog(message, LogCategory.Generic, priority);
        }

        /// <summary>
        /// Writes an informational log message.
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteInfo(object message)
        {
            // Informational messages are logged at Low priority, warnings at Medium and errors at
            // High.
            this.WriteLog(message, LogCategory.Generic, LogPriority.Low);
        }

        /// <summary>
        /// Writes a warning log message.
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteWarning(object message)
        {
            this.WriteLog(message, LogCategory.Generic, LogPriority.Medium);
        }

        /// <summary>
        /// Writes an error log message.
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.DebuggerStepThrough()]
        protected void WriteError(object message)
        {
            this.WriteLog(message, LogCategory.Generic, LogPriority.High);
        }
    }
}
