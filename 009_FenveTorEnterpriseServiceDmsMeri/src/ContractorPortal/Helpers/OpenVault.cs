/*
 * Keeps one shared Meridian repository in static fields and hands out transactions on it.
 * DoOpenVault records the server, vault and collection from a request, checks the connector
 * license when needed and opens the repository. CreateMeridianTransaction reopens it if it is
 * missing, disposed, pointed at another vault or server, or has lost its server link, then starts
 * a transaction. IsOpen decides whether a new repository is needed, and OpenRepository creates it
 * and records which vault and server it belongs to. The list and map builders read property
 * definitions from the open repository, so they need a successful open first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Licensing;
using FenveTor.EnterpriseService.ServerUtility;
using WcfServiceCatalog = FenveTor.EnterpriseService.ServerUtility.WcfServiceCatalog;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using DBNull = System.DBNull;
using FenveTor.EnterpriseService.Dms.Meridian.Helpers;
using System.Runtime.InteropServices;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers
{
    internal static class OpenVault
    {
        /// <summary>
        /// Target of the next open, overwritten by every DoOpenVault call and shared by all callers
        /// because the class is static.
        /// </summary>
        private static string _vaultName;
        private static string _serverName;
        private static string _collection;
        /// <summary>
        /// The single shared repository; null before the first open and after CloseRepository.
        /// </summary>
        private static BCRepository _repository;
        /// <summary>
        /// Set only by a successful CheckBCSLicense; a failed check throws and leaves it unchanged.
        /// </summary>
        private static bool licenseChecked = false;

        /// <summary>
        /// Uppercased vault and server key of the repository last opened, which IsAnotherVault
        /// compares against.
        /// </summary>
        private static string LastOpenedVault;
        private static string LastUsedEmdServer;

        /// <summary>
        /// Opens the BCRepository defined by the input IBCVaultRequest
        /// </summary>
        /// <param name="MeridianInfo">An object containing all
        /// information necessary to open a BCRepository.</param>
        /// <returns>Returns true if the BCRepository was opened.</returns>
        /// <requires>The user must have the "Can view" permissions on the Vault.</requires>
        public static bool DoOpenVault(MeridianVault MeridianInfo)
        {
            _serverName = MeridianInfo.Server;
            _vaultName = MeridianInfo.DataStore;
            _collection = MeridianInfo.Collection;

            // The license is checked on the first call and again whenever the server differs from
            // the last server a repository was opened on; requests with SkipConnectorLicense set
            // never trigger it.
            if (!MeridianInfo.SkipConnectorLicense)
            {
                if (!licenseChecked || IsAnotherEdmServer())
                {
                    licenseChecked = CheckBCSLicense();
                }
            }

            // True only when this call created a new repository;
            // BCMeridianProjectHelper.TryOpenVault relies on that to rebuild its caches.
            return OpenRepository();
        }

        public static BCRepository CreateMeridianTransaction()
        {
            // Makes sure the shared repository matches the last recorded vault and server and
            // still answers before a transaction is started from it.
            OpenRepository();
            return _repository.NewTransaction();
        }

        public static void CloseRepository()
        {
            if (_repository != null)
            {
                // Rolls back before disposing so that pending changes on the shared repository are
                // discarded.
                _repository.Rollback();
                _repository.Dispose();
                _repository = null;
            }
        }

        /// <summary>
        /// Either returns true or throws: a license whose part number contains the project portal
        /// code is checked first, then one containing the BCS code, and with neither an
        /// ApplicationException names both codes. A failure to obtain the licensing service is also
        /// wrapped in an ApplicationException.
        /// </summary>
        private static bool CheckBCSLicense()
        {
            bool result = false;
            ILicensingService soapClient;
            try
            {
                soapClient = WcfServiceCatalog.Wcf.Catalog.GetService<ILicensingService>();
            }
            catch (Exception e)
            {
                throw new ApplicationException("Failed to initiate license service.", e);
            }
            var currentLicenses = soapClient.GetRegisteredLicenses();

            if (currentLicenses.FindIndex(lic => lic.PartNumber.Contains(LicenseCodes.BCMeridianProjectPortalLicense)) == -1)
            {
                if (currentLicenses.FindIndex(lic => lic.PartNumber.Contains(LicenseCodes.BCMeridianBCSLicense)) == -1)
                {
                    throw new ApplicationException(
                        string.Format("No license available ({0} or {1}).",
                            LicenseCodes.BCMeridianProjectPortalLicense,
                            LicenseCodes.BCMeridianBCSLicense));
                }
                result = true;   // Connector Server
            }
            else
            {
                result = true;   // Connector Express
            }
            return result;
        }

        private static bool OpenRepository()
        {
            // IsOpen returns true when a new repository is needed, and only then is one created
            // here.
            bool result = IsOpen();
            if (result)
            {
                BCRepository repos;
                try
                {
                    repos = new BCRepository(_vaultName, _serverName, true);
                }
                catch (MeridianException e)
                {
                    // Meridian errors while opening are rethrown as InvalidOperationException with
                    // the same message and the original as inner exception.
                    throw new InvalidOperationException(e.Message, e);
                }
                _repository = repos;

                // Recorded only after the open succeeds, so a failed open keeps the previous vault
                // and server as the basis for later comparisons.
                LastOpenedVault = VaultMachineString(_vaultName, _serverName);
                LastUsedEmdServer = _serverName;
            }

            return result;
        }

        /// <summary>
        /// Is repository open?
        /// </summary>
        /// <returns></returns>
        private static bool IsOpen()
        {
            // Returns true when none exists or it is disposed, and also after closing it when
            // vault or server changed; otherwise it probes the live repository by reading
            // ServerTime.
            bool isOpen = false;
            if (_repository == null || _repository.IsDisposed)
            {
                isOpen = true;
            }
            else
            {

                if (IsAnotherVault())
                {
                    CloseRepository();
                    isOpen = true;
                }
                else
                {
                    try
                    {
                        var t = _repository.ServerTime;
                    }
                    catch (MeridianException e)
                    {
                        // Only a MeridianException whose inner COM error carries this one code
                        // leads to a reopen; any other code is rethrown as
                        // InvalidOperationException showing the code and message.
                        var comException = (COMException)e.InnerException;
                        if (comException.ErrorCode != -2147417848)
                        {
                            throw new InvalidOperationException(string.Format("{0} ({1})", comException.ErrorCode, comException.Message), e);
                        }
                        isOpen = true;
                    }
                }
            }
            return isOpen;
        }

        private static bool IsAnotherVault()
        {
            // The collection is not part of the key, so changing only the collection keeps the
            // open repository.
            if (!VaultMachineString(_vaultName, _serverName).Equals(LastOpenedVault))
            {
                return true;
            }
            return false;
        }
         
        private static string VaultMachineString(string vault, string machine)
        {
            // Example: vault "Docs" on server "srv01" gives "DOCS_SRV01", so names differing only
            // in letter case count as the same vault.
            return string.Format("{0}_{1}", vault, machine).ToUpper();
        }

        private static bool IsAnotherEdmServer()
        {
            // LastUsedEmdServer is null before the first open, so the first check always reports
            // another server; unlike the vault key, this comparison is case-sensitive.
            if (!_serverName.Equals(LastUsedEmdServer))
            {
                return true;
            }
            return false;
        }

        public static List<string> createPropDefList()
        {
            List<string> result = new List<string>();
            foreach (BCPropertyDef propdef in _repository.Environment.AllDocumentProperties)
            {
                result.Add(propdef.FullName);
            }
            return result;
        }

        /// <summary>
        /// Each definition's position in AllDocumentProperties becomes its index; Dictionary.Add
        /// throws if two definitions share a FullName.
        /// </summary>
        public static Dictionary<string,int> indexOfAllProperties()
        {
            BCReadOnlyCollection<BCPropertyDef> properties = _repository.Environment.AllDocumentProperties;
            Dictionary<string, int> result = new Dictionary<string, int>();
            int i = 0;
            foreach (BCPropertyDef propdef in properties)
            {
                result.Add(propdef.FullName, i);
                i++;
            }
            return result;
        }

        /// <summary>
        /// Same positions as indexOfAllProperties, with each property's type stored alongside.
        /// </summary>
        public static Dictionary<string, BCMeridianDocumentHelper.PropInfo> indexOfAllProperties2()
        {
            BCReadOnlyCollection<BCPropertyDef> properties = _repository.Environment.AllDocumentProperties;
            Dictionary<string, BCMeridianDocumentHelper.PropInfo> result = new Dictionary<string, BCMeridianDocumentHelper.PropInfo>();
            int i = 0;
            foreach (BCPropertyDef propdef in properties)
            {
                result.Add(propdef.FullName, new BCMeridianDocumentHelper.PropInfo{ propIndex = i, propType = propdef.Type});
                i++;
            }
            return result;
        }

        #region Folder Properties

        public static List<string> createPropDefListFolder()
        {
            List<string> result = new List<string>();
            foreach (BCPropertyDef propdef in _repository.Environment.AllFolderProperties)
            {
                result.Add(propdef.FullName);
            }
            return result;
        }

        /// <summary>
        /// Folder counterpart of indexOfAllProperties; BCMeridianProjectHelper uses these positions
        /// to index the values LoadPropertyValues returns for AllFolderProperties.
        /// </summary>
        public static Dictionary<string, int> indexOfAllPropertiesFolder()
        {
            BCReadOnlyCollection<BCPropertyDef> properties = _repository.Environment.AllFolderProperties;
            Dictionary<string, int> result = new Dictionary<string, int>();
            int i = 0;
            foreach (BCPropertyDef propdef in properties)
            {
                result.Add(propdef.FullName, i);
                i++;
            }
            return result;
        }

        #endregion
    }
}
