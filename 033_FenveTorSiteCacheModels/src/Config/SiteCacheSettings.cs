/*
 * Serializable root settings object that nests the server settings and cache config under the
 * short JSON keys "SS" and "CC", next to authentication values and a URL list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace FenveTor.SiteCache.Models.Config
{
    [Serializable]
    [JsonObject]
    public class SiteCacheSettings
    {
        /// <summary>
        /// Builds empty nested objects so that SS and CC are non-null and IssuerUri is empty on a
        /// freshly constructed instance.
        /// </summary>
        public SiteCacheSettings()
        {
            this.SS = new ServerSettings();
            this.CC = new CacheConfig();
            this.IssuerUri = String.Empty;
            this.UseOpenIdConnectAuthentication = false;
        }
        [JsonProperty("SS")]
        public ServerSettings SS { get; set; }
        [JsonProperty("CC")]
        public CacheConfig CC { get; set; }
        [JsonProperty("IssuerUri")]
        public string IssuerUri { get; set; }
        [JsonProperty("UseOpenIdConnectAuthentication")]
        public bool UseOpenIdConnectAuthentication { get; set; }
        /// <summary>
        /// The constructor does not initialize this list, so it stays null until assigned or
        /// deserialized, and callers must null-check it.
        /// </summary>
        [JsonProperty("HyperionURLs")]
        public List<string> HyperionURLs { get; set; }
    }
}
