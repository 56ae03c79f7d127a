/*
 * Keeps one instance per registration key in the ASP.NET HttpRuntime cache, creating it on a miss
 * and inserting it with the expiration, priority, dependency and removal callback set through the
 * fluent methods. Those methods each return this, so a lifetime is configured in a chain before
 * use, and the expiration methods overwrite one another so the last absolute or duration setting
 * decides the kind. GetInstance reads the cache, then reads again under a lock before creating, so
 * threads racing on the same lifetime do not each build an instance. InvalidateInstanceCache
 * removes the key, and the next GetInstance recreates it.
 */
using System;
using System.Web;
using System.Web.Caching;

namespace FenveTor.ExplorerServer.IocContainer.LifetimeManagers
{
    public class CachedLifetime : ILifetimeManager
    {
        /// <summary>
        /// Selects which expiration arguments GetInstance passes to Cache.Insert; None means
        /// neither absolute nor sliding expiration.
        /// </summary>
        enum Expires
        {
            None,
            OnDateTime,
            AfterFixedDuration,
            AfterSlidingDuration
        }

        /// <summary>
        /// Both start at the cache's no-expiration sentinels, so an unconfigured lifetime inserts
        /// entries that never expire by time.
        /// </summary>
        DateTime _expiresOn = Cache.NoAbsoluteExpiration;
        TimeSpan _duration = Cache.NoSlidingExpiration;
        CacheItemPriority _priority = CacheItemPriority.Normal;
        /// <summary>
        /// Starts as None, the first enum member, until an expiration method sets it.
        /// </summary>
        Expires _expirationKind;
        readonly object _lock = new object();
        CacheDependency _dependencies;
        CacheItemRemovedCallback _onRemoveCallback;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <param name="registration">The registration.</param>
        /// <returns>
        /// The configured instance of the subscriber function.
        /// </returns>
        public object GetInstance(IRegistration registration)
        {
            Cache cache = HttpRuntime.Cache;
            string key = registration.Key;
            object instance = cache[key];

            if (instance == null)
            {
                // The second read inside the lock catches an instance another thread inserted
                // between the first read and acquiring the lock.
                lock (_lock)
                {
                    instance = cache[key];
                    if (instance == null)
                    {
                        // Creation happens only inside this lock, so on one lifetime
                        // CreateInstance runs once per miss; if the cache later drops the entry,
                        // the next call creates again.
                        instance = registration.CreateInstance();

                        // Resets the kind when both values are sentinels, e.g. ExpiresAfter(5
                        // minutes) followed by ExpiresAfter(Cache.NoSlidingExpiration) puts
                        // _duration back but leaves the kind at AfterFixedDuration.
                        if (_expiresOn == Cache.NoAbsoluteExpiration && _duration == Cache.NoSlidingExpiration)
                        {
                            _expirationKind = Expires.None;
                        }

                        switch (_expirationKind)
                        {
                            case Expires.None:
                                cache.Insert(key, instance, _dependencies, Cache.NoAbsoluteExpiration,
                                             Cache.NoSlidingExpiration, _priority, _onRemoveCallback);
                                break;

                            case Expires.OnDateTime:

                                cache.Insert(key, instance, _dependencies, _expiresOn, Cache.NoSlidingExpiration,
                                             _priority, _onRemoveCallback);

                                break;

                            case Expires.AfterFixedDuration:

                                // The deadline is fixed at insertion: an entry inserted at time T
                                // with a 5-minute duration expires at T plus 5 minutes however
                                // often it is read.
                                cache.Insert(key, instance, _dependencies, DateTime.Now.Add(_duration), Cache.NoSlidingExpiration,
                                             _priority, _onRemoveCallback);

                                break;

                            case Expires.AfterSlidingDuration:

                                // Sliding expiration: each access pushes expiry out by _duration,
                                // so an entry read every minute with a 5-minute duration stays
                                // cached.
                                cache.Insert(key, instance, _dependencies, Cache.NoAbsoluteExpiration, _duration,
                                             _priority, _onRemoveCallback);
                                break;

                            default:
                                break;
                        }

                        // A CacheDependency serves one cache entry only; the entries made after
                        // this one is gone are inserted without it.
                        _dependencies = null;
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Invalidates the subscriber cache.
        /// </summary>
        /// <param name="registration">The registration.</param>
        public void InvalidateInstanceCache(IRegistration registration)
        {
            // Removing the key is enough; the next GetInstance misses and builds a fresh instance
            // with the current settings.
            HttpRuntime.Cache.Remove(registration.Key);
        }

        /// <summary>
        /// Dependencies the on.
        /// </summary>
        /// <param name="dependencies">The dependencies.</param>
        /// <returns>The cached lifetime.</returns>
        public CachedLifetime IsDependentOn(CacheDependency dependencies)
        {
            // Stored until the next insertion in GetInstance, which clears it afterwards.
            _dependencies = dependencies;
            return this;
        }

        /// <summary>
        /// Expires the on.
        /// </summary>
        /// <param name="absoluteExpiration">The absolute expiration.</param>
        /// <returns></returns>
        public CachedLifetime ExpiresOn(DateTime absoluteExpiration)
        {
            // Passing the no-absolute sentinel only stores it and leaves the kind as it was; a
            // real date clears the duration so the absolute deadline wins.
            if (absoluteExpiration != Cache.NoAbsoluteExpiration)
            {
                _duration = Cache.NoSlidingExpiration;
                _expirationKind = Expires.OnDateTime;
            }

            _expiresOn = absoluteExpiration;

            return this;
        }

        /// <summary>
        /// Expires the after.
        /// </summary>
        /// <param name="duration">The duration.</param>
        /// <returns></returns>
        public CachedLifetime ExpiresAfterNotAccessedFor(TimeSpan duration)
        {
            // A real duration clears any absolute date; this method and ExpiresAfter share
            // _duration, so whichever ran last sets the kind.
            if (duration != Cache.NoSlidingExpiration)
            {
                _expiresOn = Cache.NoAbsoluteExpiration;
                _expirationKind = Expires.AfterSlidingDuration;
            }

            _duration = duration;

            return this;
        }

        /// <summary>
        /// Expires the after.
        /// </summary>
        /// <param name="duration">The duration.</param>
        /// <returns></returns>
        public CachedLifetime ExpiresAfter(TimeSpan duration)
        {
            if (duration != Cache.NoSlidingExpiration)
            {
                _expiresOn = Cache.NoAbsoluteExpiration;
                _expirationKind = Expires.AfterFixedDuration;
            }

            _duration = duration;

            return this;
        }

        /// <summary>
        /// Withes the priority.
        /// </summary>
        /// <param name="priority">The priority.</param>
        /// <returns></returns>
        public CachedLifetime WithPriority(CacheItemPriority priority)
        {
            _priority = priority;
            return this;
        }

        /// <summary>
        /// Callbacks the on removal.
        /// </summary>
        /// <param name="onRemoveCallback">The on remove callback.</param>
        /// <returns></returns>
        public CachedLifetime CallbackOnRemoval(CacheItemRemovedCallback onRemoveCallback)
        {
            // Passed to every Insert, so it is invoked whenever the cache drops this key,
            // including removal through InvalidateInstanceCache.
            _onRemoveCallback = onRemoveCallback;
            return this;
        }
    }
}
