using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    /// <summary>
    /// There is no constructor, so every list stays null until it is set, unlike
    /// SiteSecuritySpecDto.
    /// </summary>
    [Serializable]
    public class ImportPermissionsDto
    {
        public List<EnterpriseUserGroup> View { get; set; }
        public List<EnterpriseUserGroup> CreateAndEdit { get; set; }
        public List<EnterpriseUserGroup> Scan { get; set; }
        public List<EnterpriseUserGroup> Approve { get; set; }
        public List<EnterpriseUserGroup> Import { get; set; }
        public List<EnterpriseUserGroup> Manage { get; set; }
    }
}
