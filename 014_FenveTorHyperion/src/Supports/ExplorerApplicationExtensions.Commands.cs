namespace FenveTor.Hyperion.Supports
{
    public static partial class ExplorerApplicationExtensions
    {
        /// <summary>
        /// The client form of '.' in property names ("Set.Property"): grid field names with a dot
        /// would be read by the client as nested fields.
        /// </summary>
        public const string ClientDotToken = "_x002E_";

        /// <summary>The server form of a property name or expression text the client sent.</summary>
        public static string ToServerPresentation(this string clientText)
        {
            return clientText?.Replace(ClientDotToken, ".");
        }
    }
}
