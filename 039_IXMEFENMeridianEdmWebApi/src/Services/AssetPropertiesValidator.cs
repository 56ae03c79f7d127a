/*
 * Splits a batch of posted assets into those that pass their data annotations and those that fail,
 * keeping input order in both lists. Both lists are returned as one tuple, and a null array gives
 * two empty lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;

namespace IXMEFEN.MeridianEdm.Web.Api.Services
{
    /// <summary>
    /// Checks each asset against its data annotations (required fields, 250-character limits). An
    /// asset that fails is reported with every failing field and its reason.
    /// </summary>
    public class AssetPropertiesValidator : IAssetPropertiesValidator
    {
        public Tuple<List<Asset>, List<InvalidAsset>> ValidateAssets(Asset[] postAssetRequest)
        {
            var valid = new List<Asset>();
            var invalid = new List<InvalidAsset>();

            foreach (var asset in postAssetRequest ?? new Asset[0])
            {
                var results = new List<ValidationResult>();
                // Passing true validates every property, not only Required ones, so length limits
                // count too. A null entry skips validation and is reported as invalid, with a null
                // GlobalId and empty field and reason lists.
                if (asset != null && Validator.TryValidateObject(asset, new ValidationContext(asset), results, true))
                {
                    valid.Add(asset);
                    continue;
                }

                invalid.Add(new InvalidAsset
                {
                    GlobalId = asset?.GlobalId,
                    InvalidFields = results.Select(r => string.Join(",", r.MemberNames)).ToList(),
                    Reasons = results.Select(r => r.ErrorMessage).ToList()
                });
            }
            return Tuple.Create(valid, invalid);
        }
    }
}
