using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Results
{
    /// <summary>
    /// Preview state.
    /// </summary>
    [Serializable]
    [Flags]
    public enum PreviewOptions
    {
        /// <summary>
        /// Not active.
        /// </summary>
        None = 0,

        /// <summary>
        /// Native viewer is active.
        /// </summary>
        Viewer = 0x1,
        
        /// <summary>
        /// Thumbnail pane is active.
        /// </summary>
        Thumbnail = 0x2
    }
}
