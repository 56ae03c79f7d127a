/*
 * Creates references between pairs of asset documents over one vault connection.
 * CreateRelationships expands each AssetRelationships entry into one source-destination pair per
 * related global id and calls CreateRelationship for each pair on the same connection. Each pair
 * yields its own list holding exactly one response: Failed when either asset is missing or any
 * step throws, Unchanged when the reference already exists, or Created after the reference is
 * added and committed. A failure on one pair is recorded and processing continues with the next.
 */
using FenveTor.IxvoRa.Meridian.Server;
using IXMEFEN.MeridianEdm.Web.Api.Models.Requests;
using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
using System;
using System.Collections.Generic;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    public class RelationshipFacade : IRelationshipFacade
    {
        private readonly IEdmConnectionFactory _connectionFactory;
        private readonly ILocalizedValuesProvider _localizedValuesProvider;

        public RelationshipFacade(
            IEdmConnectionFactory connectionFactory,
            ILocalizedValuesProvider localizedValuesProvider)
        {
            _connectionFactory = connectionFactory;
            _localizedValuesProvider = localizedValuesProvider;
        }

        public CreateRelationshipsResponse CreateRelationships(
                AssetRelationships[] assetRelationships,
                string tagNumberPropertyName,
                string vaultId)
        {
            var response = new CreateRelationshipsResponse();
            using (var connection = _connectionFactory.Open(vaultId))
            {
                // Results are added in input order with one inner list per source-destination
                // pair, so entries with 2 and 3 related ids produce 5 inner lists.
                response.CreationResults = new List<List<CreateRelationshipResponse>>();

                foreach (var relationship in assetRelationships)
                {
                    foreach (var destinationAssetGlobalId in relationship.RelatedAssetsGlobalIds)
                    {
                        var singleRelationshipCreationResponse = CreateRelationship(
                            relationship.AssetGlobalId,
                            destinationAssetGlobalId,
                            tagNumberPropertyName,
                            connection);

                        response.CreationResults.Add(singleRelationshipCreationResponse);
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Does not throw for problems with a single pair: exceptions are caught and turned into a
        /// Failed response.
        /// </summary>
        private List<CreateRelationshipResponse> CreateRelationship(
            string sourceAssetGlobalId,
            string destinationAssetGlobalId,
            string tagNumberPropertyName,
            BCRepository connection)
        {
            var result = new List<CreateRelationshipResponse>();
            // Declared outside the try block so the catch block can report whatever tag numbers
            // were already read.
            string sourceTagNumber = null;
            string destinationTagNumber = null;
            try
            {
                var sourceAssetDocument = EdmHelpers.GetAssetDocumentByGlobalId(connection, sourceAssetGlobalId, _localizedValuesProvider, tagNumberPropertyName);
                var sourceAsset = sourceAssetDocument?.BcDocument;

                var destinationAssetDocument = EdmHelpers.GetAssetDocumentByGlobalId(connection, destinationAssetGlobalId, _localizedValuesProvider, tagNumberPropertyName);
                var destinationAsset = destinationAssetDocument?.BcDocument;

                var srcExists = sourceAsset != null;
                var dstExists = destinationAsset != null;

                // When both assets are missing, both reasons go into one message, appended in
                // order and each ending with a semicolon.
                if (!srcExists || !dstExists)
                {
                    var detailedReason = string.Empty;
                    if (!srcExists)
                    {
                        detailedReason = $"Source asset doesn't exists. GlobalId = {sourceAssetGlobalId};";
                    }

                    if (!dstExists)
                    {
                        detailedReason = detailedReason + $"Destination asset doesn't exists. GlobalId = {destinationAssetGlobalId};";
                    }

                    result.Add(new CreateRelationshipResponse
                    {
                        ProcessedRelationship = new AssetsRelationship
                        {
                            SourceAssetGlobalId = sourceAssetGlobalId,
                            DestinationAssetGlobalId = destinationAssetGlobalId
                        },
                        ActionType = ActionType.Failed,
                        Message = $"Asset relationship creation failed due to missing assets: {detailedReason}"
                    });
                    return result;
                }
                object srcTgNr = null;
                // A missing tag number property leaves the value null rather than failing; a
                // non-string value makes the cast throw, which is reported as Failed.
                sourceAssetDocument?.Properties?.TryGetValue(tagNumberPropertyName, out srcTgNr);
                sourceTagNumber = (string)srcTgNr;
                object dstTgNr = null;
                destinationAssetDocument?.Properties?.TryGetValue(tagNumberPropertyName, out dstTgNr);
                destinationTagNumber = (string)dstTgNr;

                // An existing outgoing reference from source to destination is reported as
                // Unchanged, and no commit is made.
                if (EdmHelpers.DoesOutgoingRefExists(sourceAsset, destinationAsset.ID))
                {
                    result.Add(new CreateRelationshipResponse
                    {
                        ProcessedRelationship = new AssetsRelationship
                        {
                            SourceAssetGlobalId = sourceAssetGlobalId,
                            SourceAssetTagNumber = sourceTagNumber,
                            DestinationAssetGlobalId = destinationAssetGlobalId,
                            DestinationAssetTagNumber = destinationTagNumber
                        },
                        ActionType = ActionType.Unchanged,
                        Message = "Ignored"
                    });
                    return result;
                }
                EdmHelpers.CreateReference(sourceAsset, destinationAsset.ID, connection);

                result.Add(new CreateRelationshipResponse
                {
                    ProcessedRelationship = new AssetsRelationship
                    {
                        SourceAssetGlobalId = sourceAssetGlobalId,
                        SourceAssetTagNumber = sourceTagNumber,
                        DestinationAssetGlobalId = destinationAssetGlobalId,
                        DestinationAssetTagNumber = destinationTagNumber
                    },
                    ActionType = ActionType.Created,
                    Message = "Inserted"
                });

                // Commit runs after the Created entry is added. If it throws, the catch block
                // clears that entry so the list still holds only the Failed response.
                connection.Commit();
            }
            catch (Exception e)
            {
                result.Clear();
                result.Add(new CreateRelationshipResponse
                {
                    ProcessedRelationship = new AssetsRelationship
                    {
                        SourceAssetGlobalId = sourceAssetGlobalId,
                        SourceAssetTagNumber = sourceTagNumber,
                        DestinationAssetGlobalId = destinationAssetGlobalId,
                        DestinationAssetTagNumber = destinationTagNumber
                    },
                    ActionType = ActionType.Failed,
                    Message = $"Asset relationship creation failed. Exception: {e.Message}"

                });

            }
            return result;
        }
    }
}
