/*
 * Declares the WCF operations that start explorer work. ExecuteCommand, RequestBulkEdit,
 * AssignSecurityProfiles and UpdateSecurityPropertyLevels each take a task input object and return
 * a TaskToken instead of waiting for the work to finish. ResolveImportSourceFromUniqueNumber
 * answers directly, returning a MeridianSpecification with the global ID as an out value carried
 * in the reply.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects.BusinessTasks;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;

namespace FenveTor.EnterpriseService.Contracts.Dms
{
	[ServiceContract(Namespace = "http://ECM-Vendor.example/enterpriseServices", Name = "DaldeVikApplicationService")]
	[EnterpriseService("DaldeVikApplicationService")]
	public interface IDaldeVikApplication
	{
		#region ResolveImportSourceFromUniqueNumber

		[OperationContract]
		MeridianSpecification ResolveImportSourceFromUniqueNumber(string repositoryName, BusinessObjectCategory category, string uniqueNumber, out string globalID);
		#endregion

		#region ExecuteCommand
		/// <summary>
		/// Generic Command entry point.
		/// </summary>
		/// <param name="inputSpec"></param>
		/// <returns></returns>
		[OperationContract]
		TaskToken ExecuteCommand(ExplorerOperationTaskInput inputSpec);
		#endregion

		#region RequestBulkEdit
		[OperationContract]
		TaskToken RequestBulkEdit(BulkEditTaskInput bulkEditTaskInput);
		#endregion

		#region AssignSecurityProfiles
		[OperationContract]
		TaskToken AssignSecurityProfiles(AssignSecurityProfileTaskInput taskInput);
		#endregion

		#region UpdateSecurityPropertyLevels
		[OperationContract]
		TaskToken UpdateSecurityPropertyLevels(HierarchyUpdateTaskInput taskInput);
		#endregion

		#region GetCommandExecutionResult
		/// <summary>
		/// Takes a TaskToken and returns a BatchOperationTaskOutput, which is how a caller reads
		/// back the outcome of work started above.
		/// </summary>
		[OperationContract]
		BatchOperationTaskOutput GetCommandExecutionResult(TaskToken tqr);
		#endregion
	}
}
