using FenveTor.ExplorerServer.Services.Administration;

namespace FenveTor.ExplorerServer.Services.Management
{
    /// <summary>
    /// Static access to the in-process Explorer server's services, for callers (the web
    /// application) that hold no service facade of their own.
    /// </summary>
    public static class ExplorerMiddlewareLocator
    {
        /// <summary>Repositories and their draft and production layouts.</summary>
        public static IServerAdministrationService ServerAdministrationService => DaldeVik.Application.Resolve<IServerAdministrationService>();
    }
}
