/*
 * Contract to list the vaults and to ping four back-end servers, one method for each server.
 */
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IEdmServerFacade
    {
        List<GetVaultResponse> GetVaults();
        void PingEnterpriseServer();
        void PingEdmServer();
        void PingExplorer();
        void PingPowerWeb();
    }
}
