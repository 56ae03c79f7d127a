/*
 * Serves GET requests at assets/{assetId} by asking the injected view facade for that asset, with
 * an optional view id read from the query string, and returning the result as 200 OK.
 */
using System.Web.Http;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("assets/{assetId}")]
    public class AssetsController : ApiController
    {
        private readonly IRepositoryViewFacade _facade;
        public AssetsController(IRepositoryViewFacade facade)
        {
            _facade = facade;
        }

        [HttpGet, Route]
        public IHttpActionResult GetAsset(string assetId, [FromUri] GetItemByIdRequest request)
        {
            // With no query parameters the bound request can be null, so an empty one stops the
            // ViewId read below from throwing.
            request = request ?? new GetItemByIdRequest();
            var response = _facade.GetAssetById(assetId, request.ViewId);
            return Ok(response);
        }
    }
}
