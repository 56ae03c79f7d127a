/*
 * Declares the tag synchronization contract. Synchronize returns its result directly, while
 * SynchronizeAsync returns a TaskToken that GetAsyncResult takes to return the same result type.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using DataContracts;
    using DataContracts.TagSynchronization;
    using System.ServiceModel;

    [ServiceContract(Name = "TagSynchronizationService", Namespace = "http://fenvetor.com/enterpriseservices")]
    [EnterpriseService("TagSynchronizationService")]
    public interface ITagSynchronizationService
    {
        [OperationContract]
        TagSynchronizationResult Synchronize(TagSynchronizationConfiguration configuration);

        [OperationContract]
        TaskToken SynchronizeAsync(TagSynchronizationConfiguration configuration);

        [OperationContract]
        TagSynchronizationResult GetAsyncResult(TaskToken token);
    }
}
