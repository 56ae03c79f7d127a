/*
 * Exposes Azure Active Directory lookups through Microsoft Graph as a per-call service: listing
 * group names, collecting the users of a named group, and checking whether the directory can be
 * reached. Each public method gets its own authenticated GraphServiceClient from
 * AzureGraphApiHelper and blocks on every asynchronous Graph request. Paged results are followed
 * through NextPageRequest until no page remains. User collection finds the group by display name.
 * GetUsersRecursively then walks its members, converting users with AzureAdUserToEnterpriseUser
 * and descending into nested groups.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
using FenveTor.EnterpriseService.Common.Supports;

using System.ServiceModel;
using Microsoft.Graph;

namespace FenveTor.EnterpriseService.Services.MicrosoftDirectory
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class MicrosoftAzureDirectoryService : EnterpriseServiceBase, IMicrosoftAzureDirectoryService
    {
        #region Azure Active Directory API

        /// <summary>
        /// Returns usergroups from Azure Active Directory
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public Collection<EnterpriseUserGroup> GetUserGroups(string filter = null)
        {
            var userGroups = new Collection<EnterpriseUserGroup>();

            var graphClient = AzureGraphApiHelper.GetAuthenticatedClient();

            // The filter is passed unchanged as an OData filter expression, and a null or empty
            // filter requests all groups. Reading Result makes each request synchronous.
            var groups = string.IsNullOrEmpty(filter) ? graphClient.Groups.Request().GetAsync().Result :
                                                        graphClient.Groups.Request().Filter(filter).GetAsync().Result;

            foreach (var group in groups)
            {
                userGroups.Add(new EnterpriseUserGroup { Name = group.DisplayName });
            }

            // Graph returns groups in pages, and each further page is fetched until
            // NextPageRequest is null, so the result holds the display name of every group.
            while (groups.NextPageRequest != null)
            {
                groups = groups.NextPageRequest.GetAsync().Result;
                foreach (var group in groups)
                {
                    userGroups.Add(new EnterpriseUserGroup { Name = group.DisplayName });
                }
            }

            return userGroups;
        }

        /// <summary>
        /// Returns users for the specified group name
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public Collection<MicrosoftDirectoryUser> GetUsers(string groupName)
        {
            // An empty string is rejected with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(groupName))
                throw new ArgumentNullException("groupName");

            var retVal = new Collection<MicrosoftDirectoryUser>();

            var graphClient = AzureGraphApiHelper.GetAuthenticatedClient();

            // Single quotes are doubled to escape them inside the OData string literal, so Bob's
            // Team becomes 'Bob''s Team'. Only the first group with that display name is used.
            var cGroup = graphClient.Groups.Request().Filter( "displayName eq '" + groupName.Replace("'", "''") + "'" ).GetAsync().Result.FirstOrDefault();
            // An unknown group gives an empty collection, not an error.
            if (cGroup == null)
                return retVal;

            GetUsersRecursively(graphClient, cGroup.Id, retVal);

            return retVal;
        }

        /// <summary>
        /// Attempts to request list of Azure AD Groups and returns false
        /// if the operation failed
        /// </summary>
        public bool IsValidAd()
        {
            try
            {
                // Top(1) asks for a single group to keep the check small. Wait makes any
                // authentication or request failure surface as an exception that is caught below.
                AzureGraphApiHelper.GetAuthenticatedClient().Groups.Request().Top(1).GetAsync().Wait();
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is logged and reported as false rather than thrown.
                LogFacade.WriteError("Failed to get access to Azure active directory. Error: " + ex.Message, Logging.LogCategory.EnterpriseService);
                return false;
            }
        }
        #endregion

        private void GetUsersRecursively(GraphServiceClient graphClient, string groupId, Collection<MicrosoftDirectoryUser> users)
        {
            // Select limits the returned properties to the id and the user fields read by
            // AzureAdUserToEnterpriseUser.
            var members = graphClient.Groups[groupId].Members.Request().Select("id, displayName, city, companyName, country, department" +
                          ", aboutMe, mail, jobTitle, userPrincipalName, postalCode, state, streetAddress").GetAsync().Result;


            foreach (var member in members)
            {
                // Users are appended as they are found, and nested groups are walked depth-first
                // into the same collection; other member kinds are skipped. Nothing removes
                // duplicates, so a user reached through two groups appears twice.
                if (member is User)
                    users.Add(AzureAdUserToEnterpriseUser((User)member));
                if (member is Group)
                    GetUsersRecursively(graphClient, ((Group)member).Id, users);
            }

            // Each further page of members gets the same handling as the first.
            while (members.NextPageRequest != null)
            {
                members = members.NextPageRequest.GetAsync().Result;
                foreach (var member in members)
                {
                    if (member is User)
                        users.Add(AzureAdUserToEnterpriseUser((User)member));
                    if (member is Group)
                        GetUsersRecursively(graphClient, ((Group)member).Id, users);
                }
            }
        }

        private MicrosoftDirectoryUser AzureAdUserToEnterpriseUser(User adUser)
        {
            // Fields that Graph does not supply here are set to empty strings rather than left
            // null.
            return new MicrosoftDirectoryUser
            {
                AccountName = "",
                City = adUser.City,
                Company = adUser.CompanyName,
                Country = adUser.Country,
                Department = adUser.Department,
                Description = adUser.AboutMe,
                DisplayName = adUser.DisplayName,
                EMail = adUser.Mail,
                FullName = "",
                Initials = "",
                JobTitle = adUser.JobTitle,
                NetBiosName = "",
                PostOfficeBox = "",
                PostalCode = adUser.PostalCode,
                PrincipalName = adUser.UserPrincipalName,
                State = adUser.State,
                StreetAddress = adUser.StreetAddress,
                Title = "",
                OrgUnit = ""
            };
        }
    }
}
