/*
 * Permanently purges documents, object tags or projects from a repository. With PurgeAll, it
 * purges every object of the category. Otherwise, a non-blank FilterID is matched against the
 * names of the category's stored queries, and the objects matching that query's expression are
 * purged. Success is recorded on the PurgeTaskOutput, and errors are reported and rethrown.
 */
using System;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.EnterpriseService.Data.Security;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.TaskManagement.Tasks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.ExplorerServer.Services.Explorer;

namespace FenveTor.EnterpriseService.Dms.Explorer.Tasks.Purging
{
    [TaskDefinition("ES.DaldeVik.PurgeTask", typeof(PurgeTaskInput))]
    public sealed class PurgeTask : TaskBase
    {
        protected override void ExecuteCore(ExecutionContext context)
        {
            var resultBuilder = new StringBuilder();
            var result = new PurgeTaskOutput();
            var input = (PurgeTaskInput) context.InputPayload;
            var user = PersistanceHelper.GetDao<DbSecurityDao>().GetUserByID(input.RequestedByUserID);

            // The output is attached before work begins, so it exists even when an exception
            // escapes.
            context.OutputPayload = result;

            try
            {
                var repositoryName = input.RepositoryName;

                var configurationService = ExplorerServerHelper.ConfigurationService;
                var repositoryService = ExplorerServerHelper.RepositoryService;
                // PurgeAll takes precedence over FilterID. A category other than these three
                // purges nothing but still reports success.
                if (input.PurgeAll)
                {
                    switch (input.Category)
                    {
                        case BusinessObjectCategory.Document:
                            repositoryService.PurgeAllDocuments(input.RepositoryName);
                            break;
                        case BusinessObjectCategory.ObjectTag:
                            repositoryService.PurgeAllObjectTags(input.RepositoryName);
                            break;
                        case BusinessObjectCategory.Project:
                            repositoryService.PurgeAllProjects(input.RepositoryName);
                            break;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(input.FilterID))
                {
                    switch (input.Category)
                    {
                        case BusinessObjectCategory.Document:
                            // Names match ignoring case. No match purges nothing and still
                            // succeeds, while two matching names make SingleOrDefault throw.
                            var documentQuery = configurationService.GetAllDocumentQueries(input.RepositoryName)
                                .SingleOrDefault(p => p.Name.Equals(input.FilterID, StringComparison.OrdinalIgnoreCase));
                            if (documentQuery != null)
                                repositoryService.PurgeDocuments(input.RepositoryName, documentQuery.Expression);
                            break;
                        case BusinessObjectCategory.ObjectTag:
                            var objectTagQuery = configurationService.GetAllObjectTagQueries(input.RepositoryName)
                                .SingleOrDefault(p => p.Name.Equals(input.FilterID, StringComparison.OrdinalIgnoreCase));
                            if (objectTagQuery != null)
                                repositoryService.PurgeObjectTags(input.RepositoryName, objectTagQuery.Expression);
                            break;
                        case BusinessObjectCategory.Project:
                            // Projects are looked up among the area queries.
                            var projectQuery = configurationService.GetAllAreaQueries(input.RepositoryName)
                                .SingleOrDefault(p => p.Name.Equals(input.FilterID, StringComparison.OrdinalIgnoreCase));
                            if (projectQuery != null)
                                repositoryService.PurgeProjects(input.RepositoryName, projectQuery.Expression);
                            break;
                    }
                }

                result.Succeeded = true;
            }
            catch (Exception e)
            {
                // The failure is reported and recorded in the output, then rethrown to the caller.
                context.Progress.ReportMessage(e.Message);
                result.Succeeded = false;
                throw;
            }
        }
    }
}
