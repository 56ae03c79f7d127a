namespace FenveTor.Hyperion.Business
{
    using System.IO;
    using System.Threading;

    using FenveTor.ExplorerServer;
    using FenveTor.ExplorerServer.Services.Personalization;
    using FenveTor.Logging;

    /// <summary>
    /// The administration screens' access to the in-process services, and their temporary files.
    /// </summary>
    public partial class AdminFacade
    {
        /// <summary>The signed-in user's settings in the Explorer server.</summary>
        public static IPreferenceService PreferenceService => DaldeVik.Application.Resolve<IPreferenceService>();

        /// <summary>
        /// Schedules an uploaded temporary file for deletion, so the request that used it does
        /// not wait for (or fail on) the clean-up.
        /// </summary>
        public static void DoTempCleanUp(string tempFilePath)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    if (File.Exists(tempFilePath)) File.Delete(tempFilePath);
                }
                catch (IOException ex)
                {
                    LogFacade.WriteError(ex, LogCategory.Exception);
                }
            });
        }
    }
}
