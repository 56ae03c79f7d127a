/*
 * Serves navigation-view endpoints under vaults/{vaultId}/views: the views of a vault, the items
 * of a view at a given path, and the levels of a view. An extra route without a vault id resolves
 * one vault through the EDM server facade and reuses the vault-scoped item action. A missing view
 * path becomes an empty list before reaching the navigation-view facade, while updatedSince is
 * passed through as given.
 */
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using IXMEFEN.MeridianEdm.Web.Api.Services;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    [RoutePrefix("vaults/{vaultId}/views")]
    public class ViewsController : ApiController
    {
        private readonly IPageParameterValidator _validator;
        private readonly INavigationViewFacade _facade;
        private readonly IEdmServerFacade _edmServerFacade;

        public ViewsController(IPageParameterValidator validator, INavigationViewFacade facade, IEdmServerFacade edmServerFacade)
        {
            _validator = validator;
            _facade = facade;
            _edmServerFacade = edmServerFacade;
        }

        [HttpGet]
        [Route("")]
        public IHttpActionResult GetViews(string vaultId, [FromUri] GetViewsRequest request)
        {
            var filter = request?.Filter;
            
            var updatedSince = filter?.UpdatedSince;
            
            var response = _facade.GetNavigationViews(vaultId, updatedSince);

            return Ok(response);
        }

        [HttpGet]
        [Route("{viewId}")]
        public IHttpActionResult GetViewById(string vaultId, string viewId, [FromUri] GetViewItemsRequest request)
        {
            var filter = request?.Filter;
            var page = request?.Page;

            // A missing filter or path becomes an empty list, so the facade is never given a null
            // path. A non-null ViewPath is cast to List<object>.
            var viewPath = (List<object>)filter?.ViewPath ?? new List<object>();
            var updatedSince = filter?.UpdatedSince;
            
            // The paging values come from the same page-parameter validator used by the other
            // controllers, even when page is null.
            int offset = _validator.ValidateOffset(page?.Offset);
            int limit = _validator.ValidateLimit(page?.Limit);

            var response = _facade.GetNavigationViewItems(vaultId, viewId, viewPath, updatedSince, offset, limit);

            return Ok(response);
        }

        /// <summary>
        /// The ~ prefix overrides the class route prefix, so this answers GET views/{viewId} with
        /// no vault id in the URL.
        /// </summary>
        [HttpGet]
        [Route("~/views/{viewId}")]
        public IHttpActionResult GetViewById(string viewId, [FromUri] GetViewItemsRequest request)
        {
            // The first vault returned by the facade is used. If there are no vaults, vault is
            // null and a null vault id is passed to the overload.
            GetVaultResponse vault = _edmServerFacade.GetVaults().FirstOrDefault();

            return GetViewById(vault?.Id, viewId, request);
        }

        [HttpGet]
        [Route("{viewId}/levels")]
        public IHttpActionResult GetViewLevels(string vaultId, string viewId, [FromUri] GetViewLevelsRequest request)
        {
            var body = request?.Filter;

            // The path is defaulted the same way as in GetViewById, so an absent filter asks for
            // levels at an empty path.
            var viewPath = (List<object>)body?.ViewPath ?? new List<object>();

            var response = _facade.GetNavigationViewLevel(vaultId, viewId, viewPath);

            return Ok(response);
        }
    }
}
