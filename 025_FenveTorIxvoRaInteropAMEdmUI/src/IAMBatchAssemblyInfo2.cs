/*
 * Extends IAMBatchAssemblyInfo, a per-document table keyed by string ID, with extended flags and a
 * target folder ID. Entries are added with AddDocInfo and removed one at a time or all at once.
 * Flags and named properties are then read or written by ID. The base members are declared again
 * in base order first, so the two additions occupy the next vtable slots.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("0FE6304C-7454-4988-B8B0-CC57F71AE0F2")]
  [ComImport]
  public interface IAMBatchAssemblyInfo2 : IAMBatchAssemblyInfo
  {
    [DispId(1610678272)]
    int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// A VARIANT converted to object, so the signature does not fix its element type.
    /// </summary>
    [DispId(1610678273)]
    object Documents { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Struct)] get; }

    [DispId(1610678274)]
    string Root { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddDocInfo([In] [MarshalAs(UnmanagedType.BStr)] string ID, [In] [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")] AMDUPLICATORFLAGS Flags);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveDocInfo([In] [MarshalAs(UnmanagedType.BStr)] string ID);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveAllDocInfo();

    /// <summary>
    /// Indexer exposed to COM under the name Flags; this[id] reads or writes the AMDUPLICATORFLAGS
    /// held for that ID.
    /// </summary>
    [IndexerName("Flags")]
    [DispId(1610678279)]
    [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")]
    AMDUPLICATORFLAGS this[[In] [MarshalAs(UnmanagedType.BStr)] string ID] { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")] set; }

    /// <summary>
    /// Together with set_Property, forms a property taking two arguments, ID and Name, which C# can
    /// only express as a get/set method pair. The value travels as a VARIANT.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Struct)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    object get_Property([In] [MarshalAs(UnmanagedType.BStr)] string ID, [In] [MarshalAs(UnmanagedType.BStr)] string Name);

    [SpecialName]
    [MethodImpl(MethodImplOptions.InternalCall)]
    void set_Property([In] [MarshalAs(UnmanagedType.BStr)] string ID, [In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] object Value);

    /// <summary>
    /// Getter of a property keyed by ID, exposed as a method, which returns a plain int rather than
    /// AMDUPLICATORFLAGS.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    int get_ExtendedFlags([In] [MarshalAs(UnmanagedType.BStr)] string ID);

    [DispId(1610743809)]
    string TargetFolderID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
  }
}
