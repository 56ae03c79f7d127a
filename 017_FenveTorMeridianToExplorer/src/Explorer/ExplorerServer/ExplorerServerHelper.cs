using FenveTor.ExplorerServer.Services.Import;

namespace FenveTor.MeridianToExplorer.Explorer.ExplorerServer
{
    /// <summary>
    /// The Explorer server's services, taken from the server running in this process (see
    /// DaldeVikServer).
    /// </summary>
    internal static class ExplorerServerHelper
    {
        public static IPublishService PublishService => DaldeVikServer.ExplorerServer.Resolve<IPublishService>();
    }
}
