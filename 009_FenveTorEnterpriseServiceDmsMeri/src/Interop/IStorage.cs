/*
 * Declares COM interop for ole32 structured storage: the STGM access-mode flags and the IStorage
 * and IEnumSTATSTG interfaces. Calls go through vtable slots in declaration order. Members without
 * PreserveSig turn a failing HRESULT into a .NET exception. Only Next reports its HRESULT as a
 * return value.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace FenveTor.EnterpriseService.Dms.Meridian.Interop
{
    /// <summary>
    /// Access modes of a structured storage (ole32, Windows only): the values of the Windows SDK's STGM flags.
    /// </summary>
    [Flags]
    internal enum STGM : int
    {
        /// <summary>
        /// DIRECT, READ and FAILIFTHERE are zero: they are the meaning of their group when no bit
        /// of it is set. Combine modes with | and never test these with &amp; or HasFlag, which
        /// cannot tell them apart from absence.
        /// </summary>
        DIRECT = 0x00000000,
        TRANSACTED = 0x00010000,
        SIMPLE = 0x08000000,
        READ = 0x00000000,
        WRITE = 0x00000001,
        READWRITE = 0x00000002,
        SHARE_DENY_NONE = 0x00000040,
        SHARE_DENY_READ = 0x00000030,
        SHARE_DENY_WRITE = 0x00000020,
        SHARE_EXCLUSIVE = 0x00000010,
        PRIORITY = 0x00040000,
        DELETEONRELEASE = 0x04000000,
        NOSCRATCH = 0x00100000,
        CREATE = 0x00001000,
        CONVERT = 0x00020000,
        FAILIFTHERE = 0x00000000,
        NOSNAPSHOT = 0x00200000,
        DIRECT_SWMR = 0x00400000,
    }

    /// <summary>
    /// The structured storage interface of ole32 (methods in their vtable order).
    /// </summary>
    [ComImport]
    [Guid("0000000b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStorage
    {
        /// <summary>
        /// With InterfaceIsIUnknown, each member binds to a vtable slot by its position. Inserting,
        /// removing or reordering members here makes calls land on the wrong native method.
        /// </summary>
        void CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, uint reserved1, uint reserved2, out IStream ppstm);

        void OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IntPtr reserved1, STGM grfMode, uint reserved2, out IStream ppstm);

        void CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, STGM grfMode, uint reserved1, uint reserved2, out IStorage ppstg);

        void OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, uint reserved, out IStorage ppstg);

        /// <summary>
        /// ciidExclude is the number of entries in rgiidExclude that the array marshalling passes.
        /// </summary>
        void CopyTo(uint ciidExclude, [MarshalAs(UnmanagedType.LPArray)] Guid[] rgiidExclude, IntPtr snbExclude, IStorage pstgDest);

        void MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, IStorage pstgDest, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, uint grfFlags);

        void Commit(uint grfCommitFlags);

        void Revert();

        /// <summary>
        /// The returned enumerator walks the storage's elements through Next below.
        /// </summary>
        void EnumElements(uint reserved1, IntPtr reserved2, uint reserved3, out IEnumSTATSTG ppenum);

        void DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);

        void RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);

        void SetElementTimes([MarshalAs(UnmanagedType.LPWStr)] string pwcsName, System.Runtime.InteropServices.ComTypes.FILETIME pctime, System.Runtime.InteropServices.ComTypes.FILETIME patime, System.Runtime.InteropServices.ComTypes.FILETIME pmtime);

        void SetClass(ref Guid clsid);

        void SetStateBits(uint grfStateBits, uint grfMask);

        void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, uint grfStatFlag);
    }

    /// <summary>
    /// The ole32 enumerator of the elements of a structured storage (methods in their vtable order).
    /// </summary>
    [ComImport]
    [Guid("0000000d-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumSTATSTG
    {
        /// <summary>
        /// With PreserveSig, Next hands back the raw HRESULT. S_FALSE (1) marks that fewer than
        /// celt elements were returned, which is how the end of enumeration shows, and it raises no
        /// exception. pceltFetched tells how many entries of rgelt were filled.
        /// </summary>
        [PreserveSig]
        uint Next(uint celt, [MarshalAs(UnmanagedType.LPArray), Out] System.Runtime.InteropServices.ComTypes.STATSTG[] rgelt, out uint pceltFetched);

        void Skip(uint celt);

        void Reset();

        /// <summary>
        /// The clone is marshalled as an interface and keeps its own position, independent of this
        /// enumerator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IEnumSTATSTG Clone();
    }
}
