/*
 * Builds the settings for the electronic-signature credential prompt. The constructor sets the
 * defaults, and GetAuthenticationSettings then overrides them from the repository's transition
 * flag and from named server metadata properties. Each metadata value replaces a default only when
 * it is present with the expected runtime type.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianProxy.Supports.AML
{
    internal class AMLAuthSettings
    {
        /// <summary>
        /// Defaults: no default domain, transitions unsigned, 3 retries, and only the 0x1 flag set.
        /// </summary>
        public AMLAuthSettings()
        {
            CredDefDomain = string.Empty;
            SignTransitions = false;
            CredRetryCount = 3;
            CredFlags = 0x1; //CREDF_DOMAIN;
        }

        /// <summary>
        /// The default domain name for login.
        /// </summary>
        /// <remarks>Corresponds to [outCredDefDomain] parameter of AMQueryCredentials().</remarks>
        public string CredDefDomain { get; set; }

        /// <summary>
        /// Zero or more flags to modify the behavior of the e-sig dialog.
        /// </summary>
        /// <remarks>Corresponds to [inCredFlags] parameter of AMQueryCredentials().</remarks>
        public int CredFlags { get; set; }

        /// <summary>
        /// The number of times to retry login in case an attempt to connect is unsuccessfull.
        /// </summary>
        /// <remarks>Corresponds to [inCredRetryCount] parameter of AMQueryCredentials().</remarks>
        public int CredRetryCount { get; set; }

        /// <summary>
        /// Do transitions require authentication.
        /// </summary>
        public bool SignTransitions { get; set; }

        /// <summary>
        /// Throws ArgumentNullException for either null argument. SignTransitions always comes from
        /// the repository, while the other fields keep their defaults unless the metadata supplies
        /// a usable value.
        /// </summary>
        public static AMLAuthSettings GetAuthenticationSettings(BCRepository repository, BCServiceProvider services)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            AMLAuthSettings settings = new AMLAuthSettings()
            {
                SignTransitions = repository.UseESignOnTransitions,
            };

            // The metadata object is disposed once all named properties have been read.
            using (BCSMetadata meta = new BCSMetadata(services))
            {
                string defaultDomainName = meta.NamedProperties["ESIG_DEFAULT_DOMAIN_NAME"] as string;
                // A missing, non-string or empty domain leaves CredDefDomain as the empty default.
                if (!string.IsNullOrEmpty(defaultDomainName))
                {
                    settings.CredDefDomain = defaultDomainName;
                }

                object retryCount = meta.NamedProperties["ESIG_RETRY_COUNT"];
                // Only a boxed int is accepted; a short, a string or a missing value leaves the
                // retry count at 3.
                if (retryCount is int)
                {
                    settings.CredRetryCount = (int)retryCount;
                }

                object lockWSAfterFailures = meta.NamedProperties["ESIG_LOCK_WS_AFTER_RETRY_COUNT"];
                // Counts as on when the value is true or a positive short; a boxed int, even a
                // positive one, leaves the flag unset. The flag values are ORed into CredFlags, so
                // with this option and remember-user-name both on, CredFlags becomes 0x1 | 0x4 |
                // 0x10 = 0x15.
                if ((lockWSAfterFailures is bool && (bool)lockWSAfterFailures) ||
                    (lockWSAfterFailures is short && (short)lockWSAfterFailures > 0))
                {
                    settings.CredFlags |= 0x4; //CREDF_SET_INVALID_WS;
                }

                object rememberUsername = meta.NamedProperties["ESIG_REMEMBER_USER_NAME"];
                if ((rememberUsername is bool && (bool)rememberUsername) ||
                    (rememberUsername is short && (short)rememberUsername > 0))
                {
                    settings.CredFlags |= 0x10; //CREDF_REMEMBER_USER_NAME;
                }

                object rememberUsernameForBatch = meta.NamedProperties["ESIG_REMEMBER_USER_NAME_FOR_BATCH"];
                // Checked on its own, with no dependence on the remember-user-name flag above, so
                // either flag can be set without the other.
                if ((rememberUsernameForBatch is bool && (bool)rememberUsernameForBatch) ||
                    (rememberUsernameForBatch is short && (short)rememberUsernameForBatch > 0))
                {
                    settings.CredFlags |= 0x20; //CREDF_REMEMBER_USER_NAME_FOR_BATCH;
                }
            }

            return settings;
        }
    }
}
