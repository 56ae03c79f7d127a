using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using System;
using System.Collections.Generic;

namespace FenveTor.Hyperion.LocalDtos.JsonWrapper.PeopleAndGroups
{
    /// <summary>
    /// A user as the people screens show and edit it. The ClientOnly* members are filled by the
    /// web application for display and never go back to the server.
    /// </summary>
    [Serializable]
    public class UserJsonDto
    {
        public UserJsonDto()
        {
            MailAdressen = new List<string>();
            AssociatedAccounts = new List<WinIdentityInfo>();
        }

        public Int32 BCID { get; set; }
        public String Name { get; set; }
        public String DisplayName { get; set; }
        public String DefaultAccountName { get; set; }
        public String OrganizationUnit { get; set; }
        public String Description { get; set; }
        public String Address { get; set; }
        public String Initials { get; set; }
        public String Title { get; set; }
        public List<String> MailAdressen { get; set; }
        public Boolean Active { get; set; }
        public Boolean Locked { get; set; }
        public Boolean External { get; set; }
        public String ExternalKey { get; set; }
        public Int32 ManagerID { get; set; }
        public String ManagerDisplayName { get; set; }
        public DateTime CreationDate { get; set; }
        public Int32 CreatedByUserID { get; set; }
        public DateTime ModificationDate { get; set; }
        public Int32 ModifiedByUserID { get; set; }
        public Boolean HasSecurityToken { get; set; }
        public Boolean AllowFormsAuthentication { get; set; }

        /// <summary>The Windows accounts of the user; the last one is the default account.</summary>
        public List<WinIdentityInfo> AssociatedAccounts { get; set; }

        public Boolean ClientOnlyOnlineStatus { get; set; }
        public String ClientOnlyCreatedUser { get; set; }
        public String ClientOnlyModifiedUser { get; set; }

        /// <summary>
        /// A null input returns null. The security token itself is not sent to the browser, only
        /// whether the user has one. AssociatedAccounts starts empty; the caller loads them.
        /// </summary>
        public static UserJsonDto ToClient(EnterpriseUser server)
        {
            if (server != null)
            {
                return new UserJsonDto()
                {
                    BCID = server.BCID,
                    Name = server.Name,
                    DisplayName = server.DisplayName,
                    DefaultAccountName = server.DefaultAccountName,
                    OrganizationUnit = server.OrganizationUnit,
                    Description = server.Description,
                    Address = server.Address,
                    Initials = server.Initials,
                    Title = server.Title,
                    MailAdressen = server.MailAdressen != null ? new List<string>(server.MailAdressen) : new List<string>(),
                    Active = server.Active,
                    Locked = server.Locked,
                    External = server.External,
                    ExternalKey = server.ExternalKey,
                    ManagerID = server.ManagerID,
                    ManagerDisplayName = server.ManagerDisplayName,
                    CreationDate = server.CreationDate,
                    CreatedByUserID = server.CreatedByUserID,
                    ModificationDate = server.ModificationDate,
                    ModifiedByUserID = server.ModifiedByUserID,
                    HasSecurityToken = server.HasSecurityToken,
                    AllowFormsAuthentication = server.AllowFormsAuthentication
                };
            }

            return null;
        }

        /// <summary>
        /// A null input returns null. The ClientOnly* members and the security token state are not
        /// written to the server object; a null mail list becomes an empty one.
        /// </summary>
        public static EnterpriseUser ToServer(UserJsonDto client)
        {
            if (client != null)
            {
                return new EnterpriseUser()
                {
                    BCID = client.BCID,
                    Name = client.Name,
                    DisplayName = client.DisplayName,
                    DefaultAccountName = client.DefaultAccountName,
                    OrganizationUnit = client.OrganizationUnit,
                    Description = client.Description,
                    Address = client.Address,
                    Initials = client.Initials,
                    Title = client.Title,
                    MailAdressen = client.MailAdressen != null ? new List<string>(client.MailAdressen) : new List<string>(),
                    Active = client.Active,
                    Locked = client.Locked,
                    External = client.External,
                    ExternalKey = client.ExternalKey,
                    ManagerID = client.ManagerID,
                    ManagerDisplayName = client.ManagerDisplayName,
                    CreationDate = client.CreationDate,
                    CreatedByUserID = client.CreatedByUserID,
                    ModificationDate = client.ModificationDate,
                    ModifiedByUserID = client.ModifiedByUserID,
                    AllowFormsAuthentication = client.AllowFormsAuthentication
                };
            }

            return null;
        }
    }
}
