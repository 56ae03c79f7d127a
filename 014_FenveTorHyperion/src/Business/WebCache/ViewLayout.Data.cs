namespace FenveTor.Hyperion.Business.WebCache
{
    using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
    using FenveTor.Explorer.Common.BusinessObjects.Layouts;
    using FenveTor.Hyperion.Supports;

    public partial class ViewLayout
    {
        /// <summary>The view's schema for its mode (its document, object tag or area side).</summary>
        public ViewSchemaBase ViewSchema
        {
            get
            {
                switch (Mode)
                {
                    case BusinessObjectCategory.ObjectTag:
                        return RepositoryView.ObjectTagViewSchema;
                    case BusinessObjectCategory.Area:
                        return RepositoryView.AreaViewSchema;
                    default:
                        return RepositoryView.DocumentViewSchema;
                }
            }
        }

        /// <summary>
        /// The area the view's queries are limited to when the request names none (empty for
        /// the whole repository).
        /// </summary>
        public string GetDefaultScopeAreaID()
        {
            return ViewSchema?.DefaultScopeAreaID ?? string.Empty;
        }

        /// <summary>The view's document schema lets the viewer show the drawings' hotspots.</summary>
        public bool EnableShowHotspots => RepositoryView.DocumentViewSchema?.EnableShowHotspots ?? false;

        /// <summary>The view's document schema lets the viewer print with the draft mark.</summary>
        public bool EnableDraftPrint => RepositoryView.DocumentViewSchema?.EnableDraftPrint ?? false;
    }
}
