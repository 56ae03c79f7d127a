namespace FenveTor.Hyperion.LocalDtos.Common
{
    using System;

    /// <summary>
    /// The compare-properties dialog's settings of a user, kept as a user setting; the client
    /// fills it (nothing on the server reads its fields).
    /// </summary>
    [Serializable]
    public class CompareMetadataDialogUserPreferencesDto
    {
    }

    /// <summary>
    /// The compare-references dialog's settings of a user, kept as a user setting.
    /// </summary>
    [Serializable]
    public class CompareReferencesDialogUserPreferencesDto
    {
    }
}
