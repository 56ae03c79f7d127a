using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.Security
{
    [Serializable]
    public class ExplorerSecurityAssigment
    {
        public Int32 ID { get; set; }
        public Int32 AreaID { get; set; }
        public Int32 UserRoleID { get; set; }
        public EnterpriseUserGroup Group { get; set; }
        public EnterpriseUser User { get; set; }

        /// <summary>
        /// UserRoleID maps to SecCategoryID. AreaID, ID, Group and User carry over under the same
        /// names. The reverse overload below uses the same pairing.
        /// </summary>
        public static ExplorerSecurityAssigment Convert(EnterpriseUserAssigment a)
        {
            return new ExplorerSecurityAssigment
            () {
                AreaID = a.AreaID,
                ID = a.ID,
                UserRoleID = a.SecCategoryID,
                Group = a.Group,
                User = a.User
            };
        }

        public static EnterpriseUserAssigment Convert(ExplorerSecurityAssigment a)
        {
            return new EnterpriseUserAssigment()
            {
                AreaID = a.AreaID,
                ID = a.ID,
                SecCategoryID = a.UserRoleID,
                Group = a.Group,
                User = a.User
            };
        }

        /// <summary>
        /// A null list yields an empty list, never null, and order is kept. Elements must not be
        /// null, because each one is read directly.
        /// </summary>
        public static List<ExplorerSecurityAssigment> Convert(List<EnterpriseUserAssigment> list)
        {
            List<ExplorerSecurityAssigment> toReturn = new List<ExplorerSecurityAssigment>();
            if (list != null)
            {
                foreach (EnterpriseUserAssigment n in list)
                {
                    toReturn.Add(Convert(n));
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Same rules as the overload above: null gives empty, order is kept, and elements must be
        /// non-null.
        /// </summary>
        public static List<EnterpriseUserAssigment> Convert(List<ExplorerSecurityAssigment> list)
        {
            List<EnterpriseUserAssigment> toReturn = new List<EnterpriseUserAssigment>();
            if (list != null)
            {
                foreach (ExplorerSecurityAssigment n in list)
                {
                    toReturn.Add(Convert(n));
                }
            }

            return toReturn;
        }
    }
}
