/*
 * Serves JSON web methods for managing layer translation tables, their rules and the repositories
 * assigned to them, plus a two-step import of tables from an uploaded zip. Most methods open a
 * service client per call, return an anonymous object with a Success flag, and turn exceptions
 * into a Message instead of throwing. Save and delete can first run a site-administrator check
 * that compares the sites behind the affected repositories with the sites the current user
 * administers. Import needs UploadTablesFile to run first: it stores the parsed tables in the
 * user's preference settings under a per-user key, which ImportSelectedTables later reads back and
 * filters.
 */
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Supports;
using FenveTor.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Configuration;

namespace FenveTor.Hyperion.Business.WebApi
{
    /// <summary>
    /// Note to remember: ALL 'Tags' and 'Keys' need to be UPPERCASED without spaces between words/tags
    /// </summary>
    public class LayerTranslationApi : JsonServiceBase
    {
        #region Layer Definition

        /// <summary>
        /// Returns every table from the layer translation service unfiltered; the client is
        /// disposed before the anonymous result reaches the caller.
        /// </summary>
        [JsonMethod("LT_LOAD_TABLES")]
        public object LoadTables()
        {
            try
            {
                using (var agent = ProxyFacade.GetLayerTranslationClientContract())
                {
                    var result = agent.Client.GetLayerTranslationTables();
                    return new { Success = true, Result = result };
                }
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message };
            }
        }


        /// <summary>
        /// A tableID of zero or less means a new table is being edited, so nothing is fetched from
        /// the service.
        /// </summary>
        [JsonMethod("LT_LOAD_TABLE_DETAILS")]
        public object LoadTableDetails(int tableID)
        {
            try
            {
                using (var service = ProxyFacade.GetLayerTranslationClientContract())
                {
                    LayerTranslationTable layerTranslationTable = null;
                    var ltrs = new List<LayerTranslationRule>();
                    List<string> ltrsForRep = null;
                    if (tableID > 0)
                    {
                        layerTranslationTable = service.Client.GetLayerTranslationTableByID(tableID);
                        ltrs = service.Client.GetLayerTranslationRulesByID(tableID);
                        ltrsForRep = service.Client.GetLayerTranslationRepositories(tableID);
                    }
                    else
                    {
                        // The placeholder table has ID -1, the rules list stays empty and Repos
                        // stays null, which is what the client receives for a new table.
                        layerTranslationTable = new LayerTranslationTable
                        {
                            ID = -1,
                            Name = string.Empty,
                            Description = string.Empty
                        };
                    }

                    return new { Success = true, Result = layerTranslationTable, Rules = ltrs, Repos = ltrsForRep };
                }
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Throws <see cref="UnauthorizedAccessException"/> if not granted
        /// </summary>
        /// <param name="tableID"></param>
        /// <param name="repForAssign"></param>
        internal void IsSiteAdminAccessGrantedForRepositories(int tableID, List<string> repForAssign = null)
        {
            // success starts false and only the comparison below can set it, so every path that
            // skips that comparison ends in the UnauthorizedAccessException at the end.
            var success = false;
            using (var service = ProxyFacade.GetLayerTranslationClientContract())
            {
                var reps = new List<string>();
                // The repositories to check are the table's current ones (when it already exists)
                // plus any about to be assigned; duplicates are kept and each is counted
                // separately.
                if (tableID > 0)
                {
                    reps.AddRange(service.Client.GetLayerTranslationRepositories(tableID));
                }

                if (repForAssign != null)
                {
                    reps.AddRange(repForAssign);
                }

                // With no repositories at all, success stays false and the method throws.
                if (reps.Count > 0)
                {
                    var siteIDsCurrentUserHasAccess = new List<int>();

                    var siteIDsUserNeedsAccess = new List<int>();

                    // Example: repositories A and B resolve to sites 3 and 5 while the user
                    // administers sites 3 and 7; count ends at 1, below 2, so access is denied.
                    var count = 0; // this var will mark as Success=true when count >= repostories.Count

                    using (var bcmc = ProxyFacade.GetBCMeridianConfigClientContract())
                    {
                        foreach (var repo in reps)
                        {
                            // Each repository name is resolved as a Spartacus registered system to
                            // the site it belongs to.
                            siteIDsUserNeedsAccess.Add(bcmc.Client.LoadRegisteredSystem(repo, DmsCategory.Spartacus).SiteID);
                        }
                    }

                    using (var ums = ProxyFacade.GetUserManagementClientContract())
                    {
                        // Sites are requested from index 0 with int.MaxValue as the size so that
                        // every site the user administers is included.
                        foreach (var site in ums.Client.GetSitesForAdmin(SecurityUtils.UserID, 0, int.MaxValue).Items)
                        {
                            siteIDsCurrentUserHasAccess.Add(site.BCID);
                        }
                    }

                    foreach (var id in siteIDsUserNeedsAccess)
                    {
                        if (siteIDsCurrentUserHasAccess.Contains(id))
                        {
                            ++count;
                        }
                    }

                    if (count >= siteIDsUserNeedsAccess.Count)
                    {
                        success = true;
                    }
                }

                // When no repositories are being assigned, the call comes from DeleteTable; once
                // access is granted, the table's repository assignments are cleared here before
                // the table itself is deleted.
                if (success && repForAssign == null) {
                    //here we assume the User has access to the repos that are
                    //already assigned and we dont need to show the error during delete
                    service.Client.UpdateLayerTranslationRepositories(tableID, new List<string>());
                }
            }
            if (!success)
            {
                throw new UnauthorizedAccessException(string.Format(
                    "Access denied! User '{0}' doesn't have privilege to continue current operation.",
                    SecurityUtils.UserName));
            }
        }


        /// <summary>
        /// The site check runs only in site mode (smode) and only when the table already exists or
        /// repositories are being assigned, so a new table with no repositories skips it.
        /// </summary>
        [JsonMethod("LT_SAVE_TABLE", EnterprisePermission.PUB_ADM_LT_EDIT, EnterprisePermission.PUB_ADM_CV_EDIT)]
        public object SaveTable(LayerTranslationTable table, List<LayerTranslationRule> rules, List<string> repos, bool smode)
        {
            try
            {
                var id = table.ID;
                if (id > 0 || (repos != null && repos.Count > 0))
                {
                    if (smode)
                    {
                        // An UnauthorizedAccessException thrown here is caught below, so the
                        // caller receives Success false with the denial message and nothing is
                        // saved.
                        IsSiteAdminAccessGrantedForRepositories(id, repos);
                    }
                }

                using (var service = ProxyFacade.GetLayerTranslationClientContract())
                {
                    // New tables must have a unique name; the ArgumentException for a duplicate is
                    // returned as the failure message.
                    if (id <= 0)
                    {
                        var tbl = service.Client.GetLayerTranslationTableByName(table.Name);
                        if (tbl != null)
                        {
                            throw new ArgumentException("Layer translation table '" + table.Name + "' already exists");
                        }

                        // The ID assigned by the service replaces the incoming one, so the rules
                        // and repositories below are stored against the newly created table.
                        id = service.Client.CreateLayerTranslationTable(table).ID;
                    }
                    else
                    {
                        service.Client.UpdateLayerTranslationTable(table);
                    }

                    // Rules and repositories are written after the table exists, for both new and
                    // updated tables, and the final ID is returned to the client.
                    service.Client.UpdateLayerTranslationRules(id, rules);
                    service.Client.UpdateLayerTranslationRepositories(id, repos);

                    return new { Success = true, ID = id };
                }
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message };
            }
        }

        [JsonMethod("LT_DELETE_TABLE", EnterprisePermission.PUB_ADM_LT_EDIT, EnterprisePermission.PUB_ADM_CV_EDIT)]
        public object DeleteTable(int tableID, bool smode)
        {
            try
            {

                // In site mode the access check also clears the table's repository assignments
                // when it succeeds, before the deletion below.
                if (smode)
                {
                    IsSiteAdminAccessGrantedForRepositories(tableID);
                }

                using (var service = ProxyFacade.GetLayerTranslationClientContract())
                {
                    service.Client.DeleteLayerTranslationTable(tableID);
                    return new { Success = true };
                }
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message };
            }
        }

        #endregion Layer Definition

        #region Import
        [JsonMethod("LT_UPLOAD_TABLES_TO_IMPORT", EnterprisePermission.PUB_ADM_LT_EDIT)]
        public object UploadTablesFile()
        {
            string tempFilePath = null;
            try
            {
                // Get the uploaded file
                var file = HttpContext.Current.Request.Files["file"];
                // The upload must arrive as a form field named "file" with content; otherwise an
                // ArgumentException with no message is returned as the failure.
                if (file == null || file.ContentLength <= 0)
                {
                    throw new ArgumentException();
                }

                tempFilePath = CommonUtilities.GetTempFilePath("CYDETOR_PROFILES_ZIP");
                // Save the uploaded file
                file.SaveAs(tempFilePath);

                // Throws a wrapped exception with a fixed "Invalid Zip File" message when the
                // archive cannot be read.
                var configurations = ExtractTablesListFromFile(tempFilePath);

                // The parsed tables are held in the user's settings under the per-user key, so
                // ImportSelectedTables can read them in a later request; a second upload by the
                // same user replaces them.
                AdminFacade.PreferenceService.SaveUserSettings<LayerTranslationsList>(GetLayerTranslationesKey(), configurations);

                // Only the table definitions are returned so the client can let the user pick
                // which ones to import.
                return new
                {
                    Success = true,
                    Result = configurations.Select(x => x.Table).ToList()
                };
            }
            catch (Exception ex)
            {
                return new { Success = false, Message = ex.Message };
            }
            finally
            {
                // Schedule for temporary clean up
                if (!string.IsNullOrWhiteSpace(tempFilePath)) AdminFacade.DoTempCleanUp(tempFilePath);
            }
        }

        [JsonMethod("LT_IMPORT_SELECTED_TABLES", EnterprisePermission.PUB_ADM_LT_EDIT)]
        public object ImportSelectedTables(string taskDescription, List<string> selectedTables)
        {
            try
            {
                // Fails when no upload has been stored for this user or the stored list is empty.
                var configurations = AdminFacade.PreferenceService.GetUserSettings<LayerTranslationsList>(GetLayerTranslationesKey());
                if (configurations == null || configurations.Count() <= 0)
                {
                    throw new ArgumentException();
                }

                // A null selection imports every stored table; otherwise tables are kept by exact
                // name match, so a selection matching nothing leaves an empty list.
                if (selectedTables != null)
                {
                    configurations.RemoveAll(x => !selectedTables.Contains(x.Table.Name));
                }
                    
                using (var cfgClient = ProxyFacade.GetConfigurationClientContract())
                {
                    var agent = cfgClient.Client;
                    // Tables with the same name as existing ones are replaced, and the result is
                    // the import task returned by the configuration service.
                    var task = agent.ImportLayerTranslations(new LayerTranslationsImportInput
                    {
                        List = configurations,
                        ReplaceExistingWithSameName = true,
                        Description = taskDescription,
                        RequestedByUserID = SecurityUtils.UserID,
                        UseSurrogateProcess = false
                    });
                    return new { Success = true, Result = task };
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.CloudHosting);
                return new { Success = false, Message = ex.Message };
            }
        }

        #endregion

        #region Repos
        [JsonMethod("LT_GET_SITE_REPOSITORIES", EnterprisePermission.PUB_ADM_LT_EDIT, EnterprisePermission.PUB_ADM_CV_EDIT)]
        public object GetSiteRepositories(bool siteMode)
        {
            try
            {
                using (var agent = ProxyFacade.GetBCMeridianConfigClientContract())
                {
                    var repos = agent.Client.LoadAllRegisteredSystems();
                    // Only Spartacus registered systems are offered as repositories.
                    repos.RemoveAll(s => s.Category != DmsCategory.Spartacus);

                    // In site mode the list is narrowed to repositories whose site is one the
                    // current user administers, matching the comparison used by the access check.
                    if (siteMode)
                    {
                        using (var iums = ProxyFacade.GetUserManagementClientContract())
                        {
                            var sites = iums.Client.GetSitesForAdmin(SecurityUtils.UserID, 0, Int32.MaxValue);

                            // Iterating over a ToList copy lets repos be modified inside the loop
                            // without invalidating the enumeration.
                            foreach (var repo in repos.ToList())
                            {
                                if (!sites.Items.Any(s => s.BCID == repo.SiteID))
                                {
                                    repos.Remove(repo);
                                }
                            }
                        }
                    }

                    // Only repository names are sent to the client.
                    return new { Success = true, Result = repos.Select(s => new { Name = s.Name }) };
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, LogCategory.CloudHosting);
                return new { Success = false, Message = ex.Message };
            }
        }
        #endregion Repos

        #region Accessories

        /// <summary>
        /// Reads LayerTranslationConfiguration.xml from the zip and deserializes it as a
        /// LayerTranslationsList; a missing result counts as a failure.
        /// </summary>
        internal LayerTranslationsList ExtractTablesListFromFile(string file)
        {
            try
            {
                var list = CommonUtilities.ExtractFromZipFile<LayerTranslationsList>(file,
                    "LayerTranslationConfiguration.xml");
                if (list == null)
                {
                    throw new ArgumentException();
                }

                return list;
            }
            catch (Exception ex)
            {
                // Every failure, including the ArgumentException above, is logged and rethrown as
                // a generic Exception with a fixed message, keeping the cause as the inner
                // exception.
                const string mfex = "Invalid Zip File. Failed to Extract Layer Translation Configurations from it.";
                LogFacade.WriteError(mfex + ". Message: " + ex.Message, LogCategory.CloudHosting);
                throw new Exception(mfex, ex);
            }
        }

        /// <summary>
        /// Builds the settings key from the current user's identity name, so uploads by different
        /// users are kept apart; upload and import must run under the same identity to share the
        /// stored list.
        /// </summary>
        private string GetLayerTranslationesKey()
        {
            return String.Format("CACHE_LAYERTRANSLATIONSPROFILES_FOR_IMPORT_USER_NAME_{0}", HttpContext.Current.User.Identity.Name);
        }
        #endregion


    }
}
