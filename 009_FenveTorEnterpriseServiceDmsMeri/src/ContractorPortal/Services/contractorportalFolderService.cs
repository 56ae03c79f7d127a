/*
 * Exposes folder read, list, update, create and delete operations as a WCF service, each a thin
 * wrapper over BCMeridianProjectHelper. Every method first passes the caller's vault to
 * TryOpenVault and only then calls the matching helper folder method, so that order holds in all
 * five. Any exception is handed to WriteError as its message only and then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Helpers;
using FenveTor.EnterpriseService.Contracts.DataContracts.ContractorPortal;

namespace FenveTor.EnterpriseService.Dms.Meridian.ContractorPortal.Services
{
    /// <summary>
    /// PerSession gives each client session its own instance of this service under WCF.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.PerSession)]
    public class ContractorPortalFolderService : ServerUtility.EnterpriseServiceBase, Contracts.Dms.IContractorPortalFolderService
    {
        public Dictionary<String, Object> GetFolder(MeridianVault Vault, string FolderID, List<string> ReturnProps)
        {
            try
            {
                BCMeridianProjectHelper.TryOpenVault(Vault);
                // The helper's result is returned as is, with no reshaping or filtering in this
                // layer.
                return BCMeridianProjectHelper.getFolderById(FolderID, ReturnProps);
            }
            catch (Exception ex)
            {
                WriteError(ex.Message);
                // A bare throw keeps the original stack trace, so the caller still receives the
                // failure after it has been written.
                throw;
            }
        }

        public List<Dictionary<String, Object>> GetFolders(MeridianVault Vault, int Limit, List<string> ReturnProps)
        {
            try
            {
                BCMeridianProjectHelper.TryOpenVault(Vault);
                // The folder type used to filter the listing comes from the vault object, not from
                // a separate caller argument.
                return BCMeridianProjectHelper.getFolders(Limit, Vault.ProjectFolderType, ReturnProps);
            }
            catch (Exception ex)
            {
                WriteError(ex.Message);
                throw;
            }
        }

        public void UpdateFolder(MeridianVault Vault, String FolderID, Dictionary<String, Object> PropNameValues)
        {
            try
            {
                BCMeridianProjectHelper.TryOpenVault(Vault);
                BCMeridianProjectHelper.editFolder(FolderID, PropNameValues);
            }
            catch (Exception ex)
            {
                WriteError(ex.Message);
                throw;
            }
        }

        public string CreateFolder(FolderCreateRequest Folder)
        {
            try
            {
                // Here the vault travels inside the request object, while the other methods take
                // it as a separate parameter.
                BCMeridianProjectHelper.TryOpenVault(Folder.Vault);
                return BCMeridianProjectHelper.CreateFolder(Folder.FolderType, Folder.FolderPath, Folder.DisplayName);
            }
            catch (Exception ex)
            {
                WriteError(ex.Message);
                throw;
            }
        }

        public void DeleteFolder(MeridianVault Vault, string FolderID)
        {
            try
            {
                BCMeridianProjectHelper.TryOpenVault(Vault);
                BCMeridianProjectHelper.deleteFolder(FolderID);
            }
            catch (Exception ex)
            {
                WriteError(ex.Message);
                throw;
            }
        }
    }
}
