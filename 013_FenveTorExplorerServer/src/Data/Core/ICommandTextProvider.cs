/*
 * Exposes a read-only CommandText string for types that carry command text.
 */
namespace FenveTor.ExplorerServer.Data.Core
{
    public interface ICommandTextProvider
    {
        string CommandText { get; }
    }
}
