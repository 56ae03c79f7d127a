/*
 * Bit set of reference options. No pages plus no commands gives 6, and COMREF_NONE (0) sets
 * nothing.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum ComRefFlags
    {
        COMREF_NONE = 0,
        COMREF_ISBEHAVIOR = 1,
        COMREF_NOPAGES = 2,
        COMREF_NOCOMMANDS = 4,
        COMREF_LOGIC = 8,
        COMREF_DO_NOT_CREATE = 0x10
    }
}
