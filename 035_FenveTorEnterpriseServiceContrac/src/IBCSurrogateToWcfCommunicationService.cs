/*
 * Declares the one-way service contract used to push alerts, task progress, import and export
 * package states, diagnostics and an explorer cache reset to the service side. Every operation is
 * fire-and-forget, so a sender gets no reply and no fault back.
 */
namespace FenveTor.EnterpriseService.Contracts
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.Alerts;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Notifications;
    using FenveTor.EnterpriseService.Contracts.DataContracts.Packages;
    using System.Collections.Generic;
    using System.ServiceModel;

    namespace Configurations
    {
        /// <summary>
        /// The XML namespace is compared case-sensitively, so its exact spelling and the Name given
        /// here define the contract on the wire, not the interface name.
        /// </summary>
        [ServiceContract(Namespace = "http://FenveTor.com/enterpriseServices", Name = "CYDETORSurrogateToWcfCommunicationService")]
        [EnterpriseService("CYDETORSurrogateToWcfCommunicationService", DisableMessageSecurity = true)]
        public interface IBCSurrogateToWcfCommunicationService
        {
            /// <summary>
            /// One-way operations must return void and cannot take out parameters. The null default
            /// for audiences is filled in only by C# callers compiled against this interface.
            /// </summary>
            [OperationContract(IsOneWay = true)]
            void SendAlert(Alert alert, List<EnterpriseUser> audiences = null);

            [OperationContract(IsOneWay = true)]
            void SendTaskProgress(TaskProgressCompact progress, List<EnterpriseUser> audiences = null);

            [OperationContract(IsOneWay = true)]
            void SendImportPackageState(
                                        int packageID,
                                        ImportPackageState packageState,
                                        TaskProgressCompact task);

            [OperationContract(IsOneWay = true)]
            void SendExportPackageState(string repositoryName, int packageID, int state);

            [OperationContract(IsOneWay = true)]
            void SendTaskHealthInfo(DiagnosticsInfo diagnostics);

            [OperationContract(IsOneWay = true)]
            void ResetExplorerCache();

        }
    }
}
