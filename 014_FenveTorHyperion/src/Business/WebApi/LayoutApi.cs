/*
 * Provides admin JSON operations for repository view layouts: cache resets, deploying and
 * reverting drafts, taking over drafts, exporting and importing layout bundles, and creating,
 * editing, copying, reordering, renaming and removing view schemas. Most methods pass their
 * arguments to AdminFacade and wrap its result in an anonymous object with a success flag. A few
 * return the facade's value directly or build the JSON text by hand. The new-view and precondition
 * methods do more work here: they keep only repositories whose views can be configured and collect
 * each repository's document, object-tag and area queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using FenveTor.Logging;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Handlers;
using FenveTor.Hyperion.Supports;
using CYDETOR = FenveTor.ExplorerServer;

namespace FenveTor.Hyperion.Business.WebApi
{
    #region public class LayoutApi

    public class LayoutApi : JsonServiceBase
    {

        #region Response: RESETEXPLORERCACHE
        [JsonMethod("RESETEXPLORERCACHE", EnterprisePermission.Admin)]
        public object ResetExplorerCache(bool onlyIIS = false)
        {
            // The steps run in this order: configuration bootstrap, application restart and cache
            // clear, layout cache reset in this process, and only then the remote reset.
            BootStrapper.TryBLConfig();
            CYDETOR.DaldeVik.Application.Restart(true);
            CYDETOR.DaldeVik.Application.ClearCache();
            LayoutFacade.ResetCacheItems();

            // onlyIIS defaults to false, so an argument-free call also asks the configuration
            // service to reset its own cache in the WebToService direction.
            if (!onlyIIS)
            {
                using (var service = ProxyFacade.GetDaldeVikConfigClientContract())
                {
                    service.Client.ResetCache(ResetCacheRequestDirection.WebToService);
                }
            }

            // Always reports success; any failure in the steps above escapes as an exception
            // instead.
            return new { success = true };
        }

        [JsonMethod("LOAD_ALL_VIEWS_IN_CONFIG")]
        public object LoadClientViews()
        {
            List<RepositoryLayoutConfiguration> toBeDeployedItems = null;
            // Only the return value reaches the client; the list of items still to be deployed,
            // returned through the out parameter, is discarded.
            return AdminFacade.LoadLayoutDataForConfigPage(out toBeDeployedItems);
        }

        #endregion

        #region Response: DEPLOY_LAYOUTS
        [JsonMethod("DEPLOY_LAYOUTS", EnterprisePermission.Admin)]
        public object GetDeployLayoutsResponse()
        {

            return new { success = AdminFacade.DeployLayouts() };
        }
        #endregion

        #region Response: REVERT_LAYOUTS
        [JsonMethod("REVERT_LAYOUTS", EnterprisePermission.Admin)]
        public object GetRevertLayoutResponse()
        {
            return new { success = AdminFacade.RevertLayouts() };
        }
        #endregion

        #region Response: LAYOUT_OWNERSHIP

        [JsonMethod("LAYOUT_OWNERSHIP", EnterprisePermission.Admin)]
        public object TakeOwnership()
        {
            // Same facade call as DiscardOthersDraft; the only difference is override_others set
            // to true here.
            return AdminFacade.TakeOwnerShip(override_others: true);
        }
        #endregion

        #region Response: LAYOUT_DISCARD_OTHERSDRAFT

        [JsonMethod("LAYOUT_DISCARD_OTHERSDRAFT", EnterprisePermission.Admin)]
        public object DiscardOthersDraft()
        {
            return AdminFacade.TakeOwnerShip(override_others: false);
        }
        #endregion

        #region Response : Export Layouts to Blackbox

        [JsonMethod("EXPORT2LOCAL_CACHE")]
        public object GetLayoutExportResponse(List<string> exportNames ,string exportMode)
        {
            string redirectUrl = string.Empty;
            bool success = true;

            // A null list and an empty list are handled the same way: success false, an empty
            // redirectURL, and no export URL is requested.
            if (exportNames == null || exportNames.Count <= 0)
            {
                success = false;
            }
            else
            {
                // The client receives only the URL, not the exported content, and is expected to
                // follow it.
                redirectUrl = ExportHandler.GetQuickExpiredExportUrl(exportNames, exportMode);
            }

            return new
            {
                success,
                redirectURL = redirectUrl
            };
        }

        #endregion

        #region Imports : for Export Import Layout Admin Screen

        #region Response : IMPORT_SELECTED_REPOSITORY
        [JsonMethod("IMPORT_SELECTED_REPOSITORY", EnterprisePermission.Admin)]
        public object GetSelectedImportResponse(List<ImportMapping> mappingJSON)
        {
            bool foo = AdminFacade.ImportLayoutsCore(mappingJSON);

            return new
            {
                success = foo
            };
        }
        #endregion

        #region Response : UPLOAD_LAYOUT_TO_IMPORT

        [JsonMethod("UPLOAD_LAYOUT_TO_IMPORT", EnterprisePermission.Admin)]
        public ImportedLayoutCollection GetLayoutUploadResponse()
        {
            string fileType = string.Empty;
            List<LayoutBundle> bundles = null;

            // The local fileType is passed to the parameter named fileName. Both out values are
            // discarded, and only the imported layout collection is returned.
            return AdminFacade.UploadLayout(fileName: out fileType, bundles: out bundles);
        }
        #endregion
        #endregion

        #region Response : LoadDetailsForEditing
        [JsonMethod("LoadDetailsForEditing", EnterprisePermission.Admin)]
        public AdminSchemaDetailsDTO GetLoadDetailsForEditingResponse(AdministrationViewSchema viewJSON)
        {
            // The repository name is taken from the schema itself, so the client must fill
            // RepositoryName in viewJSON. The same holds for the other view methods below.
            return AdminFacade.GetDetailsDTOForEditing(viewJSON.RepositoryName, viewJSON);
        }
        #endregion

        #region Response : ReorderViews
        [JsonMethod("ReorderViews", EnterprisePermission.Admin)]
        public object GetViewGroupReorderResponse(List<AdministrationViewSchema> AllViews)
        {
            // success is always true here; a failed reorder shows up only as an exception.
            AdminFacade.UpdateIndexes(AllViews);
            return new { success = true };
        }
        #endregion

        #region Response : CopyAView
        [JsonMethod("CopyAView", EnterprisePermission.Admin)]
        public object CreateACopyViewResponse(AdministrationViewSchema viewJSON)
        {
            return new { success = AdminFacade.CreateACopyViewSchema(viewJSON.RepositoryName, viewJSON) };
        }
        #endregion

        #region Response : RemoveView
        [JsonMethod("RemoveView", EnterprisePermission.Admin)]
        public object GetRemoveViewResponse(AdministrationViewSchema viewJSON)
        {
            return new { success = AdminFacade.RemoveViewSchema(viewJSON.RepositoryName, viewJSON) };
        }
        #endregion

        #region Response : ToggleEnableMode
        [JsonMethod("ToggleEnableMode", EnterprisePermission.Admin)]
        public string GetToggleEnableStateResponse(AdministrationViewSchema viewJSON)
        {
            bool retSuccess = AdminFacade.ToggleEnableMode(viewJSON.RepositoryName, viewJSON);
            // Returns JSON text built by hand instead of an object, so the braces, quotes and the
            // value produced by ToJsStringValue together must form valid JSON.
            return @"{ ""success"" : " + retSuccess.ToJsStringValue() + " }";
        }
        #endregion

        #region Response : DALDEVIK_CREATE_VIEWMETADATA
        [JsonMethod("DALDEVIK_CREATE_VIEWMETADATA", EnterprisePermission.Admin)]
        public object CreateViewResponse(RepositoryView viewJSON)
        {
            return new { success = AdminFacade.SaveNewRepositoryView(viewJSON.RepositoryName, viewJSON) };
        }
        #endregion

        #region Response : DALDEVIK_EDIT_VIEWMETADATA
        [JsonMethod("DALDEVIK_EDIT_VIEWMETADATA", EnterprisePermission.Admin)]
        public string CommitEditViewResponse(RepositoryView viewJSON)
        {
            bool retSuccess = AdminFacade.SaveEditsNewRepositoryView(viewJSON.RepositoryName, viewJSON);
            return @"{ ""success"" : " + retSuccess.ToJsStringValue() + " }";
        }
        #endregion

        #region Response : DALDEVIK_NEW_VIEW
        [JsonMethod("DALDEVIK_NEW_VIEW", EnterprisePermission.Admin)]
        public object GetNewViewReponse()
        {

            // Uses the same repository filter as GetAllQueriesReponse, so both methods see the
            // same set of configurable repositories.
            List<RepositoryDescriptor> descriptors = AdminFacade.GetRepositories(includeDisabled: false,
                includeExtensions: true, includeDms360: false, includeExportOnlyDisabled: true);

            // Two failure cases are kept apart: no repositories at all raises
            // InvalidOperationException, while repositories that all have CannotConfigureViews set
            // raise UnauthorizedAccessException further down.
            if (descriptors.Count == 0)
            {
                throw new InvalidOperationException("No repositories found.");
            }

            var configurableRepositories = new List<RepositoryDescriptor>();

            foreach (RepositoryDescriptor repository in descriptors)
            {
                if (!repository.CannotConfigureViews)
                {
                    configurableRepositories.Add(repository);
                }
            }

            if (configurableRepositories.Count == 0)
            {
                throw new UnauthorizedAccessException("No repositories enabled to configure views found.");
            }

            // The new view is always based on the first configurable repository in descriptor
            // order. For example, with repositories A (not configurable) and B, C (configurable),
            // B is chosen.
            string repositoryID = configurableRepositories[0].Name;
            var documentQueryDefinitions = AdminFacade.GetDocumentQueries(repositoryID);
            var objectTagQueryDefinitions = AdminFacade.GetObjectTagQueries(repositoryID);
            var areaQueryDefinitions = AdminFacade.GetAreaQueries(repositoryID);

            string firstDocumentQueryName = string.Empty;
            string firstObjectTagQueryName = string.Empty;
            string firstAreaQueryName = string.Empty;

            // For each kind of query, the display name of the first definition becomes the
            // default. If a repository has no queries of that kind, the name stays an empty
            // string.
            if (documentQueryDefinitions.Count > 0)
            {
                firstDocumentQueryName = documentQueryDefinitions[0].DisplayName;
            }

            if (objectTagQueryDefinitions.Count > 0)
            {
                firstObjectTagQueryName = objectTagQueryDefinitions[0].DisplayName;
            }

            if (areaQueryDefinitions.Count > 0)
            {
                firstAreaQueryName = areaQueryDefinitions[0].DisplayName;
            }

            RepositoryView repositoryView = LayoutDefaults.GetDefaultRepositoryView(repositoryID,
                                                                                    firstDocumentQueryName,
                                                                                    firstObjectTagQueryName,
                                                                                    firstAreaQueryName);

            // Each of the three schema descriptions is filled into the same localized new-view
            // template, each with its own default schema name.
            repositoryView.DocumentViewSchema.Description =
                string.Format(Explorer.Common.Localizations.LayoutStringResources.LAYOUT_NEWVIEWNAME,
                              Explorer.Common.Localizations.LayoutStringResources.SNAPIN_DEFAULT_DOCUMENT_SCHEMA_NAME);

            repositoryView.ObjectTagViewSchema.Description =
                string.Format(Explorer.Common.Localizations.LayoutStringResources.LAYOUT_NEWVIEWNAME,
                              Explorer.Common.Localizations.LayoutStringResources.SNAPIN_DEFAULT_TAG_SCHEMA_NAME);

            repositoryView.AreaViewSchema.Description =
                string.Format(Explorer.Common.Localizations.LayoutStringResources.LAYOUT_NEWVIEWNAME,
                              Explorer.Common.Localizations.LayoutStringResources.LAYOUT_DEFAULT_AREA_VIEW);

            return new
            {
                success = true,
                data = repositoryView,
                clientFeatures = ClientFeatures.Plus_All
            };
        }
        #endregion

        #region Response : DALDEVIK_RENAME_VIEWID
        [JsonMethod("DALDEVIK_RENAME_VIEWID", EnterprisePermission.Admin)]
        public object RenameViewID(string repository, string currentID, string newID)
        {
            bool rePos = false;
            // Anonymous object members are evaluated in order, so RenameViewID runs and sets rePos
            // before reposition reads it; swapping the two members would always send false.
            return new
            {
                success = AdminFacade.RenameViewID(repository, currentID, newID, out rePos),
                reposition = rePos
            };
        }
        #endregion

        #region Response : GET_PRECONDITIONS
        [JsonMethod("GET_PRECONDITIONS", EnterprisePermission.Admin)]
        public List<PreConditionCollection> GetAllQueriesReponse()
        {
            var preConditions = new List<PreConditionCollection>();

            // Unlike GetNewViewReponse, repositories that cannot be configured are skipped without
            // an error. The result can therefore be an empty list when every repository has
            // CannotConfigureViews set.
            List<RepositoryDescriptor> descriptors = AdminFacade.GetRepositories(includeDisabled: false,
                includeExtensions: true, includeDms360: false, includeExportOnlyDisabled: true);

            if (descriptors.Count == 0)
            {
                throw new InvalidOperationException("No repositories found.");
            }

            foreach (var repositoryDescriptor in descriptors)
            {
                if (!repositoryDescriptor.CannotConfigureViews)
                {
                    var documentQueries = AdminFacade.GetDocumentQueries(repositoryDescriptor.Name);
                    var objectTagQueries = AdminFacade.GetObjectTagQueries(repositoryDescriptor.Name);
                    var areaQueries = AdminFacade.GetAreaQueries(repositoryDescriptor.Name);

                    // Each configurable repository gives one collection holding its name and three
                    // lists. Every query keeps its Name and DisplayName and gets a preview text
                    // built from its expression.
                    PreConditionCollection repositoryConditions = new PreConditionCollection();
                    repositoryConditions.RepositoryName = repositoryDescriptor.Name;

                    repositoryConditions.DocumentQueries.AddRange(documentQueries.Select(p =>
                                                               new ClientSideQueryDefinition
                                                               {
                                                                   Name = p.Name,
                                                                   DisplayName = p.DisplayName,
                                                                   Preview = GetPreviewString(p.Expression)
                                                               }));

                    repositoryConditions.ObjectTagQueries.AddRange(objectTagQueries.Select(p =>
                                                               new ClientSideQueryDefinition
                                                               {
                                                                   Name = p.Name,
                                                                   DisplayName = p.DisplayName,
                                                                   Preview = GetPreviewString(p.Expression)
                                                               }));

                    repositoryConditions.AreaQueries.AddRange(areaQueries.Select(p =>
                                                               new ClientSideQueryDefinition
                                                               {
                                                                   Name = p.Name,
                                                                   DisplayName = p.DisplayName,
                                                                   Preview = GetPreviewString(p.Expression)
                                                               }));

                    preConditions.Add(repositoryConditions);
                }
            }

            return preConditions;
        }

        private string GetPreviewString(Explorer.Common.BusinessObjects.Expressions.Expression expression)
        {
            // A null expression gives an empty preview; otherwise the expression's ToString text
            // is used.
            return (expression ?? (object)"").ToString();
        }
        #endregion

        #region Response : GetEditViewModeData
        [JsonMethod("GetEditViewModeData", EnterprisePermission.Admin)]
        public object GetEditViewModeResponse(AdministrationViewSchema viewJSON)
        {
            // The permission check runs before any view data is loaded, so a refused user receives
            // only the exception that names the repository.
            if (!AdminFacade.CanUserConfigureViews(viewJSON.RepositoryName))
            {
                throw new UnauthorizedAccessException(string.Format("User cannot edit views for repository '{0}'.",
                                                                    viewJSON.RepositoryName));
            }

            return new
            {
                success = true,
                data = AdminFacade.GetRepositoryView(viewJSON.RepositoryName, viewJSON),
                clientFeatures = ClientFeatures.Plus_All
            };
        }
        #endregion
    }

    #endregion
}
