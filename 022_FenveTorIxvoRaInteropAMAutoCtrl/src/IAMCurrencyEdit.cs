/*
 * Exposes one member of a dual COM interface for a currency edit control, letting managed code
 * empty the control through a runtime-generated proxy.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [Guid("71E9E10E-6937-4430-B48A-FA51D0C28D43"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMCurrencyEdit
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void SetEmpty();
    }
}
