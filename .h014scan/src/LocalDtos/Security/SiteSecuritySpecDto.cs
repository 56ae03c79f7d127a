using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class SiteSecuritySpecDto
    {

        /// <summary>
        /// All eight lists start empty, never null. A new list property needs its own line here to
        /// keep that rule.
        /// </summary>
        public SiteSecuritySpecDto()
        {
            ApplicationAdministrator = new List<EnterpriseUserGroup>();
            ManageRepositories = new List<EnterpriseUserGroup>();
            ManagePublisher = new List<EnterpriseUserGroup>();
            ConfigureExplorerClient = new List<EnterpriseUserGroup>();
            ManageImportProfiles = new List<EnterpriseUserGroup>();
            ManageUsers = new List<EnterpriseUserGroup>();
            ViewAuditLog = new List<EnterpriseUserGroup>();
            ManageLayerTranslations = new List<EnterpriseUserGroup>();
        }
        public List<EnterpriseUserGroup> ApplicationAdministrator { get; set; }
        public List<EnterpriseUserGroup> ManageRepositories { get; set; }
        public List<EnterpriseUserGroup> ManagePublisher { get; set; }
        public List<EnterpriseUserGroup> ConfigureExplorerClient { get; set; }

        public List<EnterpriseUserGroup> ManageImportProfiles { get; set; }
        public List<EnterpriseUserGroup> ManageUsers { get; set; }
        public List<EnterpriseUserGroup> ViewAuditLog { get; set; }

        public List<EnterpriseUserGroup> ManageLayerTranslations { get; set; }
    }
}
