/*
 * Holds the workstation hub's name as a const, which is copied into callers when they compile.
 */
namespace FenveTor.SiteCache.Models.Lws
{
    public static class WorkstationHubInfo
    {
        public const string Name = "BcLwsWorkstationHub";
    }
}
