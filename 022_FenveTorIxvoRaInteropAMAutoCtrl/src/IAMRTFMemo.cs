/*
 * Wraps a dual COM interface of a rich-text memo control with two calls: one returning an int
 * computed from a width argument, one limiting text length.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [Guid("363656F6-CF41-4539-8628-159E11C6D26F"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMRTFMemo
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        int CalculateHeigth([In] int cx);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void LimitText([In] int lMaxChars);
    }
}
