/*
 * Extends IAMBatch with a read-only CacheFolder string. A vtable-bound import lists no inherited
 * slots, so the base members are declared again, in the same order, before the new one. Dropping
 * or reordering them would shift CacheFolder onto the wrong slot.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("E39D6787-E105-47A4-ADA7-CA55E4B69470")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
  public interface IAMBatch2 : IAMBatch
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

    /// <summary>
    /// Returned as a BSTR and converted to a managed string.
    /// </summary>
    [DispId(1610743808)]
    string CacheFolder { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
  }
}
