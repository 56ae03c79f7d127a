using FenveTor.Explorer.Common.BusinessObjects.Security;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class ExplorerAssignments
    {
        public Int32 UserRoleID { get; set; }
        public Int32 PermissionLevelID { get; set; }

        /// <summary>
        /// UserRoleID maps to SecCategoryID and PermissionLevelID maps to SecRoleID. The reverse
        /// overload uses the same pairing.
        /// </summary>
        public static ExplorerAssignments Convert(SecRoleAssignment a)
        {
            return new ExplorerAssignments() {
                UserRoleID = a.SecCategoryID,
                PermissionLevelID = a.SecRoleID
            };
        }

        public static SecRoleAssignment Convert(ExplorerAssignments a)
        {
            return new SecRoleAssignment()
            {
                SecCategoryID = a.UserRoleID,
                SecRoleID = a.PermissionLevelID
            };
        }

        /// <summary>
        /// A null list gives an empty list, never null, and order is kept. Each element must be
        /// non-null.
        /// </summary>
        public static List<ExplorerAssignments> Convert(List<SecRoleAssignment> list)
        {
            List<ExplorerAssignments> toReturn = new List<ExplorerAssignments>();
            if (list != null)
            {
                foreach (SecRoleAssignment n in list)
                {
                    toReturn.Add(Convert(n));
                }
            }

            return toReturn;
        }

        /// <summary>
        /// A null list gives an empty list and order is kept. Each element must be non-null.
        /// </summary>
        public static List<SecRoleAssignment> Convert(List<ExplorerAssignments> list)
        {
            List<SecRoleAssignment> toReturn = new List<SecRoleAssignment>();
            if (list != null)
            {
                foreach (ExplorerAssignments n in list)
                {
                    toReturn.Add(Convert(n));
                }
            }

            return toReturn;
        }
    }
}
