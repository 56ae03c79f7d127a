/*
 * Stores a string under a cache key with a DateTimeOffset, and checks for or reads back the string
 * for a key.
 */
using System;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    public interface IMemoryCacheHelper
    {
        string GetCachedData(string cacheKey);

        bool DoesDataExist(string cacheKey);

        void LoadData(string cacheKey, string dataToBeCashed, DateTimeOffset dateTimeOffset);
    }
}
