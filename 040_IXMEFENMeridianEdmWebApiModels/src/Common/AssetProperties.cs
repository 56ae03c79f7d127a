namespace IXMEFEN.MeridianEdm.Web.Api.Models.Common
{
    /// <summary>
    /// Names of the asset (tag object) properties in the vault, under the psObject property set.
    /// </summary>
    public static class AssetProperties
    {
        public const string TagType = "TagType";
        public const string TagDescription = "TagDescription";
        public const string TagStatus = "TagStatus";
        public const string FunctionalLocation = "FunctionalLocation";
    }
}
