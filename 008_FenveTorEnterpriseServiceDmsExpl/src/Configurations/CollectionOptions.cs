namespace FenveTor.Explorer.Common.BusinessObjects.Collections
{
    /// <summary>
    /// Values of StaticCollection.Options for a package: bit 1 makes it read-only (no ownership
    /// passes with the lock); Aggregate publishes the latest released revisions.
    /// </summary>
    public static class CollectionOptions
    {
        public const int Read = 1;
        public const int Aggregate = 2;
    }
}
