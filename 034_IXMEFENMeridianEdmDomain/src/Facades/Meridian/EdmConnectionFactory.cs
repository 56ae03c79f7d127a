/*
 * Resolves a registered Meridian vault by id or data store name and opens repository connections
 * to it that impersonate the current user. Open and GetIfHasAccess both go through
 * GetRegisteredVault and OpenEdmConnection, then check the list-content privilege on the
 * repository root. Open throws when that privilege is missing, while GetIfHasAccess returns null.
 * CheckConnection only shows that a repository object can be constructed and disposed.
 */
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.Dms;
using IXMEFEN.MeridianEdm.Domain.ExceptionHandling;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Security;
using System.Linq;
using System.Runtime.InteropServices;
using System;
using System.Diagnostics.CodeAnalysis;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    [ExcludeFromCodeCoverage]
    public sealed class EdmConnectionFactory : IEdmConnectionFactory
    {
        /// <summary>
        /// Privilege checked on the repository root to decide whether the user may use the vault at
        /// all.
        /// </summary>
        private const string EnclosureListContentPrivilege = "_ENCLOSURE_LISTCONTENT";

        private readonly IEnterpriseServiceProvider _services;
        private readonly IEdmContext _context;
        private readonly ILocalizedValuesProvider _localization;

        public EdmConnectionFactory(
            IEnterpriseServiceProvider services,
            IEdmContext context,
            ILocalizedValuesProvider localization)
        {
            _services = services;
            _context = context;
            _localization = localization;
        }

        /// <summary>
        /// Returns an open repository that the caller must dispose. Throws
        /// EdmResourceNotFoundException for an unknown vault, and UnauthorizedAccessException with
        /// a localized message naming the vault id when access is refused.
        /// </summary>
        public BCRepository Open(string vaultId)
        {
            var vault = GetRegisteredVault(vaultId);
            var repository = OpenEdmConnection(vaultId, vault.DataStore, vault.Server);
            var rootId = repository.Root.ID;

            if (!EdmHelpers.HasPrivilege(repository, EnclosureListContentPrivilege, rootId))
            {
                throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedAccessVault"), vaultId));
            }

            return repository;
        }

        public void CheckConnection(string vaultId)
        {
            var vault = GetRegisteredVault(vaultId);
            // Any failure surfaces as an exception from the constructor; no impersonation or
            // privilege check happens here.
            using (new BCRepository(vault.DataStore, vault.Server))
            { }
        }

        public MeridianVaultDefinition GetIfHasAccess(string vaultId)
        {
            var vault = GetRegisteredVault(vaultId);
            using (var server = new BCServer(vault.Server))
            {
                // A data store not installed on the server yields null before any repository is
                // opened; names are compared without regard to case.
                if (!server.InstalledDataStores.Contains(vault.DataStore, StringComparer.OrdinalIgnoreCase))
                    return null;
            }
            using (var repository = OpenEdmConnection(vaultId, vault.DataStore, vault.Server))
            {
                var rootId = repository.Root.ID;
                var hasAccess = EdmHelpers.HasPrivilege(repository, EnclosureListContentPrivilege, rootId);

                if (!hasAccess)
                    return null;

                // Id keeps the caller's identifier, while VaultId comes from the repository's web
                // access location.
                return new MeridianVaultDefinition
                {
                    Id = vaultId,
                    VaultId = repository.WebAccessLocationID,
                    Name = repository.DisplayName
                };
            }
        }

        private BCRepository OpenEdmConnection(string vaultId, string dataStoreName, string machineName)
        {
            try
            {
                var repository = new BCRepository(dataStoreName, machineName);
                var user = _context.GetCurrentUser();
                // The connection is switched to the current user's name and domain before it is
                // returned, so later privilege checks apply to that user.
                EdmHelpers.ImpersonateConnection(repository,
                    user.Name, user.Domain);

                return repository;
            }
            catch (MeridianException e)
            {
                // Access denial is rethrown with the localized vault message, COM failures are
                // wrapped as EdmException, and any other MeridianException is rethrown unchanged.
                if (e.InnerException is UnauthorizedAccessException)
                {
                    throw new UnauthorizedAccessException(string.Format(_localization.GetString("Error_UnauthorizedAccessVault"), vaultId), e);
                }
                if (e.InnerException is COMException)
                {
                    throw new EdmException(e.Message, e);
                }
                throw;
            }
        }

        private MeridianSpecification GetRegisteredVault(string vaultId)
        {
            MeridianSpecification vault;
            using (var conf = _services.GetEnterpriseService<IMeridianConfiguration>())
            {
                // Looks up the registered id first. If that finds nothing, it uses the first
                // registered system whose DataStore equals vaultId, ignoring case.
                vault = (MeridianSpecification)conf.Client.LoadRegisteredSystem(vaultId, DmsCategory.Meridian);
                if (vault == null)
                {
                    vault = conf.Client.LoadAllRegisteredSystems()
                        .FirstOrDefault(x => string.Equals(x.DataStore, vaultId, StringComparison.OrdinalIgnoreCase));
                }
            }

            if (vault == null)
                throw new EdmResourceNotFoundException(string.Format(_localization.GetString("Error_NotFoundVault"), vaultId));

            return vault;
        }

    }
}
