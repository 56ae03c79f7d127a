namespace FenveTor.Hyperion.LocalDtos.Mobile
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The information page of an item in the mobile app: its name, thumbnail and counts, a short
    /// summary, and the property pages of its view that show a grid.
    /// </summary>
    [Serializable]
    public class MobileBasicInfoResponse
    {
        public string Name { get; set; }

        public string ThumbnailImageURL { get; set; }

        public string RelatedItemCount { get; set; }

        public string RevisionsCount { get; set; }

        public int ReferenceCount { get; set; }

        public Dictionary<string, string> SummaryItems { get; set; }

        public List<MobileCustomPageSection> CustomSections { get; set; }
    }

    /// <summary>
    /// One property page of the item, with its property values.
    /// </summary>
    [Serializable]
    public class MobileCustomPageSection
    {
        public string SectionName { get; set; }

        public List<PropertyValueDto> PropertyValues { get; set; }
    }

    /// <summary>
    /// A collection of the user, as the mobile app lists it.
    /// </summary>
    [Serializable]
    public class MobileCollectionsResponse
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Repository { get; set; }

        public int DocumentCount { get; set; }

        public int ObjectTagCount { get; set; }

        public bool Shared { get; set; }

        public bool EnableDocumentView { get; set; }

        public bool EnableAssetView { get; set; }
    }
}
