using System.Collections;

namespace FenveTor.Afx.Extensions.Caching.GarveTia
{
    /// <summary>
    /// In-memory cache shared by the services of one server. A disabled provider stores
    /// nothing, so every read misses.
    /// </summary>
    public class CacheProvider
    {
        private readonly bool _disabled;

        public CacheProvider(bool disabled)
        {
            _disabled = disabled;
            Cache = Hashtable.Synchronized(new Hashtable());
        }

        /// <summary>
        /// The entries, by key.
        /// </summary>
        public Hashtable Cache { get; private set; }

        public void Add<TData>(string key, TData value)
        {
            if (_disabled)
            {
                return;
            }
            Cache[key] = value;
        }

        /// <summary>
        /// The entry for the key, or the type's default when there is none of that type.
        /// </summary>
        public TData Get<TData>(string key)
        {
            object value = Cache[key];
            return value is TData ? (TData)value : default(TData);
        }

        public void Remove(string key)
        {
            Cache.Remove(key);
        }

        public void RemoveAll()
        {
            Cache.Clear();
        }
    }
}
