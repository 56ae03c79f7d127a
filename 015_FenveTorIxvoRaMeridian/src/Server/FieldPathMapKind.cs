namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum FieldPathMapKind
    {
        /// <summary>
        /// MAP_LEVEL and MAP_BRANCH take the implicit values 0 and 1, and the fpmk* aliases share
        /// them.
        /// </summary>
        MAP_LEVEL,
        MAP_BRANCH,
        // Names the meridian proxy (016) uses.
        fpmkNormalLevel = MAP_LEVEL,
        fpmkBranchPoint = MAP_BRANCH,
    }
}
