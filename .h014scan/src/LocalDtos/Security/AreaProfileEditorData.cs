using FenveTor.Explorer.Common.BusinessObjects.Security;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class AreaProfileEditorData
    {
        /// <summary>
        /// All three lists start empty, never null, so readers need no null check.
        /// </summary>
        public AreaProfileEditorData()
        {
            UserRoles = new List<SecUserCategory>();
            PermissionLevels = new List<SecRole>();
            Profiles = new List<AreaProfile>();
        }

        public List<SecUserCategory> UserRoles { get; set; }
        public List<SecRole> PermissionLevels { get; set; }
        public List<AreaProfile> Profiles { get; set; }
    }
}
