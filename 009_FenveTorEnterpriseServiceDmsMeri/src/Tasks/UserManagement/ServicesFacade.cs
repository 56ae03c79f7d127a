/*
 * Routes user and group lookups to one of two WCF services: when Nebula.Custom.IsHosted is true
 * the Azure directory service is called without the directory specification, otherwise the
 * on-premises directory service receives it.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.MicrosoftDirectory;
using FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.Dms;
using System.Collections.ObjectModel;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;

namespace FenveTor.EnterpriseService.Dms.Meridian.Tasks.UserManagement
{
    /// <summary>
    /// Temporarily add provision to get stuff from ADAzure...
    /// </summary>
    internal static class ServicesFacade
    {
        /// <summary>
        /// The specification must be non-null even on the hosted path, where only groupName is
        /// sent.
        /// </summary>
        public static Collection<MicrosoftDirectoryUser> GetMicrosoftUsers(MicrosoftDirectorySpecification activeDirectory, string groupName)
        {
            if (activeDirectory == null)
                throw new ArgumentNullException(nameof(activeDirectory));

            if (Nebula.Custom.IsHosted)
            {
                return Wcf.Catalog.GetService<IMicrosoftAzureDirectoryService>().GetUsers(groupName);
            }
            
            return Wcf.Catalog.GetService<IMicrosoftDirectoryService>().GetUsers(activeDirectory, groupName);
        }

        public static Collection<EnterpriseUserGroup> GetMicrosoftUserGroups(MicrosoftDirectorySpecification activeDirectory)
        {
            if (activeDirectory == null)
                throw new ArgumentNullException(nameof(activeDirectory));

            if (Nebula.Custom.IsHosted)
            {
                // The null argument is cast to string so the call resolves to the string-typed
                // GetUserGroups overload; the on-premises branch does the same.
                return Wcf.Catalog.GetService<IMicrosoftAzureDirectoryService>().GetUserGroups((string)null);
            }

            return Wcf.Catalog.GetService<IMicrosoftDirectoryService>().GetUserGroups(activeDirectory, (string)null);
        }
    }
}
