using System;
using System.Collections.Generic;

namespace FenveTor.EnterpriseService.Data.DataTransferObjects
{
    /// <summary>
    /// The site cache servers and the polling switch, stored as a global user setting.
    /// </summary>
    [Serializable]
    public class DbSiteCacheSettingsDto
    {
        public bool PollingEnabled { get; set; }

        public List<DbSiteCacheDto> SiteCacheServers { get; set; }
    }

    /// <summary>
    /// One site cache server with its last polled state.
    /// </summary>
    [Serializable]
    public class DbSiteCacheDto
    {
        public string Address { get; set; }

        public bool Unavailable { get; set; }

        public List<string> ActiveUsers { get; set; }
    }
}
