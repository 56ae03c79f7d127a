/*
 * Three states a repository can have: available, not found, or not available.
 */
namespace FenveTor.SiteCache.Models.Config
{
    public enum RepositoryState
    {
        Available,
        NotFound,
        NotAvailable
    }
}
