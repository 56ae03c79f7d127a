/*
 * Declares the scanning contract. Scan returns the processed manifest in one round trip. ScanAsync
 * instead returns a TaskToken, and GetScanAsyncResult takes a TaskToken and returns a manifest.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using FenveTor.EnterpriseService.Contracts.DataContracts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Scanning;
    using System.ServiceModel;

    [ServiceContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("ScanningService")]
    public interface IScanningService
    {
        [OperationContract]
        ScanActivityManifest Scan(ScanActivityManifest scanActivityManifest);

        [OperationContract]
        TaskToken ScanAsync(ScanActivityManifest manifest);
        
        [OperationContract]
        ScanActivityManifest GetScanAsyncResult(TaskToken token);
    }
}
