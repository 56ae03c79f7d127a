using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LwsContentType
    {
        /// <summary>
        /// Undefined is 0, the default of an unset field, so a request that never sets a content
        /// type reads as Undefined.
        /// </summary>
        Undefined = 0,
        //Revision content stream 
        RevisionContent = 1,
        //Hebrid part of revision (one of RevisionParts)
        HybridPart = 2,
        //rendition content - derived version of revision
        Rendition = 3
    }
}
