/*
 * Binds managed code to a dual COM interface of a date-time picker, used for setting its minimum
 * and maximum and for emptying it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    [Guid("9A158761-C772-4414-9128-CB13766AD878"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMDateTimePicker
    {
        /// <summary>
        /// Each DateTime argument is marshaled as an OLE Automation DATE value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void SetMinMax([In] DateTime dtMin, [In] DateTime dtMax);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void SetEmpty();
    }
}
