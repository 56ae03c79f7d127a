/*
 * Exposes JSON web methods for administering site-cache servers and for sending download requests
 * to a user's LWS instance, plus static helpers that other code calls. Server management asks the
 * site-cache service for the registered server addresses. It then talks to each server directly
 * through per-server API clients, most of them built with a bearer token handler. Registering
 * pushes the current repository list to a server before the service records it, and unregistering
 * removes repositories first. Download builds the content item list for the chosen revisions and
 * posts one LWS request to the default instance, and GetRequestResult reads that request's outcome
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.Exceptions;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using FenveTor.Explorer.Common.BusinessObjects.Security;

using FenveTor.Logging;

using FenveTor.SiteCache.Models.Administration;
using FenveTor.SiteCache.Models.Config;
using FenveTor.SiteCache.Models.Lws;
using FenveTor.SiteCache.Models.Services;
using FenveTor.SiteCache.Models.Support;

using FenveTor.SiteCache.Api.Client;
using System.Net.Http;

using FenveTor.Supports;

using FenveTor.Hyperion.Business.WebCache;

using FenveTor.Hyperion.Business.WebApi.Supports;

using FenveTor.Hyperion.Supports;

using FenveTor.Hyperion.Content;

namespace FenveTor.Hyperion.Business.WebApi
{ 
    /// <summary>
    /// Every public web method except GetDefaultInstance's helpers catches its own exceptions and
    /// answers with an anonymous object whose success flag tells the client how to read the rest.
    /// </summary>
    public sealed class SiteCacheApi : JsonServiceBase
    {
        #region Sitecache Server Management

        /// <summary>
        /// Lists every address the service knows and adds the description and preferred subnets
        /// read from each server's own settings. An unreachable server still appears, with empty
        /// strings, because the per-server catch swallows the error.
        /// </summary>
        [JsonMethod("SiteCacheApi_GetServers", EnterprisePermission.Administrative)]
        public object GetAllSiteCacheServers()
        {
            using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
            {
                List<RegisteredSiteCacheServer> registered = siteCacheClient.Client.GetRegisteredSiteCacheServers().Select(server =>
                {
                    // Get other server info
                    RegisteredSiteCacheServer addServer = new RegisteredSiteCacheServer() { Address = server, Description = "", PreferableForSubnets = "" };
                    // The try covers only the settings lookup, so one failing server never removes
                    // others from the list.
                    try
                    {
                        // The configuration client is built with null where the other calls in
                        // this class pass the bearer token handler.
                        var proxy = new SiteCache.Api.Client.ConfigurationApi(server, null);
                        // GetSettings is called once per property, so each server gets two
                        // settings requests. If the second one fails, the description is kept and
                        // the subnets stay empty.
                        addServer.Description = proxy.GetSettings().Description;
                        addServer.PreferableForSubnets = proxy.GetSettings().PreferableForSubnets;
                    }
                    catch { }

                    return addServer;
                }).ToList();

                // Register and unregister return this same shape on success, so the client always
                // receives the refreshed server list.
                return new { success = true, registered = registered };
            }
        }

        /// <summary>
        /// Registers the sitecache server within the service.  Updates all repositories also.
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        [JsonMethod("SiteCacheApi_RegisterServer", EnterprisePermission.Administrative)]
        public object RegisterSiteCacheServer(RegisteredSiteCacheServer server)
        {
            // Any failure, including the wrapped repository-update error, ends in the outer catch
            // and is returned as success false with the top-level message.
            try
            {
                using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
                {
                    // Update all repositories on server
                    List<ContentRepository> crl = new List<ContentRepository>();
                    // A null system list from the service is skipped by the null-conditional call,
                    // and the update below then sends an empty repository list.
                    siteCacheClient.Client.GetRegisteredSystems()?.ForEach((r) =>
                    {
                        // A system maps to null, and is left out, when its category is neither
                        // Explorer nor Meridian or when a Meridian system lacks its web-access
                        // fields.
                        var crContent = DmsSpecToContentRepository(r);
                        if (crContent != null)
                        {
                            crl.Add(crContent);
                        }
                    });

                    // The same token handler serves both the repository update and the later URL
                    // registration on this server.
                    var tokenHandler = SecurityUtils.GetBearerTokenHandler();
                    // The repositories are pushed before the service registers the server, so a
                    // failure here throws before RegisterSiteCacheServer runs and the server stays
                    // unregistered.
                    try
                    {
                        var proxy = new SiteCache.Api.Client.RepositoriesApi(server.Address, tokenHandler);
                        proxy.UpdateRepositories(crl);
                    }
                    catch (Exception ex)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendLine();

                        // Walks the inner-exception chain and keeps each non-blank message. For
                        // example, a wrapper whose inner exception says "Connection refused"
                        // yields a blank line followed by the two messages on separate lines.
                        for (Exception myEx = ex; myEx != null; myEx = myEx.InnerException)
                        {
                            if (!myEx.Message.IsNullOrWhiteSpace())
                            {
                                sb.AppendLine(myEx.Message);
                            }
                        }
                        // The server address and the collected messages form the error text that
                        // the outer catch returns to the client.
                        throw new Exception("Failed to update sitecache server " + server.Address + " :" + sb.ToString(), ex);
                    }

                    // Register sitecache server, server will also call back for registering it's repositories
                    siteCacheClient.Client.RegisterSiteCacheServer(server, SecurityUtils.User);

                    // Register hyperion URL for credentials
                    try
                    {
                        // This runs after the service registration, and its failure is ignored, so
                        // the server stays registered even if the Hyperion URL never reaches it.
                        var proxy = new SiteCache.Api.Client.ConfigurationApi(server.Address, tokenHandler);
                        proxy.RegisterHyperionURL(GetExplorerRootUrl());
                    }
                    catch {  }
                }

                // Opens a fresh service client to return the updated server list after the using
                // block has closed.
                return GetAllSiteCacheServers();
            }
            catch (Exception ex)
            {
                return new { success = false, error = ex.Message };
            }
        }

        /// <summary>
        /// Unregister sitecache server within the service.  Unregister all repositories that the server contains
        /// </summary>
        /// <param name="server"></param>
        /// <returns></returns>
        [JsonMethod("SiteCacheApi_UnregisterServer", EnterprisePermission.Administrative)]
        public object UnregisterSiteCacheServer(RegisteredSiteCacheServer server)
        {
            try
            {
                // Repository removal runs on the server itself, while the final call only removes
                // the server from the service's registry.
                using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
                {
                    // Unregister all repositories on server first
                    List<DmsSpecification> crl = siteCacheClient.Client.GetRegisteredSystems();
                    // With no registered systems, both the per-repository removal and the Hyperion
                    // URL removal are skipped, and only the service unregistration runs.
                    if (crl != null && crl.Count > 0)
                    {
                        var tokenHandler = SecurityUtils.GetBearerTokenHandler();

                        // A single repositories client is reused for every repository on this
                        // server.
                        var proxy = new SiteCache.Api.Client.RepositoriesApi(server.Address, tokenHandler);
                        crl.ForEach((r) =>
                        {
                            var crContent = DmsSpecToContentRepository(r);
                            // Systems that do not map to a named repository are skipped, because
                            // removal is keyed by repository name.
                            if (crContent != null && !string.IsNullOrWhiteSpace(crContent.Name))
                            {
                                // Each removal has its own try, so one failing repository does not
                                // stop the others or the service unregistration.
                                try
                                {
                                    proxy.UnregisterRepository(crContent.Name);
                                }
                                catch { }
                            }
                        });

                        // Unregister hyperion URL for credentials
                        try
                        {
                            var confProxy = new SiteCache.Api.Client.ConfigurationApi(server.Address, tokenHandler);
                            confProxy.UnregisterHyperionURL(GetExplorerRootUrl());
                        }
                        catch { }
                    }

                    // Unregister sitecache server, server will also call back for unregistering all registered repositories
                    siteCacheClient.Client.UnregisterSiteCacheServer(server.Address, SecurityUtils.User);
                }

                // As with registration, success returns the refreshed server list.
                return GetAllSiteCacheServers();
            }
            catch (Exception ex)
            {
                return new { success = false, error = ex.Message };
            }
        }

        #endregion

        #region LWS Management

        /// <summary>
        /// Get active LWS instances, omit not connected instances
        /// </summary>
        /// <returns></returns>
        [JsonMethod("SiteCacheApi_GetActiveLwsInstances")]
        public object GetActiveLwsInstances()
        {
            try
            {
                using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
                {
                    // Instances whose machine name is blank are dropped before any of them is
                    // chosen as the default.
                    List<ScInstance> allSCI = GetActiveInstances(SecurityUtils.AccountName).Where(sci => !string.IsNullOrWhiteSpace(sci.LwsInstance.MachineName)).ToList();

                    // The default here is simply the first remaining instance in server order, not
                    // the web-config preference used by GetDefaultInstance.
                    var defaultInstance = allSCI.FirstOrDefault();

                    return new { success = true, defaultInstance = defaultInstance, instances = allSCI };
                }
            }
            catch (Exception ex)
            {
                return new { success = false, error = ex.Message };
            }
        }

        /// <summary>
        /// Download selected document revisions
        /// </summary>
        /// <param name="viewID">Clientview identifier</param>
        /// <param name="revisionsIDs">List of revision identifiers to include in the package</param>
        /// <param name="ct">Name of the content type to download</param>
        /// <param name="partName">Name of the hybrid part to download</param>
        /// <returns></returns>
        [JsonMethod("SiteCacheApi_Download")]
        public object Download(string viewID, List<string> revisionsIDs, string ct, string partName)
        {
            try
            {
                // GetDefaultInstance can also write the chosen instance back to the web config as
                // a side effect.
                ScInstance siteCachInstance = GetDefaultInstance();
                if (siteCachInstance == null)
                {
                    throw new InvalidOperationException("No LWS instance available");
                }

                // Begin collect content items
                ViewLayout view = LayoutFacade.GetServerViewLayout(viewID, true);

                // With no ct given, native content is downloaded.
                ContentType contentType = ContentType.Native;
                if (!string.IsNullOrWhiteSpace(ct))
                {
                    // Enum.Parse is case-sensitive by default, and an unknown name throws, so the
                    // client gets success false.
                    contentType = (ContentType)Enum.Parse(typeof(ContentType), ct);
                    // ViewChanges is resolved from the view's show-content option. For example, a
                    // view set to FirstNativeOnly downloads Native, and any other option downloads
                    // Rendition.
                    if (contentType == ContentType.ViewChanges) // Rendition but not hybrid
                    {
                        if (view.ShowContentOption == ShowContentType.FirstNativeOnly)
                        {
                            contentType = ContentType.Native; // Download first native
                        }
                        else
                        {
                            contentType = ContentType.Rendition; // Download first rendition
                        }
                    }
                }

                // Hybrid survives only for a single revision with a named part. For example, two
                // revisions with part "A", or one revision with a blank part, both fall back to
                // Native.
                if (contentType == ContentType.Hybrid) // Hybrid and multiple revisions or no parts
                {
                    // revisionsIDs must be non-null here, because Count is read before the loop.
                    if (revisionsIDs.Count > 1 || string.IsNullOrWhiteSpace(partName))
                    {
                        contentType = ContentType.Native; // Download native
                    }
                }

                // Collects the main item for each revision, plus its parts and attachments when it
                // is native, before duplicates are removed.
                List<ContentItem> ciList = new List<ContentItem>();
                // The document ID of each selected revision, keyed by revision ID.
                Dictionary<string, string> documentIDs = new Dictionary<string, string>();

                // Set on first revision, all others should match this
                string docRepFolder = null;

                // Metadata to grab when requesting document revisions
                List<string> metaList = new List<string>()
                {
                    SystemProperty.DATE_MODIFIED.ToString(),
                    SystemProperty.RENDITION_DATE_MODIFIED.ToString(),
                    SystemProperty.REVISION_COMMENT.ToString()
                };

                // Each revision is checked and collected in order, and the first failure aborts
                // the whole download.
                foreach (var docRevId in revisionsIDs)
                {
                    // metaList requests the two modification dates used for the date fallback
                    // below and the revision comment.
                    var doc = ExplorerFacade.GetDocumentRevision(view, "", docRevId, metaList);
                    if (doc == null)
                    {
                        // A single unavailable revision fails the entire request instead of being
                        // skipped.
                        throw new Exception("One or more of the selected documents are not available.");
                    }
                    // Keeps the document ID for each selected revision so that building the
                    // actions below needs no second lookup for them.
                    documentIDs[doc.RevisionID] = doc.ID;

                    // The permission follows the resolved content type: Rendition needs
                    // ViewRendition, and both Native and Hybrid need ViewNative.
                    ItemPermission itemPerm = (contentType == ContentType.Rendition) ? ItemPermission.ViewRendition : ItemPermission.ViewNative;
                    if (!ExplorerFacade.CheckPermission(view, BusinessObjectCategory.Document, doc.ID, null, itemPerm))
                    {
                        throw new UnauthorizedAccessException("Download denied: " + doc.Name);
                    }

                    // The repository folder name comes from the first revision only, and every
                    // later revision reuses it for its path.
                    if (docRepFolder == null)
                    {
                        // Only grab once, all others should be the same
                        docRepFolder = DnlHandler.GetDocumentRepositoryFolderName(doc);
                    }

                    ContentItem ci = null;
                    // A Hybrid download takes the part whose name matches partName, ignoring case.
                    if (contentType == ContentType.Hybrid)
                    {
                        // Get part content item
                        var parts = ExplorerFacade.GetHybridPartContentItems(view, doc.ID, doc.RevisionID);
                        // When no part matches, ci stays null and this revision contributes
                        // nothing.
                        ci = parts.FirstOrDefault(p => p.Name.Equals(partName, StringComparison.OrdinalIgnoreCase));
                    }
                    else
                    {
                        ci = ExplorerFacade.GetDocumentRevisionContentItemForView(view, doc.ID, doc.RevisionID, contentType, string.Empty, true);
                    }

                    // A revision without a content item for the chosen type is silently left out
                    // of the package.
                    if (ci != null)
                    {
                        // The file lands under the repository folder plus the document's parent
                        // folder path.
                        ci.RelativeStreamPath = DnlHandler.GetDocumentFolderPath(view, docRepFolder, doc.ParentFolderID);

                        // SiteCache will have last modification on file being downloaded, if we zip the file it's overwritten.
                        // Keep copy of actual modification date and zip it
                        if (!ci.ModificationDate.HasValue)
                        {
                            // The fallback date depends on the item's own content type:
                            // RENDITION_DATE_MODIFIED for renditions and DATE_MODIFIED otherwise.
                            ci.ModificationDate = doc.GetPropertyValueDateTime(ci.ContentType == ContentType.Rendition ? SystemProperty.RENDITION_DATE_MODIFIED : SystemProperty.DATE_MODIFIED);
                        }

                        // The main item is added before its parts and attachments, so it wins
                        // during duplicate removal.
                        ciList.Add(ci);

                        // Add attachments only if not MIME that has a part
                        if (ci.ContentType == ContentType.Native)
                        {
                            // Add part for reference
                            var parts = ExplorerFacade.GetHybridPartContentItems(view, doc.ID, doc.RevisionID);
                            // Parts inherit the parent item's folder, and its date when they have
                            // none, so they unpack beside the native file.
                            parts.ForEach((ci_) =>
                            {
                                ci_.RelativeStreamPath = ci.RelativeStreamPath;
                                if (!ci_.ModificationDate.HasValue)
                                {
                                    ci_.ModificationDate = ci.ModificationDate;
                                }
                            }); 
                            // Parts are added for native downloads only, and this happens after
                            // the parts were fetched a second time in this branch.
                            ciList.AddRange(parts);

                            // Add attachment
                            ciList.AddRange(DnlHandler.GetReferencedContentItems(view, docRepFolder, doc.RevisionID, true));
                        }
                    }
                }
                // End collect content items

                // Remove duplicates content items
                Dictionary<string, ContentItem> tempCIHash = new Dictionary<string, ContentItem>();
                // Items are keyed by ID, content type and data type, and the first one seen is
                // kept. For example, an attachment referenced by two selected revisions becomes
                // one download.
                foreach (var ci in ciList)
                {
                    // Items that differ only in content type, such as a native and a rendition of
                    // the same ID, both remain.
                    string hashKey = string.Format("{0}|{1}|{2}", ci.ID, ci.ContentType, ci.ContentDataType);
                    if (!tempCIHash.ContainsKey(hashKey))
                    {
                        tempCIHash.Add(hashKey, ci);
                    }
                }

                // Rebuild content item list without duplicates
                ciList = tempCIHash.Values.ToList();

                // Make LWS action for each document
                List<LwsAction> actions = ciList.Select((ci) =>
                {
                        // The document ID of a referenced attachment is read from its revision.
                        string documentID;
                        // Items whose revision was not selected, such as referenced attachments,
                        // need an extra revision lookup, and their DocumentId becomes null when
                        // that lookup finds nothing.
                        if (!documentIDs.TryGetValue(ci.RevisionID, out documentID))
                            documentID = ExplorerFacade.GetDocumentRevision(view, string.Empty, ci.RevisionID)?.ID;
                        // ContentType is converted to LwsContentType by its numeric value, and
                        // only hybrid items carry a part name.
                        return new LwsAction()
                        {
                            ActionType = LwsActionType.Download,
                            DocumentId = documentID,
                            RevisionId = ci.RevisionID,
                            ContentType = (LwsContentType)ci.ContentType,
                            PartName = (ci.ContentType == ContentType.Hybrid) ? ci.Name : null,
                            FilePath = ((!string.IsNullOrWhiteSpace(ci.RelativeStreamPath) ? ci.RelativeStreamPath : string.Empty) + @"\" + ci.Name),
                            ModificationDateContext = MeridianContext.ToHex(ci.ModificationDate),

                            DocumentState = LwsState.Active,
                            FileState = LwsState.Active
                        };
                }).ToList();

                // One request carries every action and targets the default instance's connection,
                // using the view's repository and client view ID.
                LwsRequest request = new LwsRequest()
                {
                    TargetConnectionId = siteCachInstance.LwsInstance.ConnectionId,
                    RepositoryName = view.RepositoryName,
                    Actions = actions,
                    UserName = siteCachInstance.LwsInstance.UserName,
                    ViewID = view.ClientViewID
                };

                // The request goes to the server that hosts the chosen instance, and its result is
                // returned to the client unchanged.
                var tokenHandler = SecurityUtils.GetBearerTokenHandler();

                var proxy = new WorkspacesApi(siteCachInstance.ServerUri, tokenHandler);
                LwsRequestResult reqResult = proxy.ExecuteLwsRequest(request);
                return new { success = true, result = reqResult };
            }
            catch (Exception ex)
            {
                return new { success = false, error = ex.Message };
            }
        }

        /// <summary>
        /// Get LWS request results
        /// </summary>
        /// <param name="requestId"></param>
        /// <returns></returns>
        [JsonMethod("SiteCacheApi_GetRequestResult")]
        public object GetRequestResult(string requestId)
        {
            // Status is read from whichever server the default-instance selection returns at this
            // moment, which can write the web config just as it does during Download.
            try
            {
                ScInstance siteCachInstance = GetDefaultInstance();
                if (siteCachInstance == null)
                {
                    throw new InvalidOperationException("No LWS instance available");
                }

                LwsRequestResult reqResult;

                var tokenHandler = SecurityUtils.GetBearerTokenHandler();

                // The request ID is passed through unchecked, and an empty or unknown ID is
                // handled by the server's response or by the catch.
                var proxy = new WorkspacesApi(siteCachInstance.ServerUri, tokenHandler);
                reqResult = proxy.GetRequestResult(requestId);
                return new { success = true, result = reqResult };
            }
            catch (Exception ex)
            {
                return new { success = false, error = ex.Message };
            }
        }

        #endregion

        #region Supports

        /// <summary>
        /// Chooses the LWS instance used for downloads, or returns null when the account has none.
        /// </summary>
        public static ScInstance GetDefaultInstance()
        {
            ScInstance result = null;

            List<ScInstance> allSCI = GetActiveInstances(SecurityUtils.AccountName);
            // With no active instances the method returns null at once, and the callers turn that
            // into "No LWS instance available".
            if (allSCI != null && allSCI.Count > 0)
            {
                // Use last default instance in WebConfig
                WebConfigDto appConfig = WebConfigDto.Current;

                // The saved preference is consulted only when there is more than one instance, so
                // a single instance goes straight to the fallback below.
                if (allSCI.Count > 1)
                {
                    string defaultMachine = appConfig.LwsInstanceMachineName;
                    string defaultUri = appConfig.LwsInstanceServerUri;
                    // Both the machine name and the server URI must be saved for the preference to
                    // apply.
                    if (!string.IsNullOrEmpty(defaultMachine) && !string.IsNullOrEmpty(defaultUri))
                    {
                        // Matches the machine name and the server URI, both ignoring case. For
                        // example, a saved M2 and S2 selects the instance on server S2 with
                        // machine M2.
                        result = allSCI.Where(sci => string.Equals(sci.LwsInstance.MachineName, defaultMachine, StringComparison.OrdinalIgnoreCase) &&
                                                     sci.ServerUri.Equals(defaultUri, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    }
                }

                // This branch covers a missing preference, a stale preference that matches no
                // instance, and the single-instance case.
                if (result == null)
                {
                    // Takes the first instance with a non-blank machine name. A lone instance with
                    // a blank name therefore yields null.
                    result = allSCI.FirstOrDefault((sci) => { return !string.IsNullOrWhiteSpace(sci.LwsInstance.MachineName); });

                    // Save last working instance to WebConfig
                    if (result != null)
                    {
                        // The web config is written only on this fallback path, so a matched
                        // preference is left as stored.
                        appConfig.LwsInstanceMachineName = result.LwsInstance.MachineName;
                        appConfig.LwsInstanceServerUri = result.ServerUri;
                        WebConfigDto.UpdateApplicationOptionsDto(appConfig);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Queries every registered server for the account's instances and pairs each instance with
        /// the server it came from.
        /// </summary>
        public static List<ScInstance> GetActiveInstances(string accountName)
        {
            List<ScInstance> allSCI;

            using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
            {
                allSCI = new List<ScInstance>();
                siteCacheClient.Client.GetRegisteredSiteCacheServers().ForEach((server) =>
                {
                    try
                    {
                        // Each server gets a newly created token handler inside its own try block.
                        var tokenHandler = SecurityUtils.GetBearerTokenHandler();

                        var proxy = new WorkspacesApi(server, tokenHandler);
                        // The account name is passed as the named accountName argument, and an
                        // error in this call is caught below.
                        List<LwsInstance> lwsInstances = proxy.GetUserInstances(accountName: accountName).Items.ToList();

                        // Servers that report no instances add nothing to the list.
                        if (lwsInstances != null && lwsInstances.Count > 0)
                        {
                            allSCI.AddRange(lwsInstances.Select((li) =>
                            {
                                return new ScInstance
                                {
                                    ServerUri = server,
                                    LwsInstance = li
                                };
                            }));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing server is logged under content services and skipped, so the
                        // result can be partial or empty.
                        LogFacade.WriteError(new Exception(server + " error", ex), LogCategory.ContentServices);
                    }
                });

                return allSCI;
            }
        }

        /// <summary>
        /// Pushes one repository definition to every registered server. Nothing is caught here, so
        /// the first server that fails stops the loop and the exception reaches the caller.
        /// </summary>
        public static void RegisterDms(DmsSpecification dms)
        {
            using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
            {
                // Register on all sitecache servers
                siteCacheClient.Client.GetRegisteredSiteCacheServers().ForEach((server) =>
                {
                    // The mapping repeats for every server. Systems that map to null or have no
                    // name are not sent to any server.
                    var crContent = DmsSpecToContentRepository(dms);
                    if (crContent != null && !string.IsNullOrWhiteSpace(crContent.Name))
                    {
                        var tokenHandler = SecurityUtils.GetBearerTokenHandler();

                        var proxy = new SiteCache.Api.Client.RepositoriesApi(server, tokenHandler);
                        proxy.UpdateRepository(crContent.Name, crContent);
                    }
                });
            }
        }

        /// <summary>
        /// Removes the repository by name from every registered server, and the first failure
        /// likewise stops the loop and propagates.
        /// </summary>
        public static void UnregisterDms(DmsSpecification dms)
        {
            using (var siteCacheClient = ProxyFacade.GetServiceClientContract<SiteCache.Models.Services.IBCSiteCacheService>())
            {
                // Unregister on all sitecache servers
                siteCacheClient.Client.GetRegisteredSiteCacheServers().ForEach((server) =>
                {
                    // Unmapped or unnamed systems cause no calls at all.
                    var crContent = DmsSpecToContentRepository(dms);
                    if (crContent != null && !string.IsNullOrWhiteSpace(crContent.Name))
                    {
                        var tokenHandler = SecurityUtils.GetBearerTokenHandler();

                        var proxy = new SiteCache.Api.Client.RepositoriesApi(server, tokenHandler);
                        proxy.UnregisterRepository(crContent.Name);
                    }
                });
            }
        }

        /// <summary>
        /// Converts a system specification into the repository model that site-cache servers
        /// accept, and returns null for categories it does not handle.
        /// </summary>
        private static ContentRepository DmsSpecToContentRepository(DmsSpecification dms)
        {
            switch (dms.Category)
            {
                // Explorer
                case DmsCategory.Explorer:
                    {
                        // If the category says Explorer but the object is not an
                        // ExplorerSpecification, the method falls through to null.
                        var dmss = dms as ExplorerSpecification;
                        if (dmss != null)
                        {
                            // Explorer repositories take their URL from the registered Explorer
                            // application location, so this call opens a configuration client.
                            return new ContentRepository(ContentRepository.DmsTypes.Explorer)
                            {
                                Name = dmss.Name,
                                DisplayName = dmss.Name,
                                Url = GetExplorerRootUrl()
                            };
                        }
                        break;
                    }


                // Meridian
                case DmsCategory.Meridian:
                    {
                        // A Meridian system is mapped only when both its web-access location ID
                        // and its web-access root are set.
                        var dmss = dms as MeridianSpecification;
                        if (dmss != null &&
                            !string.IsNullOrWhiteSpace(dmss.WebAccessLocationID) &&
                            !string.IsNullOrWhiteSpace(dmss.WebAccessRoot))
                        {
                            // For Meridian, the web-access root becomes the URL and the location
                            // ID becomes the internal name.
                            return new ContentRepository(ContentRepository.DmsTypes.Meridian)
                            {
                                Name = dmss.Name,
                                DisplayName = dmss.Name,
                                Url = dmss.WebAccessRoot,
                                InternalName = dmss.WebAccessLocationID
                            };
                        }
                        break;
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns the URL of the first registered Explorer application location without trailing
        /// slashes, for example "host/explorer/" becomes "host/explorer". It returns an empty
        /// string when there is no such location or the list is null.
        /// </summary>
        private static string GetExplorerRootUrl()
        {
            string result = string.Empty;
            using (var configClient = ProxyFacade.GetConfigurationClientContract())
            {
                List<AppLocation> appLocations = configClient.Client.GetRegisteredAppLocations();
                if (appLocations != null)
                {
                    var localeExplorer = appLocations.FirstOrDefault(
                        p => p.AppType == ApplicationType.Explorer);

                    if (localeExplorer != null)
                    {
                        result = localeExplorer.URL.TrimEnd('/');
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
