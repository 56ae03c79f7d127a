using System;

using FenveTor.Afx.Extensions.Caching;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;

namespace FenveTor.EnterpriseService.ServerUtility
{
	/// <summary>
	/// Base for hosted services; every helper here forwards to the single Wcf.Catalog, so derived
	/// services share one cache and one service list.
	/// </summary>
	public abstract class EnterpriseServiceBase
	{
		/// <summary>
		/// Thirty seconds is not what this holds: it is sixty, and nothing in this class reads it.
		/// </summary>
		protected const int SecondsTimeout = 60;

        /// <summary>
        /// To be overridden by service implementations to perform something in OnHostingStarted
        /// </summary>
        public virtual void OnHostingStarted(bool isPrimaryEnterpriseServer)
        {
            // implement your logic on this event for hosting started
        }

        // ---------------------------------------------------------------------
        // methods that can be used by derived class to perform caching operation
        // using the catalog's cache provider
        // ---------------------------------------------------------------------

        /// <summary>
        /// Adds new item to the cache with given key and value
        /// </summary>
        /// <typeparam name="TData">Type of data to store in cache</typeparam>
        /// <param name="key">Cache key</param>
        /// <param name="value">Cache value</param>
		protected void Add<TData>(string key, TData value)
		{
            // The cache belongs to the catalog singleton, so a key added by one service is visible
            // to and can be overwritten by every other service.
            Wcf.Catalog.CacheProvider.Add(key, value);
		}

        /// <summary>
        /// Gets data from the cache by given cache key
        /// </summary>
        /// <typeparam name="TData">Type of data to store in cache</typeparam>
        /// <param name="key">Cache key</param>
		protected TData Get<TData>(string key)
		{
            return Wcf.Catalog.CacheProvider.Get<TData>(key);
		}

        /// <summary>
        /// Removes cache item with given cache key
        /// If not found, do nothing
        /// </summary>
        /// <param name="key">Cache key</param>
		protected void Remove(string key)
		{
            // Per the summary, removing a key that is absent is expected to be a no-op.
            Wcf.Catalog.CacheProvider.Remove(key);
		}


        /// <summary>
        /// Removes all cache items
        /// </summary>
        protected void RemoveAll()
        {
            // This clears the shared cache for all services, not only entries the calling service
            // added.
            Wcf.Catalog.CacheProvider.RemoveAll();
        }

        // ---------------------------------------------------------------------
        // methods that can be used by derived class to load other wcf services
        // ---------------------------------------------------------------------

        /// <summary>
        /// Gets service instance by given <see cref="DmsCategory"/>
        /// </summary>
        /// <param name="category">Category</param>
        /// <returns>
        /// Returns <see cref="IGenericDmsService"/> instance
        /// </returns>
        protected IGenericDmsService GetDmsService(DmsCategory category)
        {
            // Throws when no service was enlisted for the category rather than returning null.
            return Wcf.Catalog.GetDmsService(category);
        }

        /// <summary>
        /// Gets service instance by given service type interface
        /// </summary>
        /// <typeparam name="TServiceType">Service contract type</typeparam>
        /// <returns>
        /// Returns instance of type specificed
        /// </returns>
        protected TServiceType GetService<TServiceType>() where TServiceType : class
        {
            // Returns the first enlisted instance that implements the contract; throws when none
            // does.
            return Wcf.Catalog.GetService<TServiceType>();
        }

        /// <summary>
        /// Call LogFacade.WriteInformation
        /// </summary>
        /// <param name="message"></param>
        protected static void WriteInformation(object message)
        {
            LogFacade.WriteInformation(message, Logging.LogCategory.ApplicationUtility);
        }
        /// <summary>
        /// Call LogFacade.WriteError
        /// </summary>
        /// <param name="message"></param>
        protected static void WriteError(object message)
        {
            LogFacade.WriteError(message, Logging.LogCategory.ApplicationUtility);
        }
        /// <summary>
        /// Call LogFacade.WriteWarning
        /// </summary>
        /// <param name="message"></param>
        protected static void WriteWarning(object message)
        {
            LogFacade.WriteWarning(message, Logging.LogCategory.ApplicationUtility);
        }
    }
}
