namespace FenveTor.Explorer.Common.BusinessObjects.Items
{
    /// <summary>
    /// Represents a subset of possible result when two properties are compared.
    /// </summary>
    public enum PropertyCompareResult
    {
        /// <summary>
        /// Indicates that the property values are identical.
        /// </summary>
        SameValues,

        /// <summary>
        /// Indicates that the paramter source property is absent.
        /// </summary>
        SourceAbsents,

        /// <summary>
        /// Indicates that the paramter target property is absent.
        /// </summary>
        TargetAbsents,

        /// <summary>
        /// Indicates that property values are different.
        /// </summary>
        DifferentValues,
        // Names the web application's compare dialog (014 ExplorerData) uses.
        Identical = SameValues,
        Different = DifferentValues,
        LeftOnly = TargetAbsents,
        RightOnly = SourceAbsents,
        // Names the web application's reference comparison (014 ExplorerData, as CompareResult) uses.
        EqualValues = SameValues,
        MissingOnRight = TargetAbsents,
        MissingOnLeft = SourceAbsents,
    }
}
