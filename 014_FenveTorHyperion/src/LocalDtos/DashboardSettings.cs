namespace FenveTor.Hyperion.LocalDtos
{
    using System;

    /// <summary>
    /// Site-wide dashboard setting, kept in the Explorer server's global settings under <see cref="SETTINGS_CATEGORY"/>.
    /// </summary>
    [Serializable]
    public class DashboardSettings
    {
        public const string SETTINGS_CATEGORY = "DASHBOARD_SETTINGS";

        public bool IsDisabled { get; set; }
    }
}
