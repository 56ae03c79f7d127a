using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.EnterpriseService.ServerUtility;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Logging;

namespace FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement
{
    /// <summary>
    /// The periodic User Sync Task
    /// </summary>
    [TaskDefinition("ES.BCMeridian.UserSyncTask", typeof(UserSyncInput))]
    public sealed class UserSyncTask : TaskBase
    {
        #region [Public Methods]

        /// <summary>
        /// The task execution.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        protected override void ExecuteCore(ExecutionContext context)
        {
            // The payload cast throws InvalidCastException if the task was started with an input
            // other than UserSyncInput.
            UserSyncConfiguration syncConfig = ((UserSyncInput)context.InputPayload).SyncConfiguration;
            int failedItems;
            this.ExecuteCore(context, syncConfig, out failedItems);
            // Per-item failures are only counted while syncing, so one bad user or group never
            // stops the rest; the task is marked failed once at the end if any were counted.
            if (failedItems > 0)
            {
                throw new Exception(string.Format("Completed with {0} errors. Please check the eventlog for details.", failedItems));
            }
        }

        /// <summary>
        /// Executes the task
        /// </summary>
        /// <param name="context">The execution context.</param>
        /// <param name="syncConfig">The sync configuration.</param>
        /// <param name="failedItems">Count of failed items.</param>
        private void ExecuteCore(ExecutionContext context, UserSyncConfiguration syncConfig, out int failedItems)
        {
            // Must be zeroed first: the out parameter is only incremented below.
            failedItems = 0;
            var sdao = PersistanceHelper.GetDao<DbSecurityDao>();

            // Set flag indicating that we need to see if groups were renamed or moved to different ADs.
            // The default setting is not to use this
            bool findRenamedGroups = false;

            // Don't perform the look up if there is no need for it. Anyway the AD groups cannot be renamed in the usual cases of AD setup
            bool searchAllGroups = false;

            // Step 1: Determine the required work
            int progress = 0;
            // Sums the member list sizes written per target group, so a user in two target groups
            // is counted twice.
            int membersCount = 0;
            Collection<UserGroupMap> mappings = new Collection<UserGroupMap>();

            // Mappings come from the AD cache, not from the input; groups with no target groups
            // are dropped here.
            ADCacheBuildTask
                .LoadCachedGroups()
                .Where(m => m.TargetGroup.Count() > 0)
                .ToList()
                .ForEach(item =>
                             {
                                 mappings.Add(new UserGroupMap
                                                  {
                                                      SourceGroup = item.SourceGroup,
                                                      TargetGroup = item.TargetGroup
                                                  });
                             });

            // Overwrites whatever mappings the input carried, so only the cached mappings are
            // synced.
            syncConfig.GroupMappings = mappings;

            // Each source group advances progress by an equal integer share, e.g. 3 mappings give
            // 33 each, reaching 99 before the final report of 100; with no mappings the share is 0
            // and the division is skipped.
            int portion = syncConfig.GroupMappings.Count <= 0 ? 0 : 100 / syncConfig.GroupMappings.Count;
            var processedGroups = new List<int>();

            // Step 2: Perform synchronization
            foreach (var mapping in syncConfig.GroupMappings)
            {
                context.Progress.ReportProgress(progress, string.Format("Processing group {0}... ", mapping.SourceGroup));

                DebugLogger.WriteInformation("Processing group '" + mapping.SourceGroup + "'...");

                foreach (string targetGroup in mapping.TargetGroup)
                {
                    // A failure for one target group is counted and logged, then the next target
                    // group is tried.
                    try
                    {
                        // Use a function to retrieve the group's BCID
                        EnterpriseUserGroup destinationGroup = null;
                        // findRenamedGroups is always false here, so a missing target group is
                        // created rather than reported as not found.
                        if (findRenamedGroups)
                        {
                            destinationGroup = sdao.GetGroupByName(targetGroup);
                        }
                        else
                        {
                            destinationGroup = sdao.EnsureGroupExists(targetGroup);
                        }

                        // Null is only possible on the lookup branch; it is turned into an
                        // exception so it is counted by the catch below.
                        if (destinationGroup != null)
                        {
                            List<EnterpriseUser> currentMembers = new List<EnterpriseUser>();
                            // Source members are read again for every target group of the same
                            // mapping.
                            Collection<MicrosoftDirectoryUser> msMembers = ServicesFacade.GetMicrosoftUsers(syncConfig.ActiveDirectory, mapping.SourceGroup);

                            context.Progress.ReportProgress(progress, string.Format("Found {0} members for group {1}... ", msMembers.Count, mapping.SourceGroup));

                            DebugLogger.WriteInformation(string.Format("Found {0} members to group '{1}'", msMembers.Count, mapping.SourceGroup));

                            // We read the data only once for better performance.
                            bool wasProcessed = processedGroups.Contains(destinationGroup.BCID);
                            // searchAllGroups is always false, so current members are loaded only
                            // when an earlier mapping already wrote this target group; otherwise
                            // the update below replaces the membership with this source group's
                            // members alone.
                            if (searchAllGroups || wasProcessed)
                            {
                                // Read current members only if we have more than one source groups synchronized to a single target Group
                                currentMembers =
                                    sdao.GetUsersForGroup(destinationGroup.BCID, 0, int.MaxValue).Items.ToList();
                            }

                            // A failing user is counted and skipped; the group update still runs
                            // with the users that succeeded.
                            foreach (MicrosoftDirectoryUser msMember in msMembers)
                            {
                                try
                                {
                                    EnterpriseUser member = this.EnsureUserExists(sdao, syncConfig, msMember);
                                    if (member != null)
                                    {
                                        // Make sure the member is in the specified group
                                        if (!currentMembers.Exists(p => p.BCID == member.BCID))
                                        {
                                            currentMembers.Add(member);
                                            DebugLogger
                                                .WriteInformation("   Adding user '" + member.Name + " members to group '" + mapping.SourceGroup + "'");
                                        }
                                    }
                                    else
                                    {
                                        ++failedItems;
                                        LogFacade.WriteError("Failed to import AD User '" + msMember.AccountName + "'.", LogCategory.Security);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ++failedItems;
                                    LogFacade.WriteError(string.Format("Failed to import AD User '{0}'. {1}", msMember.AccountName, ex.Message), LogCategory.Security);
                                }
                            }

                            context.Progress.ReportProgress(progress, string.Format("Updating {0} members for group '{1}'... ", msMembers.Count, mapping.SourceGroup));

                            DebugLogger.WriteInformation(string.Format("Updating {0} members for group '{1}'...", msMembers.Count, mapping.SourceGroup));

                            // Update the group's membership
                            sdao.UpdateMembersForGroup(destinationGroup.BCID, currentMembers.Select(p => p.BCID).ToArray(), true);

                            // Counts the members written, which after a merge includes members
                            // from earlier source groups.
                            membersCount += currentMembers.Count;

                            // Store the master group so that we don't have to look it up again when other users
                            // are synchronized to it.
                            if (!wasProcessed)
                            {
                                processedGroups.Add(destinationGroup.BCID);
                            }
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(DmsMeridianResources.Argument_MeridianGroupNotFound, targetGroup));
                        }
                    }
                    catch (Exception ex)
                    {
                        ++failedItems;
                        LogFacade.WriteError("Failed to import AD Group " + mapping.SourceGroup + " to '" + targetGroup + "' group. " + ex.Message, LogCategory.Security);
                    }
                }

                // Clamped so rounding or many groups never push progress past 100.
                progress = Math.Min((progress + portion), 100);
            }

            // Reported after the loop even when items failed; the exception is thrown later by the
            // caller.
            context.Progress.ReportProgress(100, string.Format("Processed {0} members of {1} groups. ", membersCount, syncConfig.GroupMappings.Count));

            DebugLogger.WriteInformation(string.Format("Processed {0} members of {1} groups.", membersCount, syncConfig.GroupMappings.Count));

            // Reset groups cache in the Meridian service
            WcfServiceCatalog.Wcf.Catalog.GetService<IMeridianConfiguration>().ResetUserGroupsCache();
        }

        #endregion

        #region [Private Methods]

        /// <summary>
        /// ensures the user exists.
        /// </summary>
        /// <param name="sdao">The sdao.</param>
        /// <param name="syncConfig">The sync configuration.</param>
        /// <param name="msUser">The MS User.</param>
        /// <returns></returns>
        private EnterpriseUser EnsureUserExists(DbSecurityDao sdao, UserSyncConfiguration syncConfig, MicrosoftDirectoryUser msUser)
        {
            string userDomainName = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Account");

            // If real account could not be determined use the external account.
            // Due to improper processing this should never be the case, but if its happens - fallback
            if (string.IsNullOrEmpty(userDomainName))
            {
                userDomainName = UserMappedField.GetDefaultADFieldValue(msUser, "Account");
            }

            // Whitespace-only names are rejected here, after the fallback, since IsNullOrEmpty
            // above lets them through.
            if (string.IsNullOrWhiteSpace(userDomainName))
            {
                LogFacade.WriteWarning(string.Format(@"AD Synchronization. Unable to determine the full domain name for '{0}'.", msUser.AccountName), LogCategory.Security);
                return null;
            }

            // Check if the user name is actually a domain name rather than e-mail address
            if (!userDomainName.Contains('\\') && !userDomainName.Contains('@'))
            {
                LogFacade.WriteWarning(string.Format(@"AD Synchronization. '{1}' is invalid full domain name for '{0}'.", msUser.AccountName, userDomainName), LogCategory.Security);
                return null;
            }
            // The directory account name is the anchor used to find a user registered under
            // another domain name and as the rename target.
            string userAnchor = msUser.AccountName;

            // Assemble user identification info
            var userInfo = new WinIdentityInfo()
            {
                Name = userDomainName,
                Sid = string.Empty,
            };

            // Try to find a user that is already registered for the domain name
            EnterpriseUser user = sdao.GetRegisteredUserForWID(userInfo);

            // A user found only by anchor gets this domain name added to its associated accounts,
            // so the next run finds it by domain name directly.
            if (user == null)
            {
                // Try to find the user based ont he user-anchor still
                user = sdao.GetUserByName(userAnchor);
                if (user != null)
                {
                    var associated = sdao.GetAssociatedAccounts(user.BCID);

                    // Add the new domain name.
                    associated.Add(userInfo);

                    // Update the information in the store.
                    sdao.UpdateAssociatedAccounts(user.BCID, associated);
                }
            }
            else
            {
                // User found. Check if we should rename the user.
                if (syncConfig.RenameDuplicateAccounts && !string.IsNullOrEmpty(userAnchor) &&
                    !user.Name.Equals(userAnchor, StringComparison.OrdinalIgnoreCase))
                {
                    DebugLogger.WriteInformation("User '" + user.Name + "' renamed to '" + userAnchor + "'");
                    user.Name = userAnchor;
                    sdao.UpdateUser(user, 0);
                }
            }

            // Make sure the user is created in our system and possibly renamed based on the WID
            if (user == null)
            {
                // Only reached when neither the domain name nor the anchor matched an existing
                // user.
                user = sdao.EnsureUserExists(userInfo);
            }

            // OK, get an properly named user from storage
            if (user != null)
            {
                // Update only user that has defaultAccountName the same as we use for the current domain or the option "Take control of users outside the domain"
                // is enabled.
                if (syncConfig.Mode == UserSyncKind.SynchronizeAndControl ||
                    syncConfig.Mode == UserSyncKind.SynchronizeControlDomainUsers && string.Equals(user.DefaultAccountName, userDomainName, StringComparison.OrdinalIgnoreCase))
                {
                    // User found. Synchronize display name if syncing is enabled
                    if (syncConfig.FieldMappings != null && syncConfig.FieldMappings.Count > 0)
                    {
                        // Each field is written only when its mapped value is not exactly empty;
                        // existing values are kept otherwise.
                        string mapping = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Description");
                        if (mapping != string.Empty)
                        {
                            user.Description = mapping;
                        }

                        mapping = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Full Name");
                        if (mapping != string.Empty)
                        {
                            user.DisplayName = mapping;
                        }

                        mapping = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Title");
                        if (mapping != string.Empty)
                        {
                            user.Title = mapping;
                        }

                        mapping = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Initials");
                        if (mapping != string.Empty)
                        {
                            user.Initials = mapping;
                        }

                        // Sync the address
                        mapping = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Address");
                        if (mapping != string.Empty)
                        {
                            user.Address = mapping;
                        }

                        // Sync the OrganizationUnit
                        mapping = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Organization Unit");
                        if (mapping != string.Empty)
                        {
                            user.OrganizationUnit = mapping;
                        }

                        string mappedEmail = UserMappedField.GetADUserMappedFieldValue(msUser, syncConfig.FieldMappings, "Email Address");
                        // E-mail addresses are appended, never replaced, and skipped when already
                        // present ignoring case.
                        if (!string.IsNullOrEmpty(mappedEmail) && !user.MailAdressen.Exists(p => p.Equals(mappedEmail, StringComparison.OrdinalIgnoreCase)))
                        {
                            user.MailAdressen.Add(mappedEmail);
                        }
                    }

                    // Update the user
                    sdao.UpdateUser(user, 0);

                    DebugLogger.WriteInformation("Updating user data for '" + user.Name + "': DisplayName='" + user.DisplayName + "', DefaultAccountName=" + user.DefaultAccountName + ", OrganizationUnit: " + user.OrganizationUnit);
                }
            }

            return user;
        }
        #endregion  [Private Methods]
    }
}
