/*
 * Serves GET vaults, returning the vault list from the EDM server facade as 200 OK. The
 * class-level SetMeridianUserAccount filter applies to this action.
 */
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using System.Collections.Generic;
using System.Web.Http;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("vaults")]
    [Filters.SetMeridianUserAccount]
    public class VaultsController : ApiController
    {
        private readonly IEdmServerFacade _facade;

        public VaultsController(IEdmServerFacade facade)
        {
            _facade = facade;
        }

        [Route("")]
        [HttpGet]
        public IHttpActionResult GetVaults()
        {
            List<GetVaultResponse> response = _facade.GetVaults();

            return Ok(response);
        }
    }
}
