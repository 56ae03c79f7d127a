namespace FenveTor.Hyperion.LocalDtos.Publisher
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Afx.Extensions.AppConfiguration;
    using FenveTor.EnterpriseService.Contracts.DataContracts;

    /// <summary>
    /// The servers that the configuration screens have reached, per kind of DMS, so that they can
    /// be offered again (kept by AppConfigManager).
    /// </summary>
    [Serializable]
    public class ServerCatalogConfigDto
    {
        public ServerCatalogConfigDto()
        {
            Servers = new Dictionary<string, List<string>>();
        }

        public Dictionary<string, List<string>> Servers { get; set; }

        public static List<string> GetServers(DmsCategory category)
        {
            List<string> servers;
            return AppConfigManager.GetConfigurationOrDefault<ServerCatalogConfigDto>().Servers.TryGetValue(category.ToString(), out servers)
                ? servers
                : new List<string>();
        }

        /// <summary>
        /// Adds the server to the category's list (once, ignoring case).
        /// </summary>
        public static void Remember(DmsCategory category, string server)
        {
            if (string.IsNullOrWhiteSpace(server))
                return;

            var catalog = AppConfigManager.GetConfigurationOrDefault<ServerCatalogConfigDto>();
            List<string> servers;
            if (!catalog.Servers.TryGetValue(category.ToString(), out servers))
            {
                servers = new List<string>();
                catalog.Servers[category.ToString()] = servers;
            }

            if (!servers.Exists(s => s.Equals(server, StringComparison.OrdinalIgnoreCase)))
            {
                servers.Add(server);
                AppConfigManager.SetConfiguration(catalog);
            }
        }
    }
}
