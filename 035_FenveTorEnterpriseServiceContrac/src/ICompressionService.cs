/*
 * Declares the WCF contract for packing and unpacking archives. Both calls return a TaskToken, and
 * the outcome is fetched later by passing that token to GetOperationArchiveResult.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.Compression;
using System.ServiceModel;

namespace FenveTor.EnterpriseService.Contracts
{
	[ServiceContract(Name = "CompressionService", Namespace = "http://fenvetor.com/enterpriseservices")]
	[EnterpriseService("CompressionService")]
	public interface ICompressionService
	{
		[OperationContract]
		TaskToken UnpackArchive(OperationArcConfiguration unpackingConfig);

		[OperationContract]
		TaskToken PackArchive(OperationArcConfiguration packingConfig);

		[OperationContract]
		OperationArcResult GetOperationArchiveResult(TaskToken token);
	}
}
