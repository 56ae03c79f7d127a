namespace FenveTor.Hyperion.Business.Facades.Meridian
{
    using System;

    /// <summary>
    /// The stored settings of the draft-print watermark (kept by AppConfigManager).
    /// </summary>
    [Serializable]
    public class DraftPrintWatermarkConfig
    {
        /// <summary>The watermark is read as the service account.</summary>
        public bool UseServiceAccount { get; set; }

        /// <summary>The watermark is read as the account named in UserAccountName.</summary>
        public bool UseUserAccount { get; set; }

        public string UserAccountName { get; set; }
    }
}
