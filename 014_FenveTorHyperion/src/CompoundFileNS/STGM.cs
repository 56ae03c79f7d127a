using System;

namespace CompoundFileNS
{
    /// <summary>
    /// Access and creation modes of a structured storage (ole32): the values of the Windows SDK's
    /// STGM flags that CompoundFile passes. READ is zero, so it is the absence of WRITE.
    /// </summary>
    [Flags]
    public enum STGM : int
    {
        READ = 0x00000000,
        WRITE = 0x00000001,
        SHARE_EXCLUSIVE = 0x00000010,
        CREATE = 0x00001000,
        CONVERT = 0x00020000,
    }
}
