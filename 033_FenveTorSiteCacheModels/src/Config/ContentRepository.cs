using Newtonsoft.Json;
using System;
using System.Linq;

namespace FenveTor.SiteCache.Models.Config
{
    /// <summary>
    /// The parameterless constructor leaves DmsType null, and GetDmsType then throws on it. Use the
    /// DmsTypes constructor when building one in code.
    /// </summary>
    [Serializable]
    [JsonObject]
    public class ContentRepository
    {
        public ContentRepository()
        { }

        public ContentRepository(DmsTypes type)
        {
            this.SetDmsType(type);
        }

        /// <summary>
        /// The member names are the strings kept in DmsType. Renaming one breaks settings that are
        /// already stored.
        /// </summary>
        public enum DmsTypes { WebAccess, ExplorerClient,
            // Names the web application (014 SiteCacheApi) writes for Meridian and Explorer
            // repositories. Own values, since the name itself is what DmsType keeps.
            Meridian, Explorer }

        /// <summary>
        /// Reported from DMServices, DMS request 
        /// </summary>
        [JsonProperty("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Reported from DMServices, DMS request 
        /// </summary>
        [JsonProperty("Url")]
        public string Url { get; set; }
        /// <summary>
        /// Reported from DMServices, DMS request 
        /// </summary>
        [JsonProperty("DmsType")]
        public string DmsType { get; set; }

        /// <summary>
        /// used by Site Cache
        /// </summary>
        [JsonProperty("InternalName")]
        public string InternalName { get; set; }
        /// <summary>
        /// default name to display in Web Access
        /// </summary>
        [JsonProperty("DisplayName")]
        public string DisplayName { get; set; }
        /// <summary>
        /// flag marker if service needs to save storage files to cache folder
        /// once attributes pulled from storage
        /// </summary>
        [JsonProperty("CacheContent")]
        public bool CacheContent { get; set; }

        /// <summary>
        /// Collection the repository will be the part of, default is the Name
        /// </summary>
        [JsonProperty("Collection")]
        public string Collection { get; set; }

        /// <summary>
        /// Tries to convert DmsType string to enumeration
        /// </summary>
        /// <returns></returns>
        public DmsTypes GetDmsType()
        {
            // This start value is overwritten by TryParse and is never returned on failure.
            DmsTypes type = DmsTypes.ExplorerClient;
            // The match ignores case, so "webaccess" parses. A numeric string such as "5" also
            // parses, even when it names no member.
            if (Enum.TryParse(DmsType, true, out type))
            {
                return type;
            }
            else throw new NotSupportedException(DmsType);
        }

        /// <summary>
        ///   set DMS type
        /// </summary>
        /// <param name="type"></param>
        public void SetDmsType(DmsTypes type)
        {
            // Writes the enum name so that GetDmsType can read it back.
            this.DmsType = type.ToString();
        }
    }

}
