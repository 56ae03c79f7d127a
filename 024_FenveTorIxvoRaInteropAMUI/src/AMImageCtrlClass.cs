/*
 * Imported COM image control; the runtime links its events to _IAMImageCtrlEvents_Event through
 * the listed source interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMUI
{
    [ComImport, Guid("766AE774-54F4-443F-92B2-A34AA1AFAD19"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMUI._IAMImageCtrlEvents\0\0")]
    public partial class AMImageCtrlClass : IAMImageCtrl, AMImageCtrl, _IAMImageCtrlEvents_Event
    {
        /// <summary>
        /// Has no body: the runtime forwards the call to the wrapped COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void Clear();
    }
}
