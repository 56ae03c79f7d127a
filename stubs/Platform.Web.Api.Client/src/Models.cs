// Stand-in for Platform.Web.Api.Client, the REST client of the company's cloud platform (not public): the models the sync sends.
using System;
using System.Collections.Generic;

namespace Platform.Web.Api.Client.Models
{
    public enum DocumentScope
    {
        Masters,
        Documentation,
    }

    public class DocumentItem
    {
        public string ExternalId { get; set; }
        public Guid DocumentTypeId { get; set; }
        public bool Archived { get; set; }
        public DocumentScope DocumentScope { get; set; }
        public string DocumentNumber { get; set; }
        public List<DocumentRevisionItem> DocumentRevisions { get; set; }
    }

    public class DocumentRevisionItem
    {
        public string ExternalId { get; set; }
        public string RevisionNumber { get; set; }
        public Guid CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public Guid ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
        public string RenditionPenSettingsFile { get; set; }
        public string RenditionPageOrientation { get; set; }
        public string RenditionPageSize { get; set; }
        public string RenditionRenderColor { get; set; }
        public short RenditionXodResolution { get; set; }
        public string RegionCode { get; set; }
        public string PlantCode { get; set; }
        public string RegionLabel { get; set; }
        public string PlantLabel { get; set; }
        public List<PropertyItem> Properties { get; set; }
        public List<RevisionContentItem> HybridParts { get; set; }
        public List<DocumentReferenceItem> OutgoingReferences { get; set; }
        public List<RelatedAssetsItem> RelatedAssets { get; set; }
        public RevisionContentItem RevisionContent { get; set; }
    }

    public class PropertyItem
    {
        public Guid PropertyId { get; set; }
        public string StringValue { get; set; }
        public bool? BoolValue { get; set; }
        public DateTime? DateTimeValue { get; set; }
        public Guid? GuidValue { get; set; }
    }

    public class RelatedAssetsItem
    {
        public string AssetExternalID { get; set; }
    }

    public class DocumentReferenceItem
    {
        public string ReferenceName { get; set; }
        public string ReferenceTypeName { get; set; }
        public string ReferencedRevisionExternalId { get; set; }
    }

    public class RevisionContentItem
    {
        public string ContentServerFileId { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
    }
}

namespace Platform.Web.Api.Client.Models.Requests
{
    using Platform.Web.Api.Client.Models;

    public class PostDocumentImportRequest
    {
        public List<DocumentItem> Documents { get; set; }
    }

    public class PostDocumentDeleteRequest
    {
        public List<string> ExternalIds { get; set; }
    }

    public class PostAssetChangesRequest
    {
        public List<AssetItem> Assets { get; set; }

        public enum ChangeType
        {
            Upsert,
            Delete,
        }

        public enum AssetRelationDirection
        {
            EquipmentAsset,
        }

        public class AssetItem
        {
            public ChangeType ChangeType { get; set; }
            public string AssetNumber { get; set; }
            public string ExternalId { get; set; }
            public string Description { get; set; }
            public string Type { get; set; }
            public bool Status { get; set; }
            public DateTime CreatedOn { get; set; }
            public Guid CreatedBy { get; set; }
            public DateTime ModifiedOn { get; set; }
            public Guid ModifiedBy { get; set; }
            public List<AssetRelationItem> AssetRelations { get; set; }
        }

        public class AssetRelationItem
        {
            public string ExternalId { get; set; }
            public AssetRelationDirection Direction { get; set; }
            public DateTime CreatedOn { get; set; }
            public Guid CreatedBy { get; set; }
            public DateTime ModifiedOn { get; set; }
            public Guid ModifiedBy { get; set; }
        }
    }

    public class GetAssetsRequest
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public class GetAssetRelationsRequest
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}

namespace Platform.Web.Api.Client.Models.Responses
{
    using Platform.Web.Api.Client.Models.Requests;

    public class GetAssetsResponse
    {
        public int TotalItems { get; set; }
        public List<PostAssetChangesRequest.AssetItem> Items { get; set; }
    }

    public class GetAssetRelationsResponse
    {
        public int TotalItems { get; set; }
        public List<PostAssetChangesRequest.AssetRelationItem> Items { get; set; }
    }
}
