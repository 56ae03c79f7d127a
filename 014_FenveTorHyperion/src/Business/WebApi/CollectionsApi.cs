/*
 * Exposes collection and data-package operations as JSON methods. Most methods resolve the view ID
 * to its server view layout, use that layout's repository name as the schema, and then call the
 * collections service, the data-package client or the Meridian360 client. The listing and
 * distinct-value methods share GetFilters, which turns the optional type and state strings into
 * extra filters and maps a job display name back to the job name. GetDataPackageJobs supplies the
 * job list that LoadCollectionsCore, LoadCollectionDetails and GetFilters use to translate between
 * job names and display names. Results go back as anonymous objects that carry a success flag.
 */
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos.Common;
using FenveTor.Hyperion.Supports;
using System;
using System.Collections.Generic;
using System.Linq;
using BFC = FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.Hyperion.Business.WebApi
{
    public class CollectionsApi : ExplorerClientJsonServiceBase
    {
        /// <summary>
        /// When given a package ID, skips filtering and paging and returns at most that one
        /// collection. Otherwise it delegates to LoadCollectionsCore. A non-numeric packageID makes
        /// int.Parse throw. success stays true when the package is not found; only message reports
        /// it.
        /// </summary>
        [JsonMethod("LOAD_COLLECTIONS")]
        public object LoadCollections(string viewID, string containsFilter,
            List<StaticCollectionFilter> filters, string docRevisionID, string tagRevisionID,
            string state, string collectionType,
            string sort, string dir, int start, int limit, string packageID = "")
        {
            if (viewID == null)
            {
                throw new ArgumentNullException("viewID");
            }
            StaticCollectionCollection collections = null;
            string message = "";
            // The empty-string default routes the call to the normal filtered, paged listing.
            if (!string.IsNullOrEmpty(packageID))
            {
                var view = LayoutFacade.GetServerViewLayout(viewID, true);
                var package = ExplorerFacade.CollectionsService().GetCollectionByID(view.RepositoryName, int.Parse(packageID));
                collections = new StaticCollectionCollection();
                if (package != null)
                {
                    collections.Items.Add(package);
                    // The count is set by hand because this list was built here rather than
                    // returned by a paged service query.
                    collections.ActualRowCount = 1;
                }
                else
                {
                    message = "Package with ID=" + packageID + " was not found";
                }
            }
            else
            {
                collections = LoadCollectionsCore(viewID, containsFilter, filters, docRevisionID, tagRevisionID, state, collectionType, sort, dir, start, limit);
            }


            List<object> data = collections.Items.Select(p => CollectionDto.ToJSON(p)).ToList();
            return new
            {
                success = true,
                data,
                totalCount = collections.ActualRowCount,
                message
            };
        }

        /// <summary>
        /// Returns success true only when one of the current user's groups, upper-cased, equals
        /// APPLICATION ADMINISTRATORS or REPOSITORY CONFIGURATORS, so 'Repository Configurators'
        /// also matches. With no matching group, or no groups at all, it returns false.
        /// </summary>
        [JsonMethod("USER_PRIVILEGE")]
        public object UserDetails()
        {
            var groups = SecurityUtils.GetGroupsForUser(SecurityUtils.User);
            bool details = false;
            foreach ( var enterpriseUserGroup in groups)
            {
                if (enterpriseUserGroup.ToString().ToUpper() == "APPLICATION ADMINISTRATORS" || enterpriseUserGroup.ToString().ToUpper() == "REPOSITORY CONFIGURATORS")
                {
                    details = true;
                }
            }
            return new { success = details };
        }

        /// <summary>
        /// Shared by LoadCollections. Fetches one page of collections from the view's repository
        /// and then fills each item's JobDisplayName from the data-package job list.
        /// </summary>
        public static StaticCollectionCollection LoadCollectionsCore(string viewID, string containsFilter,
              List<StaticCollectionFilter> filters, string docRevisionID, string tagRevisionID,
              string state, string collectionType,
              string sort, string dir, int start, int limit)
        {
            var serverViewLayout = LayoutFacade.GetServerViewLayout(viewID, true);
            var schema = serverViewLayout.RepositoryName;
            StaticCollectionProperty property = StaticCollectionProperty.Name;
            // ascending is true only when dir is 'desc' in any letter case. Any other value,
            // including null, gives false.
            bool ascending = "desc".Equals(dir, StringComparison.OrdinalIgnoreCase) ? true : false;

            // A sort on JobDisplayName is rewritten to JobName so that it parses as a
            // StaticCollectionProperty. The sort then runs on the stored job name.
            if (sort != null && sort.Equals("JobDisplayName", StringComparison.OrdinalIgnoreCase))
                sort = "JobName";

            // Enum.TryParse is case-sensitive here, so a null, unknown or differently cased name
            // such as 'created' falls back to Name.
            if (!Enum.TryParse<StaticCollectionProperty>(sort, out property))
            {
                property = StaticCollectionProperty.Name;
            }
            // The type argument is None; any type restriction reaches the service as a filter
            // built by GetFilters.
            var collections = ExplorerFacade.CollectionsService().GetCollections(schema, StaticCollectionType.None, containsFilter, docRevisionID, tagRevisionID,
                GetFilters(schema, filters, state, collectionType), property, ascending, start, limit);

            // Jobs are fetched once per call and reduced to name pairs, so the per-item lookup
            // below runs in memory.
            var jobsDto = GetDataPackageJobs(schema).Select(j => new { Name = j.Name, DisplayName = j.DisplayName }).ToList();
            foreach (var item in collections.Items)
            {
                var jobName = ((StaticCollection)item).JobName;
                if (!string.IsNullOrEmpty(jobName))
                {
                    // Matching on the job name is exact and case-sensitive. When the job is not in
                    // the list, the raw job name is shown instead. Items with no job name keep
                    // whatever JobDisplayName they came with.
                    var jobDto = jobsDto.Find(p => p.Name.Equals(jobName));
                    if (jobDto != null)
                        item.JobDisplayName = jobDto.DisplayName;
                    else
                        item.JobDisplayName = jobName;
                }
            }
            return collections;
        }

        /// <summary>
        /// Returns one collection together with its candidate data-package jobs and, when a project
        /// name is given, that project's users. A non-numeric collectionID makes int.Parse throw.
        /// </summary>
        [JsonMethod("LOAD_COLLECTION_DETAILS")]
        public object LoadCollectionDetails(string viewID, string collectionID, string projectName,
            bool convertToPackage)
        {
            var schema = LayoutFacade.GetServerViewLayout(viewID, true).RepositoryName;
            var collection = (ExplorerFacade.CollectionsService().GetCollectionByID(schema, int.Parse(collectionID)));
            if (collection == null)
            {
                return new
                {
                    success = false,
                    message = "Cannot load details for collection with ID=" + collectionID + ". " + "Current user is " + SecurityUtils.User.Name + "."
                };
            }
            // A non-empty projectName narrows the jobs to those that target Meridian360.
            var jobs = GetDataPackageJobs(schema, !string.IsNullOrEmpty(projectName)).Select(j => new { Name = j.Name, DisplayName = j.DisplayName, Description = j.FileSystemAdaptorSettings.DataPackageSetttings.Description })
                .ToList();

            // The job is filled in only when the collection has none and exactly one candidate
            // exists; with three jobs, for example, the collection is left unchanged. No service
            // call here stores this assignment.
            if (convertToPackage && string.IsNullOrEmpty(collection.JobName) && jobs.Count() == 1)
            {
                collection.JobName = jobs[0].Name;
                if (!string.IsNullOrEmpty(jobs[0].DisplayName))
                    collection.JobDisplayName = jobs[0].DisplayName;
                else
                    collection.JobDisplayName = jobs[0].Name;
            }

            var usersList = new List<string>();
            // Only the first registered tenancy is asked for users. With no tenancies, or no
            // project name, usersList stays empty.
            if (!string.IsNullOrEmpty(projectName))
            {
                var tenancyList = Meridian360Api.GetAllRegisteredTenancies();

                if (tenancyList.Count > 0)
                {
                    var tenancy = tenancyList[0];
                    using (var client = ProxyFacade.GetMeridian360ClientContract())
                    {
                        usersList = client.Client.GetProjectUsers(tenancy.TenancySubDomain, projectName);
                    }
                }
            }

            return new
            {
                success = true,
                data = CollectionDto.ToJSON(collection),
                jobList = jobs,
                projectUsers = usersList
            };
        }

        /// <summary>
        /// Resolves the project ID from the number or name, then passes every detail to
        /// CreateOrUpdateCollections together with the given collectionID.
        /// </summary>
        [JsonMethod("UPDATE_COLLECTION_DETAILS")]
        public object UpdateCollectionDetails(string viewID, int collectionID,
            StaticCollectionType type, string collectionName, string jobName, string description,
            string recipient, int includeContent, bool isShared, string note, string projectName,
            string projectNumber, int options)
        {
            ViewLayout view = LayoutFacade.GetServerViewLayout(viewID, true);

            string schema = view.RepositoryName;

            // -1 is the value sent when no project is found.
            int projectId = -1;

            if (projectId < 0)
            {
                // search project by number or name; if no project is found the ID stays -1
                if (!string.IsNullOrEmpty(projectName) || !string.IsNullOrEmpty(projectNumber))
                {
                    List<string> columns = new List<string>() { DtoProperty.ID.ToString(), DtoProperty.Name.ToString() };

                    // projectNumber takes precedence. When both are given, the search is by number
                    // and the found project's name replaces projectName; a search by name keeps
                    // the caller's name.
                    BFC.Expressions.BinaryExpression paramExpr = !string.IsNullOrEmpty(projectNumber) ?
                       BFC.Expressions.Expression.Equal(SystemProperty.ProjectNumber, projectNumber) :
                       BFC.Expressions.Expression.Equal(BFC.Expressions.Expression.Parameter(DtoProperty.Name), BFC.Expressions.Expression.Constant(projectName));

                    AreaCollection projects = ExplorerFacade.GetProjects(view, columns, paramExpr, null, 0, 1, string.Empty);
                    if (projects != null && projects.Items.Count > 0)
                    {
                        // Project IDs come back as strings and are parsed to int here.
                        projectId = int.Parse(projects.Items[0].ID);
                        if (!string.IsNullOrEmpty(projectNumber))
                            projectName = projects.Items[0].Name;
                    }
                }
            }

            // Only the name is HTML-encoded before it is stored, so 'A&B' is saved as 'A&amp;B'.
            // The description and note are passed through unchanged.
            collectionName = System.Net.WebUtility.HtmlEncode(collectionName);

            StaticCollection collection = ExplorerFacade.CollectionsService()
                .CreateOrUpdateCollections(schema, collectionID, collectionName, type, isShared,
                description, recipient, includeContent, jobName, note, projectId, projectName, options);
            // state is 2 for a data package, 1 for a shared collection, 0 otherwise, and -1 when
            // the service returned null. newCollection is true only in that null case.
            return new
            {
                success = collection != null,
                ID = (collection != null) ? collection.ID : -1,
                name = (collection != null) ? collection.Name : string.Empty,
                newCollection = (collection == null),
                state = (collection != null) ? ((collection.Type == StaticCollectionType.DataPackage) ? 2 : collection.Shared ? 1 : 0) : -1
            };
        }

        /// <summary>
        /// Lists the distinct values of one collection property under the same search, revision and
        /// filter inputs that LoadCollections uses.
        /// </summary>
        [JsonMethod("LOAD_COLLECTIONS_DISTINCT_VALUES")]
        public object LoadCollectionsDistinctValues(string viewID, string propName,
            string collectionType, string docRevisionID, string tagRevisionID, string containsFilter,
            List<StaticCollectionFilter> filters, string state)
        {
            var serverViewLayout = LayoutFacade.GetServerViewLayout(viewID, true);
            var schema = serverViewLayout.RepositoryName;
            StaticCollectionProperty property = StaticCollectionProperty.Name;
            // An unknown property name returns success false with empty data instead of throwing.
            if (!Enum.TryParse<StaticCollectionProperty>(propName, out property))
            {
                return new
                {
                    success = false,
                    totalCount = 0,
                    data = new List<object>()
                };
            }

            var values = ExplorerFacade.CollectionsService().GetDistinctValues(schema, containsFilter, property,
                docRevisionID, tagRevisionID, GetFilters(schema, filters, state, collectionType), 0, -1);
            var list = new List<object>();
            if (values.Items != null)
            {
                foreach (var item in values.Items)
                {
                    // Each value is serialized with Json.ToJsonData. A null value becomes
                    // Json.NullValue, so it still appears as an entry.
                    string val = Json.NullValue;
                    if (item != null)
                        val = Json.ToJsonData(item);

                    list.Add(new
                    {
                        Value = val
                    });
                }
            }
            return new
            {
                success = true,
                totalCount = values.ActualRowCount,
                data = list
            };
        }

        /// <summary>
        /// Adds items, given as revision ID strings, either to an existing collection or to a new
        /// one created from newCollectionName.
        /// </summary>
        [JsonMethod("ADD_ITEMS_TO_COLLECTION")]
        public object AddToCollection(string ViewID, List<string> Data,
            int existingCollectionID, string newCollectionName,
            bool Shared, bool Package, bool IncludeDrawingReferences)
        {
            var view = LayoutFacade.GetServerViewLayout(ViewID, true);
            StaticCollection collection = null;
            bool collectionCreated = false;

            // Fails when there is neither a positive existing ID nor a non-blank new name.
            if (existingCollectionID <= 0 && string.IsNullOrWhiteSpace(newCollectionName))
            {
                return new
                {
                    success = false,
                    collectionID = -1
                };
            }
            // The new collection is a DataPackage when Package is true and a plain Collection
            // otherwise. Every other detail is empty, and the project is -1.
            if (existingCollectionID <= 0)
            {
                collection = ExplorerFacade.CollectionsService().CreateOrUpdateCollections(view.RepositoryName, -1, newCollectionName,
                    Package ? StaticCollectionType.DataPackage : StaticCollectionType.Collection, Shared,
                    string.Empty, string.Empty, 0, string.Empty, string.Empty, -1, string.Empty, 0);
            }
            else
            {
                collection = ExplorerFacade.CollectionsService().GetCollectionByID(view.RepositoryName, existingCollectionID);
            }
            if (collection == null)
            {
                return new
                {
                    success = false,
                    collectionID = -1,
                    collectionCreated = true
                };
            }
            // A data package without a job cannot receive items, so the call stops before any item
            // is added.
            if (collection.Type == StaticCollectionType.DataPackage && string.IsNullOrEmpty(collection.JobName))
            {
                return new
                {
                    success = false,
                    collection = collection,
                    message = "This operation requires related destination (job) for '" + collection.Name + "' package"
                };
            }

            // A null Data list or a non-numeric entry throws here.
            List<int> data = Data.Select(p => int.Parse(p)).ToList();
            List<int> docRevs;
            // The service returns the revision IDs it will add and, through docRevs, those already
            // in the collection. The counts below are derived from these by set operations.
            var actuallyAddedList = ExplorerFacade.CollectionsService().AddToCollectionByRevisionID(view.RepositoryName, collection.ID, view.Mode, data, IncludeDrawingReferences, "", out docRevs);

            // Example: with data {1,2,3,4}, returned {1,2,7} and docRevs {3}, the counts are
            // actuallyAdded 2, existingInCollection 1, alreadyPublished 1 (ID 4) and
            // addedCountForPublication 1 (ID 7, which was not requested).
            return new
            {
                success = !collectionCreated,
                collection = collection,
                collectionCreated = collectionCreated,
                actuallyAdded = actuallyAddedList.Intersect(data).Count(), //will actually be added count
                existingInCollection = docRevs.Intersect(data).Count(), //existing in collection
                alreadyPublished = data.Except(actuallyAddedList).Except(docRevs).Count(), //already published
                addedCountForPublication = actuallyAddedList.Except(data).Count() //should be added for publication
            };
        }

        /// <summary>
        /// Needs a non-null Data and a collectionID that parses as an int; otherwise it returns
        /// success false without calling the service. A non-numeric entry in Data throws, and on
        /// success the collectionID string is echoed back.
        /// </summary>
        [JsonMethod("REMOVE_ITEMS_FROM_COLLECTION")]
        public object RemoveFromPackage(string ViewID, List<string> Data, string collectionID)
        {
            ViewLayout view = LayoutFacade.GetServerViewLayout(ViewID, true);
            int collId = -1;
            if (Data != null && !string.IsNullOrEmpty(collectionID) && int.TryParse(collectionID, out collId))
            {
                List<int> data = Data.Select(p => int.Parse(p)).ToList();

                ExplorerFacade.CollectionsService().RemoveFromCollectionByRevisionID(view.RepositoryName, collId, view.Mode, data);
                return new
                {
                    success = true,
                    collectionID
                };
            }
            return new
            {
                success = false
            };
        }

        /// <summary>
        /// Not exposed as a JSON method. Returns the manifest bytes and the manifest file name for
        /// a collection, or an empty array when the collection has no manifest name.
        /// </summary>
        public byte[] LoadPackageManifest(string ViewID, int collectionID, out string fileName)
        {
            fileName = "";
            string repositoryName = LayoutFacade.GetServerViewLayout(ViewID, true).RepositoryName;
            StaticCollection c = ExplorerFacade.CollectionsService().GetCollectionByID(repositoryName, collectionID);
            fileName = c.ManifestName;
            if (!string.IsNullOrEmpty(fileName))
            {
                return ExplorerFacade.CollectionsService().GetPackageManifest(repositoryName, collectionID);
            }
            return new byte[] { };
        }

        /// <summary>
        /// Deletes a collection of any type by ID. success is true whenever the service call
        /// returns.
        /// </summary>
        [JsonMethod("DELETE_COLLECTION")]
        public object DeletePackage(string viewID, int collectionID)
        {
            ViewLayout view = LayoutFacade.GetServerViewLayout(viewID, true);
            string repo = view.RepositoryName;

            ExplorerFacade.CollectionsService().DeleteCollection(view.RepositoryName,collectionID);

            return new
            {
                success = true
            };
        }
        
        /// <summary>
        /// Both fields are -1 when the collection is not found, and success is true either way.
        /// </summary>
        [JsonMethod("VALIDATE_PACKAGE_DETAILS")]
        public object ValidatePackageDetails(string viewID, string collectionID)
        {
            ViewLayout view = LayoutFacade.GetServerViewLayout(viewID, true);
            var collection = ExplorerFacade.CollectionsService().GetCollectionByID(view.RepositoryName,
                int.Parse(collectionID));
            return new
            {
                success = true,
                collectionID = (collection == null) ? -1 : collection.ID,
                countOfItems = (collection == null) ? -1 : collection.DocumentCount
            };
        }

        /// <summary>
        /// Starts a data-package export through the data-package client and returns the execution
        /// ID of the resulting task.
        /// </summary>
        [JsonMethod("EXPORT_COLLECTION")]
        public object ExportCollection(string viewID, string collectionID, string taskDescription, int state = -1)
        {
            string repo = LayoutFacade.GetServerViewLayout(viewID, true).RepositoryName;

            StaticCollection p = ExplorerFacade.CollectionsService().GetCollectionByID(repo, int.Parse(collectionID));
            // A missing collection, or one that is not a data package, returns null instead of a
            // result object.
            if (p == null || p.Type != StaticCollectionType.DataPackage)
            {
                return null;
            }

            // The export permission check applies only with the default state of -1; any explicit
            // state skips it.
            if (state == -1 && !AdminFacade.CanUserStartPackageExport(repo))
            {
                return new
                {
                    success = false,
                    taskId = string.Empty
                };
            }

            // The int state is cast straight to StaticCollectionStatus, so the default -1 is sent
            // as that raw value. A null token yields an empty taskId.
            EnterpriseService.Contracts.DataContracts.TaskToken token = null;
            using (var client = ProxyFacade.GetBCDataPackageClientContract())
            {
                token = client.Client.ExportDataPackage(repo, int.Parse(collectionID),
                    (StaticCollectionStatus)state, SecurityUtils.UserID, taskDescription);
            }
            return new
            {
                success = true,
                taskId = (token != null) ? token.ExecutionID : string.Empty
            };
        }

        /// <summary>
        /// A failing test is reported as success false with the exception's message instead of
        /// propagating the exception.
        /// </summary>
        [JsonMethod("TEST_PACKAGE_URI")]
        public object TestPackageUri(string targeturi, string userName, string password)
        {
            string error = "";
            bool success = true;
            try
            {
                using (var client = ProxyFacade.GetBCDataPackageClientContract())
                {
                    client.Client.TestPackageUri(targeturi, userName, password);
                }
            }
            catch (Exception e)
            {
                success = false;
                error = e.Message;
            }
            return new
            {
                success = success,
                error = error
            };
        }

        [JsonMethod("DASHBOARD_EXPORTPACKAGES")]
        public object DashBoardDataExportPackages(string repositoryName)
        {
            // Without a repository name, the repository of the first client view schema is used.
            // With no schemas, ArgumentException is thrown.
            if(string.IsNullOrEmpty(repositoryName))
            {
                if (LayoutFacade.GetAllClientViewSchemas().Count() > 0)
                    repositoryName = LayoutFacade.GetAllClientViewSchemas()[0].RepositoryName;
                else
                    throw new ArgumentException("repositoryName");
            }
            // The dashboard data covers the year before the current UTC time.
            var dataSet = ExplorerFacade.CollectionsService().GetExportPackageDashboardData(repositoryName, DateTime.UtcNow.AddYears(-1));

            return new
            {
                success = true,
                repository = repositoryName,
                dataSet
            };
        }

        /// <summary>
        /// Appends type and state filters to the caller's list, creating a new list when it is
        /// null. A passed list is modified in place, so the caller's own list gains these entries.
        /// </summary>
        private static List<StaticCollectionFilter> GetFilters(string repositoryName, List<StaticCollectionFilter> filters, string state, string collectionType)
        {
            filters = (filters == null) ? new List<StaticCollectionFilter>() : filters;

            if (!string.IsNullOrEmpty(collectionType))
            {
                StaticCollectionType ctype = StaticCollectionType.None;
                if (Enum.TryParse<StaticCollectionType>(collectionType, out ctype))
                {
                    // None means no type restriction, so no filter is added; a type string that
                    // does not parse is also ignored.
                    if (ctype != StaticCollectionType.None)
                        filters.Add(new StaticCollectionFilter(StaticCollectionProperty.Type, ctype.ToString(), StaticCollectionFilterOperatorKind.Equal));
                }
            }
            if (!string.IsNullOrEmpty(state))
            {
                StaticCollectionStatus cstate = StaticCollectionStatus.None;
                // A state string that does not parse is ignored. Unlike the type, a parsed None is
                // still added as a filter.
                if (Enum.TryParse<StaticCollectionStatus>(state, out cstate))
                    filters.Add(new StaticCollectionFilter(StaticCollectionProperty.Status, cstate, StaticCollectionFilterOperatorKind.Equal));
            }

            //replace job display name with job name for filter
            var jobFilter = filters.Find(p => p.Property.Equals(StaticCollectionProperty.JobName));
            // Only the first JobName filter is rewritten. If no job has that display name, the
            // value stays as given, so passing a raw job name also works.
            if (jobFilter != null)
            {
                var jobsDto = GetDataPackageJobs(repositoryName)
                    .Select(j => new { Name = j.Name, DisplayName = j.DisplayName }).ToList();
                var jobDto = jobsDto.Find(p => p.DisplayName != null && p.DisplayName.Equals(jobFilter.Value));
                if (jobDto != null)
                    jobFilter.Value = jobDto.Name;
            }

            return filters;
        }

        /// <summary>
        /// Lists data-package jobs whose source category is BCDmsWorkgroup and whose source systems
        /// include the repository, matched by name ignoring case. With toIXMEFEN true, only jobs
        /// targeting Meridian360 are kept.
        /// </summary>
        private static List<EnterpriseService.Contracts.DataContracts.Publishing.PublishingConfiguration> GetDataPackageJobs(string repositoryName, bool toIXMEFEN = false)
        {
            // content to data package
            using (var client = ProxyFacade.GetBCDataPackageClientContract())
            {
                // Each call opens a client and fetches all jobs, then filters them in memory.
                // ToList runs the query before the client is disposed at the end of the using
                // block.
                return client.Client.GetAllDataPackageJobs()
                      .Where(j => j.SourceDmsCategory == EnterpriseService.Contracts.DataContracts.DmsCategory.BCDmsWorkgroup
                          && (toIXMEFEN ? j.TargetDmsCategory == EnterpriseService.Contracts.DataContracts.DmsCategory.Meridian360 : true)
                          && j.SourceSystems.Any(p => p.Name.Equals(repositoryName, StringComparison.OrdinalIgnoreCase)))
                      .ToList();
            }
        }
    }
}
