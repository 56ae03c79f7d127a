using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
  [Guid("AA4FCB2F-724F-45AF-9E78-47B16EDEA25E")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComImport]
  public interface IAMBatchAssemblyInfo
  {
    [DispId(1610678272)]
    int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }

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

    [IndexerName("Flags")]
    [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")]
    [DispId(1610678279)]
    AMDUPLICATORFLAGS this[[In] [MarshalAs(UnmanagedType.BStr)] string ID] { [MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMDUPLICATORFLAGS")] set; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    [return: MarshalAs(UnmanagedType.Struct)]
    [SpecialName]
    object get_Property([In] [MarshalAs(UnmanagedType.BStr)] string ID, [In] [MarshalAs(UnmanagedType.BStr)] string Name);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    void set_Property([In] [MarshalAs(UnmanagedType.BStr)] string ID, [In] [MarshalAs(UnmanagedType.BStr)] string Name, [In] [MarshalAs(UnmanagedType.Struct)] object Value);
  }
}
