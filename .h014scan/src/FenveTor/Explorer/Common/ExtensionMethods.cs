using System.Security.Principal;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;

namespace FenveTor.Explorer.Common
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Starts impersonating the identity in clientContext. The caller owns the returned
        /// UserImpersonation.
        /// </summary>
        public static UserImpersonation Impersonate(this IIdentity identity, MeridianClientContext clientContext)
        {
            return new UserImpersonation(identity,clientContext);
        }
    }
}
