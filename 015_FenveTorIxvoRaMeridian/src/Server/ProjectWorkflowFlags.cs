/*
 * Project workflow bits with the same numbers as the matching DWFS_ states. PWFS_PROJWF_INREVIEW
 * is 0x1000 | 0x40.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum ProjectWorkflowFlags
    {
        PWFS_UNKNOWN = 0,
        PWFS_RELEASED = 1,
        PWFS_INREVIEW = 0x40,
        PWFS_PROJWF = 0x1000,
        PWFS_PROJWF_INREVIEW = 0x1040
    }
}
