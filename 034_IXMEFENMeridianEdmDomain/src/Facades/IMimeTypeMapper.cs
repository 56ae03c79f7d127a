namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    /// <summary>
    /// Returns null for unknown extensions, so callers must handle a missing type.
    /// </summary>
    public interface IMimeTypeMapper
    {
        /// <summary>
        /// Maps from a fileextension to mimetype e.g. txt -- > text/plain,
        /// </summary>
        /// <returns>returns null if filetype is not found</returns>
        string Map(string fileExtension);
    }
}
