/*
 * Extends IAMBatch2 with two read-only accessors, Repository and Environment, whose types come
 * from the AMEdm interop namespace. As in IAMBatch2, every inherited member is declared again in
 * base order, so the two new getters fall on the slots after CacheFolder.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("9175BB89-50AC-4E80-ABC1-5622308B3875")]
  [ComImport]
  [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAMBatch3 : IAMBatch2
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Do();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Suspend();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Resume();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void DoPopup();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetUI([In] int hWnd, [In] uint AVCookie = 0);

    [DispId(1610678277)]
    string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetProgress(out uint Total, out uint Succeeded, out uint Failed);

    [DispId(1610678279)]
    int Stoped { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    [DispId(1610678280)]
    int Canceled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

    [DispId(1610743808)]
    string CacheFolder { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Marshalled as an interface pointer and typed as AMDocumentRepository on return.
    /// </summary>
    [DispId(1610809344)]
    AMDocumentRepository Repository { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }

    /// <summary>
    /// Marshalled the same way as Repository, and its dispatch ID follows on from Repository's,
    /// 1610809344 then 1610809345.
    /// </summary>
    [DispId(1610809345)]
    AMEDMEnvironment Environment { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
  }
}
