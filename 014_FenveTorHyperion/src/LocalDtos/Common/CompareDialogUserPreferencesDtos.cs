namespace FenveTor.Hyperion.LocalDtos.Common
{
    using System;

    /// <summary>
    /// The compare-properties dialog's settings of a user, kept as a user setting.
    /// </summary>
    [Serializable]
    public class CompareMetadataDialogUserPreferencesDto
    {
        /// <summary>Only properties whose values differ are listed.</summary>
        public bool ShowDifferencesOnly { get; set; }

        /// <summary>Internal (system) properties are listed too.</summary>
        public bool ShowInternalProperties { get; set; }
    }

    /// <summary>
    /// The compare-references dialog's settings of a user, kept as a user setting.
    /// </summary>
    [Serializable]
    public class CompareReferencesDialogUserPreferencesDto
    {
        /// <summary>Only references that differ are listed.</summary>
        public bool ShowDifferencesOnly { get; set; }

        /// <summary>The reference type the comparison was last made for.</summary>
        public string SelectedRefTypeName { get; set; }
    }
}
