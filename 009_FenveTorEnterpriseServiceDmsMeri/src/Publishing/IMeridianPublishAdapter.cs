/*
 * Declares a single operation that opens a repository transaction, with changed-document detection
 * off unless a caller asks for it.
 */
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.EnterpriseService.Contracts.DataContracts;

namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    internal interface IMeridianPublishAdapter
    {
        BCRepository CreateMeridianTransaction(bool detectChangedDocuments = false);
    }
    
}
