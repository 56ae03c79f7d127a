namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// META IDs for collection of PropertyDefinitions in ECM Meridian1st Property Sets
    /// </summary>
    public static class AMLSpecialCollectionNames
    {
        #region PropertySetDefinition
        /// <summary>
        /// Collection name used as it stands, with no set prefix or delimiter.
        /// </summary>
        public const string AM_PDC_NAME_SearchResultColumns = "SearchResultColumns";
        #endregion
    }
}
