/*
 * WCF service for data packages. ExportDataPackage either updates a package's state at once or
 * queues an export task and returns that task's token. GetAllDataPackageJobs filters the stored
 * publishing configurations down to observation jobs and file-system data-package jobs.
 * StartPackageFinalizeTask queues a finalize task from the caller's input, and TestPackageUri
 * passes its arguments on to DefaultPackageCreator.
 */
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Data.Publishing;
using FenveTor.EnterpriseService.Dms.DataPackage.Services;
using FenveTor.EnterpriseService.Dms.Explorer;
using FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Support;
using FenveTor.EnterpriseService.Dms.Explorer.DataPackage.Tasks;
using FenveTor.EnterpriseService.Dms.Explorer.Properties;
using FenveTor.EnterpriseService.Dms.Explorer.Support;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.EnterpriseService.ServerUtility.Security;
using TaskExecution = FenveTor.EnterpriseService.TaskManagement.TaskExecution;

namespace FenveTor.EnterpriseService.Dms.DataPackage.Services
{
    /// <summary>
    /// PerCall makes WCF build a new service instance for every call, so no instance state survives
    /// between requests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [ServerUtility.Inspectors.BCProtectedServiceBehavior]
    public class BCDataPackageService : EnterpriseServiceBase, IBCDataPackageService
    {
        public TaskToken ExportDataPackage(string repositoryName, int packageID, 
            StaticCollectionStatus status = StaticCollectionStatus.Unknown, int userID = -1, string taskDescription = null)
        {
            // The default of -1, and any value of zero or below, falls back to the BCID of the
            // user in the current execution context.
            if (userID <= 0)
                userID = BCExecutionContext.Current.User.BCID;

            // Any status other than Unknown only records the new state with events; no export task
            // is queued and the caller receives a null token.
            if(status != StaticCollectionStatus.Unknown)
            {
                Utils.UpdatePackageStateWithEvents(repositoryName, packageID, status, userID, string.Format(DmsExplorerResources.PRG_UPDATEPACKAGE, status));
                return null;
            }

            // Default description, for example packageID 7 in repository "Main": "Export package
            // with ID=7 from 'Main' repository".
            if (string.IsNullOrEmpty(taskDescription))
                taskDescription = string.Format("Export package with ID={0} from '{1}' repository", packageID, repositoryName);
           
            var taskInput = new SentOutPackageTaskInput
            {
                RepositoryName = repositoryName,
                PackageID = packageID,
                Description = taskDescription,
                RequestedByUserID = userID
            };
            // Returns the token the task engine gives for the queued SentOutPackageTask request.
            return TaskExecution.Engine.EnqueueExecutionRequest<SentOutPackageTask, SentOutPackageTaskInput>(taskInput);
        }
        public IList<PublishingConfiguration> GetAllDataPackageJobs()
        {
            var all = PersistanceHelper.GetDao<DbPublishDao>().GetAll(false);
            var result = new List<PublishingConfiguration>();
            foreach (var item in all)
            {
                // Observation jobs are kept without checking their file system or target settings.
                if (item.Behavior == PublishBehavior.Observation)
                {
                    result.Add(item);
                    continue;
                }
                if (!item.FileSystemAdaptorSettings.DataPackageSetttings.IsDataPackage)
                    continue;

                // Only the first target system is checked; an empty list gives null, so the job is
                // left out.
                var adaptor = item.TargetSystems.FirstOrDefault() as FileSystemSpecification;
                if (adaptor != null)
                    result.Add(item);
            }
            return result;
        }
        public TaskToken StartPackageFinalizeTask(FinalizeDataPackagesTaskInput taskInput)
        {
            // The caller's input goes to the engine unchanged.
            return TaskExecution.Engine.EnqueueExecutionRequest<FinalizePackagesTask, FinalizeDataPackagesTaskInput>(taskInput);
        }
        public void TestPackageUri(string targeturi, string userName, string password)
        {
            DefaultPackageCreator.TestPackageUri(targeturi, userName, password);
       
        }
    }
}
