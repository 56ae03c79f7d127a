/*
 * Declares an IUnknown-based COM interface for running a batch. Do, Suspend, Resume and DoPopup
 * act on the COM object, SetUI attaches a window, and GetProgress and the properties report state.
 * Because calls are bound by vtable slot, the members must keep this order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
  [Guid("EF194D22-0967-11D4-A50C-00E0291B82AD")]
  [ComImport]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
  public interface IAMBatch
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    void Do();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Suspend();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Resume();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void DoPopup();

    /// <summary>
    /// The window handle is marshalled as a 32-bit int, and AVCookie is 0 when the caller omits it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetUI([In] int hWnd, [In] uint AVCookie = 0);

    [DispId(1610678277)]
    string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }

    /// <summary>
    /// Fills all three counts in one call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetProgress(out uint Total, out uint Succeeded, out uint Failed);

    [DispId(1610678279)]
    int Stoped { [MethodImpl(MethodImplOptions.InternalCall)] get; }

    /// <summary>
    /// Canceled is the only writable property on this interface.
    /// </summary>
    [DispId(1610678280)]
    int Canceled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
  }
}
