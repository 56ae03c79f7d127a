/*
 * Counting option bits, where recursive plus context-independent gives 5. No member names 0.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum CountFlags
    {
        eContextIndependent = 1,
        eIncludeHybridParts = 2,
        eRecursive = 4
    }
}
