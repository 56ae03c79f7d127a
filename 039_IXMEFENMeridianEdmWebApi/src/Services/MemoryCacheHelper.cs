/*
 * Wraps MemoryCache.Default for string entries with an absolute expiry, so every instance in the
 * process shares the same entries.
 */
using System;
using System.Runtime.Caching;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>Strings kept in the process's default memory cache until they expire.</summary>
    public class MemoryCacheHelper : IMemoryCacheHelper
    {
        public string GetCachedData(string cacheKey)
        {
            // A missing, expired or non-string entry gives null.
            return MemoryCache.Default.Get(cacheKey) as string;
        }

        public bool DoesDataExist(string cacheKey)
        {
            return MemoryCache.Default.Contains(cacheKey);
        }

        public void LoadData(string cacheKey, string dataToBeCashed, DateTimeOffset dateTimeOffset)
        {
            // Set replaces any existing entry under the same key.
            MemoryCache.Default.Set(cacheKey, dataToBeCashed, dateTimeOffset);
        }
    }
}
