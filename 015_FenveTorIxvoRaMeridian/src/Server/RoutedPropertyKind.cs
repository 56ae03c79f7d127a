/*
 * Routed property targets, numbered implicitly 0 for documents and 1 for folders.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum RoutedPropertyKind
    {
        RPT_DOCUMENTS,
        RPT_FOLDERS
    }
}
