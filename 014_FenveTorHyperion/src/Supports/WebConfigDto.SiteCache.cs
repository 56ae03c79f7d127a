namespace FenveTor.Hyperion.Supports
{
    using FenveTor.Afx.Extensions.AppConfiguration;

    /// <summary>
    /// Site-cache settings: the workspace agent (LWS) instance last used as the default, and the
    /// saving of the settings.
    /// </summary>
    public partial class WebConfigDto
    {
        /// <summary>Machine name of the default workspace agent instance.</summary>
        public string LwsInstanceMachineName { get; set; }

        /// <summary>Address of the site-cache server that the default instance is connected to.</summary>
        public string LwsInstanceServerUri { get; set; }

        /// <summary>
        /// Stores the settings, so that <see cref="Current"/> returns them from now on.
        /// </summary>
        public static void UpdateApplicationOptionsDto(WebConfigDto config)
        {
            AppConfigManager.SetConfiguration(config);
        }
    }
}
