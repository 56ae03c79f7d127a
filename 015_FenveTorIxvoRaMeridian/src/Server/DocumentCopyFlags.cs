/*
 * Copy option bits. eDefault (0) sets none, and master-project copy plus unchanged copy gives 6.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum DocumentCopyFlags
    {
        eDefault = 0,
        eIgnoreCopyWithParent = 1,
        eMasterProjectCopy = 2,
        eUnchangedCopy = 4
    }
}
