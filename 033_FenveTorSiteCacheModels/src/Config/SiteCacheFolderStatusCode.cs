/*
 * Result codes from checking a site cache folder path. StringEnumConverter writes them to JSON by
 * member name, so renaming a member changes the serialized text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Config
{
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SiteCacheFolderStatusCode
    {
        Exists,
        DirectoryNotFound,
        UnauthorizedAccess,
        NotSupported,
        PathToLong,
        InvalidCharacters,
        DirectoryIsFileOrNetworkIsNotKnown,
        NotValid
    }
}
