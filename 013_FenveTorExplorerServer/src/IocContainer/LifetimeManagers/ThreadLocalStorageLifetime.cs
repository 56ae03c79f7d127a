using System;
using System.Collections.Generic;

namespace FenveTor.ExplorerServer.IocContainer.LifetimeManagers
{
    public class ThreadLocalStorageLifetime : ILifetimeManager
    {
        /// <summary>
        /// Each thread gets its own dictionary, which is why it is created lazily below and used
        /// without a lock. On pooled ASP.NET threads, instances outlive the request.
        /// </summary>
        [ThreadStatic]
        private static Dictionary<string, object> localStorage;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <param name="creator">The creator.</param>
        /// <returns>The object from storage or created object if it does not exist.</returns>
        public object GetInstance(IRegistration creator)
        {
            object item = null;
            if (localStorage == null)
            {
                localStorage = new Dictionary<string, object>();
            }

            if (!localStorage.TryGetValue(creator.Key, out item))
            {
                item = creator.CreateInstance();
                localStorage[creator.Key] = item;
            }

            return item;
        }

        /// <summary>
        /// Invalidates the subscriber cache.
        /// </summary>
        /// <param name="registration">The registration.</param>
        public void InvalidateInstanceCache(IRegistration registration)
        {
            // Only the calling thread's copy is removed; other threads keep theirs.
            if (localStorage == null)
            {
                return;
            }

            localStorage.Remove(registration.Key);
        }
    }
}
