using FenveTor.Explorer.Common.BusinessObjects.Security;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class ExplorerSecurityAssignment
    {
        /// <summary>
        /// Each read builds a new GUID as 32 hex digits without dashes, so two reads of the same
        /// object give different values.
        /// </summary>
        public String ID
        {
            get
            {
                return Guid.NewGuid().ToString("N");
            }
        }

        public SecUserCategory UserRole { get; set; }
        public SecRole PermissionLevel { get; set; }
    }

    [Serializable]
    public class ExplorerSecurityAssignmentDialogData
    {
        /// <summary>
        /// All three lists start empty, never null.
        /// </summary>
        public ExplorerSecurityAssignmentDialogData()
        {
            Assignments = new List<ExplorerSecurityAssignment>();
            UserRoles = new List<SecUserCategory>();
            PermissionLevels = new List<SecRole>();
        }

        public Boolean InheritFromParent { get; set; }
        public List<ExplorerSecurityAssignment> Assignments { get; set; }
        public List<SecUserCategory> UserRoles { get; set; }
        public List<SecRole> PermissionLevels { get; set; }
    }
}
