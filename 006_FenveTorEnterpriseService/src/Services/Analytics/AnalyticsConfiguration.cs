using System;

namespace FenveTor.EnterpriseService.Services.Analytics
{
    /// <summary>
    /// The installation's usage-tracking state, kept with AppConfigManager: the installation's id
    /// (made once), and the opt-in decision with who made it and when (no decision yet: null).
    /// </summary>
    public class AnalyticsConfiguration
    {
        public string InstallationId { get; set; }

        public bool? OptIn { get; set; }

        public string OptInChangedBy { get; set; }

        public DateTime? OptInChangedAt { get; set; }
    }
}
