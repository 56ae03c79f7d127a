/*
 * Declares a dual COM interface that reports which custom commands exist and whether a given one
 * is available. It has no .NET body, so calls reach the COM object by vtable slot or by dispatch
 * id. IDs, names and icons cross as VARIANTs typed object, so callers must cast each result to
 * whatever the COM side returns.
 */
namespace FenveTor.IxvoRa.Interop.AMLink
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  [ComImport, Guid("945DC37F-44DB-4977-8DB1-C7A0BB3438EF"), TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)), DefaultMember("GetCommandAvailable")]
  public interface IAMLinkCustomCommand
  {
    /// <summary>
    /// Dispatch id 0 makes this the default member, which matches the DefaultMember attribute on
    /// the interface.
    /// </summary>
    [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    bool GetCommandAvailable([In, MarshalAs(UnmanagedType.BStr)] string CommandID);
    [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetCustomCommandIDs();
    [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetCustomCommandNames([In, MarshalAs(UnmanagedType.Struct)] object CommandIDs);
    [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    [return: MarshalAs(UnmanagedType.Struct)]
    object GetCustomCommandIcons([In, MarshalAs(UnmanagedType.Struct)] object CommandIDs);
  }
}
