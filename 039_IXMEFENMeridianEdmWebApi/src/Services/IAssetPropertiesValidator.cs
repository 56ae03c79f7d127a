/*
 * Splits submitted assets into accepted ones and InvalidAsset rejects; AssetsController creates
 * the first and reports the second as failed.
 */
using System;
using System.Collections.Generic;
using IXMEFEN.MeridianEdm.Web.Api.Configuration;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{

    public interface IAssetPropertiesValidator
    {
        Tuple<List<Asset>, List<InvalidAsset>> ValidateAssets(Asset[] postAssetRequest);
    }
}
