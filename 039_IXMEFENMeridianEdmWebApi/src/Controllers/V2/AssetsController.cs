/*
 * Serves the asset endpoints under the "assets" route. The two reads hand their IDs straight to
 * the facades. The two batch writes return 403 unless the caller holds the write scope claim.
 * Writes run in a fixed order: scope check, then body handling, then facade calls, then mapping
 * into a response that is returned with 200 even when items fail. Assets are created one at a
 * time, so a failure is recorded against its global ID instead of aborting the batch. Every facade
 * call except the lookup by asset ID also receives the configured tag-number property name.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Claims;
using System.Web.Http;
using IXMEFEN.MeridianEdm.Domain.Facades;
using IXMEFEN.MeridianEdm.Domain.Facades.Meridian;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.Filters;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using IXMEFEN.MeridianEdm.Web.Api.Security;
using IXMEFEN.MeridianEdm.Web.Api.Services;

namespace IXMEFEN.MeridianEdm.Web.Api.Controllers.V2
{
    [RoutePrefix("assets")]
    [SetMeridianUserAccount]
    public class AssetsController : ApiController
    {
        private readonly IRepositoryViewFacade _facade;
        private readonly IAssetFacade _assetFacade;
        private readonly IAssetPropertiesValidator _validator;
        private readonly IWebConfig _webConfig;
        private readonly IRelationshipFacade _relationshipFacade;

        /// <summary>
        /// Writes must carry a scope claim whose value equals this name.
        /// </summary>
        private readonly string scopeName = "mobileapi_asset_write";
        public AssetsController(IRepositoryViewFacade facade, IAssetFacade assetFacade, IAssetPropertiesValidator validator, IWebConfig webConfig, IRelationshipFacade relationshipFacade)
        {
            _facade = facade;
            _assetFacade = assetFacade;
            _validator = validator;
            _webConfig = webConfig;
            _relationshipFacade = relationshipFacade;

        }

        [HttpGet]
        [Route("{assetId}")]
        public IHttpActionResult GetAsset(string assetId, [FromUri]GetItemByIdRequest request)
        {
            // The result goes back with 200 as it is; unlike the global-ID lookup, no null check
            // turns a missing asset into 404.
            var res = _facade.GetAssetById(assetId, request.ViewId, request.Fields);
            return Ok(res);
        }

        [HttpGet]
        [Route("globalId")]
        public IHttpActionResult GetAssetByGlobalId([FromUri]GetAssetByGlobalIdRequest request)
        {
            var res =  _assetFacade.GetAssetByGlobalId(request.GlobalId, request.VaultId, _webConfig.TagNumberPropertyName);
            // A null from the facade means no match, and the 404 message names both the global ID
            // and the vault that were searched.
            if (res == null) {
                var message = string.Format("Required asset is not found. GlobalId: {0}; VaultId: {1}", request.GlobalId, request.VaultId);
                return Content(HttpStatusCode.NotFound, message);
            }
            return Ok(res);
        }

        
        [HttpPost]
        [Route("")]
        public IHttpActionResult PostAsset([FromBody]PostAssetRequest postAssetRequest)
        {

            // This is checked before the body is touched, so a caller without the scope gets 403
            // even for a malformed request.
            if (!HasScope(scopeName)) {
                return Content(HttpStatusCode.Forbidden, "Missing required scope.");
            }

            // Rejected assets never reach the facade; they go into Failed with the validator's
            // reasons.
            var (validAssets, invalidAssets) = _validator.ValidateAssets(postAssetRequest.Assets);

            var errors = new List<InvalidAsset>();
            errors.AddRange(invalidAssets);


            var upserted = new List<string>();
            var ignored = new List<string>();
            var notFounds = new List<string>();

            // Example: with three assets, where one is rejected by the validator, one throws
            // during creation and one comes back Created, the result is Upserted=1, Failed=2,
            // Ignored=0 and NotFound=0.
            foreach (var asset in validAssets)
            {
                try
                {
                    var res = _assetFacade.CreateAsset(asset, postAssetRequest.VaultId, postAssetRequest.FolderPath, _webConfig.TagNumberPropertyName);
                    // A status other than these three cases leaves the asset out of every list in
                    // the response.
                    switch (res.Status) {
                        case CreationStatus.Created:
                            upserted.Add(asset.GlobalId);
                            break;
                        case CreationStatus.Ignored:
                            ignored.Add(asset.GlobalId);
                            break;
                        case CreationStatus.NotFound:
                            notFounds.Add(asset.GlobalId);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The exception message becomes the asset's only reason, and the loop moves on
                    // to the next asset.
                    errors.Add(new InvalidAsset { GlobalId = asset.GlobalId, Reasons = new List<string>{ex.Message}});   
                }     
            }

            var response = new PostAssetResponse {Upserted = upserted, Failed = errors, Ignored = ignored, NotFound = notFounds};
            return Ok(response);
        }

        [HttpPost]
        [Route("relationships")]
        public IHttpActionResult CreateRelationships([FromBody] PostAssetsRelationshipsRequest request)
        {

            if (!HasScope(scopeName))
            {
                return Content(HttpStatusCode.Forbidden, "Missing required scope.");
            }

            // This is tested after the scope check, so 403 wins over 400 when both apply.
            if (request == null)
            {
                return BadRequest("Missing required request body.");
            }

            var response = new BatchOperationResponse<AssetsRelationship>
            {
                Results = new List<OperationResult<AssetsRelationship>>()
            };

            //Call relationship service
            //Convert response to contract
            var operationResult = _relationshipFacade.CreateRelationships(request.AssetRelationships,
                _webConfig.TagNumberPropertyName, request.VaultId);

            // CreationResults is a collection of collections. They are flattened in order into one
            // Results list, and each entry keeps the processed relationship, its action type and
            // its message.
            foreach (var creationResults in operationResult.CreationResults)
            {
                foreach (var creationResult in creationResults)
                {
                    var result = new OperationResult<AssetsRelationship>
                    {
                        Item = creationResult.ProcessedRelationship,
                        ActionType = creationResult.ActionType,
                        Message = creationResult.Message
                    };

                    response.Results.Add(result);
                }
            }

            // Per-item outcomes live in the entries, so the status is 200 whatever they say.
            return Ok(response);
        }

        /// <summary>
        /// Matches only a claim of type "scope" carrying this value.
        /// </summary>
        private bool HasScope(string scopeName)
        {
            // The cast throws InvalidCastException if the principal's identity is not a
            // ClaimsIdentity.
            var identity = (ClaimsIdentity)User.Identity;
            // Both type and value are compared with ordinal, case-sensitive equality, and any one
            // matching claim is enough.
            return identity.HasClaim(c=>c.Type == "scope" && c.Value == scopeName);
        }
    }
}
