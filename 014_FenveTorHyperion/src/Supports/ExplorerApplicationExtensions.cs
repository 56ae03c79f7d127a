namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    /// Conversions between the client's and the server's forms of Explorer values.
    /// </summary>
    public static partial class ExplorerApplicationExtensions
    {
        /// <summary>
        /// The server form of a view ID that came through a URL: undoes
        /// BCHandlerBase.EscapeRouteString ("~0x25" "%", "~0x26" "&amp;", "~0x2B" "+"). How the
        /// client marks a view's mode (document or object tag) in its IDs is not in the repo, so
        /// no such mark is removed here.
        /// </summary>
        public static string ToServerViewRepresentation(this string clientViewID)
        {
            return clientViewID
                ?.Replace("~0x26", "&")
                ?.Replace("~0x2B", "+")
                ?.Replace("~0x25", "%");
        }
    }
}
