/*
 * Holds the domain, token lifetime and forms-login switch. Default builds a fresh value from the
 * current process environment.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Security
{
    [Serializable]
    public class AuthenticationSettings
    {
        public string DomainName { get; set; }

        public int TokenLifetime { get; set; }

        public bool FormsAuthenticationEnabled { get; set; }

        /// <summary>
        /// Creates a new instance on each read, so changing the result never changes what later
        /// callers get. The domain comes from Environment.UserDomainName of the account running the
        /// process.
        /// </summary>
        public static AuthenticationSettings Default
        {
            get
            {
                return new AuthenticationSettings
                {
                    DomainName = Environment.UserDomainName,
                    FormsAuthenticationEnabled = false,
                    TokenLifetime = 0
                };
            }
        }
    }
}
