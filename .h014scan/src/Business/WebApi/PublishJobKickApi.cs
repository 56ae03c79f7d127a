using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings;
using FenveTor.EnterpriseService.Contracts.DataContracts.Publishing;
using FenveTor.EnterpriseService.Contracts.DataContracts.Security;
using FenveTor.EnterpriseService.Contracts.Discovery;
using FenveTor.EnterpriseService.Contracts.Dms;
using FenveTor.EnterpriseService.Contracts.Publishing;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.Supports;

namespace FenveTor.Hyperion.Business.WebApi
{
	#region class PublishJobKickApi

	/// <summary>
	/// Provides a WebApi interface for the Publishing Job Kick webPart
	/// </summary>
	public sealed class PublishJobKickApi : JsonServiceBase
	{
		#region TaskExecutionLog
		/// <summary>
		/// Returns the output of a synchronization validation. ExecID is the ExecutionID of the
		/// TaskToken that VALIDATE_EXPLORER_SYNC_JOB returns. The caller needs both Administer and
		/// Read.
		/// </summary>
		[JsonMethod("GET_VALIDATE_EXPLORER_SYNC_OUTPUT",
			new EnterprisePermission[] { EnterprisePermission.Administer, EnterprisePermission.Read }
		)]
		public SyncValidationTaskOutput ConsumeExplorerSyncValidationOutput(string ExecID)
		{
			using (ServiceClientWrapper<EnterpriseService.Contracts.Dms.IDaldeVikConfiguration> DaldeVikConfigServiceClient = ProxyFacade.GetDaldeVikConfigClientContract())
			{
				return DaldeVikConfigServiceClient.Client.GetSyncValidationOutput
							(
								new TaskToken()
								{
									ExecutionID = ExecID
								}
							);
			}
		}
		#endregion

		#region methods that validate SyncJobs
		/// <summary>
		/// Starts a synchronization validation and returns its TaskToken at once. The four flags
		/// are passed through unchanged, and the current user's ID is sent with the task.
		/// </summary>
		[JsonMethod("VALIDATE_EXPLORER_SYNC_JOB",
			new EnterprisePermission[] { EnterprisePermission.Administer, EnterprisePermission.Read }
		)]
		public TaskToken ValidateExplorerSyncJob(string taskDescription, string JobName, DmsAgileSpec SourceSystem, DmsAgileSpec TargetSystem,
			bool checkForOutOfScopeItems, bool removeOutOfScopeItems, bool checkoutDatedItems, bool registerOutDatedItems)
		{
			using (ServiceClientWrapper<EnterpriseService.Contracts.Dms.IDaldeVikConfiguration> DaldeVikConfigServiceClient = ProxyFacade.GetDaldeVikConfigClientContract())
			{
				// The "as" cast gives null instead of throwing when the source converts to
				// anything other than a MeridianSpecification, and that null is what gets sent on.
				MeridianSpecification whiteBoxSourceSystem = DmsAgileSpec.ToWhiteBox(SourceSystem) as MeridianSpecification;
				DmsSpecification whiteBoxTargetSystem = DmsAgileSpec.ToWhiteBox(TargetSystem);

				return DaldeVikConfigServiceClient.Client.StartValidateSynchronization
					   (
							  taskDescription, 
							  whiteBoxSourceSystem, 
							  JobName, 
							  checkForOutOfScopeItems, 
							  removeOutOfScopeItems, 
							  checkoutDatedItems, 
							  registerOutDatedItems,
							  SecurityUtils.UserID
					   );
			}
		}
		#endregion

		#region method that repeats the exucution of a publishing task
		[JsonMethod("REPEAT_TASK_EXCUTION",
			new EnterprisePermission[] { EnterprisePermission.Administer }
		)]
		public TaskToken RepeatTaskExecution(string ExecutionToken)
		{
			// Wraps the raw execution ID in a TaskToken and asks the configuration service to run
			// that task again for the current user.
			using (ServiceClientWrapper<EnterpriseService.Contracts.Configurations.IConfigurationService> PublishServiceClient = ProxyFacade.GetConfigurationClientContract())
			{
				TaskToken publishingTaskToken = new TaskToken() { ExecutionID = ExecutionToken };
				int userID = SecurityUtils.UserID;
				return PublishServiceClient.Client.RepeatTaskExecution(publishingTaskToken, userID);
			}
		}
		#endregion

		#region method that starts the PublishJob
		[JsonMethod("START_PUBLISH_JOB",
			new EnterprisePermission[] { EnterprisePermission.Administer }
		)]
		public TaskToken StartPublishJob(string JobName, DmsAgileSpec SourceSystem, DmsAgileSpec TargetSystem)
		{
			using (ServiceClientWrapper<IPublishingConfigurationService> PublishServiceClient = ProxyFacade.GetPublishClientContract())
			{
				//publish the job
				//first thing we need to do is to retrieve the default source and target systems from the publish job
				DmsSpecification mrSrcDefn = null;
				DmsSpecification mrTrgtDefn = null;

				// The job's defaults are loaded first because either system from the caller may be
				// null. A null argument keeps the default, and a non-null argument always replaces
				// it.
				PublishServiceClient.Client.GetPublishingConfigurationDefaults(JobName, out mrSrcDefn, out mrTrgtDefn);

				mrSrcDefn = (SourceSystem == null) ? mrSrcDefn : DmsAgileSpec.ToWhiteBox(SourceSystem);
				mrTrgtDefn = (TargetSystem == null) ? mrTrgtDefn : DmsAgileSpec.ToWhiteBox(TargetSystem);

				using (ServiceClientWrapper<IPublishingQueueService> PublishingQueueServiceClient = ProxyFacade.GetPublishingQueueClientContract() )
				{
					// The item is queued under the current user's name. The queue client is opened
					// only after both specifications are settled.
					return PublishingQueueServiceClient.Client.ProcessQueue(JobName, mrSrcDefn, mrTrgtDefn, SecurityUtils.UserName, null, false, null);
				}
			}
		}
		#endregion
	}
	#endregion
}
