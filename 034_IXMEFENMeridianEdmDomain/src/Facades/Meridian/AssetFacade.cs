/*
 * Creates, updates and reads asset documents in a vault, with one connection per public call that
 * is opened through the connection factory and disposed at the end. CreateAsset looks an asset up
 * by global id, then by tag number. It then either reports the asset missing, creates a new
 * document under a sanitized display name, or passes the found document to UpdateAsset.
 * UpdateAsset turns the stored document back into an Asset, lets CompareAssets collect only the
 * changed properties, and writes those. Property keys are the psObject prefix joined to an
 * AssetProperties name, except the tag number, whose key the caller passes on every call.
 */
using FenveTor.IxvoRa.Meridian.Server;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Security;
using IXMEFEN.MeridianEdm.Web.Api.Models.Common;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    [ExcludeFromCodeCoverage]
    public class AssetFacade : IAssetFacade
    {
        private readonly IEdmConnectionFactory _connectionFactory;
        private readonly ILocalizedValuesProvider _localizedValuesProvider;

        /// <summary>
        /// Document type passed to CreateDocument for every new asset.
        /// </summary>
        private const string DocumentTypeTagObject = "TagObject";
        private const string PropertyTypePsObject = "psObject";
        /// <summary>
        /// Property name used only when searching for an existing document that already has the
        /// same display name.
        /// </summary>
        private const string AssetNamePropertyName = "Name";

        public AssetFacade(
            IEdmConnectionFactory connectionFactory,
            ILocalizedValuesProvider localizedValuesProvider)
        {
            _connectionFactory = connectionFactory;
            _localizedValuesProvider = localizedValuesProvider;
        }

        public CreateAssetResponse CreateAsset(Asset asset, string vaultId, string folderPath, string tagNumberPropertyName)
        {
            // The response echoes the caller's global id on every path, including DoesntExist.
            var result = new CreateAssetResponse
            {
                GlobalId = asset.GlobalId
            };

            // Initial name, used for the collision lookup; it is rebuilt below when a document
            // with this name already exists.
            var tagName = GenerateAssetName(asset.TagNumber);
            // An empty description falls back to the tag number, and an empty status falls back to
            // "Yes". The same defaults apply on the update path before the values are compared.
            var description = string.IsNullOrEmpty(asset.TagDescription) ? asset.TagNumber : asset.TagDescription;
            var status = string.IsNullOrEmpty(asset.TagStatus) ? "Yes" : asset.TagStatus;
            // Full property set, written only on the create path; the update path builds its own
            // set from the differences.
            var properties = new Dictionary<string, object>
            {
                {PropertyTypePsObject+"."+ AssetProperties.FunctionalLocation, asset.FunctionalLocation},
                {PropertyTypePsObject+"."+ AssetProperties.TagDescription, description},
                {PropertyTypePsObject+"."+AssetProperties.TagStatus, status},
                {PropertyTypePsObject+"."+AssetProperties.TagType, asset.TagType},
                {tagNumberPropertyName, asset.TagNumber}
            };

            using (var connection = _connectionFactory.Open(vaultId))
            {
                // A match by global id wins. The tag number lookup is only a fallback, so an asset
                // sent with an unknown global id but a known tag number is handled as an update of
                // that existing document.
                var document = EdmHelpers.GetAssetDocumentByGlobalId(connection, asset.GlobalId, _localizedValuesProvider, tagNumberPropertyName);

                if (document == null)
                {
                    document = EdmHelpers.GetAssetDocumentByTagNumber(connection, asset.TagNumber, tagNumberPropertyName);
                }

                // With UpdateOnly set, a missing asset is reported as DoesntExist and nothing is
                // written.
                if (asset.UpdateOnly && document == null)
                {
                    result.Status = CreationStatus.DoesntExist;
                } 
                else if (document == null)
                {
                    var assetWithSameName = EdmHelpers.GetAssetDocumentByTagName(connection, tagName, AssetNamePropertyName, tagNumberPropertyName);

                    // If a document already has the plain name, a GUID suffix is added, e.g. tag
                    // P-101 becomes P-101_<guid>.tag instead of P-101.tag.
                    tagName = GenerateAssetName(asset.TagNumber, tagNameAlreadyExists:(assetWithSameName!=null));

                    EdmHelpers.CreateDocument(
                        connection, tagName, DocumentTypeTagObject, asset.GlobalId, folderPath, properties
                    );

                    result.Status = CreationStatus.Created;
                }
                else
                {
                    // Only the status is copied from the update result; the global id set above
                    // stays the caller's.
                    result.Status = UpdateAsset(document, asset, connection, tagNumberPropertyName).Status;
                }

                return result;
            }
        }

        public Asset GetAssetByGlobalId(string globalId, string vaultId, string tagNumberPropertyName)
        {
            using (var connection = _connectionFactory.Open(vaultId))
            {
                var document = EdmHelpers.GetAssetDocumentByGlobalId(connection, globalId, _localizedValuesProvider, tagNumberPropertyName);
                return ConvertAssetDocumentToAsset(document, tagNumberPropertyName);
            }
        }

        public Asset GetAssetByPath(string path, string vaultId, string tagNumberPropertyName)
        {
            using (var connection = _connectionFactory.Open(vaultId))
            {
                var document = EdmHelpers.GetAssetDocumentByPath(connection, path, tagNumberPropertyName);
                return ConvertAssetDocumentToAsset(document, tagNumberPropertyName);
            }
        }

        /// <summary>
        /// Returns null for a null document. Every listed property key must be present in the
        /// document, since each value is read by indexer and converted with ToString.
        /// </summary>
        private static Asset ConvertAssetDocumentToAsset(AssetDocument document, string tagNumberPropertyName)
        {
            if (document == null)
                return null;

            return new Asset
            {
                GlobalId = document.BcDocument.GlobalID,
                TagNumber = document.Properties[tagNumberPropertyName].ToString(),
                TagStatus = document.Properties[PropertyTypePsObject + "." + AssetProperties.TagStatus].ToString(),
                TagType = document.Properties[PropertyTypePsObject + "." + AssetProperties.TagType].ToString(),
                TagDescription = document.Properties[PropertyTypePsObject + "." + AssetProperties.TagDescription].ToString(),
                FunctionalLocation = document.Properties[PropertyTypePsObject + "." + AssetProperties.FunctionalLocation].ToString()
            };            
        }

        /// <summary>
        /// Returns only the properties whose new value differs from the stored one, keyed the same
        /// way as on creation; an empty dictionary means nothing changed. Status and description
        /// get the same defaults as in CreateAsset before comparing, so a stored status of Yes and
        /// an empty incoming status count as equal. string.Equals compares ordinally and is
        /// case-sensitive, so P-101 and p-101 differ.
        /// </summary>
        private static Dictionary<string, object> CompareAssets(Asset existingAsset, Asset newAsset, string tagNumberPropertyName)
        {
            var properties = new Dictionary<string, object>();
            if (!existingAsset.TagNumber.Equals(newAsset.TagNumber))
            {
                properties.Add(tagNumberPropertyName, newAsset.TagNumber);
            }

            if (!existingAsset.TagType.Equals(newAsset.TagType))
            {
                properties.Add(PropertyTypePsObject + "." + AssetProperties.TagType, newAsset.TagType);
            }

            var newStatus = string.IsNullOrEmpty(newAsset.TagStatus) ? "Yes" : newAsset.TagStatus;
            if (!existingAsset.TagStatus.Equals(newStatus))
            {
                properties.Add(PropertyTypePsObject + "." + AssetProperties.TagStatus, newStatus);
            }

            var newDescription = string.IsNullOrEmpty(newAsset.TagDescription) ? newAsset.TagNumber : newAsset.TagDescription;
            if (!existingAsset.TagDescription.Equals(newDescription))
            {
                properties.Add(PropertyTypePsObject + "." + AssetProperties.TagDescription, newDescription);
            }

            if (!existingAsset.FunctionalLocation.Equals(newAsset.FunctionalLocation))
            {
                properties.Add(PropertyTypePsObject + "." + AssetProperties.FunctionalLocation, newAsset.FunctionalLocation);
            }

            return properties;
        }

        private static CreateAssetResponse UpdateAsset(AssetDocument targetAssetDocument, Asset asset, BCRepository connection, string tagNumberPropertyName)
        {
            if (targetAssetDocument != null)
            {
                var result = new CreateAssetResponse
                {
                    GlobalId = asset.GlobalId
                };
                var existingAsset = ConvertAssetDocumentToAsset(targetAssetDocument, tagNumberPropertyName);
                var assetToUpdateProperties = CompareAssets(existingAsset, asset, tagNumberPropertyName);

                //if there are no changes
                if (assetToUpdateProperties.Count.Equals(0))
                {
                    // Nothing is written and the display name is left unchanged.
                    result.Status = CreationStatus.NoChange;
                    return result;
                }
                // The display name is reset to the plain sanitized tag name, without the collision
                // check that the create path performs.
                targetAssetDocument.BcDocument.DisplayName = GenerateAssetName(asset.TagNumber);
                EdmHelpers.UpdateDocument(targetAssetDocument.BcDocument, assetToUpdateProperties, connection);
                // A successful update is reported with the Created status, the same as a new
                // document.
                result.Status = CreationStatus.Created;
                return result;
            }

            throw new Exception("Update operation failed. Asset " + asset.TagNumber + " doesn't exist.");
        }

        /// <summary>
        /// Replaces each character in the set below with an underscore and appends .tag; e.g. A/B:1
        /// becomes A_B_1.tag. When tagNameAlreadyExists is true, a new GUID is inserted before the
        /// extension, so every call in that case yields a different name.
        /// </summary>
        private static string GenerateAssetName(string tagNumber, bool tagNameAlreadyExists = false)
        {
            var invalidFilenameChars = new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' };
            tagNumber = invalidFilenameChars.Aggregate(
                tagNumber,
                (name, invalidChar) => name.Replace(invalidChar, '_')
            );

            if (!tagNameAlreadyExists)
                return tagNumber + ".tag";

            return string.Format("{0}_{1}.tag", tagNumber, Guid.NewGuid());
        }
    }
}
