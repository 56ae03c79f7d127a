/*
 * Serves two GET endpoints that list items related to one item: assets linked to a document, and
 * documents linked to an asset. Each action reads its parameters from a request that may be null,
 * so a missing request or missing nested part reaches the validators and facade as null. Offset
 * and limit are turned into integers by the page-parameter validator. Everything is then passed to
 * the repository-view facade, and its result is returned as 200 OK.
 */
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Services;
using System.Web.Http;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers
{
    public class RelatedItemsController : ApiController
    {
        private readonly IPageParameterValidator _validator;
        private readonly IRepositoryViewFacade _facade;
        private readonly IPropertyExpressionValidator _propertyExpressionValidator;

        public RelatedItemsController(IPageParameterValidator validator, IRepositoryViewFacade facade, IPropertyExpressionValidator propertyExpressionValidator)
        {
            _validator = validator;
            _facade = facade;
            _propertyExpressionValidator = propertyExpressionValidator;
        }

        [HttpGet]
        [Route("documents/{documentId}/assets")]
        public IHttpActionResult GetRelatedAssets(string documentId, [FromUri] GetRepositoryViewRelatedItemsRequest request)
        {
            // The null-conditional chain means a missing request or page hands null to the
            // validator, and the validator decides what integer to use.
            int offset = _validator.ValidateOffset(request?.Page?.Offset);
            int limit = _validator.ValidateLimit(request?.Page?.Limit);
            string sort = request?.Sort;

            var response = _facade.GetRelatedAssets(documentId, offset, limit, sort);

            return Ok(response);
        }

        /// <summary>
        /// Unlike the document-to-assets route, this action also runs the SetMeridianUserAccount
        /// filter.
        /// </summary>
        [HttpGet]
        [Route("assets/{assetId}/documents")]
        [Filters.SetMeridianUserAccount]
        public IHttpActionResult GetRelatedDocuments(string assetId, [FromUri] GetRepositoryViewRelatedItemsRequest request)
        {
            int offset = _validator.ValidateOffset(request?.Page?.Offset);
            int limit = _validator.ValidateLimit(request?.Page?.Limit);
            string sort = request?.Sort;
            // Requested fields come from the top-level Field array here, not from the filter.
            string[] fields = request?.Field;
            // The raw filter expression is converted into property values keyed by id before the
            // facade call, and that result is passed on unchanged.
            var propertyValuesById = _propertyExpressionValidator.ValidateExpression(request?.Filter?.Expression);

            var response = _facade.GetRelatedDocuments(assetId, offset, limit, sort, propertyValuesById, fields);

            return Ok(response);
        }
    }
}
