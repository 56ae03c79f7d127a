/*
 * Exposes a per-call WCF service with two jobs. It maps an item's unique number to the registered
 * storage system, built from the import source's name and server, and it queues background tasks.
 * The task methods place typed inputs on the task Engine and return a TaskToken. A caller then
 * passes that token to GetCommandExecutionResult to read the batch output, so every enqueue call
 * must come before its result is read.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Settings;
using FenveTor.EnterpriseService.Dms.Explorer.ExplorerSystem;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.Dms.Explorer.Tasks.Business;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using static FenveTor.EnterpriseService.TaskManagement.TaskExecution;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
namespace FenveTor.EnterpriseService.Dms.Explorer.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class DaldeVikApplicationService : EnterpriseServiceBase, IDaldeVikApplication
    {
        /// 
        /// Given values supporting MeridianSpecification, returns corresponding MeridianSpecification used by storage device.
        /// Indentify the DataSource first by name, and in case it didn't exist, attempt to fall back to originator
        /// 
        public MeridianSpecification ResolveImportSourceFromUniqueNumber(string repositoryName, BusinessObjectCategory category, string uniqueNumber, out string globalID)
        {
            globalID = null;
            var importSource = ExplorerServerHelper.PublishService.ResolveImportSourceFromUniqueNumber(repositoryName, category, uniqueNumber, out globalID);
          
            if (importSource != null)
            {
                // Only DataStore and Server are set; this object's ToString form is the key used
                // to find the registered system.
                var parentMeridianSpec = new MeridianSpecification
                {
                    DataStore = importSource.Name,
                    Server = importSource.Server
                };

                // The lookup is limited to systems registered under the Document category.
                var matchingMeridianSpec = (PersistanceHelper.GetDao<DbSettingsDao>().GetRegisteredSystem(parentMeridianSpec.ToString(), DmsCategory.Document));
                // The as cast yields null if no registered system matches or if the stored object
                // is not a MeridianSpecification.
                return matchingMeridianSpec as MeridianSpecification;
            }
            // Null is returned when PublishService finds no import source for the unique number.
            return null;
        }    
     
        public TaskToken ExecuteCommand(ExplorerOperationTaskInput inputSpec)
        {
            // EnqueueVolatileRequest comes from the static import of TaskExecution; the returned
            // token is the only handle for reading the output later.
            return Engine.EnqueueVolatileRequest<ExplorerOperationTask, ExplorerOperationTaskInput>(inputSpec);
        }

        public TaskToken UpdateSecurityPropertyLevels(HierarchyUpdateTaskInput taskInput)
        {
            return Engine.EnqueueVolatileRequest<HierarchyUpdateTask, HierarchyUpdateTaskInput>(taskInput);
        }

        public TaskToken AssignSecurityProfiles(AssignSecurityProfileTaskInput taskInput)
        {
            return Engine.EnqueueVolatileRequest<AssignSecurityProfileTask, AssignSecurityProfileTaskInput>(taskInput);
        }

        public TaskToken RequestBulkEdit(BulkEditTaskInput bulkEditTaskInput)
        {
            // Bulk edits run on the same ExplorerOperationTask type as ExecuteCommand, with a
            // BulkEditTaskInput as input.
            return Engine.EnqueueVolatileRequest<ExplorerOperationTask, BulkEditTaskInput>(bulkEditTaskInput);
        }

        public BatchOperationTaskOutput GetCommandExecutionResult(TaskToken tqr)
        {
            // The output is read as BatchOperationTaskOutput whichever of the enqueue methods
            // produced the token.
            return Engine.GetOutputData<BatchOperationTaskOutput>(tqr);
        }
    }
}
