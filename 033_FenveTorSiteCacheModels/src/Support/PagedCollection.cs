/*
 * Serializable page wrapper that carries one page of items together with its index, its size and a
 * total count.
 */
using Newtonsoft.Json;
using System.Collections.Generic;


namespace FenveTor.SiteCache.Models.Support
{
    [System.Serializable]
    [JsonObject]
    public class PagedCollection<T> where T : class
    {
        /// <summary>
        /// Delegates to the main constructor, so a deserializer using this one also starts with an
        /// empty Items list.
        /// </summary>
        public PagedCollection() : this(null, 0, -1, -1) { }

        public PagedCollection(List<T> items, int pageNumber = 0, int perPage = -1, int total = -1)
        {
            // A null list is replaced, so `new PagedCollection<T>(null)` gives empty Items,
            // PageIndex 0, PageSize -1 and TotalCount -1. The setter can still assign null later.
            Items = items ?? new List<T>();
            PageIndex = pageNumber;
            PageSize = perPage;
            TotalCount = total;
        }
        [JsonProperty("Items")]
        public System.Collections.Generic.List<T> Items { get; set; }
        [JsonProperty("TotalCount")]
        public int TotalCount { get; set; }
        [JsonProperty("PageIndex")]
        public int PageIndex { get; set; }
        [JsonProperty("PageSize")]
        public int PageSize { get; set; }

    }
}
